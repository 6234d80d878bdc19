/*
 * Exercises two splitters of stuck Chinese characters and their vertical and ping-shaped splits:
 * one splitter works by size alone, the other also reads a page image and a canny bitmap. Tests
 * that draw a page point the shared Para.debugDir at a new temporary folder and restore it
 * afterwards. With a character size of 40 by 40, an 80 by 40 rect and a 40 by 80 rect each become
 * two squares.
 */
using System.Collections.Generic;
using System.Drawing;
using DllGetPara;
using Xunit;

namespace Rect.Tests
{
    public class RectSplitTest
    {
        static readonly Rectangle wide = new Rectangle(0, 0, 80, 40), tall = new Rectangle(100, 0, 40, 80), single = new Rectangle(200, 0, 40, 40);
        /// <summary>
        /// These are the four pieces expected from wide and tall, with the left half before the
        /// right and the top before the bottom.
        /// </summary>
        static readonly List<Rectangle> splitted = new List<Rectangle>
        {
            new Rectangle(0, 0, 40, 40), new Rectangle(40, 0, 40, 40), new Rectangle(100, 0, 40, 40), new Rectangle(100, 40, 40, 40)
        };

        [Fact]
        public void SplitsStuckCharsBySizeAndByTheCannyImage()
        {
            List<Rectangle> allSplittedRectList;
            List<Rectangle> expected = new List<Rectangle> { single };
            expected.AddRange(splitted);
            // Rects needing no split come first in input order, followed by the pieces, and the
            // out list receives only the pieces.
            Assert.Equal(expected, RectSplitConnectedChinese.splitChinese(new List<Rectangle> { wide, tall, single }, out allSplittedRectList, 40, 40, null, false));
            Assert.Equal(splitted, allSplittedRectList);
            // only the chars stuck one above the other are split
            Assert.Equal(new List<Rectangle> { single, wide, new Rectangle(100, 0, 40, 40), new Rectangle(100, 40, 40, 40) },
                RectSplitConnectedChinese.splitChinese(new List<Rectangle> { wide, tall, single }, out allSplittedRectList, 40, 40, null, true));

            string oldDir = Para.debugDir;
            // The image splitter works in this folder, and the finally block puts the old value
            // back so later tests see it.
            Para.debugDir = TestPage.newFolder();
            try
            {
                string bg = TestPage.draw(300, 100, new List<Rectangle> { wide, tall, single });
                using (Bitmap cannyImage = new Bitmap(300, 100))
                {
                    // The canny bitmap is blank and the page holds only filled rects, and here the
                    // result matches the size-only split.
                    Assert.Equal(expected, RectSplitChineseByConnnectivity.splitChinese(new List<Rectangle> { wide, tall, single }, out allSplittedRectList, 40, 40, bg, cannyImage));
                }
                Assert.Equal(splitted, allSplittedRectList);
            }
            finally
            {
                Para.debugDir = oldDir;
            }
        }

        [Fact]
        public void SplitsByRateAndIntoThePartsOfAPingChar()
        {
            List<Rectangle> three = new List<Rectangle> { new Rectangle(0, 0, 40, 40), new Rectangle(40, 0, 40, 40), new Rectangle(80, 0, 40, 40) };
            // The overload without a size splits a 120 by 40 rect into three 40-wide squares.
            Assert.Equal(three, RectSplitConnectedChinese.splitChinese(new List<Rectangle> { new Rectangle(0, 0, 120, 40) }, null));
            Assert.Equal(three, RectSplitChineseByConnnectivity.splitChinese(new List<Rectangle> { new Rectangle(0, 0, 120, 40) }, null));
            Assert.Equal(new List<Rectangle> { single, new Rectangle(100, 0, 40, 40), new Rectangle(100, 40, 40, 40) },
                RectSplitConnectedChinese.splitVerticalConnectedChinese(new List<Rectangle> { tall, single }, null));
            Assert.Equal(new List<Rectangle> { single, new Rectangle(100, 0, 40, 40), new Rectangle(100, 40, 40, 40) },
                RectSplitChineseByConnnectivity.splitVerticalConnectedChinese(new List<Rectangle> { tall, single }, null));
            // A 40 by 60 rect is expected as a 40 by 40 top plus two 20 by 20 parts at y 42, the
            // second one at x 22.
            List<Rectangle> ping = new List<Rectangle> { new Rectangle(0, 0, 40, 40), new Rectangle(0, 42, 20, 20), new Rectangle(22, 42, 20, 20) };
            Assert.Equal(ping, RectSplitConnectedChinese.splitPingTypeRect(new Rectangle(0, 0, 40, 60)));
            Assert.Equal(ping, RectSplitChineseByConnnectivity.splitPingTypeRect(new Rectangle(0, 0, 40, 60)));

            // a run of three stuck chars and a bit: by size three chars, by the canny form four
            List<Rectangle> allSplittedRectList;
            Rectangle run = new Rectangle(10, 0, 130, 40);
            Assert.Equal(3, RectSplitConnectedChinese.splitChinese(new List<Rectangle> { run }, out allSplittedRectList, 40, 40, null, false).Count);
            string oldDir = Para.debugDir;
            Para.debugDir = TestPage.newFolder();
            try
            {
                using (Bitmap cannyImage = new Bitmap(200, 100))
                {
                    // Four pieces of width 33 from x 10, starting at 10, 43, 76 and 109.
                    Assert.Equal(new List<Rectangle> { new Rectangle(10, 0, 33, 40), new Rectangle(43, 0, 33, 40), new Rectangle(76, 0, 33, 40), new Rectangle(109, 0, 33, 40) },
                        RectSplitChineseByConnnectivity.splitChinese(new List<Rectangle> { run }, out allSplittedRectList, 40, 40, TestPage.draw(200, 100, new List<Rectangle> { run }), cannyImage));
                }
            }
            finally
            {
                Para.debugDir = oldDir;
            }
        }
    }
}
