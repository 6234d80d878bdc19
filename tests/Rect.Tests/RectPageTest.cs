/*
 * Checks page-level measures over fixed rect lists: averages and totals from RectStatistic and
 * IntervalUtil, row-or-column layout from RectCalArrange, the split point of a two-page spread
 * from CheckMultiPage, moving and zooming, and the edge-point and detail-point helpers. The
 * expected values are worked by hand from the rects. Some calls also write a debug picture or
 * register detail points under a fresh key, and the tests check for or isolate those side effects.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DllDetailRect;
using DllGetPara;
using Xunit;

namespace Rect.Tests
{
    public class RectPageTest
    {
        /// <summary>
        /// Three char-like rects, a 5x8 mark and a 200x4 line, so the averages are pulled off the
        /// char size.
        /// </summary>
        static readonly List<Rectangle> page = new List<Rectangle>
        {
            new Rectangle(0, 0, 40, 40), new Rectangle(50, 10, 44, 48), new Rectangle(100, 20, 36, 32),
            new Rectangle(140, 50, 5, 8), new Rectangle(0, 100, 200, 4)
        };

        // two columns of 30x30 chars, 10 apart in a column and 70 apart between columns
        static List<Rectangle> columns(bool transpose)
        {
            List<Rectangle> list = new List<Rectangle>();
            for (int x = 100; x <= 200; x += 100)
                for (int y = 0; y <= 120; y += 40)
                    list.Add(transpose ? new Rectangle(y, x, 30, 30) : new Rectangle(x, y, 30, 30));
            return list;
        }

        [Fact]
        public void StatisticsOfAPage()
        {
            // Xs 0, 50, 100, 140 and 0 sum to 290, and 290 / 5 = 58; the Ys sum to 180, giving 36.
            Assert.Equal(58f, RectStatistic.getAverageX(page));
            Assert.Equal(36f, RectStatistic.getAverageY(page));
            // The widths sum to 325, and 325 / 5 = 65; with the count 2 only the first two, 40 and
            // 44, are averaged, giving 42.
            Assert.Equal(65f, RectStatistic.getAverageWidth(page));
            Assert.Equal(42f, RectStatistic.getAverageWidth(page, 2));
            // The heights sum to 132, and 132 / 5 = 26.4.
            Assert.Equal(26.4f, RectStatistic.getAverageHeight(page), 3);
            Assert.Equal(325f, RectStatistic.getTotalWidth(page));
            Assert.Equal(132f, RectStatistic.getTotalHeight(page), 3);
            // An empty list gives -1 rather than a division by zero.
            Assert.Equal(-1f, RectStatistic.getAverageX(new List<Rectangle>()));
            float pageWidth, pageHeight, averageWidth, averageHeight;
            RectStatistic.getPageSize(page, out pageWidth, out pageHeight);
            // The largest right edge is the line's 0 + 200, and the largest bottom is the line's
            // 100 + 4.
            Assert.Equal(200f, pageWidth);
            Assert.Equal(104f, pageHeight);
            Assert.Equal(40.6f, RectStatistic.isDirectoryOrLotsOfVoicePage(page, 40, 40), 3);
            // the comma and the line are not char shaped: they do not count
            RectStatistic.getAverageWidthAndHeight(page, new List<Rectangle>(), out averageWidth, out averageHeight, null, false, false);
            // The three char-shaped rects average (40+44+36)/3 = 40 wide and (40+48+32)/3 = 40
            // high.
            Assert.Equal(40f, averageWidth);
            Assert.Equal(40f, averageHeight);
        }

        [Fact]
        public void CharsMadeOfPartsSetTheAverageSize()
        {
            List<Rectangle> list = new List<Rectangle> { new Rectangle(0, 0, 40, 40), new Rectangle(100, 0, 20, 24) };
            List<Rectangle> originList = new List<Rectangle> { new Rectangle(2, 2, 10, 30), new Rectangle(20, 2, 15, 30) };
            float averageWidth, averageHeight;
            RectStatistic.getAverageWidthAndHeight(list, originList, out averageWidth, out averageHeight, null, false, false);
            // Only the 40x40 rect, made of two origin parts, sets the averages; the lone 20x24
            // rect does not.
            Assert.Equal(40f, averageWidth);
            Assert.Equal(40f, averageHeight);
            // no rect is char shaped: the averages are 0, as for no rects, not NaN
            RectStatistic.getAverageWidthAndHeight(new List<Rectangle> { new Rectangle(0, 0, 10, 40) }, new List<Rectangle>(), out averageWidth, out averageHeight, null, false, false);
            Assert.Equal(0f, averageWidth);
            Assert.Equal(0f, averageHeight);
        }

        [Fact]
        public void EstimatesTheCharSizeByProjection()
        {
            float averageWidth, averageHeight;
            List<Rectangle> row = new List<Rectangle> { new Rectangle(10, 10, 30, 40), new Rectangle(50, 10, 30, 40), new Rectangle(90, 10, 30, 40) };
            IntervalUtil.SimulateCharWidthOrHeight(row, 200, 100, out averageWidth, out averageHeight);
            // Each estimate is one more than the 30x40 size of the rects in the row.
            Assert.Equal(31f, averageWidth);
            Assert.Equal(41f, averageHeight);
            // runs of 10 pixels or less are not chars
            IntervalUtil.SimulateCharWidthOrHeight(new List<Rectangle> { new Rectangle(10, 10, 5, 50) }, 200, 100, out averageWidth, out averageHeight);
            Assert.Equal(0f, averageWidth);
            Assert.Equal(51f, averageHeight);
        }

        [Fact]
        public void TellsColumnsFromRows()
        {
            // Four chars stacked 10 apart in each of two columns 70 apart read as a column layout,
            // and the transposed rows do not.
            Assert.True(RectCalArrange.isOldArrange(columns(false), null, 30));
            Assert.False(RectCalArrange.isOldArrange(columns(true), null, 30));
            // Without a bitmap or size, two tall 10x30 rects still read as columns and a single
            // flat one does not.
            Assert.True(RectCalArrange.isOldArrange(new List<Rectangle> { new Rectangle(0, 0, 10, 30), new Rectangle(20, 0, 10, 30) }));
            Assert.False(RectCalArrange.isOldArrange(new List<Rectangle> { new Rectangle(0, 0, 30, 10) }));

            string picture = Path.Combine(GetPara.getTempDir(), "anyDirectionExecCombineRect_after_1_1.png");
            // The picture is deleted first so that the check after the call shows that passing a
            // bitmap made the call write it.
            File.Delete(picture);
            using (Bitmap bmp = new Bitmap(300, 300))
            {
                Assert.True(RectCalArrange.isOldArrange(columns(false), bmp, 30));
            }
            Assert.True(File.Exists(picture));

            Rectangle a = new Rectangle(0, 0, 10, 10), below = new Rectangle(5, 8, 10, 10), beside = new Rectangle(8, 5, 10, 10);
            // The upper and left rects are returned whichever argument they are passed as.
            Assert.Equal(a, RectCalArrange.getUpRect(below, a));
            Assert.Equal(below, RectCalArrange.getDownRect(a, below));
            Assert.Equal(a, RectCalArrange.getLeftRect(beside, a));
            Assert.Equal(beside, RectCalArrange.getRightRect(a, beside));
            // below is offset more down (8) than across (5), so it is vertical; beside is the
            // reverse.
            Assert.True(RectCalArrange.isVerticalDirection(a, below));
            Assert.False(RectCalArrange.isVerticalDirection(a, beside));
            Assert.True(RectCalArrange.isVerticalDirection(a, new Rectangle(0, 30, 10, 10)));
            Assert.False(RectCalArrange.isVerticalDirection(a, new Rectangle(30, 0, 10, 10)));
        }

        [Fact]
        public void FindsTheGapBetweenTwoPages()
        {
            List<Rectangle> twoPages = new List<Rectangle> { new Rectangle(50, 100, 350, 800), new Rectangle(600, 100, 350, 800) };
            // The pages span 50..400 and 600..950, and the 500 expected lies midway in the gap
            // between them; a single wide block or no rects gives -1.
            Assert.Equal(500, CheckMultiPage.checkMultiPage(twoPages, 1000));
            Assert.Equal(-1, CheckMultiPage.checkMultiPage(new List<Rectangle> { new Rectangle(50, 100, 900, 800) }, 1000));
            Assert.Equal(-1, CheckMultiPage.checkMultiPage(new List<Rectangle>(), 1000));
        }

        [Fact]
        public void MovesAndZoomsRects()
        {
            Assert.Equal(new List<Rectangle> { new Rectangle(11, 1, 3, 4) }, RectOffset.moveRectList(new List<Rectangle> { new Rectangle(1, 2, 3, 4) }, 10, -1));
            // A null list comes back as null.
            Assert.Null(RectOffset.moveRectList(null, 1, 1));
            // Halving (10,21,5,3) gives (5,10,2,1), so the fractions 10.5, 2.5 and 1.5 are cut
            // down.
            Assert.Equal(new List<Rectangle> { new Rectangle(5, 10, 2, 1) }, RectZoom.rectZoom(new List<Rectangle> { new Rectangle(10, 21, 5, 3) }, 0.5f));
            Assert.Equal(new Rectangle(20, 42, 10, 6), RectZoom.zoomRect(new Rectangle(10, 21, 5, 3), 2));
        }

        [Fact]
        public void ShapeAndEdgeOfAChar()
        {
            Rectangle rect = new Rectangle(5, 10, 3, 4);
            // One point per row down the left edge x 5, from y 10 to 13: four points for a height
            // of 4, without the bottom y 14.
            Assert.Equal(new List<Point> { new Point(5, 10), new Point(5, 11), new Point(5, 12), new Point(5, 13) },
                RectTriangleLine.getVerticalRectTriangleLineAllPoint(rect));

            string id = Guid.NewGuid().ToString();
            // A fresh GUID key keeps these detail points apart from those registered by other
            // tests.
            DetailRectUtil.setDetailRectList(id, new List<DetailRect> { new DetailRect(rect, new List<Point> { new Point(6, 11) }) });
            // The only detail point, (6,11), lies one pixel from the rect's top-left corner, and
            // the check reports false.
            Assert.False(RectShapeAnalysis.theForthAngleHavePoint(new List<Rectangle> { rect }, rect, id));
        }
    }
}
