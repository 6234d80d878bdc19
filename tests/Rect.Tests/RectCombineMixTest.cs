/*
 * Runs the mixed combine and its vertical-text variant over the shared row page, then checks
 * single steps: joining a box inside another, side-by-side and near parts, upper and lower parts,
 * and two flat strokes. Para.debugDir is static, so each test instance points it at a new folder
 * and Dispose sets it back. xUnit builds a new instance for every test.
 */
using System.Collections.Generic;
using System.Drawing;
using DllGetPara;
using Xunit;
using static Rect.Tests.RectCombineTest;

namespace Rect.Tests
{
    // These combines save pictures of their steps into Para.debugDir: it points at a new folder.
    public class RectCombineMixTest : System.IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this keeps the value from before
        /// the constructor changes it.
        /// </summary>
        readonly string oldDir = Para.debugDir;
        public RectCombineMixTest() { Para.debugDir = TestPage.newFolder(); }
        public void Dispose() { Para.debugDir = oldDir; }

        static List<Rectangle> run(bool vertical)
        {
            List<Rectangle> page = rowPage(), allSplittedRectList;
            float averageWidth, averageHeight;
            // id is the key under which the page's detail rects are stored. bg is the page drawn
            // on a 300x100 picture.
            string id = TestPage.storeDetailRects(page), bg = TestPage.draw(300, 100, page), debugDir = TestPage.newFolder();
            return vertical
                ? RectCombineMixVertical.combineRect(page, rowPage(), out allSplittedRectList, id, 40, out averageWidth, out averageHeight, 40, 40, bg, false, false, debugDir, 300, 100)
                : RectCombineMix.combineRect(page, rowPage(), out allSplittedRectList, id, 40, out averageWidth, out averageHeight, 40, 40, bg, false, false, debugDir, 300, 100);
        }

        [Fact]
        public void MixedCombineJoinsUpperLowerAndLeftRightParts()
        {
            // The horizontal mix joins both broken chars but keeps stuck as one 80-wide rect.
            // Untouched rects come first, then the joined ones.
            Assert.Equal(new List<Rectangle> { whole, stuck, upperLower, leftRight, comma }, run(false));
        }

        [Fact]
        public void MixedStepsJoinInsideSideBySideAndNearRects()
        {
            Rectangle box = new Rectangle(0, 0, 40, 40), inside = new Rectangle(10, 10, 10, 10);
            string bg = TestPage.draw(100, 100, new List<Rectangle> { box });
            // inside (10-20 on both axes) lies within box, so only box remains. The
            // execInOutCombineRect form with the picture size gives the same result.
            Assert.Equal(new List<Rectangle> { box }, RectCombineMix.inOutCombine(bg, new List<Rectangle> { inside, box }));
            Assert.Equal(new List<Rectangle> { box }, RectCombineMix.execInOutCombineRect(new List<Rectangle> { inside, box }, bg, 100, 100));

            List<Rectangle> parts = new List<Rectangle> { left, right, whole };
            Assert.Equal(new List<Rectangle> { whole, leftRight },
                RectCombineMix.execHorizonCombineRect(parts, 40, new List<Rectangle>(parts), TestPage.storeDetailRects(parts), 10, bg, 300, 100));
            Assert.Equal(new List<Rectangle> { whole, leftRight },
                RectCombineMix.anyDirectionExecCombineRect(new List<Rectangle> { left, right, whole }, 5, bg, 300, 100));
            List<Rectangle> upDown = new List<Rectangle> { upper, lower };
            Assert.Equal(new List<Rectangle> { upperLower },
                RectCombineMix.execVerticalCombineRect(upDown, new List<Rectangle>(upDown), TestPage.storeDetailRects(upDown), 10, bg, 300, 100));
            // a pair too large to join does not make the search skip X and Y
            List<Rectangle> pairs = tooLargePairsPage();
            // A over B would be 75 high, and so would C over D, so those pairs stay apart. X (y
            // 0-18) and Y (y 22-40) join to the 40-high XY, which is appended after the rects that
            // stay.
            Assert.Equal(new List<Rectangle> { A, C, B, D, XY },
                RectCombineMix.execVerticalCombineRect(pairs, 40, new List<Rectangle>(pairs), TestPage.storeDetailRects(pairs), 10, bg, 300, 100));
            Assert.Equal(new List<Rectangle> { A, C, B, D, XY },
                RectCombineMixVertical.execUpDownCombineRect(pairs, 40, new List<Rectangle>(pairs), TestPage.storeDetailRects(pairs), 10, bg, 300, 100));
        }

        [Fact]
        public void VerticalTextCombineJoinsPartsAndSplitsStuckChars()
        {
            // The vertical variant also cuts the 80-wide stuck rect at x 200 into two 40x40 chars,
            // appended last.
            Assert.Equal(new List<Rectangle> { whole, upperLower, leftRight, comma, stuck1, stuck2 }, run(true));
        }

        [Fact]
        public void TwoFlatStrokesJoinIntoOneChar()
        {
            Rectangle top = new Rectangle(15, 10, 30, 6), bottom = new Rectangle(10, 30, 40, 6), other = new Rectangle(100, 10, 40, 40);
            List<Rectangle> page = new List<Rectangle> { top, bottom, other }, allSplittedRectList;
            string bg = TestPage.draw(200, 100, page);
            // top and bottom join into their bounding box: x from 10 to 50, y from 10 to 36. The
            // far box keeps its place ahead of it.
            Assert.Equal(new List<Rectangle> { other, new Rectangle(10, 10, 40, 26) },
                RectCombineMixVertical.combineTwo(page, new List<Rectangle>(page), out allSplittedRectList, TestPage.storeDetailRects(page), 40, bg, false, false, TestPage.newFolder(), 200, 100));
            // the wider stroke on top is not the upper half of a char
            List<Rectangle> wideOnTop = new List<Rectangle> { new Rectangle(10, 10, 40, 6), new Rectangle(15, 30, 30, 6) };
            // With the narrower stroke underneath, the pair is returned unchanged. The id "none"
            // has no detail rects stored under it.
            Assert.Equal(new List<Rectangle>(wideOnTop), RectCombineMixVertical.execVerticalCombineTwo(page, 40, wideOnTop, "none", bg, 200, 100));
            // a flat pair too large to join does not make the search skip the next pair
            Rectangle wide1 = new Rectangle(0, 0, 70, 10), wide2 = new Rectangle(0, 20, 70, 10), wide3 = new Rectangle(200, 0, 70, 10), wide4 = new Rectangle(200, 20, 70, 10);
            List<Rectangle> flatPairs = new List<Rectangle> { wide1, new Rectangle(100, 0, 30, 6), wide3, new Rectangle(100, 14, 30, 8), wide2, wide4 };
            // The 70-wide pairs stay apart in their order. The small flat pair at x 100, spanning
            // y 0-6 and 14-22, still joins to (100, 0, 30, 22).
            Assert.Equal(new List<Rectangle> { wide1, wide3, wide2, wide4, new Rectangle(100, 0, 30, 22) },
                RectCombineMixVertical.execVerticalCombineTwo(flatPairs, 40, new List<Rectangle>(flatPairs), TestPage.storeDetailRects(flatPairs), bg, 300, 100));
        }
    }
}
