/*
 * Holds the shared test page, one row of 40x40 chars with each kind of break, which the other test
 * classes import through using static. Its tests check RectCombine: the full combine with and
 * without splitting stuck chars and with a cannyImage, and joins that depend on where stroke
 * points lie. They also check the small steps the combine is built from, the English and
 * family-tree combines, and the row-box and keyboard helpers.
 */
using System.Collections.Generic;
using System.Drawing;
using DllDetailRect;
using DllGetPara;
using Xunit;

namespace Rect.Tests
{
    public class RectCombineTest
    {
        // One row of 40x40 chars: a whole one, one broken into an upper and a lower part, one broken
        // into a left and a right part, two chars stuck together, and a comma.
        public static readonly Rectangle whole = new Rectangle(10, 10, 40, 40);
        /// <summary>
        /// upper spans y 10-25 and lower y 30-50, a gap of 5. Their bounding box is upperLower.
        /// </summary>
        public static readonly Rectangle upper = new Rectangle(60, 10, 40, 15), lower = new Rectangle(60, 30, 40, 20);
        /// <summary>
        /// left ends at x 125 and right starts at 130. Their bounding box is leftRight.
        /// </summary>
        public static readonly Rectangle left = new Rectangle(110, 10, 15, 40), right = new Rectangle(130, 10, 20, 40);
        /// <summary>
        /// stuck is 80 wide, two char widths, and splits at x 200 into stuck1 and stuck2. The comma
        /// sits at the row's bottom, y 42-50.
        /// </summary>
        public static readonly Rectangle stuck = new Rectangle(160, 10, 80, 40), comma = new Rectangle(245, 42, 5, 8);
        public static readonly Rectangle upperLower = new Rectangle(60, 10, 40, 40), leftRight = new Rectangle(110, 10, 40, 40);
        public static readonly Rectangle stuck1 = new Rectangle(160, 10, 40, 40), stuck2 = new Rectangle(200, 10, 40, 40);
        public static List<Rectangle> rowPage()
        {
            // Builds a new list on each call, so the working list and the origin list passed
            // beside it are separate objects.
            return new List<Rectangle> { whole, upper, lower, left, right, stuck, comma };
        }

        // A and B, C and D are too large joined; X over Y makes one char
        public static readonly Rectangle A = new Rectangle(0, 0, 40, 50), B = new Rectangle(0, 55, 40, 20), C = new Rectangle(200, 0, 40, 50), D = new Rectangle(200, 55, 40, 20);
        /// <summary>
        /// A over B spans y 0-75, too tall for one char. X and Y, 4 apart, make a 40-high XY.
        /// </summary>
        public static readonly Rectangle X = new Rectangle(100, 0, 40, 18), Y = new Rectangle(100, 22, 40, 18), XY = new Rectangle(100, 0, 40, 40);
        public static List<Rectangle> tooLargePairsPage()
        {
            // X sits between A and C and Y between C and B, so a pair search meets the too-large
            // pairs before and around X and Y.
            return new List<Rectangle> { A, X, C, Y, B, D };
        }

        static List<Rectangle> combine(Bitmap cannyImage, out List<Rectangle> allSplittedRectList)
        {
            List<Rectangle> page = rowPage();
            float averageWidth, averageHeight;
            // Averages of 40 and a 300x100 drawn page. cannyImage is the optional last argument,
            // and null leaves it out.
            return RectCombine.combineRect(page, rowPage(), out allSplittedRectList, TestPage.storeDetailRects(page), 40,
                out averageWidth, out averageHeight, 40, 40, TestPage.draw(300, 100, page), false, false, TestPage.newFolder(), 300, 100, cannyImage);
        }

        [Fact]
        public void CombinesThePartsOfChineseCharsAndSplitsTheStuckOnes()
        {
            List<Rectangle> allSplittedRectList;
            // Untouched rects come first, then the joined parts, then the two halves of stuck.
            // allSplittedRectList reports only those two halves.
            List<Rectangle> expected = new List<Rectangle> { whole, comma, upperLower, leftRight, stuck1, stuck2 };
            Assert.Equal(expected, combine(null, out allSplittedRectList));
            Assert.Equal(new List<Rectangle> { stuck1, stuck2 }, allSplittedRectList);
            // without splitting, the joined parts are kept and the stuck chars stay one rect
            List<Rectangle> page = rowPage();
            float averageWidth, averageHeight;
            // No picture and no debug folder, with splitAdjonChar switched off by its named
            // argument.
            Assert.Equal(new List<Rectangle> { whole, comma, upperLower, leftRight, stuck },
                RectCombine.combineRect(page, rowPage(), out allSplittedRectList, TestPage.storeDetailRects(page), 40, out averageWidth, out averageHeight,
                    40, 40, null, false, false, null, 300, 100, splitAdjonChar: false));

            // Para.debugDir is static and shared, so it is pointed at a fresh folder while a
            // cannyImage is passed, and finally restores it even if the assert throws.
            string oldDir = Para.debugDir;
            Para.debugDir = TestPage.newFolder();
            try
            {
                using (Bitmap cannyImage = new Bitmap(300, 100))
                {
                    // A blank 300x100 cannyImage gives the same result as none.
                    Assert.Equal(expected, combine(cannyImage, out allSplittedRectList));
                }
            }
            finally
            {
                Para.debugDir = oldDir;
            }
        }

        [Fact]
        public void PartsJoinOnlyWhenTheirStrokesAreNear()
        {
            Rectangle top = new Rectangle(0, 0, 40, 15), bottom = new Rectangle(0, 20, 40, 20);
            List<Rectangle> originList = new List<Rectangle> { top, bottom };
            string nearId = TestPage.storeDetailRects(originList);
            // top ends at y 15 and bottom starts at 20. With stroke points stored for both boxes
            // and a distance of 10, they join into one 40x40 box.
            Assert.Equal(new List<Rectangle> { new Rectangle(0, 0, 40, 40) },
                RectCombine.execVerticalCombineRect(originList, 40, new List<Rectangle>(originList), nearId, 10, null, 100, 100));

            // the same boxes, but the strokes are at the top of the upper box and the bottom of the lower one
            string farId = System.Guid.NewGuid().ToString();
            // The nearest stroke points are at y 2 in top and y 37 in bottom, far more than 10
            // apart, so the boxes stay as they are.
            DetailRectUtil.setDetailRectList(farId, new List<DetailRect>
            {
                new DetailRect(top, new List<Point> { new Point(5, 0), new Point(30, 2) }),
                new DetailRect(bottom, new List<Point> { new Point(5, 39), new Point(30, 37) })
            });
            Assert.Equal(originList, RectCombine.execVerticalCombineRect(originList, 40, new List<Rectangle>(originList), farId, 10, null, 100, 100));
            // with no detail rects stored nothing joins
            Assert.Equal(originList, RectCombine.execVerticalCombineRect(originList, 40, new List<Rectangle>(originList), "none", 10, null, 100, 100));

            // a pair too large to join does not make the search skip X and Y
            List<Rectangle> pairs = tooLargePairsPage();
            // Same pair-skipping case as the mixed combine, with no picture.
            Assert.Equal(new List<Rectangle> { A, C, B, D, XY },
                RectCombine.execVerticalCombineRect(pairs, 40, new List<Rectangle>(pairs), TestPage.storeDetailRects(pairs), 10, null, 300, 100));
            // after the last rect joins a part, the joined rect, not the removed one, joins the next: no part ends in two rects
            List<Rectangle> row = new List<Rectangle> { new Rectangle(50, 24, 8, 7), new Rectangle(0, 36, 17, 7), new Rectangle(25, 48, 23, 6), new Rectangle(50, 48, 9, 6) };
            // The four parts join in a chain into one box: x from 0 to 59 (50 + 9) and y from 24
            // to 54 (48 + 6).
            Assert.Equal(new List<Rectangle> { new Rectangle(0, 24, 59, 30) }, RectCombine.execLeftRightCombineRect(row, new List<Rectangle>(row), 10, null, 100, 100));
        }

        [Fact]
        public void StepsOfTheCombineJoinInsideSameColumnNearAndFlatRects()
        {
            Rectangle box = new Rectangle(0, 0, 40, 40), inside = new Rectangle(10, 10, 10, 10), big = new Rectangle(100, 0, 90, 90);
            // inside lies within box and is absorbed. big stays, and the result lists big before
            // box.
            Assert.Equal(new List<Rectangle> { big, box }, RectCombine.inOutCombine(new List<Rectangle> { box, big, inside }, 40));
            // joined the big one would be larger than two chars: it stays apart
            List<Rectangle> inBig = new List<Rectangle> { box, big, new Rectangle(110, 10, 5, 5) };
            // The result equals the input in order, so even the 5x5 rect inside big is kept.
            Assert.Equal(new List<Rectangle>(inBig), RectCombine.inOutCombine(inBig, 40));

            Rectangle digitTop = new Rectangle(0, 0, 10, 8), digitBottom = new Rectangle(0, 12, 10, 8), wider = new Rectangle(50, 0, 10, 8);
            // digitTop and digitBottom share x and width and are 4 apart, so they join to (0, 0,
            // 10, 20), placed last. The pair at x 50 and 55 is offset by 5 and stays apart.
            Assert.Equal(new List<Rectangle> { new Rectangle(50, 0, 10, 8), new Rectangle(55, 12, 10, 8), new Rectangle(0, 0, 10, 20) },
                RectCombine.combineSameColRectList(new List<Rectangle> { digitTop, digitBottom, wider, new Rectangle(55, 12, 10, 8) }));

            List<Rectangle> near = new List<Rectangle> { new Rectangle(0, 0, 10, 10), new Rectangle(11, 0, 10, 10), new Rectangle(40, 0, 10, 10) };
            // The first two boxes are 1 apart and join within distance 1 to (0, 0, 21, 10). The
            // box at x 40, 19 away, stays and is listed first.
            Assert.Equal(new List<Rectangle> { new Rectangle(40, 0, 10, 10), new Rectangle(0, 0, 21, 10) }, RectCombine.anyDirectionExecCombineRect(near, 1, 150));
            Assert.Equal(new List<List<Rectangle>> { new List<Rectangle> { new Rectangle(0, 0, 50, 10) } },
                RectCombine.combinListList(new List<List<Rectangle>> { near }, null, 100, 100));
            // combine returns the bounding box: x from 0 to 21, y from 0 to 12.
            Assert.Equal(new Rectangle(0, 0, 21, 12), RectCombine.combine(new Rectangle(0, 2, 10, 10), new Rectangle(11, 0, 10, 10)));

            Rectangle stroke1 = new Rectangle(10, 10, 30, 4), stroke2 = new Rectangle(10, 22, 30, 4), stroke3 = new Rectangle(8, 34, 34, 4);
            string page = TestPage.draw(60, 60, new List<Rectangle> { stroke1, stroke2, stroke3 });
            // The three strokes join into their bounding box: x 8-42 and y 10-38.
            Assert.Equal(new List<Rectangle> { new Rectangle(8, 10, 34, 28) },
                RectCombine.CobmineHorizonThreePartChar(new List<Rectangle> { stroke1, stroke2, stroke3 }, page, TestPage.newFolder()));
            // stroke1 and a wider stroke below it join to x 8-42 and y 10-30.
            Assert.Equal(new List<Rectangle> { new Rectangle(8, 10, 34, 20) },
                RectCombine.CobmineHorizonTwoPartChar(new List<Rectangle> { stroke1, new Rectangle(8, 25, 34, 5) }));
            // stroke1 and a 15-high part below it join to y 10-35 at the same width.
            Assert.Equal(new List<Rectangle> { new Rectangle(10, 10, 30, 25) },
                RectCombine.CobmineHorizonTwoPartChar2(new List<Rectangle> { stroke1, new Rectangle(10, 20, 30, 15) }));
        }

        [Fact]
        public void CombinesEnglishTextJoiningTheDotOfAnI()
        {
            Rectangle h = new Rectangle(10, 10, 15, 30), dot = new Rectangle(30, 10, 4, 6), body = new Rectangle(30, 18, 4, 22);
            Rectangle n = new Rectangle(40, 18, 20, 22), o = new Rectangle(64, 18, 20, 22);
            List<Rectangle> page = new List<Rectangle> { h, dot, body, n, o };
            List<Rectangle> allSplittedRectList;
            float averageWidth, averageHeight;
            List<Rectangle> result = RectCombine.combineRect_English(page, new List<Rectangle>(page), out allSplittedRectList, TestPage.storeDetailRects(page), 30,
                out averageWidth, out averageHeight, 20, 30, TestPage.draw(100, 60, page), false, false, TestPage.newFolder(), 100, 60);
            // Only the dot and body of i join. The result keeps h, n and o in place and appends i.
            Assert.Equal(new List<Rectangle> { h, n, o, new Rectangle(30, 10, 4, 30) }, result);
            // The average height comes out as 30.
            Assert.Equal(30f, averageHeight);
        }

        [Fact]
        public void CombinesAFamilyTreePageKeepingInvertedTextWhole()
        {
            Rectangle stuckName = new Rectangle(10, 10, 40, 80), top = new Rectangle(60, 10, 40, 18), bottom = new Rectangle(60, 30, 40, 20);
            Rectangle ping = new Rectangle(110, 10, 40, 56), inverted = new Rectangle(200, 10, 110, 300);
            List<Rectangle> page = new List<Rectangle> { stuckName, top, bottom, ping, inverted };
            // chars are drawn as 3 pixel outlines; the inverted label is black with two white chars in it
            List<Rectangle> strokeList = new List<Rectangle>();
            foreach (Rectangle r in page)
            {
                strokeList.Add(new Rectangle(r.X, r.Y, r.Width, 3));
                strokeList.Add(new Rectangle(r.X, r.Bottom - 3, r.Width, 3));
                strokeList.Add(new Rectangle(r.X, r.Y, 3, r.Height));
                strokeList.Add(new Rectangle(r.Right - 3, r.Y, 3, r.Height));
            }
            // A black fill inside the inverted box's outline, 10 pixels in on each side.
            strokeList.Add(new Rectangle(210, 20, 90, 280));
            string bg = TestPage.draw(400, 400, strokeList);
            string id = TestPage.storeDetailRects(page);
            string debugDir = TestPage.newFolder();
            List<Rectangle> result = RectCombine.combineRect_FamilyTree(page, new List<Rectangle>(page), id, bg, false, false, 2, debugDir, 400, 400);
            // The split top and bottom join to 40x40 and are listed first. stuckName, 80 high, is
            // cut into two 40x40 chars at y 50. ping is cut into a 37-high upper part and two
            // 20-wide lower parts 2 apart. The inverted box stays whole and last.
            Assert.Equal(new List<Rectangle>
            {
                new Rectangle(60, 10, 40, 40), new Rectangle(10, 10, 40, 40), new Rectangle(10, 50, 40, 40),
                new Rectangle(110, 10, 40, 37), new Rectangle(110, 49, 20, 18), new Rectangle(132, 49, 20, 18), inverted
            }, result);
            // With this combine only top and bottom join, appended last, and every other box is
            // kept as given.
            Assert.Equal(new List<Rectangle> { stuckName, ping, inverted, new Rectangle(60, 10, 40, 40) },
                RectCombine.combineRect_FamilyTreeCombine(page, new List<Rectangle>(page), TestPage.storeDetailRects(page), bg, false, false, 5, debugDir, 400, 400));
        }

        [Fact]
        public void OneRectARowAndKeyboardKeys()
        {
            List<List<Rectangle>> arrangeList = new List<List<Rectangle>>
            {
                new List<Rectangle> { new Rectangle(10, 10, 40, 40), new Rectangle(60, 12, 40, 40) },
                new List<Rectangle> { new Rectangle(10, 70, 40, 40) }
            };
            // Each row becomes the box around its rects: x 10-100 and y 10-52, because the second
            // char sits 2 lower.
            Assert.Equal(new List<Rectangle> { new Rectangle(10, 10, 90, 42), new Rectangle(10, 70, 40, 40) }, RectCombineRowCol.getColRectList(arrangeList));

            Rectangle key1 = new Rectangle(10, 10, 40, 40), key2 = new Rectangle(60, 10, 40, 40);
            List<Rectangle> keyboard = new List<Rectangle> { key1, new Rectangle(20, 20, 10, 15), key2, new Rectangle(70, 20, 8, 15), new Rectangle(78, 20, 8, 15) };
            // The smaller rects lie inside key1 (x 10-50) and key2 (x 60-100), so only the two
            // keys remain.
            Assert.Equal(new List<Rectangle> { key1, key2 },
                RectCombine_Keyboard.combineRect_KeyBoard(keyboard, new List<Rectangle>(keyboard), TestPage.storeDetailRects(keyboard), null, false, false, null, 200, 100));

            List<Rectangle> letters = new List<Rectangle> { new Rectangle(10, 10, 8, 12), new Rectangle(20, 10, 8, 12), new Rectangle(30, 10, 8, 12), new Rectangle(100, 10, 8, 12) };
            // The three letters at x 10, 20 and 30 with gaps of 2 join to span x 10-38. The letter
            // at x 100 stays apart and is listed first.
            Assert.Equal(new List<Rectangle> { new Rectangle(100, 10, 8, 12), new Rectangle(10, 10, 28, 12) }, RectCombine.CobmineHorizon4KeyBoard(letters, null));
        }
    }
}
