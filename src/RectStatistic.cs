/*
 * Computes summary figures over lists of bounding boxes: averages of position and size, the spread
 * of widths, the overall extent, and a typical glyph size. Most average helpers return -1 for a
 * null or empty list. getAverageWidthAndHeight narrows the input to glyph-like boxes and then
 * averages only near-square ones. The shared static isSkqs flag sets how tall a box may be
 * relative to its width and still count.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using System.Windows.Forms;
using DllSplitImage;
using DllDetailRect;
using DllDebugHelper;
using DllGetPara;
using DllConst;


namespace Rect
{
    public class RectStatistic
    {
        /// <summary>
        /// A public static flag shared by every caller. When true, the accepted height/width band
        /// in getAverageWidthAndHeight narrows from below 1.4 to below 1.2.
        /// </summary>
        public static bool isSkqs = false;
        /// <summary>
        /// Returns the mean absolute deviation of widths from averageWidth. Widths 18, 22 and 30
        /// with average 20 give (2 + 2 + 10) / 3, about 4.67. An empty list gives 0 / 0 in float,
        /// which is NaN.
        /// </summary>
        public static float isDirectoryOrLotsOfVoicePage(
            List<Rectangle> rectList,
            float averageWidth,
            float averageHeight)
        {
            float dSum = 0;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                dSum += Math.Abs(r.Width - averageWidth);

            }
            dSum = dSum / rectList.Count;
            return dSum;
        }
        public static float getAverageX(List<Rectangle> list)
        {
            // -1 marks a null or empty list.
            if (list == null || list.Count == 0)
            {
                return -1;
            }
            else
            {
                float sum = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    Rectangle r = list[i];
                    sum += r.X;
                }
                return sum / list.Count;
            }
        }
        public static float getAverageY(List<Rectangle> list)
        {
            if (list == null || list.Count == 0)
            {
                return -1;
            }
            else
            {
                float sum = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    Rectangle r = list[i];
                    sum += r.Y;
                }
                return sum / list.Count;
            }
        }
        /// <summary>
        /// Averages only the first range items. Only the list itself is checked, so a range larger
        /// than Count throws, and a range of 0 yields NaN.
        /// </summary>
        public static float getAverageWidth(List<Rectangle> list, int range)
        {
            if (list == null || list.Count == 0)
            {
                return -1;
            }
            else
            {
                float sum = 0;
                for (int i = 0; i < range; i++)
                {
                    Rectangle r = list[i];
                    sum += r.Width;
                }
                return sum / range;
            }
        }
        public static float getAverageWidth(List<Rectangle> list)
        {
            if (list == null || list.Count == 0)
            {
                return -1;
            }
            else
            {
                float sum = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    Rectangle r = list[i];
                    sum += r.Width;
                }
                return sum / list.Count;
            }
        }
        /// <summary>
        /// 求页面的边界
        /// </summary>
        public static void getPageSize(List<Rectangle> rectList, out float pageWidth, out float pageHeight)
        {

            // Starts the minimums at 10000 and the maximums at 0, then widens them to the bounding
            // box of all rectangles. An empty list leaves the extent at -10000 for both width and
            // height.
            int minLeft = 10000;
            int minTop = 10000;
            int maxRight = 0;
            int maxBottom = 0;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                int left = rect.X;
                int top = rect.Y;
                int right = rect.X + rect.Width;
                int bottom = rect.Y + rect.Height;
                if (left < minLeft)
                {
                    minLeft = left;
                }
                if (top < minTop)
                {
                    minTop = top;
                }
                if (right > maxRight)
                {
                    maxRight = right;
                }
                if (bottom > maxBottom)
                {
                    maxBottom = bottom;
                }
            }
            pageWidth = maxRight - minLeft;
            pageHeight = maxBottom - minTop;
        }
        /// <summary>
        /// Average height times count; an empty list gives -1 * 0 = 0.
        /// </summary>
        public static float getTotalHeight(List<Rectangle> list)
        {
            float averageHeight = getAverageHeight(list);
            return averageHeight * list.Count;
        }
        /// <summary>
        /// Average width times count; an empty list gives 0.
        /// </summary>
        public static float getTotalWidth(List<Rectangle> list)
        {
            float averageWidth = getAverageWidth(list);
            return averageWidth * list.Count;
        }
        public static float getAverageHeight(List<Rectangle> list)
        {
            if (list == null || list.Count == 0)
            {
                return -1;
            }
            else
            {
                float sum = 0;
                for (int i = 0; i < list.Count; i++)
                {
                    Rectangle r = list[i];
                    sum += r.Height;
                }
                return sum / list.Count;
            }
        }
        /// <summary>
        /// Narrows the list to glyph-like boxes through RectFilter and falls back to the whole
        /// input when nothing is kept or fewer than a tenth survive. It then averages only boxes
        /// whose height/width ratio lies between 0.83333 and 1.4, or 1.2 when isSkqs is set. For
        /// example, 100 boxes filtered to 8 gives a rate of 12.5 &gt; 10, so all 100 are used.
        /// </summary>
        public static void getAverageWidthAndHeight(List<Rectangle> list,
                                                    List<Rectangle> originList,
                                                    out float averageWidth,
                                                    out float averageHeight,
                                                    string debugBgFileName,
                                                    bool showPhaseLog,
                                                    bool showDetailLog)
        {

            // A copy is kept because list is reassigned below and may need to be restored.
            List<Rectangle> originalList = DllTools.ListUtil.cloneRectangleList(list);
            list = RectFilter.getAllChineseRectList(list, originList);
            int forCalAvarListCount = list.Count;
            // Guards the rate division: an empty filter result makes the rate equal to the
            // original count.
            if (forCalAvarListCount == 0) forCalAvarListCount = 1;
            float rateForCalAvarList = (float)originalList.Count / forCalAvarListCount;
            if (list.Count == 0 || rateForCalAvarList > 10)
            {
                list = originalList;
            }
            float widthSum = 0;
            float heightSum = 0;
            averageWidth = 0;
            averageHeight = 0;
            int count = 0;
            if (list == null || list.Count == 0)
            {
                
            }
            else
            {
                for (int i = 0; i < list.Count; i++)
                {
                    Rectangle r = list[i];
                    int width = r.Width;
                    int height = r.Height;
                    // Zero width is bumped only for the ratio test; the sums still add r.Width.
                    if (width == 0) width++;

                    if (isSkqs)
                    {

                        // The extra 0.01 also keeps the divisor positive. A 20x24 box gives 1.199
                        // and is accepted, while 20x25 gives 1.249, which is rejected here but
                        // accepted when isSkqs is false.
                        float tt = (height / (width + 0.01f));
                        if (tt < 1.2
                        && tt > 0.83333)
                        {
                            count++;
                            widthSum += r.Width;
                            heightSum += r.Height;
                        }
                    }
                    else
                    {
                        float tt11 = (height / (width + 0.01f));
                        if (tt11 < 1.4
                             && tt11 > 0.83333)
                        {
                            count++;
                            widthSum += r.Width;
                            heightSum += r.Height;
                        }
                    }
                }
                // With no qualifying box the sums stay 0, so both averages come out 0 rather than
                // dividing by zero.
                if (count == 0) count = 1;
                if (isSkqs)
                {
                    averageWidth = widthSum / count;
                    averageHeight = heightSum / count;
                }
                else 
                {
                    averageWidth = widthSum / count;
                    averageHeight = heightSum / count;
                }

               
            }
        }
    }
}
