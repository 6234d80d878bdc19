/*
 * Runs the full combine on the shared row page once for each setting of the two log switches, and
 * lists the PNG names written into a fresh steps folder. With phase logging on, it expects before
 * and after pictures of whole steps. With detail logging on, it expects only pictures whose names
 * start with 00650_combingetLowAndThinRect. With both off, it expects none.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using Xunit;

namespace Rect.Tests
{
    public class DebugPictureTest
    {
        static List<string> runCombine(bool writePhaseLog, bool writeDetailLog)
        {
            List<Rectangle> page = RectCombineTest.rowPage(), allSplittedRectList;
            string debugDir = Path.Combine(TestPage.newFolder(), "steps");
            float averageWidth, averageHeight;
            RectCombine.combineRect(page, RectCombineTest.rowPage(), out allSplittedRectList, TestPage.storeDetailRects(page), 40,
                out averageWidth, out averageHeight, 40, 40, TestPage.draw(300, 100, page), writePhaseLog, writeDetailLog, debugDir, 300, 100);
            // Returns bare file names, not paths. A folder that was never created counts as no
            // pictures, so the all-off run gives an empty list instead of throwing.
            return Directory.Exists(debugDir) ? Directory.GetFiles(debugDir, "*.png").Select(Path.GetFileName).ToList() : new List<string>();
        }

        [Fact]
        public void APipelineSavesAPictureOfEachStepOrJoinOnlyWhenAsked()
        {
            List<string> phasePictures = runCombine(true, false);
            Assert.Contains("01200_filterNotCharPart_before_1_1.png", phasePictures);
            Assert.Contains("inOutCombine_after_1_1.png", phasePictures);
            Assert.DoesNotContain(phasePictures, f => f.StartsWith("00650_"));
            List<string> detailPictures = runCombine(false, true);
            Assert.NotEmpty(detailPictures);
            Assert.All(detailPictures, f => Assert.StartsWith("00650_combingetLowAndThinRect", f));
            Assert.Empty(runCombine(false, false));
        }
    }
}
