/*
 * Heuristics for regrouping character fragments, with widths and heights measured as ratios of
 * charSize, the size of one character cell. The door and left-right searches pair a left piece
 * with a piece to its right when the gap is under a quarter of charSize and their combined box is
 * close to one character square. Each passes the matched pieces to RectFilter.filterNotInclude,
 * appends the combined boxes to its result and returns that. The remaining methods select subsets:
 * thin-stroke groups, rects near a main group, rects inside a larger rect, and the nearest rect on
 * the right.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DllSplitImage;
using DllDebugHelper;
using DllGetPara;
using DllDetailRect;

namespace Rect
{
    public class RectSearch
    {
        /// <summary>
        /// Worked case with charSize 40: a 10x40 left piece gives rateWC 0.25, rateHc 1.0 and rateR
        /// 10/40.1, about 0.25, and a 24x40 right piece gives rateWeiduo 0.6. With a 4-pixel gap
        /// and a 38x40 combined box, rateWT is 0.95, rateHT 1.0 and rateTest 0.95, so the pair is
        /// accepted.
        /// </summary>
        public static List<Rectangle> getSpecialChinesePart_door(string picFileName, List<Rectangle> rectList, float charSize)
        {
            List<Rectangle> childRectList = new List<Rectangle>();
            List<Rectangle> combineRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // The added 0.1 keeps a zero-height rect from dividing by zero and makes the int
                // width divide as float.
                float rateR = rect.Width / (rect.Height + 0.1f);
                float rateWC = rect.Width / charSize;
                float rateHc = rect.Height / charSize;
                // The left piece must be at most a third of charSize wide and within 15 percent of
                // charSize tall.
                if (rateWC > 0.33 || rateHc < 0.85 || rateHc > 1.15)
                    continue;

                //比例不满足条件退出。
                if (rateR < 0.2 || rateR > 0.35)
                    continue;

                for (int j = 0; j < rectList.Count; j++)
                {
                    Rectangle needRect = rectList[j];
                    if (rect == needRect)
                        continue;

                    // needRect must start strictly right of rect, so each pair is tried in only
                    // one order.
                    if (rect.Left >= needRect.Left)
                        continue;
                    float rateWeiduo = needRect.Width / (needRect.Height + 0.0001f);
                    if (rateWeiduo < 0.4 || rateWeiduo > 0.7)
                        continue;

                    float yDistance = RectDistance.calYOverLapRectXDistance(rect, needRect);
                    float rateD = yDistance / charSize;
                    // A zero distance is rejected, along with any gap of a quarter charSize or
                    // more.
                    if (yDistance == 0 || rateD >= 0.25)
                        continue;

                    float rateWN = needRect.Width / charSize;
                    float rateHN = needRect.Height / charSize;
                    if (rateHN < 0.85 || rateHN > 1.15)
                        continue;
                    Rectangle combineTestRect = RectCombine.combine(rect, needRect);
                    float rateWT = combineTestRect.Width / charSize;
                    float rateHT = combineTestRect.Height / charSize;
                    float rateTest = combineTestRect.Width / (combineTestRect.Height + 0.0001f);

                    if (rateWT >= 0.8 && rateWT <= 1.15 &&
                        rateHT >= 0.85 && rateHT <= 1.15)
                    {
                    }
                    else
                    {
                        continue;
                    }

                    if (rateTest < 0.8 || rateTest > 1.25)
                        continue;

                    // A piece is recorded once even if it takes part in several pairs.
                    // combineRectList, however, gets a box for every accepted pair, so one piece
                    // matched with two partners adds two combined boxes.
                    if (!childRectList.Contains(rect))
                    {
                        childRectList.Add(rect);
                    }
                    if (!childRectList.Contains(needRect))
                    {
                        childRectList.Add(needRect);
                    }
                    combineRectList.Add(combineTestRect);



                }


            }

            string debugDir = GetPara.getDebugDir();
            DebugHelper.ShowRectInGraph(picFileName, combineRectList, "after", "getSpecialChinesePart_door", 1, 1, true, false, debugDir);

            // rectList is reassigned, so the list returned is the filter's result with the
            // combined boxes appended, not necessarily the caller's list object.
            rectList = RectFilter.filterNotInclude(rectList, childRectList);
            rectList.AddRange(combineRectList);
            return rectList;
        }
        /// <summary>
        /// Looser pairing for left-right characters: neither piece has a size or aspect test of its
        /// own. Only the side check, a gap under a quarter charSize and the combined box limits
        /// apply: width 0.8 to 1.15 and height 0.85 to 1.15 of charSize, aspect 0.8 to 1.25.
        /// Identical combined boxes are added once here.
        /// </summary>
        public static List<Rectangle> getSpecialChinesePart_LeftRightStruct(string picFileName, List<Rectangle> rectList
            , float charSize)
        {
            List<Rectangle> childRectList = new List<Rectangle>();
            List<Rectangle> combineRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                
                Rectangle rect = rectList[i];

                // Prints a marker when rect lies within 10 pixels of a fixed position; the result
                // is unaffected.
                if (Math.Abs(rect.Left - 169) <= 10 && Math.Abs(rect.Top - 138) <= 10)
                {
                    Console.WriteLine("aa");
                }

                float rateR = rect.Width / (rect.Height + 0.1f);
                float rateWC = rect.Width / charSize;
                float rateHc = rect.Height / charSize;


                for (int j = 0; j < rectList.Count; j++)
                {
                    Rectangle needRect = rectList[j];

                    if (Math.Abs(needRect.Left - 182) <= 10 && Math.Abs(needRect.Top - 137) <= 10)
                    {
                        Console.WriteLine("aa");
                    }

                    if (rect == needRect)
                        continue;

                    if (rect.Left >= needRect.Left)
                        continue;
                    float rateWeiduo = needRect.Width / (needRect.Height + 0.0001f);

                    float yDistance = RectDistance.calYOverLapRectXDistance(rect, needRect);
                    float rateD = yDistance / charSize;
                    if (yDistance == 0 || rateD >= 0.25)
                        continue;

                    float rateWN = needRect.Width / charSize;
                    float rateHN = needRect.Height / charSize;

                    Rectangle combineTestRect = RectCombine.combine(rect, needRect);
                    float rateWT = combineTestRect.Width / charSize;
                    float rateHT = combineTestRect.Height / charSize;
                    float rateTest = combineTestRect.Width / (combineTestRect.Height + 0.0001f);

                    if (rateWT >= 0.8 && rateWT <= 1.15 &&
                        rateHT >= 0.85 && rateHT <= 1.15)
                    {

                    }
                    else
                    {
                        continue;
                    }

                    if (rateTest < 0.8 || rateTest > 1.25)
                        continue;

                    if (!childRectList.Contains(rect))
                    {
                        childRectList.Add(rect);
                    }
                    if (!childRectList.Contains(needRect))
                    {
                        childRectList.Add(needRect);
                    }
                    if (!combineRectList.Contains(combineTestRect))
                    {
                        combineRectList.Add(combineTestRect);
                    }
                }
            }

            string debugDir = GetPara.getDebugDir();
            DebugHelper.ShowRectInGraph(picFileName, combineRectList, "after", "getSpecialChinesePart_LeftRightStruct", 1, 1, true, false, debugDir);

            rectList = RectFilter.filterNotInclude(rectList, childRectList);
            rectList.AddRange(combineRectList);
            return rectList;
        }

        /// <summary>
        /// Finds three thin strokes whose combined box is about one character square and returns
        /// the strokes, not the box. rect may have an aspect up to 0.35 and the other two must be
        /// below 0.25. needRect must not start left of rect, and combineRect comes only from
        /// entries after needRect.
        /// </summary>
        public static List<Rectangle> getSpecialChinesePart_CuanZhou(List<Rectangle> thinRectList, float charSize)
        {
            List<Rectangle> childRectList = new List<Rectangle>();
            for (int i = 0; i < thinRectList.Count; i++)
            {
                Rectangle rect = thinRectList[i];
                float rate = rect.Width / (rect.Height + 0.1f);
                if (rate > 0.35)
                    continue;

                for (int j = 0; j < thinRectList.Count; j++)
                {
                    Rectangle needRect = thinRectList[j];
                    if (rect == needRect)
                        continue;
                    if (rect.Left > needRect.Left)
                        continue;

                    float rateNeedRect = needRect.Width / (needRect.Height + 0.1f);
                    if (rateNeedRect >= 0.25)
                        continue;

                    for (int k = j + 1; k < thinRectList.Count; k++)
                    {

                        Rectangle combineRect = thinRectList[k];
                        float rateCombine = combineRect.Width / (combineRect.Height + 0.1f);
                        if (rateCombine >= 0.25)
                            continue;

                        //需要的rect必然在上、中、下.
                        Rectangle combinedRectCurrent = RectCombine.combine(rect, needRect);
                        Rectangle combinedRectAccurated = RectCombine.combine(combinedRectCurrent, combineRect);
                        // charSize + 0.1 keeps the ratio finite when charSize is 0. With charSize
                        // 30, a 28x31 combined box gives about 0.93 and 1.03, inside the 0.9 to
                        // 1.1 window.
                        float combinedRectCurRateWidth = combinedRectAccurated.Width / (charSize+0.1f);
                        float combinedRectCurRateHeight = combinedRectAccurated.Height / (charSize + 0.1f);

                        //满足条件
                        if (combinedRectCurRateWidth >= 0.9 && combinedRectCurRateWidth <= 1.1 &&
                            combinedRectCurRateHeight >=0.9 && combinedRectCurRateHeight<=1.1)
                        {
                            // Each stroke is recorded once, even if it belongs to several accepted
                            // groups.
                            if (!childRectList.Contains(rect))
                            {
                                childRectList.Add(rect);
                            }
                            if (!childRectList.Contains(needRect))
                            {
                                childRectList.Add(needRect);
                            }
                            if (!childRectList.Contains(combineRect))
                            {
                                childRectList.Add(combineRect);
                            }
                        }

                    }

                   

                }
            }

            return childRectList;
        }
        /// <summary>
        /// 获取跟主详细列表在一起的地址列表.
        /// </summary>
        public static List<Rectangle> getAroundRectList(List<Rectangle> allRectList,List<Rectangle> mainRectList, float distanceValve)
        {
            // Consumes allRectList: each pass takes the head, keeps it if isNeighbour finds a main
            // rect closer than distanceValve, and removes it, leaving the caller's list empty.
            // Remove drops the first equal value, which is the head, so duplicates are each tested
            // and kept.
            List<Rectangle> aroundRectList = new List<Rectangle>();

           
            while(allRectList.Count>0)
            {
                Rectangle thisRect = allRectList[0];
                
                bool ifBelongTo = RectNeighBour.isNeighbour(mainRectList, thisRect, distanceValve);
                if (ifBelongTo)
                {
                    aroundRectList.Add(thisRect );
                }
                //移除掉
                allRectList.Remove(thisRect);
            }


            return aroundRectList;


        }

        /// <summary>
        /// 获取被包含在一个大的矩形中的矩形.
        /// </summary>
        public static List<Rectangle> getLittleRectInLargeRect(List<Rectangle> rectList,Rectangle largeRect)
        {
            // Keeps, in input order, every rect that isRigidRect2InRect1 accepts with largeRect as
            // the outer rect; rectList itself is not modified.
            List<Rectangle> littleInLargeRectList = new List<Rectangle>();

            for(int i=0;i<rectList.Count;i++)
            {
                Rectangle rect = rectList[i];

                //被包含在内
                if (RectDistance.isRigidRect2InRect1(largeRect, rect))
                {
                    littleInLargeRectList.Add(rect);
                }

            }

            return littleInLargeRectList;
            
        }

        /// <summary>
        /// 取得较小的rect在大的rect内部的矩形列表.
        /// </summary>
        public static List<Rectangle> getRealLittleRectInLargeRect(List<Rectangle> rectList,Rectangle largeRect)
        {
            // Uses isRigidInOut and then also requires rect to be strictly narrower and shorter
            // than largeRect. A rect the same size as largeRect, including largeRect itself, is
            // therefore left out.
            List<Rectangle> littleInLargeRectList = new List<Rectangle>();

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];

                //被包含在内
                if (RectDistance.isRigidInOut(largeRect, rect))
                {

                    if (rect.Width < largeRect.Width && rect.Height < largeRect.Height)
                    {
                        littleInLargeRectList.Add(rect);
                    }
                    
                }

            }

            return littleInLargeRectList;

        }


        /// <summary>
        /// After isRigidInOut, every edge of rect must be more than 10 pixels from the matching
        /// edge of largeRect. With largeRect (0,0,100,100), a rect at (5,20,50,50) fails on leftDis
        /// 5. A rect at (20,20,50,50) passes with distances 20, 30, 20 and 30.
        /// </summary>
        public static List<Rectangle> getRealLittleRectInLargeRectForFindKeyPosition(List<Rectangle> rectList, Rectangle largeRect)
        {
            List<Rectangle> littleInLargeRectList = new List<Rectangle>();

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                
                //被包含在内
                if (RectDistance.isRigidInOut(largeRect, rect))
                {
                    int leftDis=Math.Abs(largeRect.X- rect.Left);
                    int rightDis=Math.Abs(largeRect.X+largeRect.Width-rect.Left-rect.Width);
                    int topDis = Math.Abs(largeRect.Y - rect.Y);
                    int bottomDis=Math.Abs(largeRect.Y+largeRect.Height-rect.Y-rect.Height);
                    if (leftDis > 10 && rightDis>10 && topDis > 10 && bottomDis>10)
                    {
                        littleInLargeRectList.Add(rect);
                    }
                    
                }

            }

            return littleInLargeRectList;

        }

        /// <summary>
        /// Among rects that start further right, do not overlap rect in X and do overlap it in Y,
        /// returns the one with the smallest calYOverLapRectXDistance. With no candidate, or every
        /// gap at least 10000, the result is the empty Rectangle (0,0,0,0); ties keep the earlier
        /// entry.
        /// </summary>
        public static Rectangle getNearestRightRect(List<Rectangle> rectList, Rectangle rect)
        {

            float distanceMin = 10000;
            Rectangle res = new Rectangle( 0, 0, 0, 0);
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle nextRect = rectList[i];
                if (nextRect.X <= rect.X)
                    continue;
                bool overlapX = RectDistance.areTwoRectsXOverlapped(rect, nextRect);
                if(overlapX)
                    continue;
                bool overlapY = RectDistance.areTwoRectsYOverlapped(rect, nextRect);
                if(!overlapY)
                    continue;

                float distance= RectDistance.calYOverLapRectXDistance(rect, nextRect);
                if (distance < distanceMin)
                {
                    distanceMin = distance;
                    res = nextRect;
                }
                
            }

            return res;


        }

    }
}
