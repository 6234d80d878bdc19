/*
 * Checks the part-joining classes one at a time on hand-built boxes. These cover upper and lower
 * or left and right halves of Chinese chars, the dot of an i, the two dots of a colon, a large
 * part with a small one, and the boxes lying between commas. Also checked are the tests that flag
 * a mark joined with a char as wrong. Results are compared as whole ordered lists, so the order
 * each step returns rects in is checked too.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;
using static Rect.Tests.RectCombineTest;

namespace Rect.Tests
{
    public class RectCombinePartsTest
    {
        /// <summary>
        /// dot spans y 10-16 and body y 18-40 in the same 4-wide column. Their bounding box is i,
        /// (30, 10, 4, 30).
        /// </summary>
        static readonly Rectangle h = new Rectangle(10, 10, 15, 30), dot = new Rectangle(30, 10, 4, 6), body = new Rectangle(30, 18, 4, 22);
        static readonly Rectangle n = new Rectangle(40, 18, 20, 22), o = new Rectangle(64, 18, 20, 22), i = new Rectangle(30, 10, 4, 30);

        static List<Rectangle> splitChinese(bool isOldArrange, List<Rectangle> page, out float averageWidth, out float averageHeight)
        {
            // Passes no picture and no debug folder, with both logs off.
            return RectCombineSplitChinese.combineSplitChinese(isOldArrange, page, new List<Rectangle>(page), TestPage.storeDetailRects(page),
                out averageWidth, out averageHeight, null, false, false, null);
        }

        [Fact]
        public void JoinsUpperAndLowerPartsInColumnsAndLeftAndRightPartsInRows()
        {
            float averageWidth, averageHeight;
            Rectangle below = new Rectangle(60, 100, 40, 40);
            // With isOldArrange true, the upper and lower parts join into a 40x40 box, listed
            // after the untouched below. Every box left is 40x40, which gives the averages of 40.
            Assert.Equal(new List<Rectangle> { below, upperLower }, splitChinese(true, new List<Rectangle> { upper, lower, below }, out averageWidth, out averageHeight));
            Assert.Equal(40f, averageWidth);
            Assert.Equal(40f, averageHeight);
            // With isOldArrange false, the left and right parts join instead.
            Assert.Equal(new List<Rectangle> { whole, leftRight }, splitChinese(false, new List<Rectangle> { left, right, whole }, out averageWidth, out averageHeight));
            List<Rectangle> page = new List<Rectangle> { upper, lower, below };
            Assert.Equal(new List<Rectangle> { below, upperLower },
                RectCombineSplitChinese.combineUpDownSplitChinese(true, page, new List<Rectangle>(page), TestPage.storeDetailRects(page), out averageWidth, out averageHeight, null, false, false, null));
            page = new List<Rectangle> { left, right, whole };
            Assert.Equal(new List<Rectangle> { whole, leftRight },
                RectCombineSplitChinese.combineLeftRightSplitChinese(false, page, new List<Rectangle>(page), TestPage.storeDetailRects(page), out averageWidth, out averageHeight, null, false, false, null));
        }

        [Fact]
        public void JoinsTheDotOfAnIAndTheDotsOfAColon()
        {
            List<Rectangle> page = new List<Rectangle> { h, dot, body, n, o };
            string bg = TestPage.draw(100, 60, page), id = TestPage.storeDetailRects(page), debugDir = TestPage.newFolder();
            float averageWidth, averageHeight;
            // The dot and body join into i, appended after h, n and o.
            Assert.Equal(new List<Rectangle> { h, n, o, i },
                RectCombineSplitChinese.combineEnglish_IJ(page, new List<Rectangle>(page), id, out averageWidth, out averageHeight, bg, false, false, debugDir));
            // The averages equal the size of n and o, 20x22.
            Assert.Equal(20f, averageWidth);
            Assert.Equal(22f, averageHeight);
            // the mixed form gives the rects it was handed followed by the joined ones
            Assert.Equal(new List<Rectangle> { h, dot, body, n, o, h, n, o, i },
                RectCombineSplitChinese.combineEnglish_IJ_mix(page, new List<Rectangle>(page), TestPage.storeDetailRects(page), bg, false, false, debugDir, 30));

            // The two 4x4 dots, 6 apart in y, join into one box from y 10 to 24, placed after the
            // char.
            Rectangle dot1 = new Rectangle(10, 10, 4, 4), dot2 = new Rectangle(10, 20, 4, 4), ch = new Rectangle(30, 10, 30, 30);
            List<Rectangle> colon = new List<Rectangle> { dot1, dot2, ch };
            Assert.Equal(new List<Rectangle> { ch, new Rectangle(10, 10, 4, 14) },
                RectCombineSplitChinese.combingetLowAndThinRect_colon(colon, TestPage.storeDetailRects(colon), new List<Rectangle>(colon), 30, bg, false, false, debugDir));
        }

        [Fact]
        public void JoinsGiantAndLittleParts()
        {
            // giant (y 0-36) and little (y 38-42) join to 42 high. little1 and little2 (y 0-15 and
            // 20-35) join to (100, 0, 30, 35).
            Rectangle giant = new Rectangle(0, 0, 40, 36), little = new Rectangle(0, 38, 40, 4), other = new Rectangle(200, 0, 40, 40);
            Rectangle little1 = new Rectangle(100, 0, 30, 15), little2 = new Rectangle(100, 20, 30, 15);
            // Result order: the giant join, then the untouched box, then the little pair.
            Assert.Equal(new List<Rectangle> { new Rectangle(0, 0, 40, 42), other, new Rectangle(100, 0, 30, 35) },
                RectCombineGiantAndLittle.upDownCombineGiantAndLittle(new List<Rectangle> { giant, little, little1, little2, other }, 40, null, false, false, null));

            Rectangle wide = new Rectangle(0, 0, 50, 40), narrow = new Rectangle(52, 0, 30, 40);
            // The 50-wide and 30-wide parts, 2 apart, join to 82 wide.
            Assert.Equal(new List<Rectangle> { other, new Rectangle(0, 0, 82, 40) },
                RectCombineGiantAndLittle.leftRightCombineGiantAndLittle(new List<Rectangle> { wide, narrow, other }, 40, null, false, false, null));
            // Two 15-wide halves with a gap of 2 join to (0, 0, 32, 30).
            Assert.Equal(new List<Rectangle> { other, new Rectangle(0, 0, 32, 30) },
                RectCombineGiantAndLittle.horizonCombineLittleAndLittle(new List<Rectangle> { new Rectangle(0, 0, 15, 30), new Rectangle(17, 0, 15, 30), other }, 40, null, false, false, null));
        }

        [Fact]
        public void JoinsTheRectsBetweenCommas()
        {
            Rectangle a = new Rectangle(10, 10, 40, 40), b = new Rectangle(60, 10, 40, 40), mark = new Rectangle(105, 42, 5, 8);
            Rectangle c = new Rectangle(120, 10, 40, 40), d = new Rectangle(170, 10, 40, 40);
            // The input is out of order. a and b join to span x 10-100 and c and d to span x
            // 120-210, and the comma stays between them in left-to-right order.
            Assert.Equal(new List<Rectangle> { new Rectangle(10, 10, 90, 40), mark, new Rectangle(120, 10, 90, 40) },
                RectCombineRectBetweenComma.CombineRectBetweenComma(new List<Rectangle> { d, mark, a, c, b }, new List<Rectangle> { mark }));
            // a row that ends in a comma gets no empty rect after it
            Assert.Equal(new List<Rectangle> { a, mark }, RectCombineRectBetweenComma.CombineRectBetweenComma(new List<Rectangle> { mark, a }, new List<Rectangle> { mark }));
        }

        [Fact]
        public void ChecksForWrongCombinesOfMarksAndChars()
        {
            Rectangle ch = new Rectangle(10, 10, 40, 40);
            // A small mark beside the char at mid height (y 25-31) counts as a wrong join. One low
            // at y 42-50 does not.
            Assert.True(RectCheckConditionCombine.isShortMiddlePointAndCharWrongCombine(ch, new Rectangle(55, 25, 6, 6), 40, 40));
            Assert.False(RectCheckConditionCombine.isShortMiddlePointAndCharWrongCombine(ch, new Rectangle(55, 42, 6, 8), 40, 40));
            Rectangle part = new Rectangle(10, 10, 20, 40);
            // For a part of a char it is the reverse: the low mark is the wrong join and the
            // mid-height one is not.
            Assert.True(RectCheckConditionCombine.isShortCommaAndPartCharWrongCombine(part, new Rectangle(35, 42, 6, 8), 40, 40));
            Assert.False(RectCheckConditionCombine.isShortCommaAndPartCharWrongCombine(part, new Rectangle(35, 25, 6, 6), 40, 40));
            // A low mark beside a whole char (y 42-50, within its 10-50) is wrong. One entirely
            // below the char's bottom at 50 is not.
            Assert.True(RectCheckConditionCombine.isShortCommaAndCharWrongCombine(ch, new Rectangle(55, 42, 6, 8), 40, 40));
            Assert.False(RectCheckConditionCombine.isShortCommaAndCharWrongCombine(ch, new Rectangle(55, 60, 6, 8), 40, 40));
            Rectangle bar = new Rectangle(10, 10, 8, 40);
            // The high mark 12 pixels right of the bar's edge at 18 counts as wrong. At a gap of 2
            // it does not.
            Assert.True(RectCheckConditionCombine.isExclamationMarkAndQuotaWrongCombine(bar, new Rectangle(30, 12, 6, 10), 40, 40));
            Assert.False(RectCheckConditionCombine.isExclamationMarkAndQuotaWrongCombine(bar, new Rectangle(20, 12, 6, 10), 40, 40));
            Rectangle mark = new Rectangle(0, 0, 6, 6);
            // A second 6x6 mark offset diagonally by 20 is wrong. One 2 pixels to the right on the
            // same line is not.
            Assert.True(RectCheckConditionCombine.isHorizonCommaAndCommaWrongCombine(mark, new Rectangle(20, 20, 6, 6), 40, 40));
            Assert.False(RectCheckConditionCombine.isHorizonCommaAndCommaWrongCombine(mark, new Rectangle(8, 0, 6, 6), 40, 40));
            // A flat mark beside the char at its top (y 10-14) is wrong. At mid height (y 28-32)
            // it is not.
            Assert.True(RectCheckConditionCombine.isHorizonCommaAndCharWrongCombine(ch, new Rectangle(52, 10, 10, 4)));
            Assert.False(RectCheckConditionCombine.isHorizonCommaAndCharWrongCombine(ch, new Rectangle(52, 28, 10, 4)));
        }
    }
}
