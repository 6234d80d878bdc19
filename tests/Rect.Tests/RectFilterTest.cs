/*
 * Runs the RectFilter selection routines and RectGroup's distance grouping over hand-built rect
 * lists and asserts which rects survive and in what order. The sizes sit just inside or outside
 * each limit. One test changes static Para settings that RectFilter reads and restores them in a
 * finally block, because those values are shared by every test in the process.
 */
using System.Collections.Generic;
using System.Drawing;
using DllGetPara;
using Xunit;

namespace Rect.Tests
{
    public class RectFilterTest
    {
        [Fact]
        public void FiltersKeepTheRectsInTheirBand()
        {
            Rectangle small = new Rectangle(0, 0, 5, 5), thin = new Rectangle(10, 0, 4, 40), big = new Rectangle(20, 0, 50, 50);
            List<Rectangle> list = new List<Rectangle> { small, thin, big, new Rectangle(80, 0, 51, 10) };
            // Bounds 5 and 50 are both kept, so they are inclusive; thin, only 4 wide, and the
            // last rect, 51 wide, fall outside.
            Assert.Equal(new List<Rectangle> { small, big }, RectFilter.filterRect(list, 5, 50));
            Assert.Equal(new List<Rectangle> { thin }, RectFilter.getThinRectList(list, 40, 40));
            // A negative X or a zero width is enough to drop a rect; the valid ones keep their
            // input order.
            Assert.Equal(new List<Rectangle> { small, thin },
                RectFilter.clearWrongRect(new List<Rectangle> { small, new Rectangle(-1, 0, 5, 5), new Rectangle(0, 0, 0, 5), thin }));
            // Rects equal to any rect in the second list are removed and the rest keep their
            // order.
            Assert.Equal(new List<Rectangle> { small, big }, RectFilter.filterNotInclude(list.GetRange(0, 3), new List<Rectangle> { thin }));
            Assert.True(RectFilter.CheckRect(list, big));
            // CheckRect needs an exact match: a height one pixel short of big is not found.
            Assert.False(RectFilter.CheckRect(list, new Rectangle(20, 0, 50, 49)));
        }

        [Fact]
        public void FilterNotCharPartDropsLargeRectsOnlyWhenParaSaysSo()
        {
            Rectangle a = new Rectangle(0, 0, 20, 20), b = new Rectangle(400, 0, 20, 20);
            Rectangle large = new Rectangle(100, 0, 90, 60), noise = new Rectangle(200, 0, 2, 2);
            List<Rectangle> list = new List<Rectangle> { a, b, large, noise };
            try
            {
                // With the large-rate switch on, the 90x60 rect is dropped along with the 2x2
                // noise, leaving the two 20x20 chars.
                Para.removeLargeRateRect = true;
                Assert.Equal(new List<Rectangle> { a, b }, RectFilter.filterNotCharPart(list, 50, 50));
                Para.removeLargeRateRect = false;
                Assert.Equal(new List<Rectangle> { a, b, large }, RectFilter.filterNotCharPart(list, 50, 50));
                // Lowering the adjoin count drops the large rect again even with the large-rate
                // switch off.
                Para.maxCharAdjoinCount = 1;
                Assert.Equal(new List<Rectangle> { a, b }, RectFilter.filterNotCharPart(list, 50, 50));
            }
            finally
            {
                // Resets both settings so tests that run after this one read false and 2.
                Para.removeLargeRateRect = false;
                Para.maxCharAdjoinCount = 2;
            }
        }

        [Fact]
        public void GridLinesGiantsAndTallRectsAreTakenOut()
        {
            Rectangle longLine = new Rectangle(0, 0, 300, 2), box = new Rectangle(0, 0, 160, 160), giant = new Rectangle(0, 0, 210, 210);
            Rectangle shortLine = new Rectangle(0, 0, 100, 2), upright = new Rectangle(0, 0, 0, 160);
            // The 300x2 line, the 210x210 giant and the zero-width upright are removed, while the
            // 160x160 box and the 100x2 short line stay.
            Assert.Equal(new List<Rectangle> { box, shortLine },
                RectFilter.filterGridLine(new List<Rectangle> { longLine, box, giant, shortLine, upright }));

            Rectangle tall = new Rectangle(0, 0, 10, 30), square = new Rectangle(0, 0, 20, 20);
            List<Rectangle> list = new List<Rectangle> { tall, square };
            // tall is 3 times as high as wide and passes a rate of 2, but the square does not.
            Assert.Equal(new List<Rectangle> { tall }, RectFilter.filterVerticalWidthAndHeightRate(list, 2f));
            // The extra true inverts the choice, keeping only the rect that fails the rate.
            Assert.Equal(new List<Rectangle> { square }, RectFilter.filterVerticalWidthAndHeightRate(list, 2f, true));
            // With a range of 0.5 to 2 the square's rate 1 fits and tall's rate 3 does not.
            Assert.Equal(new List<Rectangle> { square }, RectFilter.filterVerticalWidthAndHeightRate(list, 0.5f, 2f));

            // the rates are fractions, and a rect with no height or width is no error
            Rectangle flat = new Rectangle(0, 0, 10, 0), upright0 = new Rectangle(0, 0, 0, 10);
            // The wider-than-tall 45x30 rect is dropped, and a rect of zero height is kept without
            // error.
            Assert.Equal(new List<Rectangle> { flat }, RectFilter.filterFat(new List<Rectangle> { new Rectangle(0, 0, 45, 30), flat }, 1.2f, 40));
            Assert.Equal(new List<Rectangle> { upright0 }, RectFilter.filterGiant(new List<Rectangle> { new Rectangle(0, 0, 30, 45), upright0 }, 1.2f, 40));
        }

        [Fact]
        public void ChineseRectsAreThoseMadeOfPartsAndNotTooSmall()
        {
            Rectangle withParts = new Rectangle(0, 0, 40, 40), alone = new Rectangle(100, 0, 40, 40);
            Rectangle smallWithParts = new Rectangle(200, 0, 20, 20), flatWithParts = new Rectangle(300, 0, 80, 40);
            List<Rectangle> originList = new List<Rectangle>
            {
                new Rectangle(2, 2, 10, 30), new Rectangle(20, 2, 15, 30),
                new Rectangle(202, 2, 5, 10), new Rectangle(210, 2, 5, 10),
                new Rectangle(302, 2, 30, 30), new Rectangle(340, 2, 30, 30)
            };
            // Only withParts passes: alone has no origin parts inside it, smallWithParts is half
            // the 40 size, and flatWithParts is twice as wide as high.
            Assert.Equal(new List<Rectangle> { withParts },
                RectFilter.getAllChineseRectList(new List<Rectangle> { withParts, alone, smallWithParts, flatWithParts }, originList));
        }

        [Fact]
        public void TreeLinesNoiseKeysAndLineDistances()
        {
            Rectangle farLine = new Rectangle(300, 300, 100, 2);
            // The line ending at y 82, 18 pixels above the 40x40 char, is dropped, while the line
            // hundreds of pixels away is kept.
            Assert.Equal(new List<Rectangle> { farLine },
                RectFilter.filterTreeLineInChar(new List<Rectangle> { new Rectangle(70, 80, 100, 2), farLine }, new List<Rectangle> { new Rectangle(100, 100, 40, 40) }));

            Rectangle ch = new Rectangle(0, 0, 40, 40), dash = new Rectangle(0, 300, 40, 6), thin = new Rectangle(300, 0, 6, 40);
            List<Rectangle> list = new List<Rectangle> { ch, new Rectangle(100, 100, 3, 3), new Rectangle(0, 200, 200, 4), dash, thin };
            // The 3x3 speck and the 200x4 line are removed, and the 40x6 dash and 6x40 stroke
            // survive.
            Assert.Equal(new List<Rectangle> { ch, dash, thin }, RectFilter.removeVoice(list, new List<Rectangle>(), 40, 40, null, false, false));
            // 9/40 is not under the thin rate 0.2; a line of no height is noise
            Assert.Empty(RectFilter.removeVoice(new List<Rectangle> { new Rectangle(0, 0, 9, 40), new Rectangle(100, 0, 20, 0) }, new List<Rectangle>(), 40, 40, null, false, false));

            Rectangle letter = new Rectangle(30, 30, 15, 15), spaceBar = new Rectangle(10, 100, 300, 40);
            List<Rectangle> keyList = new List<Rectangle> { new Rectangle(10, 10, 60, 60), spaceBar, new Rectangle(100, 10, 40, 40) };
            using (Bitmap keyboard = new Bitmap(400, 200))
            {
                // The key holding letter is replaced by letter itself, the wide space bar is kept,
                // and the 40x40 key holding no given letter is dropped.
                Assert.Equal(new List<Rectangle> { letter, spaceBar }, RectFilter.getAllPossibleKeyboardKeyRectList(keyboard, keyList, new List<Rectangle> { letter }));
            }

            List<Rectangle> verticalLines = new List<Rectangle> { new Rectangle(0, 0, 2, 100), new Rectangle(50, 0, 2, 100) };
            // The rect spans x 10..15, so the gap to the left line ending at 2 is 8, and the gap
            // to the right line at 50 is 35; the smaller one wins.
            Assert.Equal(8f, RectFilter.getNearestHorizonDistance(verticalLines, new Rectangle(10, 10, 5, 5)));
        }

        [Fact]
        public void SplitsRectsIntoGroupsByDistance()
        {
            Rectangle a = new Rectangle(10, 10, 10, 10), b = new Rectangle(25, 10, 10, 10), c = new Rectangle(40, 12, 10, 10);
            Rectangle far = new Rectangle(100, 100, 10, 10);
            // Gaps of 5 between a and b and between b and c are within 8, so they chain into one
            // group that is returned in x order even though the input is shuffled.
            List<List<Rectangle>> groupList = RectGroup.splitRectListByDistance(new List<Rectangle> { a, far, c, b }, 8);
            Assert.Equal(2, groupList.Count);
            Assert.Equal(new List<Rectangle> { a, b, c }, groupList[0]);
            Assert.Equal(new List<Rectangle> { far }, groupList[1]);
            // a rect at the left edge of the page, x = 0, is found too
            Assert.Single(RectGroup.splitRectListByDistance(new List<Rectangle> { new Rectangle(5, 0, 10, 10), new Rectangle(0, 15, 10, 10) }, 8));
        }
    }
}
