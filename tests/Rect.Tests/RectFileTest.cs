/*
 * Round-trips two rectangles, one with a negative X, through a temporary file with RectFile and
 * checks the reloaded list and the text form.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Rect;
using Xunit;

namespace Rect.Tests
{
    public class RectFileTest
    {
        [Fact]
        public void SavedRectsAreReadBackTheSame()
        {
            List<Rectangle> rectList = new List<Rectangle> { new Rectangle(10, 20, 30, 40), new Rectangle(-5, 0, 7, 1) };
            string fileName = Path.GetTempFileName();
            RectFile.saveRectFile(fileName, rectList);
            Assert.Equal(rectList, RectFile.loadRectFile(fileName));
            // The text form puts a comma before each rect's standard Rectangle string, including
            // the first.
            Assert.Equal(",{X=10,Y=20,Width=30,Height=40},{X=-5,Y=0,Width=7,Height=1}", RectFile.toString(rectList));
        }
    }
}
