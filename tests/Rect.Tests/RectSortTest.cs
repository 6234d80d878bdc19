/*
 * Checks the RectSort helpers against expected results. The list sorts order rectangles and lines
 * by X or Y and drop duplicates. The ref overloads reorder a pair in place and are chained, so
 * each call starts from the previous swap.
 */
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using Xunit;

namespace Rect.Tests
{
    public class RectSortTest
    {
        static Rectangle r(int x, int y) { return new Rectangle(x, y, 5, 5); }
        static Line line(float x, float y) { return new Line { p1 = new PointF(x, y) }; }

        [Fact]
        public void SortsRectsAndLinesDroppingDuplicates()
        {
            // The duplicate r(10,0) appears once, and ties on X are expected in Y order, 0 before
            // 5.
            Assert.Equal(new List<Rectangle> { r(10, 0), r(10, 5), r(30, 0) },
                RectSort.sortByX_Ascend(new List<Rectangle> { r(30, 0), r(10, 5), r(10, 0), r(10, 0) }));
            // The descending sort expects the exact reverse, so r(10,5) precedes r(10,0).
            Assert.Equal(new List<Rectangle> { r(30, 0), r(10, 5), r(10, 0) },
                RectSort.sortByX_Descend(new List<Rectangle> { r(10, 0), r(30, 0), r(10, 5), r(30, 0) }));
            Assert.Equal(new List<Rectangle> { r(0, 10), r(5, 10), r(0, 20) },
                RectSort.sortByY_Ascend(new List<Rectangle> { r(0, 20), r(5, 10), r(0, 10), r(0, 20) }));

            Line low = line(0, 30), high = line(5, 10);
            Assert.Equal(new List<Line> { high, low }, RectSort.sortByY_Ascend(new List<Line> { low, high }));
            Assert.Equal(new List<Line> { low, high }, RectSort.sortByX_Ascend(new List<Line> { high, low }));

            Rectangle r1 = new Rectangle(30, 0, 4, 9), r2 = new Rectangle(10, 20, 8, 3);
            // Starting from (30,0,4,9) and (10,20,8,3), the X sort swaps, the Y sort swaps back,
            // the width-descending sort swaps again and the height-descending sort swaps back,
            // leaving r1 as (30,0,4,9).
            RectSort.sortByX_Ascend(ref r1, ref r2);
            Assert.Equal(10, r1.X);
            RectSort.sortByY_Ascend(ref r1, ref r2);
            Assert.Equal(0, r1.Y);
            RectSort.sortByWidth_Descend(ref r1, ref r2);
            Assert.Equal(8, r1.Width);
            RectSort.sortByHeight_Descend(ref r1, ref r2);
            Assert.Equal(9, r1.Height);
            Assert.Equal(r1, RectSort.getMinWidthRect(r1, r2));
            Assert.Equal(r2, RectSort.getMinHeightRect(r1, r2));
            Assert.True(RectSort.absolutelyLarger(new Rectangle(0, 0, 9, 10), r1));
            // Width 4 equals r1's width, so the two are not strictly larger and the result is
            // false.
            Assert.False(RectSort.absolutelyLarger(new Rectangle(0, 0, 4, 10), r1));
        }
    }
}
