/*
 * Places four rects 10 pixels from a 40x40 centre rect on each side, plus one far away, and checks
 * the side-by-side neighbour queries of RectNeighBour and the part searches of RectSearch against
 * that layout. One test points the static Para.debugDir at a fresh folder so that the search
 * methods' debug pictures can be checked, and restores the old folder afterwards.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using DllGetPara;
using Xunit;

namespace Rect.Tests
{
    public class RectNeighbourTest
    {
        static readonly Rectangle center = new Rectangle(100, 100, 40, 40);
        /// <summary>
        /// left ends at x 90 and right starts at 150, each 10 from the centre; right is also
        /// shifted down 5.
        /// </summary>
        static readonly Rectangle left = new Rectangle(50, 100, 40, 40), right = new Rectangle(150, 105, 40, 40);
        /// <summary>
        /// top ends at y 90 and bottom starts at 150, each 10 away; bottom is shifted right 2.
        /// </summary>
        static readonly Rectangle top = new Rectangle(100, 50, 40, 40), bottom = new Rectangle(102, 150, 40, 40);
        static readonly Rectangle far = new Rectangle(400, 400, 40, 40);
        static readonly List<Rectangle> page = new List<Rectangle> { left, right, top, bottom, far };

        [Fact]
        public void FindsTheNeighboursOnEachSide()
        {
            Rectangle neighbour;
            // Neighbours come back top before bottom and, on the next line, left before right.
            Assert.Equal(new List<Rectangle> { top, bottom }, RectNeighBour.getVerticalNeighbour(page, center, 40, 20));
            Assert.Equal(new List<Rectangle> { left, right }, RectNeighBour.getHorizonNeighbour(page, center, 40, 20));
            Assert.True(RectNeighBour.hasNeighbourLeft(page, center, 20, 40, out neighbour));
            Assert.Equal(left, neighbour);
            Assert.True(RectNeighBour.hasNeighbourRight(page, center, 20, 40, out neighbour));
            Assert.Equal(right, neighbour);
            Assert.True(RectNeighBour.hasNeighbourTop(page, center, 20, out neighbour));
            Assert.True(RectNeighBour.hasNeighbourBottom(page, center, 20, 40, out neighbour));
            // With a limit of 5, the 10-pixel gap to bottom is too wide.
            Assert.False(RectNeighBour.hasNeighbourBottom(page, center, 5, out neighbour));
            Assert.True(RectNeighBour.isNeighbour(page, center, 11));
            Assert.False(RectNeighBour.isNeighbour(new List<Rectangle> { far }, center, 11));
            // All four sides are within 11 and far is not, so the count is 4.
            Assert.Equal(4, RectNeighBour.getNeighbourCount(page, center, 11));
        }

        [Fact]
        public void ANarrowLeftNeighbourCountsAMiddleOneIsNoise()
        {
            Rectangle neighbour;
            // A 5-wide rect ending 5 pixels short of the centre's left edge counts as a left
            // neighbour.
            Assert.True(RectNeighBour.hasNeighbourLeft(new List<Rectangle> { new Rectangle(90, 100, 5, 40) }, center, 20, 40, out neighbour));
            // A 15-wide rect ending exactly at the centre's left edge is rejected when the extra
            // 40 is passed, but accepted by the overload without it.
            Assert.False(RectNeighBour.hasNeighbourLeft(new List<Rectangle> { new Rectangle(85, 100, 15, 40) }, center, 20, 40, out neighbour));
            Assert.True(RectNeighBour.hasNeighbourLeft(new List<Rectangle> { new Rectangle(85, 100, 15, 40) }, center, 20, out neighbour));
        }

        [Fact]
        public void SearchesJoinTheTwoPartsOfACharAndSaveAPicture()
        {
            string oldDir = Para.debugDir;
            Para.debugDir = TestPage.newFolder();
            try
            {
                Rectangle thinPart = new Rectangle(10, 10, 25, 100), widePart = new Rectangle(40, 10, 60, 100);
                Rectangle other = new Rectangle(300, 10, 100, 100);
                // page is the string TestPage.draw returns for a 500x200 drawing of the three
                // rects.
                string page = TestPage.draw(500, 200, new List<Rectangle> { thinPart, widePart, other });
                // The parts 10..35 and 40..100 are 5 apart and come back joined as (10,10,90,100),
                // after the untouched other rect.
                Assert.Equal(new List<Rectangle> { other, new Rectangle(10, 10, 90, 100) },
                    RectSearch.getSpecialChinesePart_door(page, new List<Rectangle> { thinPart, widePart, other }, 100));
                // The debug picture named after the search method must appear in the swapped debug
                // folder.
                Assert.True(File.Exists(Path.Combine(Para.debugDir, "getSpecialChinesePart_door_after_1_1.png")));
                Assert.Equal(new List<Rectangle> { other, new Rectangle(10, 10, 90, 100) },
                    RectSearch.getSpecialChinesePart_LeftRightStruct(page, new List<Rectangle> { thinPart, widePart, other }, 100));
                Assert.True(File.Exists(Path.Combine(Para.debugDir, "getSpecialChinesePart_LeftRightStruct_after_1_1.png")));
            }
            finally
            {
                Para.debugDir = oldDir;
            }
        }

        [Fact]
        public void SearchesThreeStrokesLittleRectsAndTheNearestRightRect()
        {
            Rectangle s1 = new Rectangle(0, 0, 10, 100), s2 = new Rectangle(45, 0, 10, 100), s3 = new Rectangle(90, 0, 10, 100);
            // Three 10-wide strokes spaced 35 apart are returned as found; moving the third to x
            // 150 leaves a gap of 85 and nothing is found.
            Assert.Equal(new List<Rectangle> { s1, s2, s3 }, RectSearch.getSpecialChinesePart_CuanZhou(new List<Rectangle> { s1, s2, s3 }, 100));
            Assert.Empty(RectSearch.getSpecialChinesePart_CuanZhou(new List<Rectangle> { s1, s2, new Rectangle(150, 0, 10, 100) }, 100));

            Rectangle large = new Rectangle(0, 0, 100, 100), inside = new Rectangle(20, 20, 10, 10), touching = new Rectangle(0, 20, 10, 10);
            List<Rectangle> list = new List<Rectangle> { large, inside, touching };
            // touching shares large's left edge at x 0 and is excluded, as is large itself; only
            // inside, clear on all sides, is returned.
            Assert.Equal(new List<Rectangle> { inside }, RectSearch.getLittleRectInLargeRect(list, large));
            Assert.Equal(new List<Rectangle> { inside }, RectSearch.getRealLittleRectInLargeRect(list, large));
            // The rect at (5,40) is also inside large but is excluded by this variant, which
            // returns only inside.
            Assert.Equal(new List<Rectangle> { inside },
                RectSearch.getRealLittleRectInLargeRectForFindKeyPosition(new List<Rectangle> { inside, touching, new Rectangle(5, 40, 10, 10) }, large));
            // inside starts 10 pixels right of touching, within 20, so it is kept, while far is
            // not.
            Assert.Equal(new List<Rectangle> { inside }, RectSearch.getAroundRectList(new List<Rectangle> { inside, far }, new List<Rectangle> { touching }, 20));

            Rectangle near = new Rectangle(160, 100, 20, 40);
            // right starts 10 past the centre's right edge at 140 and near starts 20 past it, so
            // right is nearest; left and top are not to the right.
            Assert.Equal(right, RectSearch.getNearestRightRect(new List<Rectangle> { near, right, left, top }, new Rectangle(100, 100, 40, 40)));
        }
    }
}
