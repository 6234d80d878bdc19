/*
 * Checks the distance, overlap, containment and empty-space routines of RectDistance and
 * RectExplore against small rectangles whose answers can be worked out by hand. Most cases measure
 * against the shared 10x10 rectangle at the origin. The asserted values pin down edge rules, such
 * as touching counting as overlap and inclusive far edges.
 */
using System.Collections.Generic;
using System.Drawing;
using Xunit;

namespace Rect.Tests
{
    public class RectDistanceTest
    {
        /// <summary>
        /// Reference rectangle spanning 0..10 on both axes, with centre (5,5).
        /// </summary>
        static readonly Rectangle a = new Rectangle(0, 0, 10, 10);

        [Fact]
        public void MeasuresDistancesAndOverlapsOfRects()
        {
            // Centres (5,5) and (35,45) differ by 30 and 40, giving the 3-4-5 distance of 50.
            Assert.Equal(50f, RectDistance.calCenterDistance(a, new Rectangle(30, 40, 10, 10)));
            List<Rectangle> list = new List<Rectangle> { new Rectangle(25, 3, 10, 10), new Rectangle(2, 30, 10, 10) };
            // The expected 15 is an edge gap, not a centre distance: the first rect starts at x
            // 25, 15 past a's right edge 10, and the second starts at y 30, 20 below a's bottom.
            Assert.Equal(15f, RectDistance.getMinDistance(list, a));
            // Passes with a limit of 16 but not 15, so the minimum gap of 15 must be strictly
            // below the limit.
            Assert.True(RectDistance.testDistance(list, a, 16));
            Assert.False(RectDistance.testDistance(list, a, 15));
            // Spans 5..15 and 0..10 share 5..10, so the overlap is 5 even though the rects lie on
            // different rows.
            Assert.Equal(5f, RectDistance.getXCoordOverlapLength(new Rectangle(5, 20, 10, 10), a));
            // Disjoint spans give 0, not a negative gap.
            Assert.Equal(0f, RectDistance.getXCoordOverlapLength(a, new Rectangle(20, 0, 10, 10)));
            // Vertical spans 0..20 and 8..12 overlap by the full 4 of the smaller one.
            Assert.Equal(4f, RectDistance.getYCoordOverlapLength(new Rectangle(0, 0, 10, 20), new Rectangle(5, 8, 10, 4)));
            // The far corner (10,10) counts as inside, so the right and bottom edges are
            // inclusive, while (11,5) is one pixel past.
            Assert.True(RectDistance.isPointInRect(a, new Point(10, 10)));
            Assert.False(RectDistance.isPointInRect(a, new Point(11, 5)));
        }

        [Fact]
        public void CalDistanceOfOverlappingStackedSideBySideAndDiagonalRects()
        {
            Assert.Equal(0, RectDistance.calDistance(a, new Rectangle(5, 5, 10, 10)));
            // Gaps of 3 on x (13-10) and 4 on y (14-10) combine diagonally to 5.
            Assert.Equal(5, RectDistance.calDistance(a, new Rectangle(13, 14, 10, 10)), 3);
            // Gaps of 190 on both axes give 190 times the square root of 2, about 268.7.
            Assert.Equal(268.7, RectDistance.calDistance(a, new Rectangle(200, 200, 10, 10)), 1);
            // A rect starting at x 10 shares a's right edge and counts as overlapping, while one
            // starting at 11 does not.
            Assert.True(RectDistance.areTwoRectsOverlapped(a, new Rectangle(10, 0, 5, 5)));
            Assert.False(RectDistance.areTwoRectsOverlapped(a, new Rectangle(11, 0, 5, 5)));
        }

        [Fact]
        public void InsideAndOutsideWithAndWithoutEdges()
        {
            Rectangle inner = new Rectangle(2, 2, 5, 5);
            Rectangle onEdge = new Rectangle(0, 2, 5, 5);
            // isInOut accepts containment in either argument order and accepts a shared edge, as
            // onEdge shares x 0 with a.
            Assert.True(RectDistance.isInOut(a, inner));
            Assert.True(RectDistance.isInOut(inner, a));
            Assert.True(RectDistance.isInOut(a, onEdge));
            Assert.False(RectDistance.isInOut(a, new Rectangle(5, 5, 10, 10)));
            // The Rigid variants reject a shared edge, so onEdge fails where inner, 2 pixels clear
            // on every side, passes.
            Assert.True(RectDistance.isRigidInOut(inner, a));
            Assert.False(RectDistance.isRigidInOut(a, onEdge));
            Assert.True(RectDistance.isRigidRect2InRect1(a, inner));
            Assert.False(RectDistance.isRigidRect2InRect1(inner, a));
            Assert.True(RectDistance.isRect2InRect1(a, onEdge));
            Assert.False(RectDistance.isRect2InRect1(onEdge, a));
            // Only a holds inner strictly, which is enough; onEdge alone does not contain it.
            Assert.True(RectDistance.isRigidRectInRectList(new List<Rectangle> { onEdge, a }, inner));
            Assert.False(RectDistance.isRigidRectInRectList(new List<Rectangle> { a }, onEdge));
        }

        [Fact]
        public void ExploresTheEmptySpaceBetweenTheParts()
        {
            Rectangle charRect = new Rectangle(0, 0, 100, 100);
            List<Rectangle> leftRight = new List<Rectangle> { new Rectangle(0, 0, 30, 100), new Rectangle(70, 0, 30, 100) };
            List<Rectangle> upDown = new List<Rectangle> { new Rectangle(0, 0, 100, 20), new Rectangle(0, 80, 100, 20) };
            // From (50,50) the empty run lies between the left part ending at 30 and the right
            // part starting at 70, giving 40.
            Assert.Equal(40f, RectExplore.horizonExploreEmpytWidth(charRect, leftRight, new Point(50, 50), 1));
            // The vertical run between the top part ending at 20 and the bottom part starting at
            // 80 is 60.
            Assert.Equal(60f, RectExplore.verticalExploreEmpytHeight(charRect, upDown, new Point(50, 50), 1));
            // a point on a part has no empty space; with nothing to the right it runs out of the char
            Assert.Equal(0f, RectExplore.horizonExploreEmpytWidth(charRect, leftRight, new Point(10, 50), 1));
            // With only the left part, the expected 71 is one more than the 70 from that part's
            // right edge 30 to the char's right edge 100.
            Assert.Equal(71f, RectExplore.horizonExploreEmpytWidth(charRect, leftRight.GetRange(0, 1), new Point(50, 50), 1));
        }
    }
}
