/*
 * Merges the bounding boxes of character fragments so that pieces of one character end up in a
 * single rectangle: separated parts of a Chinese character, the dot and stem of i and j, or colon
 * dots. The Chinese entry points first derive an average character width and height. They then run
 * a general pairwise merge over all fragments. A second pass follows that only joins side-by-side
 * or stacked pieces, chosen by isOldArrange. Every merge pass is a restart loop: it merges the
 * first pair that passes its size, gap and punctuation checks, then rescans from the start until a
 * full scan finds nothing. Each merge of two distinct boxes also appends a combined DetailRect to
 * the list obtained for drListId.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;
using DllDebugHelper;
using DllFastFilterRectByDistance;
using DllDetailRect;
using DllRectCollectionUtil;

namespace Rect
{
    /// <summary>
    /// Holds only static methods and no fields. Each merge pass takes its rectangle list as a
    /// parameter and returns the resulting list, and several passes edit the passed list in place.
    /// </summary>
    public class RectCombineSplitChinese
    {
 

        /// <summary>
        /// Returns the merged list, which is the same List object the caller passed as rectList,
        /// edited in place. averageWidth and averageHeight come out as the averages refined by
        /// getLowAndThinRect, and the later passes use those same values.
        /// </summary>
        public static List<Rectangle> combineUpDownSplitChinese(bool isOldArrange, 
            List<Rectangle> originRectList, List<Rectangle> rectList, 
            string drListId, 
            out float averageWidth, out float averageHeight, 
            string debugBgFileName, 
            bool writePhaseLog, bool writeDetailLog, string debugDir)
        {

            // getLowAndThinRect returns a new list holding every rectangle of rectList, so the
            // pairwise pass below works on all fragments, not on a filtered subset.
            List<Rectangle> thinAndShortList = getLowAndThinRect(rectList, originRectList,
                out averageWidth, out averageHeight, 
                debugBgFileName, 
                writePhaseLog, writeDetailLog);
            DebugHelper.ShowRectInGraph(debugBgFileName, thinAndShortList, "after", "00550_getLowAndThinRect", 1, 1,
                       writePhaseLog, writeDetailLog, debugDir);
      
            // thinAndShortList holds every entry of rectList, repeats included, and List.Remove
            // drops one equal value per call, so this loop leaves rectList empty.
            for (int i = 0; i < thinAndShortList.Count; i++)
            {
                rectList.Remove(thinAndShortList[i]);
            }

 
            // isOldArrange is passed as the isVertical flag, so it selects which of the two merge
            // conditions in combingetLowAndThinRect applies. That pass edits thinAndShortList in
            // place and returns it.
            List<Rectangle> cobinedThinAndShortList = combingetLowAndThinRect(originRectList,
                drListId,isOldArrange,
                thinAndShortList, averageWidth, averageHeight,
                debugBgFileName,
                writePhaseLog, writeDetailLog, debugDir);

            // rectList now holds only the output of the pairwise pass.
            rectList.AddRange(cobinedThinAndShortList);


            
            // The second pass joins only pairs whose gap is under half the average in one
            // direction: horizontal gaps when isOldArrange is true, vertical gaps otherwise.
            if (isOldArrange)
            {
                rectList = combinHorizonPart(originRectList,
                    drListId, rectList,
                    averageWidth, averageHeight,
                    debugBgFileName);
            }
            else
            {
                rectList = combinVerticalPart(originRectList,
                    drListId, rectList,
                    averageWidth, averageHeight,
                    debugBgFileName);
            }


            return rectList;
        }


        /// <summary>
        /// Runs the same steps as combineUpDownSplitChinese, in the same order: averages, emptying
        /// rectList, the pairwise pass, then the pass selected by isOldArrange.
        /// </summary>
        public static List<Rectangle> combineLeftRightSplitChinese(bool isOldArrange,
            List<Rectangle> originRectList, List<Rectangle> rectList,
            string drListId,
            out float averageWidth, out float averageHeight,
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog, string debugDir)
        {

            List<Rectangle> thinAndShortList = getLowAndThinRect(rectList, originRectList,
                out averageWidth, out averageHeight,
                debugBgFileName,
                writePhaseLog, writeDetailLog);

            DebugHelper.ShowRectInGraph(debugBgFileName, thinAndShortList, "after", "00550_getLowAndThinRect", 1, 1,
                       writePhaseLog, writeDetailLog, debugDir);

            // Empties rectList, since thinAndShortList holds all of its entries.
            for (int i = 0; i < thinAndShortList.Count; i++)
            {
                rectList.Remove(thinAndShortList[i]);
            }


            List<Rectangle> cobinedThinAndShortList = combingetLowAndThinRect(originRectList,
                drListId, isOldArrange,
                thinAndShortList, averageWidth, averageHeight,
                debugBgFileName,
                writePhaseLog, writeDetailLog, debugDir);

            rectList.AddRange(cobinedThinAndShortList);



            // The same isOldArrange choice between horizontal and vertical joining as in
            // combineUpDownSplitChinese.
            if (isOldArrange)
            {
                rectList = combinHorizonPart(originRectList,
                    drListId, rectList,
                    averageWidth, averageHeight,
                    debugBgFileName);
            }
            else
            {
                rectList = combinVerticalPart(originRectList,
                    drListId, rectList,
                    averageWidth, averageHeight,
                    debugBgFileName);
            }


            return rectList;
        }

        /// <summary>
        /// 只合并分离汉字
        /// </summary>
        /// <param name="originRectList"></param>
        /// <param name="rectList"></param>
        /// <param name="drListId"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <param name="debugBgFileName"></param>
        /// <returns></returns>
        public static List<Rectangle> combineSplitChinese(bool isOldArrange, 
            List<Rectangle> originRectList, List<Rectangle> rectList,
            string drListId,
            out float averageWidth, out float averageHeight,
            string debugBgFileName,
            bool writePhaseLog, bool writeDetailLog, string debugDir)
        {

            // Body identical to combineUpDownSplitChinese. The out averages are the refined values
            // from getLowAndThinRect.
            List<Rectangle> thinAndShortList = getLowAndThinRect(rectList, originRectList,
                out averageWidth, out averageHeight,
                debugBgFileName,
                writePhaseLog, writeDetailLog);

            DebugHelper.ShowRectInGraph(debugBgFileName, thinAndShortList, "after", "00550_getLowAndThinRect", 1, 1,
                       writePhaseLog, writeDetailLog, debugDir);

            // Empties rectList before it is refilled with the merged fragments.
            for (int i = 0; i < thinAndShortList.Count; i++)
            {
                rectList.Remove(thinAndShortList[i]);
            }

            List<Rectangle> cobinedThinAndShortList = combingetLowAndThinRect(originRectList,
                drListId,isOldArrange,
                thinAndShortList, averageWidth, averageHeight,
                debugBgFileName,
                writePhaseLog, writeDetailLog, debugDir);

            rectList.AddRange(cobinedThinAndShortList);


            
            // The final pass works on the merged list with the same averages used by the pairwise
            // pass.
            if (isOldArrange)
            {
                rectList = combinHorizonPart(originRectList,
                    drListId, rectList,
                    averageWidth, averageHeight,
                    debugBgFileName);
            }
            else
            {
                rectList = combinVerticalPart(originRectList,
                    drListId, rectList,
                    averageWidth, averageHeight,
                    debugBgFileName);
            }


            return rectList;
        }

        //===============================================================================
        public static List<Rectangle> combineEnglish_IJ_mix(List<Rectangle> originRectList, List<Rectangle> rectList,
            string drListId,
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog, string debugDir,
             int charSize)
        {

            // No averages are computed on this path; charSize alone sets the pre-filter and merge
            // limits in combingetLowAndThinRect_English_mix. rectList itself is passed as the
            // fragment list, and the int charSize is widened to float.
            List<Rectangle> cobinedThinAndShortList = combingetLowAndThinRect_English_mix(originRectList, drListId,
                rectList,
               charSize, debugBgFileName, writePhaseLog, writeDetailLog, debugDir);
            // Unlike the other entry points, rectList is not emptied first. The merged list and
            // rectList both go to RectAssembly.addRange, and its result is returned.
            rectList = RectAssembly.addRange(rectList, cobinedThinAndShortList);

            return rectList;
        }



        //===============================================================================
        public static List<Rectangle> combineEnglish_IJ(List<Rectangle> originRectList, List<Rectangle> rectList,
            string drListId,
            out float averageWidth, out float averageHeight,
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            bool isOldArrange = false;

            // Only the averages are computed here. The returned list comes from cloneRectangleList
            // over rectList, with no width or height filtering.
            List<Rectangle> thinAndShortList = getLowAndThinRect_English(rectList, originRectList,
                out averageWidth, out averageHeight,
                debugBgFileName,
                 writePhaseLog, writeDetailLog);

            // This drawing of the whole rectList passes fixed true and false flags instead of
            // writePhaseLog and writeDetailLog.
            DebugHelper.ShowRectInGraph(debugBgFileName, rectList, "after", "00550_getLowAndThinRect", 1, 1,
                      true, false, debugDir);
            DebugHelper.ShowRectInGraph(debugBgFileName, thinAndShortList, "after", "00550_getLowAndThinRect", 1, 1,
                      writePhaseLog, writeDetailLog, debugDir);

            // Removes one entry of rectList for each value in thinAndShortList.
            for (int i = 0; i < thinAndShortList.Count; i++)
            {
                rectList.Remove(thinAndShortList[i]);
            }



            // No arrangement-specific second pass follows; the English pass decides merges with
            // its own touch-or-stacked test.
            List<Rectangle> cobinedThinAndShortList = combingetLowAndThinRect_English(originRectList, drListId,
                thinAndShortList, averageWidth, averageHeight,
                debugBgFileName,
                 writePhaseLog, writeDetailLog, debugDir);

            // Appends the merged fragments to whatever remains in rectList.
            rectList.AddRange(cobinedThinAndShortList);




            return rectList;
        }

        /// <summary>
        /// 删除列表中和矩形相同的所有元素。
        /// </summary>
        /// <param name="list"></param>
        /// <param name="rect1"></param>
        /// <returns></returns>
        private static List<Rectangle> removeSameRect(List<Rectangle> list,Rectangle rect1)
        {
            // Removes every entry equal in value to rect1; Rectangle.Equals compares X, Y, Width
            // and Height. list.Remove drops the first equal entry, which is the one at i because
            // earlier equal entries were already removed. The same list object is returned, so
            // callers that assign the result keep their reference.
            for (int i = 0; i < list.Count; i++)
            {
                Rectangle rectTmp = list[i];
                if (rectTmp.Equals(rect1))
                {
                    list.Remove(rectTmp);
                    // Steps back so the element that slid into position i is checked as well.
                    i--;
                 
                }
            }            
            return list;
        }
        /// <summary>
        /// Joins pairs lying side by side: the union may be up to 1.3 times the average width but
        /// only 1.1 times the average height, and the horizontal gap must be under half the average
        /// width. The passed rectList is edited in place and returned.
        /// </summary>
        private static List<Rectangle> combinHorizonPart(List<Rectangle> originRectList,
            string drListId, List<Rectangle> rectList,
            float averageWidth, float averageHeight,
            string debugBgFileName)
        {

            // drColl receives a combined DetailRect for each merge of two distinct boxes, and it
            // is the list the lookups below search.
            List<DetailRect> drColl = DetailRectUtil.getDetailRectList(drListId);
            bool isOk = true;
            int cnt = 0;
            int cnt2 = 0;
            // Each pass of the while loop scans pairs from index 0, merges at most one pair, then
            // breaks out of both for loops. Each merge removes at least two entries and adds one,
            // so the list shrinks and the loop ends once a full scan merges nothing.
            while (isOk)
            {
                isOk = false;
                for (int i = 0; i < rectList.Count;i++ )
                {
                    Rectangle rect1 = rectList[i];
                    
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                   
                        Rectangle rect2 = rectList[j];

                        // cnt2 counts examined pairs and cnt counts merges; neither one changes
                        // the result.
                        cnt2++;


                        // Skips pairs whose combined box is over twice the average in either
                        // dimension before the punctuation checks run.
                        Rectangle outRect = RectCombine.combine(rect1, rect2);
                        if (outRect.Width > averageWidth * 2 || outRect.Height > averageHeight * 2)
                            continue;


                       

                        // These three RectCheckConditionCombine checks veto a merge when any of
                        // them returns true, whatever the size and gap.
                        bool isHorizonCommaAndCommaWrongCombine =
                            RectCheckConditionCombine.isHorizonCommaAndCommaWrongCombine(rect1, rect2, averageWidth, averageHeight);

                        bool isExclamationMarkAndQuotaWrongCombine =
                            RectCheckConditionCombine.isExclamationMarkAndQuotaWrongCombine(rect1, rect2, averageWidth, averageHeight);


                        bool isShortCommaAndCharWrongCombine =
                            RectCheckConditionCombine.isShortCommaAndCharWrongCombine(rect1, rect2, averageWidth, averageHeight);
                        



                        // Example with averages 20 by 20: two halves 9 wide with a 3 pixel gap
                        // give a box 21 wide, under 26. The box must also stay under 22 high.
                        if (outRect.Width < averageWidth * 1.3 && outRect.Height < averageHeight * 1.1)
                        {

                            {
                                // The gap from calYOverLapRectXDistance must be under half the
                                // average width, 10 pixels in that example.
                                float distanceRect1Rect2 = RectDistance.calYOverLapRectXDistance(rect1, rect2);

                                if (distanceRect1Rect2 < averageWidth / 2 
                                            && !isHorizonCommaAndCommaWrongCombine
                                            && !isExclamationMarkAndQuotaWrongCombine 
                                            && !isShortCommaAndCharWrongCombine)
                                {

                                    // All copies of both inputs are removed before the union is
                                    // added, so identical duplicates collapse into one entry.
                                    rectList = removeSameRect(rectList, rect1);
                                    rectList = removeSameRect(rectList, rect2);

                                    
                                    rectList.Add(outRect);

                                    // Writes a console line only when the merged box has this
                                    // exact position and size; it does not change the result.
                                    if (outRect.Width == 27 && outRect.Height == 12
                                                && outRect.X == 4 && outRect.Y == 2810)
                                    {
                                        Console.WriteLine("-------------------found the point " + outRect.ToString());
                                    }

                                    isOk = true;
                                    cnt++;


                                    // When rect1 and rect2 are equal there is nothing to combine,
                                    // so no DetailRect is added.
                                    if (!rect1.Equals(rect2))
                                    {
                                        DetailRect dr1 = DetailRectUtil.GetDetailRectByRect(originRectList, drColl, rect1);
                                        DetailRect dr2 = DetailRectUtil.GetDetailRectByRect(originRectList, drColl, rect2);
                                        DetailRect drcombine = DetailRectUtil.combinDetailRect(dr1, dr2);
                                        
                                        drColl.Add(drcombine);
                                    }


                                    // After the removals the indices no longer match, so the scan
                                    // breaks out and the while loop restarts from index 0.
                                    break;

                                }
                            }

                        }
                    }
                    if (isOk)
                        break;

                }
            }



            return rectList;
        }



        /// <summary>
        /// 将左右结构的分离汉字连接起来
        /// </summary>
        /// <param name="originRectList"></param>
        /// <param name="drListId"></param>
        /// <param name="rectList"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <param name="debugBgFileName"></param>
        /// <returns></returns>
        private static List<Rectangle> combinVerticalPart(List<Rectangle> originRectList,
            string drListId, List<Rectangle> rectList,
            float averageWidth, float averageHeight,
            string debugBgFileName)
        {

            // Same restart loop and bookkeeping as combinHorizonPart with the axes swapped. The
            // box may reach 1.3 times the average height but only 1.1 times the average width, and
            // the gap from calXOverLapRectYDistance must be under half the average height.
            List<DetailRect> drColl = DetailRectUtil.getDetailRectList(drListId);
            bool isOk = true;
            int cnt = 0;
            int cnt2 = 0;
            while (isOk)
            {
                isOk = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle rect1 = rectList[i];
                    
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                   
                        Rectangle rect2 = rectList[j];

                        cnt2++;


                        Rectangle outRect = RectCombine.combine(rect1, rect2);
                        if (outRect.Width > averageWidth * 2 || outRect.Height > averageHeight * 2)
                            continue;

                        bool isHorizonCommaAndCommaWrongCombine =
                            RectCheckConditionCombine.isHorizonCommaAndCommaWrongCombine(rect1, rect2, averageWidth, averageHeight);

                        bool isExclamationMarkAndQuotaWrongCombine =
                            RectCheckConditionCombine.isExclamationMarkAndQuotaWrongCombine(rect1, rect2, averageWidth, averageHeight);

                        bool isShortCommaAndCharWrongCombine =
                            RectCheckConditionCombine.isShortCommaAndCharWrongCombine(rect1, rect2, averageWidth, averageHeight);




                        // Example with averages 20 by 20: a piece 8 high above one 9 high, 2
                        // pixels apart, give a box 19 high, under 26. It is accepted if narrower
                        // than 22, since the gap of 2 is under 10.
                        if (outRect.Width < averageWidth * 1.1 && outRect.Height < averageHeight * 1.3)
                        {

                            {
                                // Gap compared with half the average height.
                                float distanceRect1Rect2 = RectDistance.calXOverLapRectYDistance(rect1, rect2);

                                if (distanceRect1Rect2 < averageHeight / 2 && !isHorizonCommaAndCommaWrongCombine
                                         && !isExclamationMarkAndQuotaWrongCombine && !isShortCommaAndCharWrongCombine)
                                {

                                    // Drops every copy of both inputs before adding the union, as
                                    // in the horizontal pass.
                                    rectList = removeSameRect(rectList, rect1);
                                    rectList = removeSameRect(rectList, rect2);

                                    rectList.Add(outRect);

                                    if (outRect.Width == 27 && outRect.Height == 12
                                                && outRect.X == 4 && outRect.Y == 2810)
                                    {
                                        Console.WriteLine("-------------------found the point " + outRect.ToString());
                                    }

                                    isOk = true;
                                    cnt++;


                                    if (!rect1.Equals(rect2))
                                    {
                                        DetailRect dr1 = DetailRectUtil.GetDetailRectByRect(originRectList, drColl, rect1);
                                        DetailRect dr2 = DetailRectUtil.GetDetailRectByRect(originRectList, drColl, rect2);
                                        DetailRect drcombine = DetailRectUtil.combinDetailRect(dr1, dr2);

                                        drColl.Add(drcombine);
                                    }


                                    // Restarts the scan from the first pair after each merge.
                                    break;

                                }
                            }

                        }
                    }
                    if (isOk)
                        break;

                }
            }



            return rectList;
        }
        /// <summary>
        /// General pairwise merge over the fragments. isVertical selects between a strict
        /// condition, where all four punctuation vetoes apply, and a loose one, where only the
        /// comma-comma veto applies. A qualifying pair may be swapped for a nearby better pair
        /// found by getBestMatchRectGroup. thinAndShortList is edited in place and returned.
        /// </summary>
        private static List<Rectangle> combingetLowAndThinRect(
            List<Rectangle> originRectList,string drListId, 
            bool isVertical,
            List<Rectangle> thinAndShortList,float averageWidth,float averageHeight,
            string debugBgFileName,
                    bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            // orignalRectColl gets a combined DetailRect for each merge of distinct boxes.
            List<DetailRect> orignalRectColl = DetailRectUtil.getDetailRectList(drListId);

            // retThinList is the same object as thinAndShortList, so merges edit the caller's
            // list, and the debug drawings that pass thinAndShortList show its current state.
            List<Rectangle> retThinList = thinAndShortList;


            bool isOk = true;
            int cnt = 0;
            int cnt2 = 0;
            while (isOk)
            {

                isOk = false;
                for (int i = 0; i < retThinList.Count; i++)
                {
                    Rectangle rect1 = retThinList[i];
                    for (int j = i + 1; j < retThinList.Count; j++)
                    {
                        Rectangle rect2 = retThinList[j];
                        cnt2++;
                        Rectangle outRect = RectCombine.combine(rect1, rect2);
                        // Skips a pair only when its combined box is over twice the average in
                        // both width and height; the 1.3 limits below do the main size check.
                        if (!(outRect.Width <= averageWidth * 2 || outRect.Height <= averageHeight * 2))
                            continue;


                        double distance = RectDistance.calDistance(rect1, rect2);
                        // Draws the candidate pair only when its union is under the average width
                        // and under 1.05 times the average height; drawing does not affect
                        // merging.
                        if (outRect.Width < averageWidth * 1.0 && outRect.Height < averageHeight * 1.05f)
                        {

                            DebugHelper.ShowThreeCombineRectInGraph(debugBgFileName, thinAndShortList,
                                            outRect, rect1, rect2, "during ",
                                              "00650_combingetLowAndThinRect", cnt, cnt2,
                                              writePhaseLog, writeDetailLog, debugDir);
                        }

                      
                        bool isHorizonCommaAndCommaWrongCombine =
                            RectCheckConditionCombine.isHorizonCommaAndCommaWrongCombine(rect1, rect2, averageWidth, averageHeight);

                        // This check takes only the two boxes, without the averages.
                        bool isHorizonCommaAndCharWrongCombine =
                               RectCheckConditionCombine.isHorizonCommaAndCharWrongCombine(rect1, rect2);
                    

                        bool isExclamationMarkAndQuotaWrongCombine =
                            RectCheckConditionCombine.isExclamationMarkAndQuotaWrongCombine(rect1, rect2, averageWidth, averageHeight);

                        bool isShortCommaAndCharWrongCombine =
                            RectCheckConditionCombine.isShortCommaAndCharWrongCombine(rect1, rect2, averageWidth, averageHeight);



                        // && binds tighter than ||, so this reads as the first group OR (the
                        // second group AND not comma-comma). Both groups need a union under 1.3
                        // times each average and a distance under both averages; multiplying by
                        // 4/4 leaves them unchanged. Example with averages 20 by 20: union under
                        // 26 by 26 and distance under 20.
                        if ((outRect.Width < averageWidth * 1.3
                            && outRect.Height < averageHeight * 1.3
                            && distance < averageHeight * 4/ 4
                              && distance < averageWidth * 4/ 4
                            && !isVertical 
                            && !isShortCommaAndCharWrongCombine 
                            && !isExclamationMarkAndQuotaWrongCombine 
                            && !isHorizonCommaAndCommaWrongCombine 
                            && !isHorizonCommaAndCharWrongCombine
                            )
                            ||
                            (outRect.Width < averageWidth * 1.3
                            && outRect.Height < averageHeight * 1.3
                            && distance < averageHeight * 4/ 4
                              && distance < averageWidth * 4/ 4
                            && isVertical )
                            && !isHorizonCommaAndCommaWrongCombine)
                        
                        {

                            // getBestMatchRectGroup looks for a replacement only when the pair's
                            // own arrangement, as RectCalArrange reports it, matches isVertical.
                            // Otherwise the original pair is merged as found.
                            bool isVertical2 = RectCalArrange.isVerticalDirection(rect1, rect2);


                            if (isVertical2 == isVertical)
                            {
                                // getBestMatchRectGroup always returns exactly two rectangles, so
                                // indexes 0 and 1 are in range. Example: with side-by-side pieces
                                // L, M and R and the pair M,R matched, an L close enough to the
                                // left of M moves the pair to L,M. R then waits for a later round.
                                List<Rectangle> resultRectList = getBestMatchRectGroup(isVertical, thinAndShortList,
                                    averageWidth, averageHeight,
                                        rect1, rect2);

                           
                            
                                // An equal pair from the search leaves the original rect1 and
                                // rect2 in place.
                                if(!resultRectList[0].Equals(resultRectList[1]))
                                {

                                     // isShortCommaAndPartCharWrongCombine can refuse the
                                     // replacement, and then the original pair is merged.
                                     bool isSmallShortCommaAndCharWrongCombine =
                                    RectCheckConditionCombine.isShortCommaAndPartCharWrongCombine(resultRectList[0], resultRectList[1],
                                    averageWidth, averageHeight);
                                if(!isSmallShortCommaAndCharWrongCombine)
                                    {




                                // The vetoes are recomputed for the replacement pair.
                                // isHorizonCommaAndCharWrongCombine keeps the value computed for
                                // the original pair.
                                isHorizonCommaAndCommaWrongCombine =
                                    RectCheckConditionCombine.isHorizonCommaAndCommaWrongCombine(resultRectList[0], resultRectList[1],
                                    averageWidth, averageHeight);

                               

                                isExclamationMarkAndQuotaWrongCombine =
                                    RectCheckConditionCombine.isExclamationMarkAndQuotaWrongCombine(resultRectList[0], resultRectList[1],
                                    averageWidth, averageHeight);


                                isShortCommaAndCharWrongCombine =
                                    RectCheckConditionCombine.isShortCommaAndCharWrongCombine(resultRectList[0], resultRectList[1],
                                    averageWidth, averageHeight);

                                


                                // In vertical mode a replacement is accepted unless it is a
                                // comma-comma pair; otherwise all four checks must pass. A refused
                                // replacement leaves the original pair to be merged.
                                if (isVertical && !isHorizonCommaAndCommaWrongCombine)
                                {
                                    rect1 = resultRectList[0];
                                    rect2 = resultRectList[1];
                                    outRect = RectCombine.combine(rect1, rect2);
                                }
                                else
                                    {
    
                                        if (!isHorizonCommaAndCharWrongCombine 
                                            && !isExclamationMarkAndQuotaWrongCombine 
                                            && !isHorizonCommaAndCommaWrongCombine 
                                            && !isShortCommaAndCharWrongCombine)
                                        { 
                                            rect1 = resultRectList[0];
                                            rect2 = resultRectList[1];
                                            outRect = RectCombine.combine(rect1, rect2);
                                        }
                                    }
                                }

                                }
                            }

                            // rect1 and rect2 here are whichever pair won, original or
                            // replacement, and outRect is their union.
                            if (!rect1.Equals(rect2))
                            {


                                DetailRect dr1 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect1);
                                DetailRect dr2 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect2);
                                DetailRect drcombine = DetailRectUtil.combinDetailRect(dr1, dr2);

                                orignalRectColl.Add(drcombine);

                            }

                            // Once the outer condition held, a merge always happens here, even
                            // when the replacement was refused.
                            retThinList = removeSameRect(retThinList, rect1);
                            retThinList = removeSameRect(retThinList, rect2);
                            retThinList.Add(outRect);



                            DebugHelper.ShowThreeCombineRectInGraph(debugBgFileName, thinAndShortList,
                                         outRect, rect1, rect2, "during ",
                                           "00650_combingetLowAndThinRect_foundCombine3", cnt, cnt2,
                                           writePhaseLog, writeDetailLog, debugDir);
                        
                        
                            if (outRect.Width == 27 && outRect.Height == 12
                                            && outRect.X == 4 && outRect.Y == 2810)
                            {
                                Console.WriteLine("-------------------found the point " + outRect.ToString());
                            }
                        
                        
                            // As in the other passes, the scan restarts from the first pair after
                            // each merge.
                            isOk = true;
                            cnt++;
                            break;
                        }

                    }
                    if (isOk)
                        break;

                }


            }


       


            return retThinList;
        }

        /// <summary>
        /// 英语的工具是横向直线组成，因此更好处理
        /// </summary>
        /// <param name="originRectList"></param>
        /// <param name="drListId"></param>
        /// <param name="thinAndShortList"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <param name="debugBgFileName"></param>
        /// <returns></returns>
        private static List<Rectangle> combingetLowAndThinRect_English(List<Rectangle> originRectList,
            string drListId, List<Rectangle> thinAndShortList, 
            float averageWidth, float averageHeight,
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            // This drawing passes fixed true and false flags instead of writePhaseLog and
            // writeDetailLog.
            DebugHelper.ShowRectInGraph(debugBgFileName, thinAndShortList, "after",
                            "aab", 1, 1, true, false, debugDir);





            bool isOk = true;
            int cnt = 0;
            int cnt2 = 0;

            List<DetailRect> orignalRectColl = DetailRectUtil.getDetailRectList(drListId);

            // retThinList is the passed thinAndShortList itself, so merges edit the caller's list.
            List<Rectangle> retThinList = thinAndShortList;


            isOk = true;
            cnt = 0;
            cnt2 = 0;

            while (isOk)
            {

                isOk = false;
                for (int i = 0; i < retThinList.Count; i++)
                {
                    Rectangle rect1 = retThinList[i];
                    for (int j = i + 1; j < retThinList.Count; j++)
                    {
                   
                        Rectangle rect2 = retThinList[j];

                        cnt2++;


                        Rectangle outRect = RectCombine.combine(rect1, rect2);
                        // Keeps only pairs whose combined width is no more than either box's width
                        // and whose combined height is under 1.5 times the average height, under
                        // 30 for an average of 20.
                        if (!(outRect.Width <= rect1.Width
                            && outRect.Width <= rect2.Width
                            && outRect.Height < averageHeight * 1.5))
                            continue;


                        // xDistance comes from calXOverLapRectYDistance and yDistance from
                        // calYOverLapRectXDistance; the merge test uses these variable names.
                        double xDistance = RectDistance.calXOverLapRectYDistance(rect1, rect2);
                        double yDistance = RectDistance.calYOverLapRectXDistance(rect1, rect2);
                        double distance = RectDistance.calDistance(rect1, rect2);

                        // Debug drawing only for pairs with both values under 30.
                        if (yDistance < 30 && xDistance < 30)
                        {
                            DebugHelper.ShowCombineRectInGraph(debugBgFileName,
                                retThinList,
                                outRect, rect1, rect2,
                                "after", "aa", cnt, cnt2,
                                true, true, debugDir);
                        }

                        // && binds tighter than ||: merge when the boxes are at distance 0, or
                        // when yDistance is 0 and xDistance is under a third of the summed
                        // heights. The division is on ints, so heights 10 and 4 give 14 / 3 = 4,
                        // and xDistance must be under 4.
                        if (distance == 0 || yDistance == 0 && xDistance < (rect1.Height + rect2.Height) / 3)
                   
                        {

                            if (!rect1.Equals(rect2))
                            {


                                DetailRect dr1 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect1);
                                DetailRect dr2 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect2);
                                DetailRect drcombine = DetailRectUtil.combinDetailRect(dr1, dr2);

                                orignalRectColl.Add(drcombine);

                            }

                            // Drops every copy of both inputs, adds the union and restarts the
                            // scan.
                            retThinList = removeSameRect(retThinList, rect1);
                            retThinList = removeSameRect(retThinList, rect2);
                            retThinList.Add(outRect);
                            DebugHelper.ShowThreeCombineRectInGraph(debugBgFileName, thinAndShortList,
                                            outRect, rect1, rect2, "during ",
                                              "00650_combingetLowAndThinRect_foundCombine2", cnt, cnt2,
                                            writePhaseLog, writeDetailLog, debugDir);

                            isOk = true;
                            cnt++;
                            break;
                        }

                    }
                    if (isOk)
                        break;

                }


            }



            return retThinList;
        }

        /// <summary>
        /// 英语的组合，可能既有ij这样的点号高的，同时也有其他语种代码造成的点号低的。
        /// </summary>
        /// <param name="originRectList"></param>
        /// <param name="drListId"></param>
        /// <param name="thinAndShortList"></param>
        /// <param name="charSize"></param>
        /// <param name="debugBgFileName"></param>
        /// <returns></returns>
        private static List<Rectangle> combingetLowAndThinRect_English_mix(List<Rectangle> originRectList,
            string drListId, List<Rectangle> thinAndShortList,
            float charSize, 
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            DebugHelper.ShowRectInGraph(debugBgFileName, thinAndShortList, "after",
                            "aab", 1, 1, true, false, debugDir);


            List<DetailRect> orignalRectColl = DetailRectUtil.getDetailRectList(drListId);
            // retThinList starts as the passed list and is then replaced by RectFilter's result,
            // bounded to widths 0 to three charSize and heights 0 to two charSize. Merges work on
            // that returned list.
            List<Rectangle> retThinList = thinAndShortList;


            //这里是假设这里出现的不可能会是粘连字符。
            retThinList = RectFilter.filterWidthAndHeight(retThinList, 0,
                charSize * 3, 0, charSize * 2, false);



            bool isOk = true;
            int cnt = 0;
            int cnt2 = 0;
            while (isOk)
            {

                isOk = false;
                for (int i = 0; i < retThinList.Count; i++)
                {
                    Rectangle rect1 = retThinList[i];

                    for (int j = i + 1; j < retThinList.Count; j++)
                    {
                        Rectangle rect2 = retThinList[j];
                        cnt2++;
                        Rectangle outRect = RectCombine.combine(rect1, rect2);
                        // A pair qualifies when its combined width is at most 1.5 times either
                        // box's width and its combined height is under 1.2 charSize; with charSize
                        // 20 the height limit is 24.
                        if (!((outRect.Width <= rect1.Width * 1.5 || outRect.Width <= rect2.Width * 1.5)
                            && outRect.Height < charSize * 1.2))
                            continue;


                        double xDistance = RectDistance.calXOverLapRectYDistance(rect1, rect2);
                        double yDistance = RectDistance.calYOverLapRectXDistance(rect1, rect2);
                        double distance = RectDistance.calDistance(rect1, rect2);

                     
                        // Same form as the English pass but with half the summed heights: heights
                        // 12 and 3 give 15 / 2 = 7 in int division, so xDistance must be under 7.
                        if (distance == 0 || yDistance == 0 && xDistance < (rect1.Height + rect2.Height) / 2)
                        {

                            if (!rect1.Equals(rect2))
                            {


                                DetailRect dr1 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect1);
                                DetailRect dr2 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect2);
                                DetailRect drcombine = DetailRectUtil.combinDetailRect(dr1, dr2);

                                orignalRectColl.Add(drcombine);

                            }

                            retThinList = removeSameRect(retThinList, rect1);
                            retThinList = removeSameRect(retThinList, rect2);

                            retThinList.Add(outRect);
                            // This drawing uses fixed false and true flags.
                            DebugHelper.ShowThreeCombineRectInGraph(debugBgFileName,thinAndShortList, 
                                        outRect, rect1, rect2,"during ",
                                          "00650_combingetLowAndThinRect_foundCombine4", cnt, cnt2, 
                                        false, true, debugDir);
                           
                            isOk = true;
                            cnt++;
                            break;
                        }

                    }
                    if (isOk)
                        break;

                }


            }



            return retThinList;
        }

        /// <summary>
        /// Joins pairs of tiny marks stacked in one narrow column, with every limit scaled by
        /// charSize. It uses the same restart loop and DetailRect bookkeeping as the other passes,
        /// and thinAndShortList is edited in place and returned.
        /// </summary>
        public static List<Rectangle> combingetLowAndThinRect_colon(List<Rectangle> originRectList,
            string drListId, List<Rectangle> thinAndShortList,
            float charSize,
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog, string debugDir)
        {
            DebugHelper.ShowRectInGraph(debugBgFileName, thinAndShortList, "after",
                            "aab", 1, 1, true, false, debugDir);


            List<DetailRect> orignalRectColl = DetailRectUtil.getDetailRectList(drListId);
            List<Rectangle> retThinList = thinAndShortList;
            bool isOk = true;
            int cnt = 0;
            int cnt2 = 0;
            while (isOk)
            {

                isOk = false;
                for (int i = 0; i < retThinList.Count; i++)
                {
                    Rectangle rect1 = retThinList[i];

                    // rect1 must be under a fifth of charSize in both dimensions, under 6 by 6 for
                    // charSize 30. A larger rect1 is skipped without scanning for partners.
                    if (rect1.Width >= charSize / 5 || rect1.Height >= charSize / 5)
                        continue;


                    for (int j = i + 1; j < retThinList.Count; j++)
                    {
                        Rectangle rect2 = retThinList[j];
                        cnt2++;

                        // rect2 may be taller: under a fifth of charSize wide and a third high,
                        // under 6 by 10 for charSize 30.
                        if (rect2.Width >= charSize / 5 || rect2.Height >= charSize / 3)
                            continue;


                        Rectangle outRect = RectCombine.combine(rect1, rect2);
           

                        double xDistance = RectDistance.calXOverLapRectYDistance(rect1, rect2);
                        double yDistance = RectDistance.calYOverLapRectXDistance(rect1, rect2);
                        double distance = RectDistance.calDistance(rect1, rect2);


                        // A positive yDistance rejects the pair, and so does an xDistance over a
                        // third of charSize, 10 for charSize 30.
                        if (yDistance > 0)
                            continue;
                        if (xDistance > charSize / 3)
                            continue;
                        // The union must fit within a quarter of charSize wide and two thirds
                        // high, 7.5 by 20 for charSize 30.
                        if (!(outRect.Width <= charSize / 4 && outRect.Height <= charSize * 2 / 3))
                            continue;



                        // No DetailRect is added for two equal boxes, which simply collapse into
                        // one entry below.
                        if (!rect1.Equals(rect2))
                        {


                            DetailRect dr1 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect1);
                            DetailRect dr2 = DetailRectUtil.GetDetailRectByRect(originRectList, orignalRectColl, rect2);
                            DetailRect drcombine = DetailRectUtil.combinDetailRect(dr1, dr2);

                            orignalRectColl.Add(drcombine);

                        }

                        retThinList = removeSameRect(retThinList, rect1);
                        retThinList = removeSameRect(retThinList, rect2);

                        retThinList.Add(outRect);
                        DebugHelper.ShowThreeCombineRectInGraph(debugBgFileName, thinAndShortList,
                                        outRect, rect1, rect2, "during ",
                                          "00650_combingetLowAndThinRect_foundCombine4", cnt, cnt2, 
                                          false, true, debugDir);

                        isOk = true;
                        cnt++;
                        break;


                    }
                    if (isOk)
                        break;

                }


            }
            




            return retThinList;
        }

        /// <summary>
        /// 可能的组合
        /// </summary>
        /// <param name="thinAndShortList"></param>
        /// <param name="beginRect"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        private static List<Rectangle> getPossibleRectList(List<Rectangle> thinAndShortList, 
            Rectangle beginRect, float averageWidth, float averageHeight)
        {
            // Collects, in list order, every entry whose union with beginRect stays under 1.3
            // times both averages, under 26 by 26 for averages of 20.
            List<Rectangle> possibleRectList = new List<Rectangle>();
            List<Rectangle> retThinList = thinAndShortList;
            for (int i = 0; i < retThinList.Count; i++)
            {
                Rectangle rect1 = retThinList[i];

                Rectangle outRect = RectCombine.combine(beginRect, rect1);
                // Entries equal to beginRect are skipped, so beginRect is never paired with
                // itself.
                if (rect1.Equals(beginRect))
                    continue;

                if (outRect.Width < averageWidth * 1.3 
                    && outRect.Height < averageHeight * 1.3)
                {
                    possibleRectList.Add(rect1);
                }
            }

           

            return possibleRectList;
        }

        /// <summary>
        /// Returns a list holding the first candidate that RectCalArrange.getLeftRect reports as
        /// left of rightRect, or an empty list. The list never has more than one element.
        /// </summary>
        private static List<Rectangle> getLeftRect(Rectangle rightRect, List<Rectangle> possibleRectList)
        {

            List<Rectangle> resultList = new List<Rectangle>();

            for (int i = 0; i < possibleRectList.Count; i++)
            {
                Rectangle rectTmp = possibleRectList[i];
                Rectangle leftRect = RectCalArrange.getLeftRect(rightRect, rectTmp);
                // Candidates that share rightRect's X are excluded.
                if (rectTmp.Equals(leftRect) && rectTmp.X != rightRect.X)
                {
                    resultList.Add(rectTmp);
                    return resultList;
                }
               
            }

            return resultList;
        }
        /// <summary>
        /// Counterpart of getLeftRect along Y: returns at most one candidate that
        /// RectCalArrange.getUpRect reports above downRect.
        /// </summary>
        private static List<Rectangle> getUpRect(Rectangle downRect, List<Rectangle> possibleRectList)
        {

            List<Rectangle> resultList = new List<Rectangle>();
            for (int i = 0; i < possibleRectList.Count; i++)
            {
                Rectangle rectTmp = possibleRectList[i];
                Rectangle upRect = RectCalArrange.getUpRect(downRect, rectTmp);
                // Candidates that share downRect's Y are excluded.
                if (rectTmp.Equals(upRect) && rectTmp.Y != downRect.Y)
                {
                    resultList.Add(rectTmp);
                    return resultList;
                }
            }

            return resultList;
        }



        /// <summary>
        /// 从一个矩形开始进行粗平移匹配。
        /// </summary>
        /// <param name="thinAndShortList"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        private static List<Rectangle> getBestMatchRectGroup_old(bool isVertical,
            List<Rectangle> thinAndShortList, float averageWidth, float averageHeight,
            Rectangle rect1,Rectangle rect2)
        {
            
            // Walks left, or up when isVertical, from the pair as getBestMatchRectGroup does, but
            // without the short-middle-point shortcut and without the size-based stop. It always
            // returns two rectangles.
            List<Rectangle> resultList = new List<Rectangle>();

            if (!isVertical)
            {


                Rectangle tmpLeftRect = RectCalArrange.getLeftRect(rect1, rect2);
                Rectangle tmpRightRect = RectCalArrange.getRightRect(rect1, rect2);
                while (true)
                {

                    List<Rectangle> possibleRectList = getPossibleRectList(thinAndShortList, tmpLeftRect,
                    averageWidth, averageHeight);

                    List<Rectangle> leftRectList = getLeftRect(tmpLeftRect, possibleRectList);

                    if (!(leftRectList.Count > 0 && !leftRectList[0].Equals(tmpLeftRect)))
                        break;

                    double distance = RectDistance.calDistance(tmpLeftRect, leftRectList[0]);

                    // Steps only when the distance is under half of both averages, under 10 for
                    // averages of 20.
                    if (!(distance < averageWidth * 2 / 4
                        && distance < averageHeight * 2 / 4))
                        break;

                    tmpRightRect = tmpLeftRect;
                    tmpLeftRect = leftRectList[0];



                }
                rect1 = tmpLeftRect;
                rect2 = tmpRightRect;

                resultList.Add(rect1);
                resultList.Add(rect2);
               



                return resultList;
            }
            else
            {

                Rectangle tmpUpRect = RectCalArrange.getUpRect(rect1, rect2);
                Rectangle tmpDownRect = RectCalArrange.getDownRect(rect1, rect2);
                while (true)
                {

                    List<Rectangle> possibleRectList = getPossibleRectList(thinAndShortList, tmpUpRect,
                    averageWidth, averageHeight);

                    List<Rectangle> uplist = getUpRect(tmpUpRect, possibleRectList);

                    if (!(uplist.Count > 0 && !uplist[0].Equals(tmpUpRect)))
                        break;

                    double distance = RectDistance.calDistance(tmpUpRect, uplist[0]);

                    if (!(distance < averageWidth * 2 / 4
                        && distance < averageHeight * 2 / 4))
                        break;

                    tmpDownRect = tmpUpRect;
                    tmpUpRect = uplist[0];



                }
                rect1 = tmpUpRect;
                rect2 = tmpDownRect;

                resultList.Add(rect1);
                resultList.Add(rect2);


                return resultList;
            }


        }




        /// <summary>
        /// Returns exactly two rectangles to merge in place of rect1 and rect2. In the horizontal
        /// case it orders the pair left and right and repeatedly steps left: the current left box
        /// becomes the right one and a close candidate further left becomes the left one. The
        /// vertical case steps upward in the same way. The result is the last two boxes reached, or
        /// the ordered original pair when no step is taken.
        /// </summary>
        private static List<Rectangle> getBestMatchRectGroup(bool isVertical,
            List<Rectangle> thinAndShortList, float averageWidth, float averageHeight,
            Rectangle rect1, Rectangle rect2)
        {

            // When isShortMiddlePointAndCharWrongCombine holds, rect2 is made the narrower box and
            // paired with the nearest box to its right from RectSearch if that box starts close
            // enough. Otherwise the walk below runs.
            if (RectCheckConditionCombine
                .isShortMiddlePointAndCharWrongCombine(rect1, rect2, averageWidth, averageHeight))
            {
                if (rect1.Width < rect2.Width)
                {
                    Rectangle tmpValue = rect1;
                    rect1 = rect2;
                    rect2 = tmpValue;
                }

                Rectangle nearestRect = RectSearch.getNearestRightRect(thinAndShortList, rect2);
                // Example with average width 20: X values 100 and 108 differ by 8, which is under
                // 10, so the narrow box and its neighbour are returned without a walk.
                if (Math.Abs(nearestRect.X - rect2.X) < averageWidth / 2)
                {
                    List<Rectangle> retRectList = new List<Rectangle>();
                    retRectList.Add(rect2);
                    retRectList.Add(nearestRect);
                    return retRectList;
                }

            }

            List<Rectangle> resultList = new List<Rectangle>();

            if (!isVertical)
            {


                Rectangle tmpLeftRect = RectCalArrange.getLeftRect(rect1, rect2);
                Rectangle tmpRightRect = RectCalArrange.getRightRect(rect1, rect2);
                while (true)
                {

                    List<Rectangle> possibleRectList = getPossibleRectList(thinAndShortList, tmpLeftRect,
                    averageWidth, averageHeight);

                    List<Rectangle> leftRectList = getLeftRect(tmpLeftRect, possibleRectList);

                    // Stops when no candidate lies to the left.
                    if (!(leftRectList.Count > 0 && !leftRectList[0].Equals(tmpLeftRect)))
                        break;

                    Rectangle leftrect1 = leftRectList[0];
                    double distance = RectDistance.calDistance(tmpLeftRect, leftrect1);


                    // Stops before stepping when the current left box is small, under half the
                    // average in both dimensions, while both the new candidate and the current
                    // right box are large, over half in both. A small mark between two full-size
                    // boxes therefore stays paired with its right neighbour.
                    if ((tmpLeftRect.Width < averageWidth /2  && tmpLeftRect.Height < averageHeight /2)
                        && (leftrect1.Width > averageWidth /2  && leftrect1.Height > averageHeight /2)
                        && (tmpRightRect.Width > averageWidth /2  && tmpRightRect.Height > averageHeight /2))
                        break;

                    // Also stops unless the step distance is under half of both averages; * 2 / 4
                    // on a float is exactly half.
                    if (!(distance < averageWidth * 2 / 4
                        && distance < averageHeight * 2 / 4))
                        break;

                    // Shifts the window one box to the left.
                    tmpRightRect = tmpLeftRect;
                    tmpLeftRect = leftRectList[0];



                }
                rect1 = tmpLeftRect;
                rect2 = tmpRightRect;

                resultList.Add(rect1);
                resultList.Add(rect2);




                return resultList;
            }
            else
            {

                // Vertical walk: the pair is ordered up and down and the window moves upward under
                // the same stop rules.
                Rectangle tmpUpRect = RectCalArrange.getUpRect(rect1, rect2);
                Rectangle tmpDownRect = RectCalArrange.getDownRect(rect1, rect2);
                while (true)
                {

                    List<Rectangle> possibleRectList = getPossibleRectList(thinAndShortList, tmpUpRect,
                    averageWidth, averageHeight);

                    List<Rectangle> uplist = getUpRect(tmpUpRect, possibleRectList);

                    if (!(uplist.Count > 0 && !uplist[0].Equals(tmpUpRect)))
                        break;

                    Rectangle upRect = uplist[0];
                    // Same size stop as the horizontal walk: a small upper box between two large
                    // ones ends the walk.
                    if ((tmpUpRect.Width < averageWidth / 2 && tmpUpRect.Height < averageHeight /2)
                        && (upRect.Width > averageWidth /2  && upRect.Height > averageHeight /2)
                        && (tmpDownRect.Width > averageWidth/2 && tmpDownRect.Height > averageHeight /2 ))
                        break;

                    double distance = RectDistance.calDistance(tmpUpRect, uplist[0]);

                    // Steps only when the upward distance is under half of both averages.
                    if (!(distance < averageWidth * 2 / 4
                        && distance < averageHeight * 2 / 4))
                        break;

                    tmpDownRect = tmpUpRect;
                    tmpUpRect = uplist[0];



                }
                rect1 = tmpUpRect;
                rect2 = tmpDownRect;

                resultList.Add(rect1);
                resultList.Add(rect2);


                return resultList;
            }


        }


        /// <summary>
        /// Returns the entry with the highest matchDegree; the comparison is strict, so the first
        /// entry wins a tie. Returns null for an empty list or when no score exceeds -10000.
        /// </summary>
        private static MatchDegreeComponent getBestMatchDgree(List<MatchDegreeComponent> mdcList)
        {
            float bestMatDegree = -10000;
            MatchDegreeComponent bestMatchDegreeComponent = null;
            for (int i = 0; i < mdcList.Count; i++)
            {
                if (mdcList[i].matchDegree > bestMatDegree)
                {
                    bestMatDegree = mdcList[i].matchDegree;
                    bestMatchDegreeComponent = mdcList[i];
                }
            }
            return bestMatchDegreeComponent;
        }

        /// <summary>
        /// 由于比这一步后的小的矩形都不可能是部首，因此
        /// 计算部首了。
        /// </summary>
        /// <param name="thinAndShortList">filter后的矩形列表</param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        private static List<Rectangle> combinSplitChinese_bak(List<Rectangle> thinAndShortList,
            float averageWidth, float averageHeight)
        {


            // Greedy variant: each round scores every pair whose union fits under 1.3 times both
            // averages and merges the best-scored pair, until a round finds no qualifying pair. It
            // edits thinAndShortList in place and records no DetailRect.
            List<Rectangle> retThinList = thinAndShortList;


            bool isOk = true;
            while (isOk)
            {
                List<MatchDegreeComponent> mdcList = new List<MatchDegreeComponent>();
                isOk = false;
                for (int i = 0; i < retThinList.Count; i++)
                {
                    Rectangle rect1 = retThinList[i];
                    for (int j = i + 1; j < retThinList.Count; j++)
                    {
                        Rectangle rect2 = retThinList[j];
                        Rectangle outRect = RectCombine.combine(rect1, rect2);
                        if (!(outRect.Width < averageWidth * 1.3 && outRect.Height < averageHeight * 1.3))
                            continue;
                        // Each candidate pair is stored with its score for getBestMatchDgree.
                        MatchDegreeComponent mdc = new MatchDegreeComponent();
                        mdc.rect1 = rect1;
                        mdc.rect2 = rect2;
                        mdc.matchDegree = getMatchDegree(rect1, rect2, averageWidth, averageHeight);
                        mdcList.Add(mdc);

                    }
                }

                if (mdcList.Count > 0)
                {
                    MatchDegreeComponent bestMatchedDgreeComponent = getBestMatchDgree(mdcList);
                    isOk = true;

                    Rectangle outRect = RectCombine.combine(bestMatchedDgreeComponent.rect1
                        , bestMatchedDgreeComponent.rect2);


                    // Adding the union and removing both inputs leaves one entry fewer per round
                    // when both inputs are found.
                    retThinList.Add(outRect);
                    retThinList.Remove(bestMatchedDgreeComponent.rect1);
                    retThinList.Remove(bestMatchedDgreeComponent.rect2);



                }
            }









            return retThinList;
        }
        /// <summary>
        /// Scores a pair by how tight the union is along its arrangement: 1000 minus the union
        /// height for a vertical pair, minus the width otherwise. A horizontal pair with union
        /// width 18 scores 982 and beats one with width 25 at 975.
        /// </summary>
        private static float getMatchDegree(Rectangle rect1, Rectangle rect2,
            float averageWidth, float averageHeight)
        {
            Rectangle outRect = RectCombine.combine(rect1, rect2);
            if (isVerticalDirection(rect1, rect2))
            {
                return 1000 - outRect.Height;
            }
            else
            {
                return 1000 - outRect.Width;
            }
        }
        /// <summary>
        /// Passes straight through to RectCalArrange.isVerticalDirection.
        /// </summary>
        private static bool isVerticalDirection(Rectangle rect1, Rectangle rect2)
        {
            return RectCalArrange.isVerticalDirection(rect1, rect2);

        }
        /// <summary>
        /// 英语的短横，特殊处理
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="originList"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <param name="debugBgFileName"></param>
        /// <returns></returns>
        private static List<Rectangle> getLowAndThinRect_English(List<Rectangle> rectList,
            List<Rectangle> originList,
            out float averageWidth, out float averageHeight,
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog)
        {


            // Computes the averages once with RectStatistic, without the refinement rounds of
            // getLowAndThinRect, and returns the list that cloneRectangleList produces from
            // rectList.
            averageWidth = 0;
            averageHeight = 0;

            RectStatistic.getAverageWidthAndHeight(rectList, originList, out averageWidth, out averageHeight,
                debugBgFileName,
                writePhaseLog, writeDetailLog);

            List<Rectangle> retList = DllTools.ListUtil.cloneRectangleList(rectList);

            return retList;
        }

        /// <summary>
        /// 找到低且薄的部分。
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        private static List<Rectangle> getLowAndThinRect(List<Rectangle> rectList,
            List<Rectangle> originList,
            out float averageWidth, out float averageHeight,
            string debugBgFileName,
             bool writePhaseLog, bool writeDetailLog)
        {


            // The averages are first set from RectStatistic over rectList and then refined in the
            // loop below.
            averageWidth = 0;
            averageHeight = 0;

            RectStatistic.getAverageWidthAndHeight(rectList, originList, out averageWidth, out averageHeight,
                debugBgFileName,
                writePhaseLog, writeDetailLog);


            List<Rectangle> ret1List = null;
            List<Rectangle> ret2List = null;


            // Each of the five rounds filters the full rectList, not the previous round's result,
            // to widths between 7/8 and 5/4 of the current average width, then recomputes the
            // averages from that subset. It then filters the subset to the same band around the
            // new average height and recomputes again. Example: an average width of 16 keeps
            // widths around 14 to 20.
            for (int i = 0; i < 5; i++)
            {

                ret1List = RectFilter.filterWidth(rectList, averageWidth * 7 / 8, averageWidth * 5 / 4);


                RectStatistic.getAverageWidthAndHeight(ret1List, originList, out averageWidth, out averageHeight,
                            debugBgFileName,
                             writePhaseLog, writeDetailLog);


                ret2List = RectFilter.filterHeight(ret1List, averageHeight * 7 / 8, averageHeight * 5 / 4);

                RectStatistic.getAverageWidthAndHeight(ret2List, originList, out averageWidth, out averageHeight,
                            debugBgFileName,
                            writePhaseLog, writeDetailLog);
            }


            // The returned list is a new List holding every rectangle of rectList in order; the
            // filtered lists only serve to refine the out averages.
            List<Rectangle> retList = new List<Rectangle>();
            retList.AddRange(rectList);


            return retList;
        }
    }
}
