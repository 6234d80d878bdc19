/*
 * Checks each arranger class on small pages of boxes given out of order. Each must group them into
 * rows, read top to bottom and left to right, or into columns, read right column first and top to
 * bottom. The helpers must then give the traced numbers: row and column counts, the overlap check,
 * line boxes, column merging and family-tree row coordinates. Two arrangers draw on a PictureBox,
 * and that drawing is checked through single pixels of its bitmap.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Rect.Tests
{
    public class RectArrangeTest
    {
        /// <summary>
        /// Every char box is 40x40, the same as the 40, 40 average width and height passed to
        /// arrangeRect, so position alone decides which row or column a box joins.
        /// </summary>
        static Rectangle c(int x, int y) { return new Rectangle(x, y, 40, 40); }

        // two rows of three 40x40 chars, given out of order
        static List<Rectangle> rowPage()
        {
            return new List<Rectangle> { c(110, 70), c(10, 10), c(60, 70), c(110, 10), c(10, 70), c(60, 10) };
        }
        /// <summary>
        /// List equality compares order too, so within a row X must ascend, and the row at y 10
        /// must come before the one at y 70.
        /// </summary>
        static readonly List<List<Rectangle>> rows = new List<List<Rectangle>>
        {
            new List<Rectangle> { c(10, 10), c(60, 10), c(110, 10) },
            new List<Rectangle> { c(10, 70), c(60, 70), c(110, 70) }
        };

        // two columns of three chars; old books read the right column first
        static List<Rectangle> columnPage()
        {
            return new List<Rectangle> { c(30, 60), c(100, 110), c(30, 10), c(100, 10), c(30, 110), c(100, 60) };
        }
        /// <summary>
        /// The right column (x 100) comes before the left one (x 30), and each column runs top to
        /// bottom.
        /// </summary>
        static readonly List<List<Rectangle>> columns = new List<List<Rectangle>>
        {
            new List<Rectangle> { c(100, 10), c(100, 60), c(100, 110) },
            new List<Rectangle> { c(30, 10), c(30, 60), c(30, 110) }
        };

        // two rows whose boxes cross: y 100-170 and 110-190
        static readonly List<List<Rectangle>> crossingRows = new List<List<Rectangle>>
        {
            new List<Rectangle> { new Rectangle(10, 100, 30, 70) }, new List<Rectangle> { new Rectangle(10, 110, 30, 80) }
        };

        static Color pixel(PictureBox picBox, int x, int y)
        {
            // Reads the pixel from the PictureBox's own Image, so the arranger must paint onto
            // that bitmap, which setPicBox hands over.
            return ((Bitmap)picBox.Image).GetPixel(x, y);
        }

        [Fact]
        public void ArrangesRowsAndColumnsAndDrawsTheFirstOfEachRow()
        {
            RectArrange arrange = new RectArrange();
            PictureBox picBox = new PictureBox { Image = new Bitmap(200, 200) };
            // setPicBox comes before arrangeRect so the arrange has a picture to draw on.
            arrange.setPicBox(picBox);
            List<List<Rectangle>> arrangeList = arrange.arrangeRect(rowPage(), 40, 40, false);
            Assert.Equal(rows, arrangeList);
            // The left edge of the lower row's box at x 110 is green, while the box at x 60 in the
            // same row stays untouched. A new Bitmap starts fully transparent, so an alpha of 0
            // means nothing was painted there.
            Assert.Equal(Color.Green.ToArgb(), pixel(picBox, 110, 90).ToArgb());
            Assert.Equal(0, pixel(picBox, 60, 90).A);
            int row, col;
            // The 2x3 grid gives 2 rows and 3 columns.
            arrange.getRowAndCol(arrangeList, out row, out col);
            Assert.Equal(2, row);
            Assert.Equal(3, col);
            Assert.Equal(columns, arrange.arrangeRect(columnPage(), 40, 40, true));
            // The rows span y 10-50 and 70-110 and do not overlap, so needPlain is false. In
            // crossingRows the boxes share y 110-170, so needPlain is true.
            Assert.False(RectArrange.needPlain(arrangeList));
            Assert.True(RectArrange.needPlain(crossingRows));
        }

        [Fact]
        public void ALowCommaJoinsTheRowOfItsLeftNeighbour()
        {
            // The comma spans y 42-50, inside the first row's band of 10-50, and sits just right
            // of the box ending at x 100. It ends that row instead of forming a row of its own, so
            // only two rows result.
            Rectangle comma = new Rectangle(102, 42, 5, 8);
            List<Rectangle> page = new List<Rectangle> { c(10, 10), c(60, 10), comma, c(10, 100), c(60, 100) };
            List<List<Rectangle>> arrangeList = new RectArrange().arrangeRect(page, 40, 40, false);
            Assert.Equal(new List<Rectangle> { c(10, 10), c(60, 10), comma }, arrangeList[0]);
            Assert.Equal(2, arrangeList.Count);
        }

        [Fact]
        public void EnglishRowsGetABlankBetweenWords()
        {
            Rectangle h = new Rectangle(10, 10, 20, 30), i = new Rectangle(32, 10, 20, 30), w = new Rectangle(100, 10, 20, 30);
            List<List<Rectangle>> arrangeList = new RectArrange().arrangeRect_English(new List<Rectangle> { w, h, i }, 40, 40);
            // No blank goes between h and i, whose gap is 2 (from 30 to 32). Between i (right edge
            // 52) and w (x 100), a blank rect starts 2 past i at x 54 and ends 2 before w: 54 + 44
            // = 98. Its height is 100000.
            Assert.Equal(new List<Rectangle> { h, i, new Rectangle(54, 10, 44, 100000), w }, arrangeList[0]);
        }

        [Fact]
        public void ArrangesTheNewerWayAndDrawsEachRect()
        {
            RectArrangeNew arrange = new RectArrangeNew();
            PictureBox picBox = new PictureBox { Image = new Bitmap(200, 200) };
            arrange.setPicBox(picBox);
            List<List<Rectangle>> arrangeList = arrange.arrangeRect(rowPage(), 40, 40, false);
            Assert.Equal(rows, arrangeList);
            // Unlike RectArrange, this arranger also paints the middle box of the lower row at x
            // 60.
            Assert.Equal(Color.Green.ToArgb(), pixel(picBox, 60, 90).ToArgb());
            int row, col;
            arrange.getRowAndCol(arrangeList, out row, out col);
            Assert.Equal(3, col);
            Assert.Equal(columns, arrange.arrangeRect(columnPage(), 40, 40, true));
        }

        [Fact]
        public void ArrangesTheResultOfAnotherOcr()
        {
            // Same row and column checks as RectArrange, with no picture box set.
            RectArrangeForAnalysisGoogleResult arrange = new RectArrangeForAnalysisGoogleResult();
            List<List<Rectangle>> arrangeList = arrange.arrangeRect(rowPage(), 40, 40, false);
            Assert.Equal(rows, arrangeList);
            Assert.Equal(columns, arrange.arrangeRect(columnPage(), 40, 40, true));
            Assert.False(RectArrangeForAnalysisGoogleResult.needPlain(arrangeList));
            Assert.True(RectArrangeForAnalysisGoogleResult.needPlain(crossingRows));
            int row, col;
            arrange.getRowAndCol(arrangeList, out row, out col);
            Assert.Equal(2, row);
        }

        [Fact]
        public void ArrangesToEstimateTheSizeAndJoinsTouchingColumns()
        {
            RectArrangeForSizeEstimate arrange = new RectArrangeForSizeEstimate();
            // This arranger and RectArrangeLine take no average width or height.
            Assert.Equal(rows, arrange.arrangeRect(rowPage(), false));
            Assert.Equal(columns, arrange.arrangeRect(columnPage(), true));
            // The touching box starts at x 10, where a's right edge is, and its y 5-15 overlaps
            // a's 0-10. b is 90 pixels away.
            Rectangle a = new Rectangle(0, 0, 10, 10), b = new Rectangle(100, 0, 10, 10), touching = new Rectangle(10, 5, 10, 10);
            List<List<Rectangle>> colList = new List<List<Rectangle>>
            {
                new List<Rectangle> { a }, new List<Rectangle> { b }, new List<Rectangle> { touching }
            };
            // The touching column is folded into a's column after a. b's column keeps its place,
            // so three columns become two.
            Assert.Equal(new List<List<Rectangle>> { new List<Rectangle> { a, touching }, new List<Rectangle> { b } }, arrange.combinCol(colList));
        }

        [Fact]
        public void ArrangesIntoLinesAndDropsScatteredOnes()
        {
            RectArrangeLine arrange = new RectArrangeLine();
            List<List<Rectangle>> arrangeList = arrange.arrangeRect(rowPage(), false);
            Assert.Equal(rows, arrangeList);
            Assert.Equal(columns, arrange.arrangeRect(columnPage(), true));
            // Each row becomes the box around its chars: x 10 to 150 (110 + 40) and its own
            // 40-pixel height.
            Assert.Equal(new List<Rectangle> { new Rectangle(10, 10, 140, 40), new Rectangle(10, 70, 140, 40) }, arrange.getLineList(arrangeList));
            List<List<Rectangle>> scattered = new List<List<Rectangle>> { new List<Rectangle> { new Rectangle(10, 0, 10, 10), new Rectangle(30, 100, 10, 10) } };
            // The two boxes of the scattered row share no vertical range (y 0-10 and 100-110), so
            // no line is made for it at all.
            Assert.Empty(arrange.getLineList(scattered));
        }

        // a char at the left edge of the page, x = 0, is not the "none found" of the search
        static List<Rectangle> edgeRow() { return new List<Rectangle> { c(50, 10), c(0, 12) }; }
        /// <summary>
        /// These two boxes overlap in x (2-42 and 0-40), so they form one column even though the
        /// lower one starts at 0.
        /// </summary>
        static List<Rectangle> edgeCol() { return new List<Rectangle> { c(2, 10), c(0, 60) }; }

        [Fact]
        public void ACharAtTheLeftEdgeStaysInItsRowAndColumn()
        {
            // Every arranger, by row and by column, must put the two edge boxes in a single group.
            Assert.Single(new RectArrange().arrangeRect(edgeRow(), 40, 40, false));
            Assert.Single(new RectArrange().arrangeRect(edgeCol(), 40, 40, true));
            Assert.Single(new RectArrangeNew().arrangeRect(edgeRow(), 40, 40, false));
            Assert.Single(new RectArrangeNew().arrangeRect(edgeCol(), 40, 40, true));
            Assert.Single(new RectArrangeForAnalysisGoogleResult().arrangeRect(edgeRow(), 40, 40, false));
            Assert.Single(new RectArrangeForAnalysisGoogleResult().arrangeRect(edgeCol(), 40, 40, true));
            Assert.Single(new RectArrangeForSizeEstimate().arrangeRect(edgeRow(), false));
            Assert.Single(new RectArrangeForSizeEstimate().arrangeRect(edgeCol(), true));
            Assert.Single(new RectArrangeLine().arrangeRect(edgeRow(), false));
            Assert.Single(new RectArrangeLine().arrangeRect(edgeCol(), true));
            Assert.Single(new RectArrangeFamilyTreeGraphNode().arrangeRectByRow(edgeRow()));
            Assert.Single(new RectArrangeFamilyTreeGraphNode().arrangeRectByCol(edgeCol()));
        }

        [Fact]
        public void ArrangesTheNodesOfAFamilyTree()
        {
            // a and b both end at y 50, and d and e both end at y 240, though their tops differ.
            // That makes two rows.
            Rectangle a = new Rectangle(10, 10, 40, 40), b = new Rectangle(100, 20, 40, 30);
            Rectangle d = new Rectangle(10, 200, 40, 40), e = new Rectangle(100, 210, 40, 30);
            RectArrangeFamilyTreeGraphNode arrange = new RectArrangeFamilyTreeGraphNode();
            List<List<Rectangle>> rowList = arrange.arrangeRectByRow(new List<Rectangle> { d, a, e, b });
            // In this arranger each row lists the right box first: b before a, and e before d.
            Assert.Equal(new List<List<Rectangle>> { new List<Rectangle> { b, a }, new List<Rectangle> { e, d } }, rowList);
            List<float> rowCoord = arrange.getRowCoord(rowList);
            // Each row's coordinate is the shared bottom edge of its boxes, and 240 - 50 gives the
            // largest row distance, 190.
            Assert.Equal(new List<float> { 50, 240 }, rowCoord);
            Assert.Equal(190f, RectArrangeFamilyTreeGraphNode.getMaxRowDistance(rowCoord));
            Assert.Equal(new List<List<Rectangle>> { new List<Rectangle> { b, e }, new List<Rectangle> { a, d } },
                arrange.arrangeRectByCol(new List<Rectangle> { d, a, e, b }));
            int row, col;
            arrange.getRowAndCol(rowList, out row, out col);
            Assert.Equal(2, col);
        }
    }
}
