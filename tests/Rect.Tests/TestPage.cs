using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DllDetailRect;
using Xunit;

// Para and DetailRectUtil hold static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Rect.Tests
{
    // A page the tests make: a new temporary folder, a PNG with black strokes on white, and the
    // detail rects of its parts stored under a new id, as the OCR program hands them in.
    static class TestPage
    {
        /// <summary>
        /// Each part becomes a DetailRect whose points are every pixel inside it. A fresh GUID
        /// keeps each call's list apart in the static store.
        /// </summary>
        public static string storeDetailRects(List<Rectangle> partList)
        {
            List<DetailRect> drList = new List<DetailRect>();
            foreach (Rectangle part in partList)
            {
                List<Point> pointList = new List<Point>();
                // Right and Bottom are exclusive, so a 5 by 5 part yields 25 points.
                for (int x = part.Left; x < part.Right; x++)
                    for (int y = part.Top; y < part.Bottom; y++)
                        pointList.Add(new Point(x, y));
                drList.Add(new DetailRect(part, pointList));
            }
            string id = Guid.NewGuid().ToString();
            DetailRectUtil.setDetailRectList(id, drList);
            return id;
        }

        public static string newFolder()
        {
            // The random name gives each call its own folder. CreateDirectory also makes RectTests
            // when it does not exist.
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
                // The page must be white first, so the strokes are black on white.
                g.Clear(Color.White);
                foreach (Rectangle stroke in strokeList)
                {
                    g.FillRectangle(Brushes.Black, stroke);
                }
                // The image is saved before the bitmap and graphics are disposed at the end of the
                // using block.
                bmp.Save(fileName, ImageFormat.Png);
            }
            return fileName;
        }
    }
}
