using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Xunit;

// Para and DetailRectUtil hold static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rect.Tests
{
    // A page the tests make: a new temporary folder and a PNG with black strokes on white.
    static class TestPage
    {
        public static string newFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "RectTests", Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static string draw(int width, int height, List<Rectangle> strokeList)
        {
            string fileName = Path.Combine(newFolder(), "page.png");
            using (Bitmap bmp = new Bitmap(width, height))
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                foreach (Rectangle stroke in strokeList)
                {
                    g.FillRectangle(Brushes.Black, stroke);
                }
                bmp.Save(fileName, ImageFormat.Png);
            }
            return fileName;
        }
    }
}
