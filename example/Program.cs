/*
 * Reads a page image and a rectangle file named on the command line, and collects the dark pixels
 * inside each rectangle into a DetailRect. It stores that list in DetailRectUtil under the page
 * path. It then feeds the rectangles through width/height statistics, combining and arranging, and
 * prints each resulting group. The page path is used both as the image file and as the id passed
 * to combineRect.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllDetailRect;
using Rect;

namespace Example
{
    // The caller's part: reads a page and the rects of its connected components, hands Rect the
    // detail of each component, combines the parts of the chars and prints the rows or columns.
    class Program
    {
        static int Main(string[] args)
        {
            // Exactly two arguments are required; any other count prints usage and exits with code
            // 1.
            if (args.Length != 2)
            {
                Console.WriteLine("usage: Example.exe PAGE RECTS");
                return 1;
            }
            string pageFile = args[0];
            List<Rectangle> rectList = RectFile.loadRectFile(args[1]);
            int width, height;
            List<DetailRect> drList = new List<DetailRect>();
            // The bitmap is disposed after the scan, so width and height are copied first for the
            // later combineRect call.
            using (Bitmap page = new Bitmap(pageFile))
            {
                width = page.Width;
                height = page.Height;
                foreach (Rectangle rect in rectList)
                {
                    List<Point> pointList = new List<Point>();
                    // Bounds are clamped to the page because GetPixel throws for coordinates
                    // outside the image; Right and Bottom are exclusive.
                    for (int x = Math.Max(rect.Left, 0); x < Math.Min(rect.Right, width); x++)
                        for (int y = Math.Max(rect.Top, 0); y < Math.Min(rect.Bottom, height); y++)
                            if (page.GetPixel(x, y).GetBrightness() < 0.5f)
                                pointList.Add(new Point(x, y));
                    // A rectangle with no dark pixels still gets a DetailRect, with an empty point
                    // list.
                    drList.Add(new DetailRect(rect, pointList));
                }
            }
            string drListId = pageFile;
            DetailRectUtil.setDetailRectList(drListId, drList);

            float charWidth, charHeight, averageWidth, averageHeight;
            RectStatistic.getAverageWidthAndHeight(rectList, rectList, out charWidth, out charHeight, pageFile, false, false);
            List<Rectangle> allSplittedRectList;
            // The second argument is a copy, so changes made to it by combineRect leave rectList
            // itself unchanged.
            List<Rectangle> charList = RectCombine.combineRect(rectList, new List<Rectangle>(rectList), out allSplittedRectList, drListId,
                (charWidth + charHeight) / 2, out averageWidth, out averageHeight, charWidth, charHeight, pageFile, false, false,
                DllGetPara.GetPara.getDebugDir(), width, height);

            // The cast truncates, e.g. 23.7 becomes 23.
            bool oldArrange = RectCalArrange.isOldArrange(charList, null, (int)averageWidth);
            List<List<Rectangle>> arrangeList = new RectArrange().arrangeRect(charList, averageWidth, averageHeight, oldArrange);
            for (int i = 0; i < arrangeList.Count; i++)
            {
                // Groups are numbered from 1, and each rectangle prints in Rectangle's default
                // text form.
                Console.WriteLine((oldArrange ? "column " : "row ") + (i + 1) + ": " + string.Join(" ", arrangeList[i]));
            }
            return 0;
        }
    }
}
