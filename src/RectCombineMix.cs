/*
 * Merges character bounding rectangles into larger boxes by replacing qualifying pairs with their
 * union box, using a different pairing test in each routine: an isInOut relation, vertical or
 * horizontal nearness, or distance in any direction, some also checked against detail point
 * records. Every merge routine follows one loop pattern. It scans pairs, replaces both members of
 * a qualifying pair with the union from combine, and sets bContinue so the list is rescanned until
 * a full pass merges nothing. Most routines keep a FastFilterRectByDistance index in step with the
 * list so that neighbour lookups reflect each merge. The list passed in is changed in place and
 * returned. combineRect with many parameters chains filtering, vertical, isInOut, left-right and
 * up-down merge steps into one pipeline.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllRectCollectionUtil;
using DllTools;
using DllDebugHelper;
using DllGetPara;
using DllConst;
using DllImageUtil;
using DllDetailRect;
using DllFastFilterRectByDistance;

namespace Rect
{
    /// <summary>
    /// 从下图中我们可以看到，“白”字与“血”之间存在覆盖关系。如果不在合并过程中对此就行处理的话，合并结束后将会得到错误的结果。
    /// 类似白字的ocr过程中将会把白字的叉作为对白字的拆分结果。
    /// 本方法就是用来解决这个问题的。
    /// 这个方法和以前的包含关系哥方法最大的不同是，以前的方法在目标矩形较小的情况下选择直接忽略，本方法则选择更加强悍的方法----合并。
    /// </summary>
    public class RectCombineMix
    {
        /// <summary>
        /// 从下图中我们可以看到，“白”字与“血”之间存在覆盖关系。如果不在合并过程中对此就行处理的话，合并结束后将会得到错误的结果。
        /// 类似白字的ocr过程中将会把白字的叉作为对白字的拆分结果。
        /// 本方法就是用来解决这个问题的。
        /// 这个方法和以前的包含关系哥方法最大的不同是，以前的方法在目标矩形较小的情况下选择直接忽略，本方法则选择更加强悍的方法----合并。
        /// </summary>
        public static List<Rectangle> inOutCombine(string backGroundFileName, List<Rectangle> rectList)
        {
            // The debug directory is read once and reused for every debug image drawn during the
            // merge passes below.
            string debugDir = DllGetPara.GetPara.getDebugDir();
            // bContinue stays true while a merge has just happened, and it forces a fresh scan
            // from index 0. Each merge removes two distinct entries and adds one, so the count
            // drops by one per merge and the loop runs at most Count - 1 merges plus one final
            // clean pass.
            bool bContinue = true;
            int tryingtimes = 0;
            while (bContinue)
            {
                // The flag is cleared before each pass, so the while loop ends after the first
                // pass in which no pair qualifies.
                bContinue = false;
                // Pairs are visited as (i, j) with j > i, so each unordered pair is tested once
                // per pass.
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle rectI = rectList[i];
                    //因为已经升序排列，因此所有以下的矩阵都不会和rectI发生交叉，因此从i+1开始判断
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        // tryingtimes counts every pair examined across all passes and is passed
                        // to the debug drawing as a sequence number.
                        tryingtimes++;
                        Rectangle rectJ = rectList[j];
                        
                        // Exact duplicates are skipped and never merged with each other, so two
                        // identical rectangles both survive this routine.
                        if (rectI.X == rectJ.X && rectI.Y == rectJ.Y && rectI.Width == rectJ.Width && rectI.Height == rectJ.Height)
                        {
                            continue;
                        }
                        else {
                            //使用重载 判断两个矩阵是否存在交叉
                            if (RectDistance.isInOut(rectI, rectJ))
                            {
                                //对交叉的矩阵进行合并
                                Rectangle rectCombine = RectCombine.combine(rectI, rectJ);
                                //移除交叉的矩阵
                                rectList.Remove(rectI);
                                // The union uses RectCombine.combine rather than this class's
                                // combine. List.Remove deletes the first equal entry, and rectI
                                // and rectJ differ here, so exactly two entries go away and the
                                // union is appended at the end.
                                rectList.Remove(rectJ);
                                //加入合并后的矩阵
                                rectList.Add(rectCombine);

                                // The debug image shows the list after the replacement, along with
                                // the union and the two rectangles it came from.
                                DebugHelper.ShowCombineRectInGraph(
                                    backGroundFileName, rectList, rectCombine, rectI, rectJ, "during ", "inOutCombine", 0, tryingtimes,
                                    false, true, debugDir
                                    );
                    
                                // The inner loop is left at once because the indexes i and j no
                                // longer match the shifted list after the removals.
                                bContinue = true;
                                break;
                            }
                        }

                    }
                    // The outer loop is left as well, so the while loop restarts the scan from i =
                    // 0 on the updated list.
                    if (bContinue)
                    {
                        break;
                    }
                }
               
            }
            // The caller's list instance is returned after being changed in place.
            return rectList;
        }

        /// <summary>
        /// 对多个矩形框进行合并
        /// </summary>
        /// <param name="rectList">矩形框合并数组</param>
        /// <returns>合并之后的矩形框</returns>
        public static Rectangle combineRect(List<Rectangle> rectList)
        {
            //如果为null 或则空。那么
            if (null == rectList || rectList.Count == 0)
            {
                // A null or empty list yields an empty rectangle at the origin instead of
                // throwing.
                return new Rectangle(0, 0, 0, 0);
            }
            // The first rectangle seeds the result, and each later one is folded in with combine.
            // For example, (0,0,10,10) and (20,5,5,30) give (0,0,25,35), because the right edge is
            // max(10,25) and the bottom edge is max(10,35).
            Rectangle resultRectangle = rectList[0];
            for (int i = 1; i < rectList.Count; i++)
            {
                Rectangle tmpRectangle = rectList[i];
                resultRectangle = combine(resultRectangle, tmpRectangle);
            }
            return resultRectangle;
        }



        /// <summary>
        /// 获取宽高比
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        private static float getWidthHeightRate(Rectangle rect)
        {
            // The height is copied into a float so that the division below is done in floating
            // point rather than integer arithmetic.
            float height = rect.Height;
            // A zero height is replaced by 1 to avoid dividing by zero. For example, a 30x0
            // rectangle reports a rate of 30.
            if (height == 0)
            {
                height = 1;
            }
            return rect.Width / height;
        }
        /// <summary>
        /// 获取三个数的最大值
        /// </summary>
        /// <param name="x1"></param>
        /// <param name="x2"></param>
        /// <param name="x3"></param>
        /// <returns></returns>
        private static int getMax(int x1, int x2, int x3)
        {
            // The larger of x1 and x2 is found first and then compared with x3. For example, (4,
            // 9, 7) gives 9.
            int l = x1 > x2 ? x1 : x2;
            int max = l > x3 ? l : x3;
            return max;
        }

        /// <summary>
        /// Runs the full merge pipeline: filter out non-character parts, merge vertical neighbours,
        /// merge isInOut pairs, merge left-right halves, and then merge giant and little pieces up
        /// and down. Rectangles that the filters set aside skip the middle steps and are appended
        /// back before the last merge. averageWidth and averageHeight come from the left-right step
        /// unless aWidth is positive. The caller's rectList is passed to the filters, and the later
        /// merge steps work on the filtered lists.
        /// </summary>
        public static List<Rectangle> combineRect(List<Rectangle> originRectList, List<Rectangle> rectList, out List<Rectangle> allSplittedRectList,
            string drListId, float roundSize, out float averageWidth, out float averageHeight, float aWidth, float aHeight, string debug_backGroundFileName,bool writePhaseLog,bool writeDetailLog,string debugDir,int imageWidth,int imageHeight)
        {
            // C# requires every out parameter to be assigned before return, so all three are set
            // up front, before any helper can fail.
            allSplittedRectList = new List<Rectangle>();
            averageWidth = 0;
            averageHeight = 0;
            List<Rectangle> filteredRectList1 = new List<Rectangle>();
            DebugHelper.ShowRectInGraph(
                debug_backGroundFileName, rectList, "before", "01200_filterNotCharPart",1,1,writePhaseLog,writeDetailLog,debugDir
                );
           
            // The width limit passed to the filter is ten times aWidth, while the height limit is
            // aHeight unscaled.
            filteredRectList1 = RectFilter.filterNotCharPart(rectList, aWidth*10, aHeight);
            DebugHelper.ShowRectInGraph(
                debug_backGroundFileName, filteredRectList1, "after", "01200_filterNotCharPart",1,1,writePhaseLog,writeDetailLog,debugDir
                );
            // Rectangles of rectList that did not pass filterNotCharPart are kept here, and they
            // rejoin the result after the left-right merge.
            List<Rectangle> notOverlapRectList = RectFilter.filterNotInclude(rectList, filteredRectList1);
            DebugHelper.ShowRectInGraph(
    debug_backGroundFileName, filteredRectList1, "before", "00300_anyDirectionExecCombineRect", 1, 1, writePhaseLog, writeDetailLog, debugDir
    );
            DebugHelper.ShowRectInGraph(
                debug_backGroundFileName, filteredRectList1, "after", "anyDirectionExecCombineRect_2", 1, 1, writePhaseLog, writeDetailLog, debugDir
                );
            // The arrangement is judged on the filtered list before any merging, and the result is
            // later handed to the left-right split merge.
            bool isOldArrange = RectCalArrange.isOldArrange(filteredRectList1);

            //合并在垂直方向距离很近的两个矩阵
            filteredRectList1 = execVerticalCombineRect(
                originRectList, roundSize, filteredRectList1, drListId, roundSize / 2.5f, debug_backGroundFileName, imageWidth, imageHeight
                );
            // The vertical threshold is roundSize / 2.5 and the size cap inside the call is 1.5 *
            // roundSize. With roundSize 40 that gives a distance below 16 and a union smaller than
            // 60 in both directions.
            DebugHelper.ShowRectInGraph(
        debug_backGroundFileName, filteredRectList1, "after", "00500_execVerticalCombineRect"
        , 1, 1, writePhaseLog, writeDetailLog, debugDir
        );

            // This step uses the restart-on-every-merge inOutCombine, not the index-based
            // execInOutCombineRect.
            filteredRectList1 = inOutCombine(debug_backGroundFileName, filteredRectList1);

            DebugHelper.ShowRectInGraph(
       debug_backGroundFileName, filteredRectList1, "after", "01000_execInOutCombineRect"
       , 1, 1, writePhaseLog, writeDetailLog, debugDir
       );

            // filteredRectList2 takes what passes the size limits from Const, and
            // notOverlapRectList2 keeps the rest so that it bypasses the left-right merge.
            List<Rectangle> filteredRectList2 = RectFilter.filterRect(filteredRectList1, DllConst.Const.maxVoiceSize, DllConst.Const.maxSingleCharSize);
            List<Rectangle> notOverlapRectList2 = RectFilter.filterNotInclude(filteredRectList1, filteredRectList2);

            DebugHelper.ShowRectInGraph(
debug_backGroundFileName, filteredRectList2, "before", "00600_combineSplitChinese", 1, 1, writePhaseLog, writeDetailLog, debugDir
);
            //合并左右拆成两半的汉字
            filteredRectList2 = RectCombineSplitChinese.combineLeftRightSplitChinese(
                isOldArrange, originRectList, filteredRectList2, drListId, out averageWidth, out averageHeight, debug_backGroundFileName, writePhaseLog, writeDetailLog, debugDir
                );
            // combineLeftRightSplitChinese also fills averageWidth and averageHeight through its
            // out parameters.
            DebugHelper.ShowRectInGraph(
debug_backGroundFileName, filteredRectList2, "after", "00600_combineSplitChinese", 1, 1, writePhaseLog, writeDetailLog, debugDir
);
            // The set-aside lists are appended only after the left-right merge, so they take part
            // in the up-down giant and little merge but not in the earlier steps.
            filteredRectList2.AddRange(notOverlapRectList2);
            filteredRectList2.AddRange(notOverlapRectList);
            // Only aWidth is tested. When it is positive, the caller's aWidth and aHeight replace
            // the computed averages, even if aHeight itself is zero.
            if (aWidth > 0)
            {
                averageHeight = aHeight;
                averageWidth = aWidth;
            }
            DebugHelper.ShowRectInGraph(
debug_backGroundFileName, filteredRectList2, "before", "verticalCombineGiantAndLittle", 1, 1, writePhaseLog, writeDetailLog, debugDir
);
            // The up-down merge uses averageHeight, which is either the computed value or aHeight,
            // depending on the test above.
            filteredRectList2 = RectCombineGiantAndLittle.upDownCombineGiantAndLittle(filteredRectList2, averageHeight, debug_backGroundFileName, writePhaseLog, writeDetailLog, debugDir
                );
            DebugHelper.ShowRectInGraph(
debug_backGroundFileName, filteredRectList2, "after", "verticalCombineGiantAndLittle", 1, 1, writePhaseLog, writeDetailLog, debugDir
);
            DebugHelper.ShowRectInGraph(
debug_backGroundFileName, filteredRectList2, "before", "horizonCombineLittleAndLittle", 1, 1, writePhaseLog, writeDetailLog, debugDir
);
            DebugHelper.ShowRectInGraph(
debug_backGroundFileName, filteredRectList2, "after", "00600_combineSplitChinese", 1, 1, writePhaseLog, writeDetailLog, debugDir
);
            // The result is a new list built from the filter outputs plus the set-aside
            // rectangles, not the rectList that was passed in.
            return filteredRectList2;

        }







        /// <summary>
        /// Merges pairs that overlap on the x axis, lie closer than verticalValue, pass
        /// canDetailCombine, are judged vertical by isVerticalDirection, and whose union stays
        /// under 1.5 * roundSize in both directions. Each merge also appends a combined detail
        /// record to the list fetched for drListId.
        /// </summary>
        public static List<Rectangle> execVerticalCombineRect
            (List<Rectangle> originRectList,
            float roundSize, List<Rectangle> rectList, string drListId, float verticalValue, string debug_bg_file,
            int imgWidth,int imgHeight
            )
        {
            // The spatial index covers the image size, and it must hold exactly the rectangles in
            // rectList for neighbour lookups to match the list.
            FastFilterRectByDistance fastClass = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastClass.addRectList(rectList);
            // The detail records come from drListId, and merged records are appended to this same
            // list during the loop.
            List<DllDetailRect.DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            //若内外折叠故障发生
            bool bContinue = true;
            // i counts accepted vertical pairs and j counts neighbour pairs examined, and both are
            // used only as numbers in the debug drawing.
            int i = 0;
            int j = 0;
            while (bContinue)
            {
                bContinue = false;

                for (int m = 0; m < rectList.Count; m++)
                {

                    Rectangle rectI = rectList[m];
                    // Candidates come from the index with fixed search sizes of 50 and 100 rather
                    // than from a scan of the whole list.
                    List<Rectangle> neighbourList = fastClass.getNeighbourList(rectI, 50, 100);
                    //当前矩阵和后续的矩阵进行两两合并
                    for (int k = 0; k < neighbourList.Count; k++)
                    {
                        j++;
                        Rectangle rectJ = neighbourList[k];
                        // The rectangle finds itself among its neighbours, so a field-by-field
                        // equal entry is skipped.
                        if (rectI.Left == rectJ.Left && rectI.Height == rectJ.Height && rectI.Top == rectJ.Top && rectI.Width == rectJ.Width)
                        {
                            continue;
                        }
                        // Pairs without a positive x-axis overlap, as measured by
                        // getXCoordOverlapLength, are never merged here.
                        double overLappedLength =RectDistance.getXCoordOverlapLength(rectI, rectJ);
                        if (overLappedLength <= 0)
                        {
                            continue;
                        }
                        // The union is computed before the tests because its size is checked
                        // against roundSize further down.
                        Rectangle rectTmp = RectCombineMix.combine(rectI, rectJ);
                        double distance = RectDistance.calDistance(rectI, rectJ);
                        if (distance < verticalValue && canDetailCombine(originRectList, detailRectList, rectI, rectJ))
                        {
                            //如果垂直方向
                            if (RectCalArrange.isVerticalDirection(rectI, rectJ))
                            {
                                i++;
                                // The union must be under 1.5 * roundSize in both width and
                                // height. With roundSize 30, a 40x44 union passes and a 40x46
                                // union does not.
                                if (rectTmp.Width < roundSize * 1.5 && rectTmp.Height < roundSize * 1.5)
                                {
                                    // m and k are advanced by one beyond their for-loop steps, so
                                    // entries are passed over in this pass. bContinue makes the
                                    // while loop rescan from the start afterwards.
                                    m++;
                                    k++;
                                    if (!rectI.Equals(rectJ))
                                    {
                                        // The detail record of each side is looked up, the two are
                                        // merged with combinDetailRect, and the result is appended
                                        // to detailRectList, the list that later canDetailCombine
                                        // calls in this method search.
                                        DetailRect rectI_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectI);
                                        DetailRect rectJ_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectJ);
                                        DetailRect newRectIJ_Detail = DetailRectUtil.combinDetailRect(rectI_Detail, rectJ_Detail);
                                        detailRectList.Add(newRectIJ_Detail);
                                    }
                                    DebugHelper.ShowThreeCombineRectInGraph(
                                        debug_bg_file, rectList, rectTmp, rectI, rectJ, "during ", "verticalCombine", i, j,
                                        false, true, DllGetPara.GetPara.getDebugDir()

                                       );
                                    // Every removal and addition in rectList is repeated on
                                    // fastClass. Otherwise getNeighbourList could return
                                    // rectangles that are no longer in the list.
                                    rectList.Remove(rectI);
                                    rectList.Remove(rectJ);
                                    rectList.Add(rectTmp);
                                    fastClass.removeRect(rectI);
                                    fastClass.removeRect(rectJ);
                                    fastClass.addRect(rectTmp);
                                    
                                    bContinue = true;
                                    // IndexOf returns -1 when rectI is absent, so rectI is dropped
                                    // from the cached neighbour list only when it still lies ahead
                                    // of position k.
                                    if (neighbourList.IndexOf(rectI) > k)
                                    {
                                        neighbourList.Remove(rectI);
                                    }
                                    // rectI is re-pointed to whatever now sits at index m. When m
                                    // is at or past the last slot, it becomes the union, which Add
                                    // placed at the end.
                                    if (m < rectList.Count - 1)
                                    {
                                        rectI = rectList[m];
                                    }
                                    else
                                    {
                                        rectI = rectTmp;
                                    }
                                    
                                }

                            }

                        }
                    }
                }

            }
            // The caller's list is returned after being changed in place.
            return rectList;
        }



        /// <summary>
        /// This overload works like the one above, except that it has no roundSize size cap, no
        /// x-overlap test, and no debug drawing. Any pair closer than verticalValue that passes
        /// canDetailCombine and isVerticalDirection is merged.
        /// </summary>
        public static List<Rectangle> execVerticalCombineRect
           (List<Rectangle> originRectList,
           List<Rectangle> rectList, string drListId, float verticalValue, string debug_bg_file,
            int imgWidth, int imgHeight
           )
        {
            // The index must mirror rectList at every step. Each merge below removes the two parts
            // from it and adds the union to it.
            FastFilterRectByDistance fastClass = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastClass.addRectList(rectList);
            List<DllDetailRect.DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            //若内外折叠故障发生
            bool bContinue = true;
            int i = 0;
            //这个变量没有什么用
            int j = 0;
            while (bContinue)
            {
                bContinue = false;

                for (int m = 0; m < rectList.Count; m++)
                {

                    Rectangle rectI = rectList[m];
                    List<Rectangle> neighbourList = fastClass.getNeighbourList(rectI, 50, 100);

                    //当前矩阵和后续的矩阵进行两两合并
                    for (int k = 0; k < neighbourList.Count; k++)
                    {
                        
                        Rectangle rectJ = neighbourList[k];
                        // The union is computed before the identity check, so it is also built for
                        // the skipped self-pair.
                        Rectangle rectTmp = RectCombineMix.combine(rectI, rectJ);
                        j++;
                        // Rectangle's == compares X, Y, Width and Height, so any equal entry is
                        // treated as the rectangle itself.
                        if (rectJ == rectI )
                        {
                            continue;
                        }

                        j++;
                        double
                            distance = RectDistance.calDistance(rectI, rectJ);
                        // distance must be strictly below verticalValue, and the detail check runs
                        // only when the distance test passes.
                        if (distance < verticalValue && canDetailCombine
                            (originRectList, detailRectList, rectI, rectJ))
                        {
                            //如果垂直方向
                                if (RectCalArrange.isVerticalDirection(rectI, rectJ))
                            {
                                // As in the overload above, m and k each skip an extra entry in
                                // this pass, and the while loop rescans afterwards.
                                m++;
                                k++;
                                i++;
                                {
                                    if (!rectI.Equals(rectJ))
                                    {
                                        // The merged detail record is appended so that
                                        // canDetailCombine can find a record for the union in
                                        // later passes.
                                        DetailRect rectI_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectI);
                                        DetailRect rectJ_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectJ);
                                        DetailRect newRectIJ_Detail = DetailRectUtil.combinDetailRect(rectI_Detail, rectJ_Detail);
                                        detailRectList.Add(newRectIJ_Detail);
                                    }

                                    // The list and the index are updated together: both parts are
                                    // removed and the union is added.
                                    rectList.Remove(rectI);
                                    rectList.Remove(rectJ);
                                    rectList.Add(rectTmp);
                                    fastClass.removeRect(rectI);
                                    fastClass.removeRect(rectJ);
                                    fastClass.addRect(rectTmp);
                                    
                                    bContinue = true;
                                    // The same cursor repair as above is applied: rectI is dropped
                                    // from the neighbour list only if it still lies ahead, and
                                    // rectI is then re-pointed to the entry now at m.
                                    if (neighbourList.IndexOf(rectI) > k)
                                    {
                                        neighbourList.Remove(rectI);
                                    }
                                    if (m < rectList.Count - 1)
                                    {
                                        rectI = rectList[m];
                                    }
                                    else
                                    {
                                        rectI = rectTmp;
                                    }

                                }

                            }

                        }
                    }

                }
            }
            // The caller's list is returned after being changed in place.
            return rectList;
        }
        /// <summary>
        /// 水平的方向合并矩阵
        /// </summary>
        /// <param name="horizonValve">合并的距离标准值</param>
        /// <returns>合并之后的数组</returns>
        public static List<Rectangle> execHorizonCombineRect
            (List<Rectangle> originRectList,
            float roundSize, List<Rectangle> rectList, string drListId, float horizonValve, string debug_bg_file,
            int imgWidth, int imgHeight
            )
        {
            // Merges pairs closer than horizonValve that pass canDetailCombine, are not judged
            // vertical by isVerticalDirection, and whose union is under 1.5 * roundSize in both
            // directions. The neighbour search uses fixed sizes of 100 and 100.
            FastFilterRectByDistance fastClass = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastClass.addRectList(rectList);
            // Detail records for drListId are fetched once, and merged records are appended to
            // this list as pairs are combined.
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            //若内外折叠故障发生
            bool bContinue = true;
            int i = 0;
            while (bContinue)
            {
                bContinue = false;
                for (int m = 0; m < rectList.Count; m++)
                {
                    Rectangle rectI = rectList[m];
                    List<Rectangle> neighbourList = fastClass.getNeighbourList(rectI, 100, 100);
                    for (int k = 0; k < neighbourList.Count; k++)
                    {
                        Rectangle rectJ = neighbourList[k];
                        // Rectangle equality compares all four fields, so the rectangle's own
                        // entry in its neighbour list is skipped.
                        if (rectJ == rectI)
                        {
                            continue;
                        }
                        
                        double distance = RectDistance.calDistance(rectI, rectJ);
                        // The distance test is strict, so a pair exactly horizonValve apart is not
                        // merged.
                        if (distance < horizonValve && canDetailCombine(originRectList, detailRectList, rectI, rectJ))
                        {
                            //如果不是垂直方向
                            if (!RectCalArrange.isVerticalDirection(rectI, rectJ))
                            {
                                i++;
                                Rectangle rectTmp = RectCombineMix.combine(rectI, rectJ);
                                // With roundSize 20, the union must be under 30 pixels both wide
                                // and high.
                                if (rectTmp.Width < roundSize * 1.5f && rectTmp.Height < roundSize * 1.5f)
                                {
                                    if (!rectI.Equals(rectJ))
                                    {
                                        // A combined detail record for the union is appended,
                                        // mirroring the vertical routines.
                                        DetailRect rectI_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectI);
                                        DetailRect rectJ_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectJ);
                                        DetailRect newRectIJ_Detail = DetailRectUtil.combinDetailRect(rectI_Detail, rectJ_Detail);
                                        detailRectList.Add(newRectIJ_Detail);
                                    }
                                    // rectList and fastClass are changed together so that later
                                    // neighbour lookups see the union instead of its two parts.
                                    rectList.Remove(rectI);
                                    rectList.Remove(rectJ);
                                    rectList.Add(rectTmp);
                                    fastClass.removeRect(rectI);
                                    fastClass.removeRect(rectJ);
                                    fastClass.addRect(rectTmp);
                                    
                                    bContinue = true;;
                                    // The same cursor repair as in the vertical routines is
                                    // applied before the scan continues.
                                    if (neighbourList.IndexOf(rectI) > k)
                                    {
                                        neighbourList.Remove(rectI);
                                    }
                                    if (m < rectList.Count - 1)
                                    {
                                        rectI = rectList[m];
                                    }
                                    else
                                    {
                                        rectI = rectTmp;
                                    }
                                }
                            }

                        }
                    }
                }

            }
            // The caller's list is returned after being changed in place.
            return rectList;
        }
        /// <summary>
        /// 根据两个矩阵获取它们对应的详细矩阵，然后判断这两个矩阵之间是否满足合并的条件。
        /// 条件是在横竖两个方向上只能有一个为重合。
        /// 换句话说就是，两个矩阵只要在某个方向上没有重合，就不能合并。
        /// 比如“是”字的上下两段，我们认为上下两段虽然在结构上很近，容易引起合并，但上下两块之间是有笔画的，不能合并在一起。
        ///
        /// </summary>
        /// <param name="detailRectList"></param>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        private static bool canDetailCombine(List<Rectangle> originRectList, List<DetailRect> detailRectList, Rectangle rect1, Rectangle rect2)
        {
            // Both rectangles are resolved to their detail records through the original rectangle
            // list. If either lookup returns null, the pair is refused after a console message.
            DetailRect detailRect1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rect1);
            DetailRect detailRect2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rect2);
            if (detailRect1 == null || detailRect2 == null)
            {
                Console.WriteLine("error!!!!!!!!!!!!!!!!!!");
                return false;
            }
            //如果两个矩阵都只有一个点，那么直接合并
            if (detailRect1.pointList1.Count <= 1 && detailRect2.pointList1.Count <= 1)
            {
                return true;
            }
            // This distance is taken between the detail records, not between the rectangles.
            double distance = DetailRectUtil.getDistance(detailRect1, detailRect2);

            //小于15个像素，可以认为是变形，例如干线 的以点 和横之间极为接近
            if (distance < 15)
            {
                return true;
            }
            //如果 小于矩阵的1/5，则可以作为合并的依据，因为这样的距离极小可能是字的断裂呈现出来的效果。
            if ((distance < rect1.Width / 5 || distance < rect1.Height / 5 || distance < rect2.Width / 5) || distance < rect2.Height / 5)
            {
                //如果两个矩阵只在一个方向上存在着交叉现象，那么久可以进行合并
                if (RectDistance.areTwoRectsOverlapped(rect1, rect2))
                {
                    return true;

                }
                return false;
            }
            // A pair whose detail distance is at least 15 and at least every fifth side is
            // refused.
            return false;
        }

        /// <summary>
        /// Merges each rectangle with any neighbour, from a fixed 100x100 search, for which
        /// RectDistance.isInOut holds, and repeats until a pass merges nothing. No size limit or
        /// detail check applies.
        /// </summary>
        public static List<Rectangle> execInOutCombineRect(List<Rectangle> rectList, string bgDebugFile
            , int imgWidth, int imgHeight)
        {
            // The index starts with every rectangle of rectList and must stay in step with it
            // through each merge.
            FastFilterRectByDistance fastClass = new FastFilterRectByDistance(imgWidth, imgHeight);
            //加入需要处理的矩阵列表
            fastClass.addRectList(rectList);
            //用于标记内外合并发生的故障
            bool bContinue = true;
            //需要合并的矩阵数量
            int i = 0;
            //合并矩阵
            while (bContinue)
            {
                bContinue = false;
                for (int m = 0; m < rectList.Count; m++)
                {
                    Rectangle rectI = rectList[m];
                    // Only neighbours returned by the index are tested, not the whole list.
                    List<Rectangle> neighourList = fastClass.getNeighbourList(rectI, 100, 100);
                    //尝试找到rectI的左右相邻
                    for (int k = 0; k < neighourList.Count; k++)
                    {
                        Rectangle rectJ = neighourList[k];
                        //防止 和自己内外组合
                        if (rectJ == rectI)
                        {
                            continue;
                        }                        
                        //如果是内外包含关系则合并
                        if (RectDistance.isInOut(rectI, rectJ))
                        {
                            i++;
                            //获取合并并的结果矩阵
                            Rectangle combineRectangle = combine(rectI, rectJ);

                            // Here the union is added before the two parts are removed, but the
                            // end result matches the other routines: both parts are gone and the
                            // union sits at the end.
                            rectList.Add(combineRectangle);
                            rectList.Remove(rectI);
                            rectList.Remove(rectJ);
                            // The index gets the same change, so later getNeighbourList calls no
                            // longer return the merged parts.
                            fastClass.removeRect(rectI);
                            fastClass.removeRect(rectJ);
                            fastClass.addRect(combineRectangle);
                            
                            bContinue = true;
                            // IndexOf returns -1 when rectI is not in the cached neighbour list,
                            // so rectI is removed only if it still lies ahead of k.
                            if (neighourList.IndexOf(rectI) > k)
                            {
                                neighourList.Remove(rectI);
                            }
                            // rectI is re-pointed to the entry now at m, or to the appended union
                            // when m is at or past the last slot.
                            if (m < rectList.Count - 1)
                            {
                                rectI = rectList[m];
                            }
                            else
                            {
                                rectI = combineRectangle;
                            }

                        }

                    }
                }
            }

            // The caller's list is returned after being changed in place.
            return rectList;

        }

        /// <summary>
        /// Works like the overload above, except that a rectangle larger than twice the average in
        /// both width and height is never used as either side of a merge.
        /// </summary>
        public static List<Rectangle> execInOutCombineRect
            (List<Rectangle> rectList, string bgDebugFile, float averageWidth, float averHeight
            , int imgWidth, int imgHeight
            )
        {

            // The debug directory is read, and the counters i and t are only incremented.
            string debugDir = DllGetPara.GetPara.getDebugDir();
            FastFilterRectByDistance fastClass = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastClass.addRectList(rectList);


            //若内外折叠故障发生
            bool bContinue = true;
            int i = 0;
            int t = 0;
            while (bContinue)
            {
                bContinue = false;
                for (int m = 0; m < rectList.Count; m++)
                {
                    Rectangle rectI = rectList[m];
                    //如果矩阵已经足够大则不继续合并了
                    if (rectI.Width > averageWidth * 2 && rectI.Height > averHeight * 2)
                    {
                        continue;
                    }
                    List<Rectangle> neighbourList = fastClass.getNeighbourList(rectI, 100, 100);

                    //尝试找到rectI的左右相邻
                    for (int k = 0; k < neighbourList.Count; k++)
                    {
                        t++;
                        Rectangle rectJ = neighbourList[k];
                        //防止 和自己内外组合
                        if (rectJ == rectI)
                        {
                            continue;
                        }

                        //如果和某个矩阵的i可合并的矩阵足够大，也不进行合并
                        if (rectJ.Width > averageWidth * 2 && rectJ.Height > averHeight * 2)
                        {
                            continue;
                        }

                        if (RectDistance.isInOut(rectI, rectJ))
                        {
                            i++;
                            //获取合并并的结果矩阵
                            Rectangle rectTmp = combine(rectI, rectJ);

                            // The union is appended and both parts are removed from the list and
                            // from the index, so the next neighbour lookup sees the new state.
                            rectList.Add(rectTmp);
                            rectList.Remove(rectI);
                            rectList.Remove(rectJ);
                            fastClass.removeRect(rectI);
                            fastClass.removeRect(rectJ);
                            fastClass.addRect(rectTmp);
                            bContinue = true;
                            // The same cursor repair as above is applied: rectI is dropped if it
                            // still lies ahead of k, and rectI is re-pointed to the entry now at
                            // index m.
                            if (neighbourList.IndexOf(rectI) > k)
                            {
                                neighbourList.Remove(rectI);
                            }
                            if (m < rectList.Count - 1)
                            {
                                rectI = rectList[m];
                            }
                            else
                            {
                                rectI = rectTmp;
                            }

                        }




                    }
                }


                    
            }
            // The caller's list is returned after being changed in place.
            return rectList;

        }
        /// <summary>
        /// 以下作合并
        ///不符合以下两个条件可以合并，但是实际上我们需要根据他们的详细坐标信息对他们进行合并
        ///1.两个矩阵足够近
        ///2.矩阵足够小
        ///3.两个矩阵的右下角和左上角必须足够近（说明下和上应该是紧密相关的，否则这么近的矩阵他们本身不可能是字的一部分）
        ///   矩阵的右下角和左上角的意义是，矩阵坐标中有个点和他的左上角距离最近，有个点和它的右下角距离最近，然后选择这
        ///   两个最近的点打成连接线的距离。不如对于 “而” 字，撇捺之间有一个间距。我们可以认为撇捺之间的距离和他们本身的
        ///   矩阵的高宽相比应该要小一些，否则这个字从视觉上不太可能出现撇捺分离的情况。这样是否就实现的对字的合并了呢？貌似是的哟。
        ///   以下代码就是就行合并的代码。
        /// 条件是该矩阵和下面的矩阵之间存在
        /// 这个方法不但可以合并汉字的上下或者左右的垂直水平结构，而且还可以将那些 比较大的 符号、汉字的 内外结构也合并起来，因此比之前的方法要强大很多，但是其弊端是在一个语句块矩阵的比较分散的情况下也有可能
        /// 将矩阵合并在一起
        /// </summary>
        /// <param name="combineValue">合并标准值</param>
        /// <returns>合并之后的矩阵数量</returns>
        public static List<Rectangle> anyDirectionExecCombineRect
          (List<Rectangle> rectList, float combineValue,string bgDebugFile, int imgWidth, int imgHeight)
        {
            // Merges any neighbour pair whose calDistance is at most combineValue, whatever the
            // direction. There is no size cap and no detail check. Neighbours come from a fixed
            // 100x50 search.
            FastFilterRectByDistance fastClass = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastClass.addRectList(rectList);
            //若内外折叠故障发生
            bool bContinue = true;
            int i = 0;
            int t = 0;
            // The loop repeats until a full pass merges nothing, so chains of nearby rectangles
            // can keep growing into one box.
            while (bContinue)
            {
                bContinue = false;
                for (int m = 0; m < rectList.Count; m++)
                {
                    Rectangle rectI = rectList[m];

                    List<Rectangle> neighbourRectList = fastClass.getNeighbourList(rectI, 100, 50); 
                    //尝试找到rectI的左右相邻
                    for (int k = 0; k < neighbourRectList.Count; k++)
                    {
                        t++;
                        Rectangle rectJ = neighbourRectList[k];
                        if (rectI == rectJ)
                        {
                            continue;
                        }

                        

                        //如果距离小于标准值则合并
                        double distance = RectDistance.calDistance(rectI, rectJ);
                        // The test is inclusive: a distance exactly equal to combineValue merges.
                        if (distance <= combineValue)
                        {
                            i++;
                            //获取合并并的结果矩阵
                            Rectangle rectTmp = combine(rectI, rectJ);

                            // Both parts are removed and the union appended, in the list and in
                            // the index alike.
                            rectList.Remove(rectI);
                            rectList.Remove(rectJ);
                            rectList.Add(rectTmp);
                            fastClass.removeRect(rectI);
                            fastClass.removeRect(rectJ);
                            fastClass.addRect(rectTmp);
                            bContinue = true;
                            // The cursor repair matches the other routines.
                            if (neighbourRectList.IndexOf(rectI) > k)
                            {
                                neighbourRectList.Remove(rectI);
                            }
                            if (m < rectList.Count - 1)
                            {
                                rectI = rectList[m];
                            }
                            else
                            {
                                rectI = rectTmp;
                            }
                        }




                    }
                }
            }
            // The caller's list is returned after being changed in place.
            return rectList;
        }

        /// <summary>
        /// 以下作合并
        ///不符合以下两个条件可以合并，但是实际上我们需要根据他们的详细坐标信息对他们进行合并
        ///1.两个矩阵足够近
        ///2.矩阵足够小
        ///3.两个矩阵的右下角和左上角必须足够近（说明下和上应该是紧密相关的，否则这么近的矩阵他们本身不可能是字的一部分）
        ///   矩阵的右下角和左上角的意义是，矩阵坐标中有个点和他的左上角距离最近，有个点和它的右下角距离最近，然后选择这
        ///   两个最近的点打成连接线的距离。不如对于 “而” 字，撇捺之间有一个间距。我们可以认为撇捺之间的距离和他们本身的
        ///   矩阵的高宽相比应该要小一些，否则这个字从视觉上不太可能出现撇捺分离的情况。这样是否就实现的对字的合并了呢？貌似是的哟。
        ///   以下代码就是就行合并的代码。
        /// 条件是该矩阵和下面的矩阵之间存在
        /// 这个方法不但可以合并汉字的上下或者左右的垂直水平结构，而且还可以将那些 比较大的 符号、汉字的 内外结构也合并起来，因此比之前的方法要强大很多，但是其弊端是在一个语句块矩阵的比较分散的情况下也有可能
        /// 将矩阵合并在一起(所谓语句块是相对于原图能够检测出来的那个最大矩阵的区块，其来自CharSplitorDIK的detectAllTextRect函数)
        /// </summary>
        /// <param name="combineValue">合并标准值</param>
        /// <param name="averageWidth">为了达到合并两个非常近但可能看起来相互穿插（比如尼，电等），看起来可能有穿插现象的矩阵，我们将矩阵的大小作为制约因素
        /// 合并可以造成“矩阵我们通过计算得到的平均宽度averageWidth“的1.2倍以下的矩阵合并，而不能造成超过该矩阵的1.2倍矩阵的合并</param>
        /// <param name="averHeight">
        /// 为了达到合并两个非常近但可能看起来相互穿插（比如尼，电等），看起来可能有穿插现象的矩阵，我们将矩阵的大小作为制约因素
        /// 合并可以造成“矩阵我们通过计算得到的平均高度averHeight“的1.2倍以下的矩阵合并，而不能造成超过该矩阵的1.2倍矩阵的合并
        /// </param>
        /// <returns>合并之后的矩阵数量</returns>
        private static List<Rectangle> anyDirectionExecCombineRect
            (List<Rectangle> originRectList, float roundSize, List<Rectangle> rectList, string drIdList, 
            float combinValue, string bgDebugFile, float averageWidth, float averageHeight, int imageWidth 
            ,int imageHeight)
        {           
            // start and z only record the start time and the number of while passes, and nothing
            // reads them in the merge logic.
            DateTime start = DateTime.Now;
            string debugDir = DllGetPara.GetPara.getDebugDir();
            FastFilterRectByDistance fastClass = new FastFilterRectByDistance(imageWidth, imageHeight);
            fastClass.addRectList(rectList);
            // Detail records for drIdList are fetched once, and merged records are appended as
            // pairs combine.
            List<DllDetailRect.DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drIdList);
            //若内外折叠故障发生
            bool bContinue = true;
            int i = 0;
            int t = 0;
            //写点查询次数进行统计
            int z = 0;
            while (bContinue)
            {
                z++;
                bContinue = false;
                for (int m = 0; m < rectList.Count; m++)
                {
                    Rectangle rectI = rectList[m];

                    //获取与矩阵I距离小于 averageWidth,averageHeight,的游离矩阵，注意：其中也包含矩阵I自己
                    //是一种近似获取，并没有说严格的进行是否相交操作
                    //过多的相似判断次数可能造成非常大的运算量
                    List<Rectangle> neighbourRectList = fastClass.getNeighbourList(rectI, averageWidth * 1.0f, averageHeight * 1.0f);
                    //尝试找到rectI的左右相邻
                    for (int k = 0; k < neighbourRectList.Count; k++)
                    {
                        t++;
                        Rectangle rectJ = neighbourRectList[k];
                        //如果是同一个矩阵则不允许合并
                        if (rectI == rectJ)
                        {
                            continue;
                        }
                        double distance = RectDistance.calDistance(rectI, rectJ);
                        //如果距离小于标准组合距离 且 合并之后的矩阵所包含的详细坐标具有合并条件，则合并，
                        if (distance <= combinValue && canDetailCombine(originRectList, detailRectList, rectI, rectJ))
                        {
                            i++;
                            //获取合并并的结果矩阵
                            Rectangle rectTmp = combine(rectI, rectJ);
                            //合并之后的矩阵如果过大的话就不允许合并了
                            float widthHeightRate = rectTmp.Width / (rectTmp.Height + 0.1f);
                            // The union must stay under 1.2 times both averages and be close to
                            // square, since 0.83333 is roughly 1 / 1.2. For example, with averages
                            // of 30x30, a 30x28 union gives 30 / 28.1 ≈ 1.07 and is accepted,
                            // while a 40x28 union fails the width limit of 36.
                            if (
                                rectTmp.Height < averageHeight * 1.2 && 
                                rectTmp.Width < averageWidth * 1.2 && 
                                widthHeightRate < 1.2 && widthHeightRate > 0.83333)
                            {

                                if (!rectI.Equals(rectJ))
                                {
                                    // A combined detail record is appended so that
                                    // canDetailCombine can resolve the union in later passes.
                                    DetailRect rectI_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectI);
                                    DetailRect rectJ_Detail = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rectJ);
                                    DetailRect newRectIJ_Detail = DetailRectUtil.combinDetailRect(rectI_Detail, rectJ_Detail);
                                    detailRectList.Add(newRectIJ_Detail);
                                }
                                // Both parts are removed and the union is added, in the list and
                                // in the index alike.
                                rectList.Remove(rectI);
                                rectList.Remove(rectJ);
                                rectList.Add(rectTmp);
                                fastClass.removeRect(rectI);
                                fastClass.removeRect(rectJ);
                                fastClass.addRect(rectTmp);                                
                                bContinue = true;
                                // The same cursor repair as in the other routines is applied
                                // before the scan continues.
                                if (neighbourRectList.IndexOf(rectI) > k)
                                {
                                    neighbourRectList.Remove(rectI);
                                }
                                if (m < rectList.Count - 1)
                                {
                                    rectI = rectList[m];
                                }
                                else
                                {
                                    rectI = rectTmp;
                                }
                            }
                        }
                    }
                }

            }
            // The caller's list is returned after being changed in place.
            return rectList;
        }

        /// <summary>
        /// 根据两个矩阵的坐标查看是否已经可以共同组合成一个矩阵了，如果可以的话则再次将这个矩阵传进来 但是传进的矩阵中有四个点
        /// </summary>
        /// <param name="list"></param>
        /// <param name="rect"></param>
        /// <returns></returns>
        private static bool rectInList(List<Rectangle> list, Rectangle rect)
        {
            // A linear scan compares X, Y, Width and Height and stops at the first match. An empty
            // list returns false.
            for (int i = 0; i < list.Count; i++)
            {
                Rectangle tmp = list[i];
                if ((tmp.X == rect.X) && (rect.Y == tmp.Y) && (rect.Width == tmp.Width) && (rect.Height == tmp.Height))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 合并两个矩阵
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static Rectangle combine(Rectangle rect1, Rectangle rect2)
        {
            
            // Builds the smallest box holding both rectangles, and any gap between them is
            // included. For example, (10,10,5,5) and (12,20,8,4) give left 10, top 10, right
            // max(15,20) = 20 and bottom max(15,24) = 24, so the result is (10,10,10,14).
            int startX = getMin(rect1.X, rect2.X);
            int startY = getMin(rect1.Y, rect2.Y);
            int endX = getMax(rect1.X + rect1.Width, rect2.X + rect2.Width);
            int endY = getMax(rect1.Y + rect1.Height, rect2.Y + rect2.Height);
            return new Rectangle(startX, startY, endX - startX, endY - startY);

        }
        /// <summary>
        /// 获取两数的最小值
        /// </summary>
        /// <returns></returns>
        private static int getMin(int x1, int x2)
        {
            // When the values are equal, x1 is returned, which gives the same value.
            return x1 > x2 ? x2 : x1;
        }
        /// <summary>
        /// 获取两数的最大值
        /// </summary>
        /// <returns></returns>
        private static int getMax(int x1, int x2)
        {
            // This two-argument overload is the one combine uses to find the right and bottom
            // edges.
            return x1 > x2 ? x1 : x2;
        }

    }
}
