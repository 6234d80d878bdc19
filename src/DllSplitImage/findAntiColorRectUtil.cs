/*
 * Measures the share of dark pixels inside each rectangle of a page image, then picks the
 * rectangles whose share exceeds a threshold. The two methods are meant to be used in that order:
 * findRectByBlackRate reads rateList by the same index as rectList. A pixel counts as dark when
 * its brightness is below 0.5.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllSplitImage
{
    //找反白（黑底白字）的矩形
    public class findAntiColorRectUtil
    {
        //每个矩形内黑点占的比例
        public static List<float> getBlackPointRate(List<Rectangle> rectList, string bgFile)
        {
            List<float> rateList = new List<float>();
            using (Bitmap bmp = new Bitmap(bgFile))
            {
                foreach (Rectangle rect in rectList)
                {
                    // Clipping to the page keeps GetPixel in range; a rectangle wholly outside
                    // gives an empty area.
                    Rectangle area = Rectangle.Intersect(rect, new Rectangle(0, 0, bmp.Width, bmp.Height));
                    int blackCount = 0;
                    for (int x = area.Left; x < area.Right; x++)
                    {
                        for (int y = area.Top; y < area.Bottom; y++)
                        {
                            if (bmp.GetPixel(x, y).GetBrightness() < 0.5f)
                            {
                                blackCount++;
                            }
                        }
                    }
                    // For example, 30 dark pixels in a 10x10 area give 0.3; an empty area gives 0
                    // instead of dividing by zero.
                    rateList.Add(area.Width * area.Height == 0 ? 0 : (float)blackCount / (area.Width * area.Height));
                }
            }
            return rateList;
        }

        //黑点比例大于minRate的矩形
        public static List<Rectangle> findRectByBlackRate(List<Rectangle> rectList, List<float> rateList, float minRate)
        {
            List<Rectangle> resList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                // The comparison is strict, so a rate equal to minRate is left out; rateList needs
                // at least rectList.Count entries.
                if (rateList[i] > minRate)
                {
                    resList.Add(rectList[i]);
                }
            }
            return resList;
        }
    }
}
