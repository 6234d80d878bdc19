/*
 * Merges undersized rectangles into neighbours along one axis, using a reference height or width
 * as the size of one unit. The public entry points split the input into a little band and, on the
 * giant-and-little paths, a giant band, set those aside, run a repeated pairing pass, and append
 * the results to the rectangles left out. Each pairing pass restarts its scan after every merge
 * and stops once a full scan merges nothing. Giant-and-little merges are accepted only when the
 * summed size lands closer to a whole multiple of the average than either part does, as scored by
 * howAccessInteger.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllDebugHelper;

namespace Rect
{
    public class RectCombineGiantAndLittle
    {
        /*
         * 四个方法，横竖，和巨小，巨小
         */
        public static List<Rectangle> upDownCombineGiantAndLittle(List<Rectangle> rectList, float averageHeight, string debugFileName, bool writePhaseLog,
            bool writeDetailLog, string debugDir)
        {
            // With averageHeight 40 the little band is 0 to 35 and the giant band is 35 to about
            // 266.7, so the giant band starts where the little band ends rather than above the
            // average.
            List<Rectangle> littleList = RectFilter.filterHeight(rectList, 0, averageHeight * 7 / 8);
            List<Rectangle> giantList = RectFilter.filterHeight(rectList, averageHeight * 7 / 8, averageHeight * 20 / 3);
            // Both bands are taken out before merging so the returned list holds each rectangle
            // once: the merge helper hands back merged, unmatched giant and unmatched little
            // rectangles together.
            rectList = RectFilter.filterNotInclude(rectList, littleList);
            rectList = RectFilter.filterNotInclude(rectList, giantList);
            List<Rectangle> combineList = execVerticalCombineGiantAndLittle(giantList, littleList, averageHeight, debugFileName,
                writePhaseLog, writeDetailLog, debugDir);
            rectList.AddRange(combineList);
            // This filter runs over the list after the giant results were appended, so a leftover
            // little or a merged rectangle still under averageHeight can enter the
            // little-and-little pass; the cut-off here is the full average, wider than the 7/8
            // used above.
            littleList = RectFilter.filterHeight(rectList, 0, averageHeight);
            rectList = RectFilter.filterNotInclude(rectList, littleList);
            combineList = execVerticalCombineLittleAndLittle(littleList, averageHeight, debugFileName, writePhaseLog,
                writeDetailLog, debugDir);
            rectList.AddRange(combineList);
            return rectList;
        }

        /// <summary>
        /// Horizontal counterpart of the vertical path, driven by widths instead of heights.
        /// </summary>
        public static List<Rectangle> leftRightCombineGiantAndLittle(List<Rectangle> rectList, float averageWidth, string debugFileName, bool writePhaseLog, bool writeDetailLog,
            string debugDir)
        {
            List<Rectangle> littleList = RectFilter.filterWidth(rectList, 0, averageWidth * 7 / 8);
            // Unlike the vertical path the giant band here starts at 8/7 of the average: with
            // averageWidth 70, littles are up to 61.25, giants run from 80 to 130, and widths
            // between 61.25 and 80 stay out of the first pass.
            List<Rectangle> giantList = RectFilter.filterWidth(rectList, averageWidth * 8 / 7, averageWidth * 13 / 7);
            rectList = RectFilter.filterNotInclude(rectList, littleList);
            rectList = RectFilter.filterNotInclude(rectList, giantList);
            List<Rectangle> combineList = execHorizonCombineGiantAndLittle(giantList, littleList, averageWidth, debugFileName,
                writePhaseLog, writeDetailLog, debugDir);
            rectList.AddRange(combineList);
            // Re-filtering after AddRange lets merged results and unmatched littles narrower than
            // 7/8 of the average take part in the second pass.
            littleList = RectFilter.filterWidth(rectList, 0, averageWidth * 7 / 8);
            rectList = RectFilter.filterNotInclude(rectList, littleList);
            combineList = execHorizonCombineLittleAndLittle(littleList, averageWidth, debugFileName, writePhaseLog,
                writeDetailLog, debugDir);
            rectList.AddRange(combineList);
            return rectList;
        }

        /// <summary>
        /// Runs only the little-and-little pass, with a narrower cut-off of 5/6 of averageWidth (25
        /// for an average of 30).
        /// </summary>
        public static List<Rectangle> horizonCombineLittleAndLittle(List<Rectangle> rectList, float averageWidth, string debugFileName, bool writePhaseLog, bool writeDetailLog,
            string debugDir)
        {
            List<Rectangle> littleList = RectFilter.filterWidth(rectList, 0, averageWidth * 5 / 6);
            rectList = RectFilter.filterNotInclude(rectList, littleList);
            List<Rectangle> combineList = execHorizonCombineLittleAndLittle(littleList, averageWidth, debugFileName,
                writePhaseLog, writeDetailLog, debugDir);
            rectList.AddRange(combineList);
            return rectList;
        }


        /// <summary>
        /// Greedy pairwise merge over littleList, which is modified in place and returned. Each
        /// while iteration scans pairs j &lt; k, merges the first pair that qualifies, replaces
        /// both with the merged rectangle and starts over; each merge shrinks the list by one, so
        /// the loop ends after at most Count − 1 merges.
        /// </summary>
        private static List<Rectangle> execHorizonCombineLittleAndLittle(List<Rectangle> littleList, float averageWidth, string debugFileName, bool writePhaseLog, bool writeDetailLog,
            string debugDir)
        {
            // count numbers the passes and judgeCount the candidate pairs; both only label debug
            // output.
            int count = 0;
            int judgeCount = 0;
            bool canCombine = true;
            while (canCombine)
            {
                // Created fresh each pass, so the AddRange below appends only the one rectangle
                // merged in this pass.
                List<Rectangle> newPossibleList = new List<Rectangle>();
                count++;
                canCombine = false;
                for (int j = 0; j < littleList.Count; j++)
                {
                    Rectangle little1 = littleList[j];
                    for (int k = j + 1; k < littleList.Count; k++)
                    {
                        Rectangle little2 = littleList[k];
                        if (RectDistance.areTwoRectsYOverlapped(little1, little2))
                        {
                            Rectangle combineRect = RectCombine.combine(little1, little2);
                            float xdis = RectDistance.calYOverLapRectXDistance(little1, little2);
                            if (xdis < 0.9 * averageWidth)
                            {
                                judgeCount++;
                                if (writePhaseLog)
                                {
                                    DebugHelper.ShowThreeCombineRectInGraph(debugFileName, littleList, combineRect, little1, little2,
                                        "during ", "horizonCombineLittleAndLittle", judgeCount, count,
                                        writePhaseLog, writeDetailLog, debugDir);
                                }
                                // Three size tests must all hold: merged width at most 1.2 ×
                                // average, summed widths under 1.3 × average, and each part under
                                // one average. With averageWidth 30, widths 12 and 14 give 26/30 ≈
                                // 0.87 and pass if the merged width is at most 36; widths 25 and
                                // 20 fail because 45/30 = 1.5.
                                if (combineRect.Width <= 1.2 * averageWidth)
                                {
                                    float since1 = ((float)little1.Width + (float)little2.Width) / averageWidth;
                                    float since2 = (float)little1.Width / averageWidth;
                                    float since3 = (float)little2.Width / averageWidth;
                                    if (since1 < 1.3 && since2 < 1 && since3 < 1)
                                    {
                                        canCombine = true;
                                        newPossibleList.Add(combineRect);
                                        // Remove drops the first rectangle equal by value;
                                        // breaking out right away is needed because the list has
                                        // just changed under the loop indices.
                                        littleList.Remove(little1);
                                        littleList.Remove(little2);
                                        littleList.AddRange(newPossibleList);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Leaves the outer loop too, so the next while iteration rescans from the
                    // start of the modified list.
                    if (canCombine)
                    {
                        break;
                    }
                }
            }
            return littleList;
        }

        /// <summary>
        /// Vertical twin of execHorizonCombineLittleAndLittle: pairs must overlap in X, and the
        /// gap, merged height and summed heights are tested against averageHeight with the same
        /// 0.9, 1.2 and 1.3 factors.
        /// </summary>
        private static List<Rectangle> execVerticalCombineLittleAndLittle(List<Rectangle> littleList, float averageHeight, string debugFileName, bool writePhaseLog, bool writeDetailLog,
            string debugDir)
        {
            int count = 0;
            int judgeCount = 0;
            bool canCombine = true;
            while (canCombine)
            {
                List<Rectangle> newPossibleList = new List<Rectangle>();
                count++;
                canCombine = false;
                for (int j = 0; j < littleList.Count; j++)
                {
                    Rectangle little1 = littleList[j];
                    for (int k = j + 1; k < littleList.Count; k++)
                    {
                        Rectangle little2 = littleList[k];
                        if (RectDistance.areTwoRectsXOverlapped(little1, little2))
                        {
                            float ydis = RectDistance.calXOverLapRectYDistance(little1, little2);
                            if (ydis < 0.9 * averageHeight)
                            {
                                judgeCount++;
                                Rectangle combineRect = RectCombine.combine(little1, little2);
                                if (writePhaseLog)
                                {
                                    DebugHelper.ShowThreeCombineRectInGraph(debugFileName, littleList, combineRect, little1, little2, "during ", "verticalCombineLittleAndLittle",
                                        judgeCount, count, writePhaseLog, writeDetailLog, debugDir);
                                }

                                if (combineRect.Height <= 1.2 * averageHeight)
                                {
                                    float since1 = ((float)little1.Height + (float)little2.Height) / averageHeight;
                                    float since2 = (float)little1.Height / averageHeight;
                                    float since3 = (float)little2.Height / averageHeight;
                                    if (since1 < 1.3 && since2 < 1 && since3 < 1)
                                    {
                                        canCombine = true;
                                        newPossibleList.Add(combineRect);
                                        littleList.Remove(little1);
                                        littleList.Remove(little2);
                                        littleList.AddRange(newPossibleList);
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (canCombine)
                    {
                        break;
                    }
                }
            }
            return littleList;
        }

        /// <summary>
        /// Pairs each giant with at most one little. Merged rectangles go to newPossibleList and
        /// are not put back into either input list, so a result is never merged again here; both
        /// input lists shrink in place.
        /// </summary>
        private static List<Rectangle> execVerticalCombineGiantAndLittle(List<Rectangle> giantList, List<Rectangle> littleList, float averageHeight, string debugFileName,
            bool writePhaseLog, bool writeDetailLog,
            string debugDir)
        {
            // Snapshot of all inputs before merging, used only as the backdrop for debug drawings.
            List<Rectangle> allList = new List<Rectangle>();
            allList.AddRange(giantList);
            allList.AddRange(littleList);
            int count = 0;
            int judgeCount = 0;
            List<Rectangle> newPossibleList = new List<Rectangle>();
            bool canCombine = true;
            while (canCombine)
            {
                count++;
                canCombine = false;
                for (int j = 0; j < giantList.Count; j++)
                {
                    Rectangle giant = giantList[j];
                    for (int k = 0; k < littleList.Count; k++)
                    {
                        Rectangle little = littleList[k];
                        if (RectDistance.areTwoRectsXOverlapped(giant, little))
                        {
                            float ydis = RectDistance.calXOverLapRectYDistance(giant, little);
                            // The gap must be under half the average height, e.g. 20 for
                            // averageHeight 40, a tighter limit than the 0.9 factor used for
                            // little pairs.
                            if (ydis < averageHeight / 2)
                            {
                                judgeCount++;
                                Rectangle combineRect = RectCombine.combine(giant, little);
                                if (writePhaseLog)
                                {
                                    DebugHelper.ShowThreeCombineRectInGraph(debugFileName, allList, combineRect, giant, little, "during ", "verticalCombineGiantAndLittle",
                                        judgeCount, count, writePhaseLog, writeDetailLog, debugDir);
                                }
                                // Heights are scored in units of the average: with averageHeight
                                // 40, a giant of 60 (1.5, score 0.5) and a little of 20 (0.5,
                                // score 0.5) sum to 2.0 with score 0, so they merge; a giant of
                                // exactly 40 (score 0) never merges, because the sum cannot score
                                // below 0.
                                float since1 = ((float)giant.Height + (float)little.Height) / averageHeight;
                                float since2 = (float)giant.Height / averageHeight;
                                float since3 = (float)little.Height / averageHeight;
                                float ratio1 = howAccessInteger(since1);
                                float ratio2 = howAccessInteger(since2);
                                float ratio3 = howAccessInteger(since3);
                                if (ratio1 < ratio2 && ratio1 < ratio3)
                                {
                                    canCombine = true;
                                    newPossibleList.Add(combineRect);
                                    giantList.Remove(giant);
                                    littleList.Remove(little);
                                    break;
                                }
                            }
                        }
                    }
                    if (canCombine)
                    {
                        break;
                    }
                }
            }
            // The result lists merged rectangles first, then the giants and littles that found no
            // partner.
            newPossibleList.AddRange(giantList);
            newPossibleList.AddRange(littleList);
            return newPossibleList;
        }

        /// <summary>
        /// Horizontal twin of execVerticalCombineGiantAndLittle: pairs must overlap in Y, and
        /// widths are scored against averageWidth the same way.
        /// </summary>
        private static List<Rectangle> execHorizonCombineGiantAndLittle(List<Rectangle> giantList, List<Rectangle> littleList, float averageWidth, string debugFileName,
            bool writePhaseLog, bool writeDetailLog,
            string debugDir)
        {
            List<Rectangle> allList = new List<Rectangle>();
            allList.AddRange(giantList);
            allList.AddRange(littleList);
            int count = 0;
            int judgeCount = 0;
            List<Rectangle> newPossibleList = new List<Rectangle>();
            bool canCombine = true;
            while (canCombine)
            {
                count++;
                canCombine = false;
                for (int j = 0; j < giantList.Count; j++)
                {
                    Rectangle giant = giantList[j];
                    for (int k = 0; k < littleList.Count; k++)
                    {
                        Rectangle little = littleList[k];
                        if (RectDistance.areTwoRectsYOverlapped(giant, little))
                        {
                            // ydis holds the value from calYOverLapRectXDistance and is compared
                            // against half of averageWidth.
                            float ydis = RectDistance.calYOverLapRectXDistance(giant, little);
                            if (ydis < averageWidth / 2)
                            {
                                judgeCount++;
                                Rectangle combineRect = RectCombine.combine(giant, little);
                                if (writePhaseLog)
                                {
                                    DebugHelper.ShowThreeCombineRectInGraph(debugFileName, allList, combineRect, giant, little, "during ", "horizonCombineGiantAndLittle",
                                        judgeCount, count, writePhaseLog, writeDetailLog, debugDir);
                                }

                                float since1 = ((float)giant.Width + (float)little.Width) / averageWidth;
                                float since2 = (float)giant.Width / averageWidth;
                                float since3 = (float)little.Width / averageWidth;
                                float ratio1 = howAccessInteger(since1);
                                float ratio2 = howAccessInteger(since2);
                                float ratio3 = howAccessInteger(since3);
                                if (ratio1 < ratio2 && ratio1 < ratio3)
                                {
                                    canCombine = true;
                                    newPossibleList.Add(combineRect);
                                    giantList.Remove(giant);
                                    littleList.Remove(little);
                                    break;
                                }
                            }
                        }
                    }
                    if (canCombine)
                    {
                        break;
                    }
                }
            }
            newPossibleList.AddRange(giantList);
            newPossibleList.AddRange(littleList);
            return newPossibleList;
        }

        /// <summary>
        /// Returns how far v is from the nearest integer, in the range 0 to 0.5: 2.3 gives 0.3, and
        /// 2.8 gives 1 − 0.8 = 0.2. Math.Floor keeps this right for negative v, e.g. −0.3 gives
        /// 0.3.
        /// </summary>
        private static float howAccessInteger(float v)
        {
            float s = (float)((float)v - Math.Floor((double)v));
            if (s > 0.5)
            {
                s = 1 - s;
            }
            return s;
        }
    }
}
