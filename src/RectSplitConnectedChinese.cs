/*
 * Breaks bounding boxes that appear to hold several merged glyphs into equal sub-rectangles.
 * Candidates are selected through RectFilter, either by size relative to the average glyph or by
 * aspect ratio. A piece count is derived for each candidate, and the candidate in the caller's
 * list is replaced with its pieces, so that list is mutated and returned. The average-based
 * splitChinese can restrict cuts to horizontal lines only, giving stacked pieces.
 */
using System;
using System.Drawing;
using System.Collections.Generic;

using DllDebugHelper;
using DllFastFilterRectByDistance;
using DllRectCollectionUtil;
using DllBasicStruct;
using DllGetPara;
using DllFile;
using DllTools;
using System.Windows.Forms;
using DllImageUtil;
using DllSplitImage;

namespace Rect
{
    public class RectSplitConnectedChinese
    {
        /// <summary>
        /// Top two-thirds full width, then two half-width bottom pieces each offset by 2 pixels.
        /// Rect (0,0,40,30) gives (0,0,40,20), (0,22,20,10) and (22,22,20,10).
        /// </summary>
        public static List<Rectangle> splitPingTypeRect(Rectangle rect)
        {
            Rectangle r1 = new Rectangle(rect.X,
                                rect.Y,
                                rect.Width,
                                rect.Height * 2 / 3);
            Rectangle r2 = new Rectangle(rect.X,
                                rect.Y + rect.Height * 2 / 3 + 2,
                                rect.Width / 2,
                                rect.Height / 3);

            Rectangle r3 = new Rectangle(rect.X + rect.Width / 2 + 2,
                                  rect.Y + rect.Height * 2 / 3 + 2,
                                  rect.Width / 2,
                                  rect.Height / 3);
            List<Rectangle> rectList = new List<Rectangle>();
            rectList.Add(r1);
            rectList.Add(r2);
            rectList.Add(r3);
            return rectList;
        }
        /// <summary>
        /// Builds an equal grid with half-up rounded cell size, emitted column by column. Width 50
        /// in 3 columns gives cells 17 wide at x offsets 0, 17 and 34.
        /// </summary>
        private static List<Rectangle> splitRect(Rectangle rect, int widthCount, int heightCount)
        {
            int width = (int)((float)rect.Width / widthCount + 0.5);
            int height = (int)((float)rect.Height / heightCount + 0.5);
            List<Rectangle> rectList = new List<Rectangle>();
            for (int i = 0; i < widthCount; i++)
            {
                for (int j = 0; j < heightCount; j++)
                {
                    int x = rect.Left + i * width;
                    int y = rect.Top + j * height;
                    Rectangle r = new Rectangle(x, y, width, height);
                    rectList.Add(r);
                }
            }
            return rectList;
        }

        /// <summary>
        /// Splits along the longer side into as many strips as the rounded aspect ratio; a square
        /// box falls to the vertical branch as a single piece.
        /// </summary>
        private static List<Rectangle> splitRect(Rectangle rect)
        {
            int widthCount = getChineseCount(rect);
            if (rect.Width > rect.Height)
            {
                int width = (int)((float)rect.Width / widthCount + 0.5);
                //文字基本是按照正方形写出来的，例如宽度为20，那么高度也基本是20个象素
                List<Rectangle> rectList = new List<Rectangle>();
                for (int i = 0; i < widthCount; i++)
                {
                    for (int j = 0; j < 1; j++)
                    {
                        int x = rect.Left + i * width;
                        int y = rect.Top;
                        Rectangle r = new Rectangle(x, y, width, rect.Height);
                        rectList.Add(r);
                    }
                }
                return rectList;
            }
            else
            {
                int height = (int)((float)rect.Height / widthCount + 0.5);
                List<Rectangle> rectList = new List<Rectangle>();
                for (int i = 0; i < widthCount; i++)
                {
                    for (int j = 0; j < 1; j++)
                    {
                        int x = rect.Left;
                        int y = rect.Top + i * height;
                        Rectangle r = new Rectangle(x, y, rect.Width, height);
                        rectList.Add(r);
                    }
                }
                return rectList;
            }
        }

        /// <summary>
        /// Integer estimate: whole multiples of (average + 1), rounded up when the leftover exceeds
        /// a third of the average, with a floor of 1. For width 62 and average 20: 62 / 21 = 2,
        /// leftover 22, 66 &gt; 20, so the result is 3. For width 45: 2, leftover 5, 15 is not &gt;
        /// 20, so the result is 2.
        /// </summary>
        private static int getChineseCount(float width, float averageWidth)
        {
            int w = (int)(width) / (int)(averageWidth + 1);
            int cha = (int)(width) - (int)(w * averageWidth);
            if (cha * 3 > averageWidth)
            {
                w++;
            }
            if (w == 0) w = 1;
            return w;
        }
        /// <summary>
        /// Rounds the long-side to short-side ratio half-up, so 20x45 gives 2; a zero width is read
        /// as 1.
        /// </summary>
        private static int getChineseCount(Rectangle rect)
        {
            float width = rect.Width;
            float height = rect.Height;
            if (width == 0) width = 1;
            float rate = height / width;
            if (rate < 1)
            {
                rate = 1 / rate;
            }
            return (int)Math.Floor(rate + 0.5f);
        }
        /// <summary>
        /// Compares n = Height / Width and n + 1 stacked pieces and keeps the one whose piece is
        /// nearer square. For 20x50 the result is 2, and a tie picks n + 1. Callers use it only for
        /// boxes taller than wide, so n is at least 1.
        /// </summary>
        private static int getHeightCount(Rectangle rect)
        {
            int heightCount = rect.Height / rect.Width;
            int count1 = heightCount;
            int count2 = heightCount + 1;
            float tt1 = rect.Height / count1;
            float tt2 = rect.Height / count2;
            float dValue_1 = Math.Abs(1.0f - rect.Width / tt1);
            float dValue_2 = Math.Abs(1.0f - rect.Width / tt2);
            if (dValue_1 < dValue_2)
            {
                return count1;
            }
            else
            {
                return count2;
            }
        }
        /// <summary>
        /// Every candidate is replaced, even when both counts are 1. In that case splitRect returns
        /// an equal rectangle, which ends up moved to the end of rectList and also listed in
        /// allSplittedRectList.
        /// </summary>
        public static List<Rectangle> splitChinese(
                                         List<Rectangle> rectList,
                                         out List<Rectangle> allSplittedRectList,
                                         float averageWidth,
                                         float averageHeight,
                                         string debugBgFileName,
                                         bool onlySplitVerticalAdjoinChar)
        {
            allSplittedRectList = new List<Rectangle>();
                int count = 0;
                // Candidates are fixed before the loop, so the pieces appended below are not
                // reconsidered.
                List<Rectangle> willSplitRectList = findConnnectChinese(rectList, averageWidth, averageHeight);
                for (int i = 0; i < willSplitRectList.Count; i++)
                {
                    Rectangle r = willSplitRectList[i];
                    int widthCount = 1;      //通常，宽度在1倍到4倍之间
                    int heightCount = 1;
                    if (r.Width < r.Height)
                    {
                        heightCount = getHeightCount(r);
                    }
                    else
                    {
                        widthCount = getChineseCount(r.Width, averageWidth);
                        heightCount = getChineseCount(r.Height, averageHeight);
                    }
                    // Forcing widthCount to 1 keeps only horizontal cuts; heightCount still
                    // decides how many stacked pieces are made.
                    if (onlySplitVerticalAdjoinChar) {
                        widthCount = 1;
                    }
                    List<Rectangle> splittedList = splitRect(r, widthCount, heightCount);

                    // Removes the first value-equal rectangle, then appends the pieces at the end
                    // of the list.
                    rectList.Remove(r);
                    rectList.AddRange(splittedList);

                    allSplittedRectList.AddRange(splittedList);
                    if (widthCount + heightCount > 2)
                    {
                        count += 1;
                    }
                }
            return rectList;
        }
        /// <summary>
        /// Uses the vertical aspect-ratio filter at 1.8 and replaces each hit with the strips from
        /// splitRect(r).
        /// </summary>
        public static List<Rectangle> splitVerticalConnectedChinese(
                                                List<Rectangle> rectList,
                                                string debugBgFileName)
        {
            int count = 0;
            List<Rectangle> connnectChineseList = findVerticalConnnectChinese(rectList);
            for (int i = 0; i < connnectChineseList.Count; i++)
            {
                Rectangle r = connnectChineseList[i];
                int widthCount = getChineseCount(r);
                List<Rectangle> splittedList = splitRect(r);

                rectList.Remove(r);
                rectList.AddRange(splittedList);

            }
            return rectList;
        }

        /// <summary>
        /// Uses the general aspect-ratio filter at 1.8 and replaces each hit with the strips from
        /// splitRect(r).
        /// </summary>
        public static List<Rectangle> splitChinese(
            List<Rectangle> rectList,
            string debugBgFileName)
        {
            int count = 0;
            List<Rectangle> connnectChineseList = findConnnectChinese(rectList);
            for (int i = 0; i < connnectChineseList.Count; i++)
            {
                Rectangle r = connnectChineseList[i];
                int widthCount = getChineseCount(r);
                List<Rectangle> splittedList = splitRect(r);

                rectList.Remove(r);
                rectList.AddRange(splittedList);
            }
            return rectList;
        }

        /// <summary>
        /// Unions two size filters: 1.5x to 18x the average width with 0.6x to 18x the average
        /// height, then the same factors swapped. For averages of 20x20 the first pass uses widths
        /// 30..360 and heights 12..360.
        /// </summary>
        private static List<Rectangle> findConnnectChinese(
            List<Rectangle> rectList,
            float averageWidth,
            float averageHeight)
        {
            List<Rectangle> list1 = RectFilter.filterWidthAndHeight(rectList,
                                                averageWidth * 1.5f,
                                                averageWidth * 18,
                                                averageHeight * 0.6f,
                                                averageHeight * 18,
                                                false);
            List<Rectangle> list2 = RectFilter.filterWidthAndHeight(rectList,
                                                averageWidth * 0.6f,
                                                averageWidth * 18,
                                                averageHeight * 1.5f,
                                                averageHeight * 18,
                                                false);
            for (int i = 0; i < list2.Count; i++)
            {
                // Value equality keeps a box found by both passes from appearing twice.
                if (list1.IndexOf(list2[i]) >= 0)
                {
                    continue;
                }
                list1.Add(list2[i]);
            }
            return list1;
        }

        private static List<Rectangle> findConnnectChinese(List<Rectangle> rectList)
        {
            List<Rectangle> list = RectFilter.filterWidthAndHeightRate(rectList, 1.8f, false);
            return list;
        }

        private static List<Rectangle> findVerticalConnnectChinese(List<Rectangle> rectList)
        {
            List<Rectangle> list = RectFilter.filterVerticalWidthAndHeightRate(rectList, 1.8f, false);
            return list;
        }
    }
}
