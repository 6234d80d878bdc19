/*
 * Runs the mark-detection routines of RectGetComma over rows and columns of 40x40 chars with small
 * marks placed in the gaps. It checks the returned rects, the Comma records handed back through
 * the out list, and the lookups on that list. Further cases cover merging paired quote marks,
 * picking out one- and three-stroke shapes, and marks found by comparing origin rects with final
 * chars.
 */
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using Xunit;

namespace Rect.Tests
{
    public class RectGetCommaTest
    {
        [Fact]
        public void FindsACommaAtTheBottomAndAMarkAtTheTopOfARow()
        {
            Rectangle comma = new Rectangle(92, 132, 6, 8), topMark = new Rectangle(142, 100, 6, 8);
            Rectangle char1 = new Rectangle(50, 100, 40, 40);
            // Chars run 0..40, 50..90 and 100..140 on the row 100..140; the comma sits in the
            // 90..100 gap with its bottom at the row bottom 140, and topMark follows the last char
            // at the row top.
            List<Rectangle> row = new List<Rectangle> { new Rectangle(0, 100, 40, 40), char1, new Rectangle(100, 100, 40, 40), comma, topMark };
            List<Comma> commaPosList;
            // The out list holds one Comma per returned rect, in the same order.
            Assert.Equal(new List<Rectangle> { comma, topMark }, RectGetComma.getCommaList(row, 40, 40, out commaPosList));
            Assert.True(commaPosList[0].isBottom);
            // The recorded average height is the 40 passed in.
            Assert.Equal(40f, commaPosList[0].averageHeight);
            Assert.False(commaPosList[1].isBottom);
            Assert.True(RectGetComma.checkIsComma(commaPosList, comma));
            Assert.False(RectGetComma.checkIsComma(commaPosList, char1));
            // getCommaInfo returns the very Comma object held in the list, and null for a rect
            // that is not a comma.
            Assert.Same(commaPosList[1], RectGetComma.getCommaInfo(commaPosList, topMark));
            Assert.Null(RectGetComma.getCommaInfo(commaPosList, char1));
        }

        [Fact]
        public void CommasOfColumnsAndDoubleQuotes()
        {
            Rectangle comma = new Rectangle(132, 92, 6, 6);
            // In this column of chars at y 0..40, 50..90 and 100..140, the comma lies at the right
            // of the 90..100 gap, ending at y 98.
            List<Rectangle> column = new List<Rectangle> { new Rectangle(100, 0, 40, 40), new Rectangle(100, 50, 40, 40), new Rectangle(100, 100, 40, 40), comma };
            List<Comma> commaPosList;
            Assert.Equal(new List<Rectangle> { comma }, RectGetComma.getOldArrangeCommaList(column, 40, 40, out commaPosList));
            Assert.True(commaPosList[0].isBottom);

            Rectangle a = new Rectangle(0, 0, 4, 8), b = new Rectangle(6, 0, 4, 8), c = new Rectangle(100, 0, 4, 8);
            commaPosList = new List<Comma> { new Comma { rect = a }, new Comma { rect = b }, new Comma { rect = c } };
            List<Rectangle> rectList = new List<Rectangle> { a, b, c };
            // a and b are 2 pixels apart and merge into their union (0,0,10,8), while c, far away,
            // is kept on its own; the merged rect comes after c.
            Assert.Equal(new List<Rectangle> { c, new Rectangle(0, 0, 10, 8) }, RectGetComma.combineDoubleQuota(ref commaPosList, ref rectList, 40));
            // The ref list is replaced by the same result.
            Assert.Equal(new List<Rectangle> { c, new Rectangle(0, 0, 10, 8) }, rectList);
        }

        [Fact]
        public void SmallMarksStrokesAndAloneOriginRects()
        {
            Rectangle one = new Rectangle(0, 0, 30, 4), verticalOne = new Rectangle(50, 0, 4, 30), narrow = new Rectangle(100, 0, 20, 30);
            List<Rectangle> list = new List<Rectangle> { one, verticalOne, narrow, new Rectangle(200, 0, 40, 40) };
            // one is flat at 30x4 and verticalOne is upright at 4x30, so each list picks just one
            // of them.
            Assert.Equal(new List<Rectangle> { one }, RectGetComma.getChineseOneList(list, 40, 40));
            Assert.Equal(new List<Rectangle> { verticalOne }, RectGetComma.getVerticalOneList(list, 40, 40));
            // The result holds the upright stroke and the 20x30 rect, both narrower than the 40
            // char width; the flat stroke and the full-size char are excluded.
            Assert.Equal(new List<Rectangle> { verticalOne, narrow }, RectGetComma.getPossibleNoChineseList(list, 40, 40));
            Assert.True(RectGetComma.checkIsChineseOne(list, one));
            // A null list gives false rather than an exception.
            Assert.False(RectGetComma.checkIsChineseOne(null, one));

            List<Rectangle> three = new List<Rectangle> { new Rectangle(0, 0, 30, 4), new Rectangle(0, 15, 30, 4), new Rectangle(0, 30, 38, 4) };
            // Three flat strokes stacked 15 apart are merged into their union, 38 wide and 34
            // high.
            Assert.Equal(new List<Rectangle> { new Rectangle(0, 0, 38, 34) }, RectGetComma.getChineseThreeList(three, 40, 40, null));

            Rectangle alone = new Rectangle(500, 500, 5, 5), onChar = new Rectangle(10, 10, 5, 5), nearChar = new Rectangle(60, 10, 5, 5);
            List<Rectangle> finalList = new List<Rectangle> { new Rectangle(0, 0, 40, 40) };
            // alone, far from any char, and nearChar, 20 pixels right of the char, are reported;
            // onChar lies inside the final char and the char itself is in finalList, so neither
            // is.
            Assert.Equal(new List<Rectangle> { alone, nearChar },
                RectGetComma.getCommaListFromCompareOrignRectList(new List<Rectangle> { alone, onChar, nearChar, finalList[0] }, finalList, 1000, 1000, 40));
        }
    }
}
