using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Xunit;

namespace Rect.Tests
{
    public class DebugPictureTest
    {
        static string[] runCombine(bool writePhaseLog, bool writeDetailLog)
        {
            List<Rectangle> rectList = new List<Rectangle> { new Rectangle(10, 10, 40, 40), new Rectangle(60, 10, 40, 40) };
            string id = TestPage.storeDetailRects(rectList);
            string page = TestPage.draw(200, 100, rectList);
            string debugDir = Path.Combine(TestPage.newFolder(), "steps");
            List<Rectangle> allSplittedRectList;
            float averageWidth, averageHeight;
            RectCombine.combineRect(rectList, new List<Rectangle>(rectList), out allSplittedRectList, id, 40,
                out averageWidth, out averageHeight, 40, 40, page, writePhaseLog, writeDetailLog, debugDir, 200, 100);
            return Directory.Exists(debugDir) ? Directory.GetFiles(debugDir, "*.png") : new string[0];
        }

        [Fact]
        public void APipelineSavesAPictureOfEachStepOnlyWhenAsked()
        {
            string[] pictureList = runCombine(true, false);
            Assert.Contains(pictureList, f => Path.GetFileName(f) == "01200_filterNotCharPart_before_1_1.png");
            Assert.Contains(pictureList, f => Path.GetFileName(f) == "inOutCombine_after_1_1.png");
            Assert.Empty(runCombine(false, false));
        }
    }
}
