/*
 * Merges small rectangles from image segmentation into larger character boxes. Most passes scan
 * pairs, replace a qualifying pair by its bounding box from combine, and repeat until a full pass
 * makes no merge. Each pass edits the list it is given in place and returns it; the maxSize
 * overload of anyDirectionExecCombineRect is the exception and works on a copy. Several passes
 * also fetch DetailRect records by list id, consult canDetailCombine and append a combined record
 * after each merge, while the neighbour-based passes keep a FastFilterRectByDistance index in step
 * with the list. combineRect, combineRect_English and the two family-tree methods chain these
 * passes with filtering and splitting calls into full pipelines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using DllBasicStruct;
using DllSplitImage;
using DllImageUtil;
using DllRectCollectionUtil;
using DllFile;
using DllConst;
using DllTools;
using DllGetPara;
using DllFastFilterRectByDistance;
using DllDebugHelper;
using DllDetailRect;

namespace Rect
{
    /// <summary>
    /// 这个类不是一个单纯的功能类 这个类带有很强的切割图像、并选择最佳图像集合的感情色彩
    /// </summary>
    /// <see cref="RectCalArrange"/>
    public class RectCombine
    {
        /// <summary>
        /// 合并相同列中的矩形
        /// 比如数字类型都差不多在一列 合并
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> combineSameColRectList(List<Rectangle> rectList)
        {
            // Merges pairs that overlap on X but are apart on Y. The width guard lets a merge
            // through only when the union is no wider than either piece, which means both pieces
            // share exactly the same left and right edges. For example, (10,0,20,8) and
            // (10,12,20,8) become (10,0,20,20), while (10,0,20,8) and (12,12,20,8) give width 22
            // and are skipped. After each merge the goto restarts the scan at index 0, and the
            // while ends after a pass with no merge.
            bool ifRemoved = true;
            while(ifRemoved)
            {
                ifRemoved = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle rect1 = rectList[i];
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        Rectangle rect2 = rectList[j];
                        bool ifOverlapY = RectDistance.areTwoRectsYOverlapped(rect1, rect2);
                        bool ifOverlapX = RectDistance.areTwoRectsXOverlapped(rect1,rect2);
                        if (!ifOverlapY&&ifOverlapX)
                        {
                            Rectangle newRect = combine(rect1, rect2);
                            //防止合成了一个文本头图中
                            if (newRect.Width > rect1.Width || newRect.Width > rect2.Width)
                                continue;
                            else
                            {
                                ifRemoved = true;
                                // List.Remove deletes the first element equal by value, since
                                // Rectangle compares X, Y, Width and Height. The merged box is
                                // appended at the end, so list order shifts after every merge.
                                rectList.Remove(rect1);
                                rectList.Remove(rect2);
                                rectList.Add(newRect);
                                goto OutofLoop;
                            }
                        }
                    }
                }
            OutofLoop: ;
            }
            return rectList;
        }


        /// <summary>
        /// Runs the in-place anyDirectionExecCombineRect overload on each inner list with distance
        /// limit 20 and no overlap or size limit. That overload edits and returns the same list
        /// object, so the argument's inner lists are changed as well and the result holds those
        /// same objects. An empty outer list gives an empty result.
        /// </summary>
        public static List<List<Rectangle>> combinListList(List<List<Rectangle>> listList,string debugBgFileName,int imgWidth,int imgHeight)
        {
            List<List<Rectangle>> retListList = new List<List<Rectangle>>();
            for (int i = 0; i < listList.Count; i++)
            {
                List<Rectangle> curList = listList[i];
                curList = anyDirectionExecCombineRect(curList, 20,debugBgFileName,imgWidth,imgHeight);
                retListList.Add(curList);
            }
            return retListList;
        }

        /// <summary>
        /// 如果两个矩形是内外包含的，则进行合并
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> inOutCombine(List<Rectangle>rectList,int avgSize,int maxAdjoinCharCount=2)
        {
            // Merges pairs for which RectDistance.isInOut holds. A pair stays apart only when the
            // union exceeds avgSize * maxAdjoinCharCount in both width and height. With avgSize 20
            // and the default 2 the limit is 40, so a 50x30 union still merges and a 50x45 union
            // does not. When avgSize is 0, every union with positive sides is refused. A refused
            // pair only advances j, while a merge restarts the whole scan through the goto.
            bool ifRemoved = true;
            while (ifRemoved) 
            {
                ifRemoved = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle rect1 = rectList[i];
                    int j = i+1;
                    while (j < rectList.Count)
                    {
                        Rectangle rect2 = rectList[j];
                        if(RectDistance.isInOut(rect1,rect2))
                        {
                            Rectangle newRect = combine(rect1, rect2);
                            if (newRect.Width > avgSize * maxAdjoinCharCount && newRect.Height > avgSize * maxAdjoinCharCount)
                            {
                                j++;
                                continue;
                            }
                            else
                            {
                                rectList.Remove(rect1);
                                rectList.Remove(rect2);
                                rectList.Add(newRect);
                                ifRemoved = true;
                                goto OutofLoop;
                            }
                        }
                        j++;
                    }
                }
            OutofLoop: ;
            }
            return rectList;
        }


        /// <summary>
        /// Folds combine over the list to get one bounding box for all members. Null or empty input
        /// gives an empty rectangle at the origin, and a single element is returned as is. Example:
        /// (10,10,5,5) and (30,12,4,4) give left 10, top 10, right 34 and bottom 16, so
        /// (10,10,24,6). A zero-size member still counts by its position, so an empty rectangle at
        /// (0,0) stretches the box to the origin.
        /// </summary>
        public static Rectangle combineRect(List<Rectangle> rectList)
        {
            if (rectList == null || rectList.Count == 0)
                return new Rectangle(0, 0, 0, 0);
            else
            {
                Rectangle cur = rectList[0];
                for (int i = 1; i < rectList.Count; i++)
                {
                    Rectangle curRect = rectList[i];
                    cur = combine(cur, curRect);
                }
                return cur;
            }
        }


        /// <summary>
        /// Width over height as a float. A zero height is replaced by 1 so the division cannot
        /// fail; a 30x0 rectangle therefore rates 30 and passes every "rate above 3" test below.
        /// </summary>
        private static float getWidthHeightRate(Rectangle rect)
        {
            float height = rect.Height;
            if (height == 0)
                height = 1;
            return rect.Width / height;
        }

        /// <summary>
        /// Largest of three ints, taken with two comparisons; used for the widest of the three
        /// pieces in CobmineHorizonThreePartChar.
        /// </summary>
        private static int getMax(int x1, int x2, int x3)
        {
            int tmp = x1 > x2 ? x1 : x2;
            int ret = tmp > x3 ? tmp : x3;
            return ret;
        }

        /// <summary>
        /// Looks for three flat pieces, each with a width/height rate above 3, that lie close
        /// together, and merges them into one box. rect2 must be within 1.2 times the wider of
        /// rect1 and rect2 by calDistance, and rect3 must meet the same kind of limit against both
        /// rect1 and rect2. The union must then stay below 1.2 times the widest piece on both
        /// sides: widths 30, 28 and 25 allow up to 36. Each merge restarts the scan; parsedCount
        /// and loopCount only number the debug images.
        /// </summary>
        public static List<Rectangle> CobmineHorizonThreePartChar(List<Rectangle> rectList, string debugFileName,string debugDir)
        {
            bool combined = true;
            int parsedCount = 0;
            int loopCount = 0;
            while (combined)
            {
                combined = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    parsedCount = parsedCount + 1;
                    Rectangle rect1 = rectList[i];
                    float rate1 = getWidthHeightRate(rect1);
                    if (rate1 > 3f)
                    {
                        for (int j = i + 1; j < rectList.Count; j++)
                        {
                            Rectangle rect2 = rectList[j];
                            float rate2 = getWidthHeightRate(rect2);
                            // calDistance between the two flat pieces decides nearness. With
                            // widths 30 and 26 the limit is 30 * 1.2 = 36, so the pair must be
                            // less than 36 apart.
                            float dist2 = (float)RectDistance.calDistance(rect1, rect2);
                            int maxWidth2=getMax(rect1.Width,rect2.Width);
                            if ((rate2 > 3f) && dist2 < maxWidth2 * 1.2)
                            {
                                for (int r = j + 1; r < rectList.Count; r++)
                                {
                                    Rectangle rect3 = rectList[r];
                                    // Equality is by value, so a later element identical to rect1
                                    // or rect2 is skipped instead of being paired with itself.
                                    if (rect3 == rect1 || rect3 == rect2)
                                        continue;
                                    loopCount = loopCount + 1;
                                    // Called for every candidate third piece before any test runs,
                                    // with the whole list and the three boxes; the two flags are
                                    // passed as false and true here.
                                    DebugHelper.ShowThreeCombineRectInGraph(debugFileName, rectList, rect3, rect1, rect2, "during ", "CobmineHorizonThreePartChar",
                                         parsedCount, loopCount, false, true, debugDir);
                                    float rate3 = getWidthHeightRate(rect3);
                                    float dist3 = (float)RectDistance.calDistance(rect2, rect3);
                                    float dist3_2 = (float)RectDistance.calDistance(rect1, rect3);
                                    int maxWidth3 = getMax(rect2.Width, rect3.Width);
                                    int maxWidth3_2 = getMax(rect1.Width, rect3.Width);
                                    if ((rate3 > 3f) && (dist3 < maxWidth3 * 1.2) && (dist3_2 < maxWidth3_2 * 1.2))
                                    {
                                        List<Rectangle> tmp = new List<Rectangle>();
                                        tmp.Add(rect1);
                                        tmp.Add(rect2);
                                        tmp.Add(rect3);
                                        // The union is the common bounding box of all three
                                        // pieces. The two 1.2 limits below use the widest single
                                        // piece, so three stacked bars 30 wide pass only while
                                        // their total height stays under 36.
                                        Rectangle tmpRect = combineRect(tmp);
                                        int maxWidth = getMax(rect1.Width, rect2.Width, rect3.Width);
                                        if (tmpRect.Width < maxWidth * 1.2 &&
                                            tmpRect.Height < maxWidth * 1.2)
                                        {
                                            combined = true;
                                            rectList.Remove(rect1);
                                            rectList.Remove(rect2);
                                            rectList.Remove(rect3);
                                            rectList.Add(tmpRect);
                                            goto OutofLoop;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            OutofLoop: ;
            }
            return rectList;
        }

        /// <summary>
        /// 合并备份的键盘
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> CobmineHorizon4KeyBoard(List<Rectangle> rectList,string debugFileName)
        {
            // Merges pairs by two separate rules that use distThreshold 6 and fixed pixel limits;
            // it restarts the scan after each merge and stops after a pass without one. The value
            // from calYOverLapRectXDistance is set to 0 when the boxes overlap on X, and the value
            // from calXOverLapRectYDistance is set to 0 when they overlap on Y. A pair for which
            // isRigidInOut holds is never merged by either rule. getIndex and parsedIndex only
            // count passes and pair checks.
            string debugDir = GetPara.getDebugDir();
            int getIndex = 0;
            int parsedIndex = 0;
            bool combined = true;
            int distThreshold = 6;
            while (combined)
            {
                combined = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curRect = rectList[i];
                    int j = i + 1;
                    while (j < rectList.Count)
                    {
                        parsedIndex++;
                        Rectangle nextRect = rectList[j];
                        // A value-equal duplicate is skipped, since merging it would replace two
                        // identical boxes with the same box.
                        if (nextRect == curRect)
                        {
                            j++;
                            continue;
                        }
                        Rectangle combinedRect = combine(curRect, nextRect);
                        float xOverlapYDistance = (float)RectDistance.calYOverLapRectXDistance(curRect, nextRect);
                        float yOverlapXDistance = (float)RectDistance.calXOverLapRectYDistance(curRect, nextRect);
                        bool ifYOverLap = RectDistance.areTwoRectsYOverlapped(curRect, nextRect);
                        bool ifXOverLap = RectDistance.areTwoRectsXOverlapped(curRect, nextRect);
                        if (ifYOverLap)
                            yOverlapXDistance = 0;
                        if (ifXOverLap)
                            xOverlapYDistance = 0;
                        bool ifRigidInOut = RectDistance.isRigidInOut(curRect, nextRect);
                        //x向合并
                        if (xOverlapYDistance < distThreshold && yOverlapXDistance == 0 &&
                            !ifRigidInOut &&
                            combinedRect.Width < 80 && (curRect.Width < 30 || nextRect.Width < 30))
                        {
                            // First rule. The first distance must be under 6 and the second must
                            // be 0, which includes every Y-overlapping pair. The union must be
                            // under 80 wide, and at least one piece must be under 30 wide.
                            // Example: Y-overlapping pieces 20 and 25 wide with 4 pixels between
                            // them give a 49-wide union and merge.
                            combined = true;
                            rectList.Remove(curRect);
                            rectList.Remove(nextRect);
                            rectList.Add(combinedRect);
                            goto OutofLoop;
                        }
                        //y方向合并
                        if (yOverlapXDistance < combinedRect.Height/5 && (curRect.Height<combinedRect.Height/10||nextRect.Height<combinedRect.Height/10)
                           && (!ifRigidInOut && xOverlapYDistance == 0)
                            &&combinedRect.Height<128
                            )
                        {
                            // Second rule. The union must be under 128 high, and the first
                            // distance must be 0, which includes every X-overlapping pair. The
                            // second distance must be under a fifth of the union height, and one
                            // piece must be shorter than a tenth of it, both by integer division.
                            // With a 60-high union the gap must be under 12 and one piece under 6
                            // high. Below a union height of 10 the tenth is 0, so this rule cannot
                            // apply.
                            combined = true;
                            rectList.Remove(curRect);
                            rectList.Remove(nextRect);
                            rectList.Add(combinedRect);
                            goto OutofLoop;
                        }
                        j++;

                    }
                
                }
                // The label sits inside the while, so after a goto the loop condition is tested
                // again; combined is true then, and a fresh full pass starts.
                OutofLoop:
                getIndex++;
        }
            return rectList;


        }

        /// <summary>
        /// 水平方向上合并很长的字符 
        /// 横轴范围扩大，但是纵轴范围是一样的
        /// 没有在对称状态中 所以不需要旋转
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> CobmineHorizonTwoPartChar2(List<Rectangle> rectList)
        {
            // Like CobmineHorizonTwoPartChar, but the partner scan starts at 0 instead of i + 1,
            // and the partner only needs a rate above 1.5. A flat piece can therefore take a
            // squarer neighbour found anywhere in the list. Pairs within 1.2 times the wider width
            // by calDistance are merged when the union stays under that same limit on both sides;
            // widths 30 and 24 give a limit of 36. Value-equal partners are skipped, and every
            // merge restarts the scan.
            bool combined = true;
            while (combined)
            {
                combined = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle rect1 = rectList[i];
                    float rate = getWidthHeightRate(rect1);
                    //这样可以提升计算速度
                    if (rate > 3f)
                    {
                        for (int j = 0; j < rectList.Count; j++)
                        {
                            Rectangle rect2 = rectList[j];
                            if (rect2 == rect1)
                                continue;
                            float rect2Rate = getWidthHeightRate(rect2);
                            float dist = (float)RectDistance.calDistance(rect1, rect2);
                            int mArW = getMax(rect1.Width, rect2.Width);
                            //横向的距离远小于纵向的距离
                            if (rect2Rate > 1.5 && dist < mArW * 1.2)
                            {
                                List<Rectangle> tmp = new List<Rectangle>();
                                tmp.Add(rect1);
                                tmp.Add(rect2);
                                Rectangle tmpRect = combineRect(tmp);
                                if (tmpRect.Width < mArW * 1.2 && tmpRect.Height < mArW * 1.2)
                                {
                                    combined = true;
                                    rectList.Remove(rect1);
                                    rectList.Remove(rect2);
                                    rectList.Add(tmpRect);
                                    goto OutofLoop;
                                }

                            }
                        }
                    }
                }
            OutofLoop: ;
            }
            return rectList;

        }


        /// <summary>
        /// 水平方向上合并被分割开来的字符 
        /// 横轴范围扩大，但是纵轴范围是一样的
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> CobmineHorizonTwoPartChar(List<Rectangle> rectList)
        {
            // Merges two flat pieces, both with a rate above 3, that lie within 1.2 times the
            // wider width of each other, provided their union stays below that limit in width and
            // height. Example: pieces 30x6 and 28x5 with a 10-pixel vertical gap give a union
            // about 30x21, under the limit of 36, so they merge. Only pairs with j after i are
            // tried, and each merge restarts the scan.
            bool combined = true;
            while (combined)
            {
                combined = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle rect1 = rectList[i];
                    float rate = getWidthHeightRate(rect1);
                    //这样可以提升计算速度
                    if (rate > 3f)
                    {
                        for (int j = i + 1; j < rectList.Count; j++)
                        {
                            Rectangle rect2 = rectList[j];
                            float rect2Rate = getWidthHeightRate(rect2);
                            float dist = (float)RectDistance.calDistance(rect1, rect2);
                            int mArW = getMax(rect1.Width, rect2.Width);
                            //横向的距离远小于纵向的距离
                            if (rect2Rate > 3f  && dist < mArW*1.2)
                            {
                                List<Rectangle> tmp = new List<Rectangle>();
                                tmp.Add(rect1);
                                tmp.Add(rect2);
                                Rectangle tmpRect = combineRect(tmp);
                                if(tmpRect.Width<mArW*1.2&&tmpRect.Height<mArW*1.2)
                                {
                                        combined = true;
                                        rectList.Remove(rect1);
                                        rectList.Remove(rect2);
                                        rectList.Add(tmpRect);
                                        goto OutofLoop;
                                }
                                
                            }
                        }
                    }
                }
            OutofLoop: ;
            }
            return rectList;

        }

        /// <summary>
        /// Pipeline: merge pairs within distance 2 that pass canDetailCombine, merge nested pairs,
        /// merge again within combineValve, then run the three-piece and two-piece horizontal
        /// passes. Next it sets aside boxes chosen by the black-point rate test, splits vertically
        /// joined pieces, and splits the boxes picked by the width/height rate band with
        /// splitPingTypeRect. The anti-colour boxes are appended only after all splitting, so they
        /// reach the result unsplit.
        /// </summary>
        public static List<Rectangle> combineRect_FamilyTree(List<Rectangle> originRectList,List<Rectangle> rectList, string drListId,
           string debug_backGroundFileName, bool writePhaseLog, bool writeDetailLog, float combineValve,
           string debugDir,int imgWidth,int imgHeight)
        {
            List<Rectangle> allList = anyDirectionExecCombineRectWithoutRoundSize(originRectList, rectList, drListId, 2, debug_backGroundFileName, 
                false, false, debugDir);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "anyDirectionExecCombineRectWithoutRoundSize1", 1, 1, 
                true, false, debugDir);
            allList = execInOutCombineRect(allList,debug_backGroundFileName,imgWidth,imgHeight);

            allList = anyDirectionExecCombineRectWithoutRoundSize(originRectList, allList, drListId, combineValve, debug_backGroundFileName,
               false, false, debugDir);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "anyDirectionExecCombineRectWithoutRoundSize2", 1, 1,
                true, false, debugDir);
            // The three-piece pass runs before the two-piece passes, so three close flat bars are
            // joined as one group before any pair of them can be joined alone.
            allList = CobmineHorizonThreePartChar(allList, debug_backGroundFileName, debugDir);
            allList = CobmineHorizonTwoPartChar(allList);
            allList = CobmineHorizonTwoPartChar2(allList);                           
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "afterCombine", 1, 1,
                true, false, debugDir);
            #region 反白字符的检测
            //找到反白
            List<float> rateList = findAntiColorRectUtil.getBlackPointRate(rectList, debug_backGroundFileName);
            // The black-point rates are computed for the input rectList, not for the merged
            // allList, so these boxes come from the unmerged rectangles. findRectByBlackRate picks
            // them with threshold 0.5, and the next two filters narrow them by rate 2 and by width
            // 100 to 1000.
            List<Rectangle> antiColorRectList = findAntiColorRectUtil.findRectByBlackRate(rectList, rateList, 0.5f);
            antiColorRectList = RectFilter.filterVerticalWidthAndHeightRate(antiColorRectList, 2f);
            antiColorRectList = RectFilter.filterWidth(antiColorRectList, 100, 1000);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, antiColorRectList, "after", "getAntiColorRect", 1, 1,
                true, false, debugDir);
            //把反白的去掉 然后再合并
            allList = RectFilter.filterNotInclude(allList, antiColorRectList);
            // The anti-colour boxes were removed from allList just above, so this split and the
            // rate-band split below never touch them.
            allList = RectSplitConnectedChinese.splitVerticalConnectedChinese(allList, debug_backGroundFileName);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "afterSplitChinese", 1, 1,
                true, false, debugDir);
            // Boxes selected by filterVerticalWidthAndHeightRate with 1.3 and 1.5 are removed from
            // allList. Each is replaced by the pieces that splitPingTypeRect returns, and those
            // pieces are appended at the end, not put back in place.
            List<Rectangle> pingRectList = RectFilter.filterVerticalWidthAndHeightRate(allList, 1.3f, 1.5f);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, pingRectList, "after", "getSpecilalRateRectList", 1, 1,
                true, false, debugDir);
            allList = RectFilter.filterNotInclude(allList, pingRectList);
            for (int i = 0; i < pingRectList.Count; i++)
            {
                Rectangle pingRect = pingRectList[i];
                List<Rectangle> tmpRectList = RectSplitConnectedChinese.splitPingTypeRect(pingRect);
                allList.AddRange(tmpRectList);

            }
            allList.AddRange(antiColorRectList);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "afterSplitPingStructRect", 1, 1,
               true, false, debugDir);
            #endregion
            return allList;
        }



          /// <summary>
          /// Shorter variant. It runs the distance-2 merge with canDetailCombine and the nested
          /// merge. It then calls anyDirectionExecCombineRect_familyTree, which merges any pair
          /// within combineValve without the canDetailCombine check. The three-piece and two-piece
          /// horizontal passes follow. No anti-colour or splitting step runs. imgWidth and
          /// imgHeight only size the neighbour index used by execInOutCombineRect.
          /// </summary>
          public static List<Rectangle> combineRect_FamilyTreeCombine(List<Rectangle> originRectList,List<Rectangle> rectList, string drListId,
            string debug_backGroundFileName, bool writePhaseLog, bool writeDetailLog, float combineValve,
            string debugDir,int imgWidth,int imgHeight)
        {
            List<Rectangle> allList = anyDirectionExecCombineRectWithoutRoundSize(originRectList, rectList, drListId, 2, debug_backGroundFileName,
                false, false, debugDir);
            allList = execInOutCombineRect(allList, debug_backGroundFileName,imgWidth,imgHeight);
            allList = anyDirectionExecCombineRect_familyTree(originRectList, allList, drListId, combineValve, debug_backGroundFileName,
              false, false, debugDir);
            allList = CobmineHorizonThreePartChar(allList, debug_backGroundFileName, debugDir);
            allList = CobmineHorizonTwoPartChar(allList);

            return allList;
        }
        /// <summary>
        /// roundSize为0的时候，表示不用合并圆
        /// combineValve表示合并的时候最大距离
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="allSplittedRectList"></param>
        /// <param name="roundSize"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        public static List<Rectangle> combineRect(
            List<Rectangle> originRectList,List<Rectangle> rectList,out List<Rectangle> allSplittedRectList,
            string drListId,float roundSize, out float averageWidth, 
            out float averageHeight, float aWidth, float aHeight,string debug_backGroundFileName,bool writePhaseLog,bool writeDetailLog,string debugDir,
            int imageWidth,int imageHeight,Bitmap cannyImage=null,int maxAdjoinCharCount=2,bool splitAdjonChar=true,bool onlySplitVerticalAdjonChar=false
            )
        {
            // Main pipeline. The out values start as empty or 0, so every path sets them, and
            // allSplittedRectList stays an empty list when splitAdjonChar is false. Averages given
            // as aWidth and aHeight, both above 0, enable the first filterNotCharPart; otherwise
            // the input is copied unchanged. Then come the small-distance merge, a horizontal or
            // vertical merge chosen by isOldArrange, the nested and zero-distance merges, and
            // combineSplitChinese on the rectangles filterRect keeps. Splitting of joined
            // characters and a final nested merge using the averages finish it.
            allSplittedRectList = new List<Rectangle>();
            averageWidth = 0;
            averageHeight = 0;
            List<Rectangle> allList = new List<Rectangle>();
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, rectList, "before", "01200_filterNotCharPart", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            if (aWidth > 0 && aHeight > 0)
            {
                allList = RectFilter.filterNotCharPart(rectList, aWidth, aHeight);
            }
            else
            {
                allList = ListUtil.cloneRectangleList(rectList);
            }
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "01200_filterNotCharPart", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            // deleteRectList holds what filterNotInclude returns for the input against the kept
            // list. It is appended back before filterNotCharPart runs again, so rectangles dropped
            // here are tested a second time with the newer averages.
            List<Rectangle> deleteRectList = RectFilter.filterNotInclude(rectList, allList);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "before", "00300_anyDirectionExecCombineRect", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            // Uses combinValue 2 with aWidth and aHeight as the average size. When no averages
            // were given these are 0, so the overload's test (height below 1.5 times 0) fails for
            // every pair and nothing merges at this step.
            allList = anyDirectionExecCombineRect(originRectList, roundSize, allList, 2, debug_backGroundFileName, aWidth, aHeight, imageWidth, imageHeight);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "anyDirectionExecCombineRect_2", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            // isOldArrange, run on the merged list and the given width, picks the direction. True
            // runs the horizontal merge with limit 10; false runs the vertical merge with limit 10
            // and at most 2 adjoining characters. Both use roundSize as the character size for
            // their union limits.
            bool ifOldArrange = RectCalArrange.isOldArrange(allList, null, (int)aWidth);
            if (ifOldArrange)
            {
                allList = execHorizonCombineRect(originRectList, roundSize, allList, drListId, 10, debug_backGroundFileName, imageWidth, imageHeight);
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "00400_execHorizonCombineRect", 1, 1,
                    writePhaseLog, writeDetailLog, debugDir);
            }
            else
            {
                //竖向的合并需要考虑合并后的距离，如果合并后的距离过大，就不能再合并了，虽然它们的顶端对齐了
                allList = execVerticalCombineRect(originRectList, roundSize, allList, drListId, 10, debug_backGroundFileName, imageWidth, imageHeight, 2);
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "00500_execVerticalCombineRect", 1, 1,
                    writePhaseLog, writeDetailLog, debugDir);
            }
            //合并内外包含的矩形
            allList=inOutCombine(allList, (int)roundSize,maxAdjoinCharCount);
            // Like inOutCombine just above, execZeroDistanceCombineRect below gets roundSize
            // truncated to int. A roundSize of 19.8 becomes 19, so with two adjoining characters
            // the union limit is 38.
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "inOutCombine",1,1,
                   writePhaseLog, writeDetailLog, debugDir);
            //合并0距离的矩形
            allList = execZeroDistanceCombineRect(originRectList, allList, drListId, debug_backGroundFileName, imageWidth, imageHeight,(int)roundSize,maxAdjoinCharCount);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "before", "01000_execInOutCombineRect", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            // filterRect with Const.maxVoiceSize and 1.5 times roundSize picks the rectangles that
            // go through combineSplitChinese. The rest, found with filterNotInclude, skip that
            // step and are appended back right after it.
            List<Rectangle> noCharList = RectFilter.filterRect(allList, Const.maxVoiceSize, roundSize * 1.5F);
            //噪声的被过滤掉了
            List<Rectangle> shoudFindCharPart = RectFilter.filterNotInclude(allList, noCharList);
            bool combineGANDL = true;
            bool combineAllHL = true;
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "before", "00600_combineSplitChinese", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            // combineSplitChinese also returns averageWidth and averageHeight. The later filter,
            // split and nested-merge steps use these averages, unless an aWidth above 0 replaces
            // them below.
            noCharList = RectCombineSplitChinese.combineSplitChinese(ifOldArrange,
                originRectList,
                noCharList, drListId, out averageWidth, out averageHeight, debug_backGroundFileName, writePhaseLog,
                writeDetailLog, debugDir);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "after", "00600_combineSplitChinese", 1, 1,
                 writePhaseLog, writeDetailLog, debugDir);
            noCharList.AddRange(shoudFindCharPart);
            noCharList.AddRange(deleteRectList);
            // Only aWidth is tested. With aWidth 12 and aHeight 0 the averages become 12 and 0,
            // and the later checks then run with a zero average height.
            if (aWidth > 0)
            {
                averageHeight = aHeight;
                averageWidth = aWidth;
            }

            //由于汉字是从上往下书写的 所以在上下合并的汉字之间会用些噪声，这里就是过滤噪声
            //这里就是把看起来像是汉字的部分先提取出来在合并，合并之后再把噪声加入进来

            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "before", "verticalCombineGiantAndLittle", 1, 1,
                 writePhaseLog, writeDetailLog, debugDir);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "after", "verticalCombineGiantAndLittle", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "before", "horizonCombineLittleAndLittle", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "after", "horizonCombineGiantAndLittle", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            noCharList = RectFilter.filterNotCharPart(noCharList, averageWidth, averageHeight);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "after", "filterNotCharPart", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);

            // When splitAdjonChar is false the list passes through unsplit. Otherwise a supplied
            // cannyImage selects the connectivity-based splitter, and null selects
            // RectSplitConnectedChinese with onlySplitVerticalAdjonChar; both assign
            // allSplittedRectList.
            if (splitAdjonChar)
            {
                if (cannyImage == null)
                    allList = RectSplitConnectedChinese.splitChinese(noCharList, out allSplittedRectList, averageWidth, averageHeight, debug_backGroundFileName,onlySplitVerticalAdjonChar);
                else
                    allList = RectSplitChineseByConnnectivity.splitChinese(noCharList, out allSplittedRectList, averageWidth, averageHeight, debug_backGroundFileName, cannyImage);
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "00600_combineSplitChinese", 1, 1,
                   writePhaseLog, writeDetailLog, debugDir);
            }
            else
                allList = noCharList;
           DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "00600_combineSplitChinese", 1, 1,
                 writePhaseLog, writeDetailLog, debugDir);

                // This overload skips any rectangle, neighbour or union larger than twice the
                // averages in both directions at once. As a result, the final nested merge does
                // not build boxes much over two characters in size.
                allList = execInOutCombineRect(allList , debug_backGroundFileName, averageWidth, averageHeight,imageWidth,imageHeight);
            
            //光是允许了 不代表肯定能合并成
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "01000_execInOutCombineRect", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            //等号
            if (allSplittedRectList.Count >= 0)
            {
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "01100_combinePartAndSplitMixedChar", 1, 1,
                    writePhaseLog, writeDetailLog, debugDir);
            }
            return allList;

        }




        /// <summary>
        /// 英文不适合用竖直方向上的合并，因为这样会把一些整个单词给合到一起去
        /// 但是英文却需要横向上的合并，一来是为了合成用于识别的部分，二来是为了能够检测到下划线的存在
        /// </summary>
        /// <param name="originRectList"></param>
        /// <param name="rectList"></param>
        /// <param name="allSplittedRectList"></param>
        /// <param name="roundSize"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <param name="aWidth"></param>
        /// <param name="aHeight"></param>
        /// <param name="debug_backGroundFileName"></param>
        /// <returns></returns>
        public static List<Rectangle> combineRect_English(
           List<Rectangle> originRectList, List<Rectangle> rectList, out List<Rectangle> allSplittedRectList,
           string drListId, float roundSize, out float averageWidth,
           out float averageHeight, float aWidth, float aHeight, string debug_backGroundFileName,bool writePhaseLog,bool writeDetailLog,
            string debugDir,int imgWidth,int imgHeight)
        {
            // English variant. It makes a copy instead of running the first filterNotCharPart, so
            // deleteRectList is what filterNotInclude gives for the input against its own copy.
            // Merging is limited to pairs within distance 1 that pass canDetailCombine and stay
            // below 1.3 times aHeight. Then combineEnglish_IJ runs on what filterRect keeps with
            // the range 0 to 1000000, followed by a final nested merge. No vertical merge or split
            // step runs, and allSplittedRectList is returned empty.
            allSplittedRectList = new List<Rectangle>();
            averageWidth = 0;
            averageHeight = 0;
            List<Rectangle> allList = new List<Rectangle>();
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, rectList, "before", "01200_filterNotCharPart", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            allList = allList = ListUtil.cloneRectangleList(rectList);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "01200_filterNotCharPart", 1, 1,
                 writePhaseLog, writeDetailLog, debugDir);

            List<Rectangle> deleteRectList = RectFilter.filterNotInclude(rectList, allList);

            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "before", "00300_anyDirectionExecCombineRect", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            // aHeight serves as the height limit here. When it is 0, no pair can merge at this
            // step, because a union height below 0 cannot occur.
            allList = anyDirectionExecCombineRect_English(originRectList, roundSize, allList, drListId, 2,
                debug_backGroundFileName, aWidth, aHeight);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "00300_anyDirectionExecCombineRect", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            List<Rectangle> noCharList = RectFilter.filterRect(allList, 0, 1000000);
            List<Rectangle> shoudFindCharPart = RectFilter.filterNotInclude(allList, noCharList);
            bool combineGANDL = true;
            noCharList= RectCombineSplitChinese.combineEnglish_IJ(originRectList, noCharList, drListId, out averageWidth, out averageHeight,
                debug_backGroundFileName, writePhaseLog, writeDetailLog, debugDir);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "after", "00600_combineSplitChinese", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            noCharList.AddRange(shoudFindCharPart);
            noCharList.AddRange(deleteRectList);
            allList = noCharList;
            if (aWidth > 0)
            {
                averageHeight = aHeight;
                averageWidth = aWidth;
            }
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, noCharList, "before", "verticalCombineGiantAndLittle", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            if(allSplittedRectList.Count>=0)
            allList = execInOutCombineRect(allList, debug_backGroundFileName, averageWidth, averageHeight,imgWidth,imgHeight);
            //光是允许了 不代表肯定能合并成
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "01000_execInOutCombineRect", 1, 1,
                writePhaseLog, writeDetailLog, debugDir);
            //等号
            if (allSplittedRectList.Count >= 0)
            {
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, allList, "after", "01100_combinePartAndSplitMixedChar", 1, 1,
                    writePhaseLog, writeDetailLog, debugDir);
            }

            return allList;
        }






        /// <summary>
        ///完成竖直方向上的矩形合并 
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> execVerticalCombineRect(List<Rectangle> originRectList,float roundSize, List<Rectangle> rectList,string drListId,float verticalValue,string debug_bg_file,int imgWidth,int imgHeight,int maxAdjoinCharCount=2)
        {
            //在竖直方向上合并的时候
            FastFilterRectByDistance ffreader = new FastFilterRectByDistance(imgWidth, imgHeight);
            // Merges vertically arranged neighbours drawn from an index sized to the image and
            // queried around each rectangle with 50 and 100. A pair merges only when all four
            // conditions hold: calDistance is below verticalValue, canDetailCombine agrees,
            // isVerticalDirection holds, and the union is below 1.5 * roundSize in both
            // directions. With roundSize 20 the union must be under 30x30.
            ffreader.addRectList(rectList);
            // DetailRect records for drListId. Each merge appends one record combined from the two
            // pieces' records, and canDetailCombine searches this same list for later pairs in the
            // loop.
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            int getcount = 0;
            int count = 0;
            bool getEqual = true;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    // The neighbour list may hold a value-equal copy of curArea itself; the
                    // equality test below skips it.
                    List<Rectangle> list = ffreader.getNeighbourList(curArea, 50, 100);
                    if (list.Count > 1000)
                        Console.WriteLine("neighbour count large than 10000");
                    for (int j = 0; j < list.Count; j++)
                    {
                        count++;
                        Rectangle nextRect = list[j];
                        Rectangle combinedRect = combine(curArea, nextRect);
                        // This size test runs before the distance and detail checks, so oversized
                        // pairs never reach canDetailCombine. With roundSize 20 and the default 2,
                        // a 50x45 union is skipped here. A 50x30 union goes on but cannot pass the
                        // later 30x30 limit.
                        if (combinedRect.Width > roundSize * maxAdjoinCharCount && combinedRect.Height > roundSize * maxAdjoinCharCount)
                            continue;
                        bool removed = false;
                        if (nextRect == curArea)
                            continue;
                        count++;
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance < verticalValue
                            && canDetailCombine(originRectList,detailRectList,curArea, nextRect)
                            )
                        {
                            if (RectCalArrange.isVerticalDirection(curArea, nextRect))
                            {
                                /*图片分割小图片*/
                                getcount++;

                                if (combinedRect.Width < roundSize * 1.5 && combinedRect.Height < roundSize * 1.5)
                                {
                                    // After a merge, i and j each move on by one. curArea is
                                    // reloaded from rectList[i], or set to the merged box when i
                                    // is at the last index or past it. The neighbour list fetched
                                    // before the merge is still walked, and the while repeats the
                                    // full pass until nothing merges.
                                    i++;
                                    j++;


                                    if (!curArea.Equals(nextRect))
                                    {
                                        DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                        DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                        DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                        detailRectList.Add(dc);
                                    }
                                    rectList.Remove(curArea);
                                    rectList.Remove(nextRect);

                                    rectList.Add(combinedRect);

                                    // The index gets the same removals and addition as rectList,
                                    // so later getNeighbourList calls return the merged box and
                                    // not its parts.
                                    ffreader.removeRect(curArea);
                                    ffreader.removeRect(nextRect);
                                    ffreader.addRect(combinedRect);
                                    getEqual = true;

                                    if(i<rectList.Count-1)
                                        curArea = rectList[i];
                                    else
                                        curArea = combinedRect;
                                }
                            }
                        }
                    }
                }
            }
            return rectList;

        }


        /// <summary>
        /// Merges pairs whose calDistance is exactly 0, using a plain pair scan without the
        /// neighbour index. A pair is skipped when its union exceeds avgSize * maxCharAdjoinCount
        /// in both width and height; avgSize 20 gives a limit of 40, so a 45x30 union still merges.
        /// Each merge appends a combined DetailRect for drListId. After a merge, i and j advance by
        /// one, and curArea is reloaded only while i is below the last index.
        /// </summary>
        public static List<Rectangle> execZeroDistanceCombineRect(
            List<Rectangle> originRectList,List<Rectangle> rectList,string drListId,string debug_bg_file,int imgWidth,
            int imgHeight,int avgSize,int maxCharAdjoinCount=2)
        {
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);

            int getcount = 0;
            int count = 0;
            bool getEqual = true;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle nextRect = rectList[j];
                        Rectangle combinedRect = combine(curArea, nextRect);

                        if (combinedRect.Width > avgSize * maxCharAdjoinCount && combinedRect.Height > avgSize * maxCharAdjoinCount)
                            continue;
                        bool removed = false;
                        if (nextRect == curArea)
                            continue;
                        count++;
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance == 0  )
                        {

                            i++;
                            j++;
                            /*图片分割小图片*/
                            getcount++;


                            if (!curArea.Equals(nextRect))
                            {
                                DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                detailRectList.Add(dc);
                            }
                            rectList.Remove(curArea);
                            rectList.Remove(nextRect);

                            rectList.Add(combinedRect);

                            getEqual = true;
                            if (i < rectList.Count - 1)
                                curArea = rectList[i];

                        }
                    }
                }
            }
            return rectList;
        }


        /// <summary>
        ///完成竖直方向上的矩形合并 
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        public static List<Rectangle> execVerticalCombineRect(List<Rectangle> originRectList,List<Rectangle> rectList,string drListId,float verticalValue, string debug_bg_file, int imgWidth, int imgHeight)
        {
            //在竖直方向上合并的时候
            FastFilterRectByDistance ffreader = new FastFilterRectByDistance(imgWidth,imgHeight);
            // Same neighbour-based vertical merge as the overload that takes roundSize, but with
            // no union size limits. Any pair below verticalValue that passes canDetailCombine and
            // isVerticalDirection is merged.
            ffreader.addRectList(rectList);
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            
            int getcount = 0;
            int count = 0;
            bool getEqual = true;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    List<Rectangle> list = ffreader.getNeighbourList(curArea,50,100);

                    for (int j = 0; j < list.Count; j++)
                    {

                        count++;
                        Rectangle nextRect = list[j];
                        Rectangle combinedRect = combine(curArea, nextRect);
                        bool removed = false;
                        if (nextRect == curArea)
                            continue;
                        count++;
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance < verticalValue
                            && canDetailCombine(originRectList,detailRectList,curArea, nextRect)
                            )
                        {
                            if (RectCalArrange.isVerticalDirection(curArea, nextRect))
                            {
                                i++;
                                j++;
                                getcount++;
                                bool isLeft = true;
                                if (!curArea.Equals(nextRect))
                                {
                                    DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                    DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                    DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                    detailRectList.Add(dc);
                                }
                                /*图片分割小图片*/
                                rectList.Remove(curArea);
                                rectList.Remove(nextRect);

                                rectList.Add(combinedRect);

                                ffreader.removeRect(curArea);
                                ffreader.removeRect(nextRect);
                                ffreader.addRect(combinedRect);
                                getEqual = true;

                                // When the old curArea still appears later in the pre-fetched
                                // neighbour list, that entry is removed so the box that was merged
                                // away is not paired again.
                                if (list.IndexOf(curArea) > j)
                                    list.Remove(curArea);
                                if (i < rectList.Count - 1)
                                    curArea = rectList[i];
                                else
                                    curArea = combinedRect;
                            }
                        }
                    }
                }
            }
            return rectList;

        }


        /// <summary>
        /// Bounding box of two rectangles, built through the list-based combineRect; it gives the
        /// same box as combine for the same pair.
        /// </summary>
        private static Rectangle combineRect(Rectangle r1, Rectangle r2)
        {
            List<Rectangle> list = new List<Rectangle>();
            list.Add(r1);
            list.Add(r2);
            return combineRect(list);
        }

        /// <summary>
        /// Merges neighbours that isVerticalDirection does not mark as vertical, whenever
        /// calDistance is below horizonValve. There is no size limit and no DetailRect check.
        /// Neighbours come from the image-sized index queried with 100 and 100, which is updated
        /// together with rectList on each merge.
        /// </summary>
        public static List<Rectangle> execLeftRightCombineRect(List<Rectangle> originRectList,List<Rectangle> rectList, float horizonValve,string debug_bg_file,int imgWidth,int imgHeight)
        {
            //在竖直方向上合并的时候
            FastFilterRectByDistance ffreader = new FastFilterRectByDistance(imgWidth,imgHeight);
            ffreader.addRectList(rectList);
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    List<Rectangle> list = ffreader.getNeighbourList(curArea,100,100);
                    for (int j = 0; j < list.Count; j++)
                    {
                        Rectangle nextRect = list[j];
                        if (nextRect == curArea)
                            continue;
                        count++;
                        Rectangle combinedRect = combineRect(curArea, nextRect);
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance < horizonValve )
                        {
                            if (!RectCalArrange.isVerticalDirection(curArea, nextRect))
                            {
                                getcount++;
                                rectList.Remove(curArea);
                                rectList.Remove(nextRect);
                                rectList.Add(combinedRect);
                                ffreader.removeRect(curArea);
                                ffreader.removeRect(nextRect);
                                ffreader.addRect(combinedRect);
                                getEqual = true;
                                if (list.IndexOf(curArea) > j)
                                    list.Remove(curArea);
                                if (i < rectList.Count - 1)
                                    curArea = rectList[i];
                                else
                                    curArea = combinedRect;
                            }
                        }

                    }
                }
            }
            return rectList;

        }
        /// <summary>
        /// 横方向上的合并 是为了方便将 左上和左下的文字合并到一起去 
        /// 合并之后 上下方向上 合并之后 如果合并过了大部分就不再合并了
        /// </summary>
        /// <param name="originRectList"></param>
        /// <param name="rectList"></param>
        /// <param name="drListId"></param>
        /// <param name="horizonValve"></param>
        /// <param name="debug_bg_file"></param>
        /// <param name="imgWidth"></param>
        /// <param name="imgHeight"></param>
        /// <returns></returns>
        public static List<Rectangle> execHorizonCombineRect(List<Rectangle> originRectList, float roundSize,List<Rectangle> rectList, string drListId, float horizonValve, string debug_bg_file, int imgWidth, int imgHeight)
        {
            //在竖直方向上合并的时候
            FastFilterRectByDistance ffreader = new FastFilterRectByDistance(imgWidth, imgHeight);
            // Merges pairs that are closer than horizonValve, pass canDetailCombine and are not
            // vertically arranged, when the union is below 1.5 * roundSize in both directions.
            // With roundSize 20, a 25x28 union merges and a 35x20 union is left apart. A union
            // above 2 * roundSize in both directions ends that candidate early. Each merge updates
            // rectList, the index and detailRectList together.
            ffreader.addRectList(rectList);
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            bool getEqual = true;
            int getcount = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    List<Rectangle> list = ffreader.getNeighbourList(curArea, 100,100);
                    for (int j = 0; j < list.Count; j++)
                    {
                        Rectangle nextRect = list[j];
                        if (nextRect == curArea)
                            continue;
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance < horizonValve && canDetailCombine(originRectList, detailRectList, curArea, nextRect)
                            )
                        {
                            if (!RectCalArrange.isVerticalDirection(curArea, nextRect))
                            {
                                getcount++;
                                Rectangle combinedRect = combine(curArea, nextRect);
                                if(combinedRect.Width>roundSize*2&&combinedRect.Height>roundSize*2)
                                    continue;
                                if(combinedRect.Width<roundSize*1.5&&combinedRect.Height<roundSize*1.5)
                                {

                                    if (!curArea.Equals(nextRect))
                                    {
                                        DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                        DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                        DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                        detailRectList.Add(dc);
                                    }

                                    rectList.Remove(curArea);
                                    rectList.Remove(nextRect);
                                    rectList.Add(combinedRect);
                                    ffreader.removeRect(curArea);
                                    ffreader.removeRect(nextRect);
                                    ffreader.addRect(combinedRect);
                                    getEqual = true;

                                    // Dropping the old curArea from the rest of the pre-fetched
                                    // list keeps the box that was merged away from being paired
                                    // again in this pass.
                                    if (list.IndexOf(curArea) > j)
                                        list.Remove(curArea);
                                    if (i < rectList.Count - 1)
                                        curArea = rectList[i];
                                    else
                                        curArea = combinedRect;
                                }
                            }
                        }

                    }
                }
            }
            return rectList;

        }


        /// <summary>
        /// 这个函数存在的意义就是如果两个矩形它们的连线之中存在别的矩形
        /// 那么就不进行合并
        /// </summary>
        /// <param name="detailRectList"></param>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        private static bool canDetailCombine(List<Rectangle> originRectList,List<DetailRect> detailRectList,Rectangle rect1, Rectangle rect2)
        {

            // Decides from the DetailRect records of both boxes. A missing record prints an error
            // line and refuses the pair. When both records have at most one entry in pointList1,
            // the pair is allowed without a distance check. Otherwise a getDistance below 15
            // allows it, and a larger distance is allowed only when it is below a fifth of some
            // side (integer division) and the boxes overlap. A side of 80 gives 16, so a distance
            // of 15.5 passes there when the boxes overlap.
            DetailRect deatilRect1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rect1);
            DetailRect deatilRect2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rect2);
            //如果是黏连的问号和问号之间的距离很小
            if (deatilRect1 == null || deatilRect2 == null)
            {
                Console.WriteLine("error!!!!!!!!!!!!!!!!!!");
                return false;
            }
            if(deatilRect1.pointList1.Count<=1&&deatilRect2.pointList1.Count<=1)
                return true;
            double distance = DetailRectUtil.getDistance(deatilRect1, deatilRect2);
            if (distance<15)
                return true;
            if (distance < rect1.Width / 5 || distance < rect1.Height / 5 || distance < rect2.Width / 5 || distance < rect2.Height / 5)
            {
                //矩形框有允许范围内的相交的话就直接通过
                if (RectDistance.areTwoRectsOverlapped(rect1, rect2))
                    return true;
                return false;
            }
            return false;
        }

        /// <summary>
        /// Merges nested pairs, as RectDistance.isInOut finds them, among each rectangle's index
        /// neighbours. There is no size limit, and passes repeat until one finds nothing. The
        /// merged box is added before its parts are removed, and the index receives the same
        /// changes.
        /// </summary>
        public static List<Rectangle> execInOutCombineRect(List<Rectangle> rectList, string bgDebugFile,int imgWidth,int imgHeight)
        {
            FastFilterRectByDistance ffreader = new FastFilterRectByDistance(imgWidth,imgHeight);
            ffreader.addRectList(rectList);
            bool getEqual = true;
            int get = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    List<Rectangle> getrectList = ffreader.getNeighbourList(curArea,100,100);
                    for (int j = 0; j < getrectList.Count; j++)
                    {
                        Rectangle tmpRect = getrectList[j];
                        if (tmpRect == curArea)
                            continue;
                        // The neighbour list is from before the merge and is walked on. curArea is
                        // dropped from its later entries when present, and curArea is reloaded
                        // from position i, so the next neighbours are tested against that element.
                        if (RectDistance.isInOut(curArea, tmpRect))
                        {
                            get++;
                            Rectangle newRect = combine(curArea, tmpRect);
                            rectList.Add(newRect);
                            rectList.Remove(curArea);
                            rectList.Remove(tmpRect);
                            ffreader.removeRect(curArea);
                            ffreader.removeRect(tmpRect);
                            ffreader.addRect(newRect);

                            getEqual = true;

                            if (getrectList.IndexOf(curArea) > j)
                                getrectList.Remove(curArea);
                            if (i < rectList.Count - 1)
                                curArea = rectList[i];
                            else
                                curArea = newRect;
                        }
                    }
                }
            }
            return rectList;

        }


        /// <summary>
        /// Same nested merge, but a rectangle, neighbour or union larger than twice averageWidth
        /// and twice averHeight at once is left alone. With averages 20x22 a 45x30 box still takes
        /// part, while a 45x50 box does not. When both averages are 0, every box with positive
        /// sides counts as too large, so nothing merges.
        /// </summary>
        public static List<Rectangle> execInOutCombineRect(List<Rectangle> rectList, string bgDebugFile, float averageWidth, float averHeight,int imgWidth,int imgHeight)
        {
            string debugDir = GetPara.getDebugDir();
            FastFilterRectByDistance ffreader = new FastFilterRectByDistance(imgWidth,imgHeight);
            ffreader.addRectList(rectList);
            bool getEqual = true;
            int get = 0;
            int count = 0;
            while (getEqual)
            {
                getEqual = false;

                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    if (curArea.Width > averageWidth * 2 && curArea.Height > averHeight * 2)
                        continue;
                    List<Rectangle> getrectList = ffreader.getNeighbourList(curArea,100,100);
                    for (int j = 0; j < getrectList.Count; j++)
                    {
                        count++;
                        Rectangle tmpRect = getrectList[j];

                        if (tmpRect == curArea)
                            continue;
                        if (tmpRect.Width > averageWidth * 2 && tmpRect.Height > averHeight * 2)
                            continue;
                        if (RectDistance.isInOut(curArea, tmpRect))
                        {
                            get++;
                            Rectangle newRect = combine(curArea, tmpRect);
                            if (newRect.Width > averageWidth * 2 && newRect.Height > averHeight * 2)
                                continue;
                            rectList.Add(newRect);
                            rectList.Remove(curArea);
                            rectList.Remove(tmpRect);
                            ffreader.removeRect(curArea);
                            ffreader.removeRect(tmpRect);
                            ffreader.addRect(newRect);

                            getEqual = true;

                            if (getrectList.IndexOf(curArea) > j)
                                getrectList.Remove(curArea);
                            if (i < rectList.Count - 1)
                                curArea = rectList[i];
                            else
                                curArea = newRect;
                        }
                    }
                }
            }
            return rectList;

        }

        /// <param name="originRectList"></param>
        /// <param name="roundSize"></param>
        /// <param name="rectList"></param>
        /// <param name="drIdList"></param>
        /// <param name="combinValue"></param>
        /// <param name="bgDebugFile"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        static List<Rectangle> anyDirectionExecCombineRect_English(List<Rectangle> originRectList, float roundSize, List<Rectangle> rectList, string drIdList, float combinValue, string bgDebugFile, float averageWidth, float averageHeight)
        {
            // Merges pairs whose calDistance is at most 1 and that pass canDetailCombine, when the
            // union height is below 1.3 * averageHeight; width is not limited. i and j move on by
            // one whenever the distance and detail tests pass, even when the height test then
            // refuses. curArea and nextRect are read afresh for each j, so a merge takes effect at
            // once.
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drIdList);
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle curArea = rectList[i];
                        Rectangle nextRect = rectList[j];
                        double distance = RectDistance.calDistance(curArea, nextRect);

                        if (distance<=1
                            && canDetailCombine( originRectList, detailRectList, curArea, nextRect)
                            )
                        {
                            i++;
                            j++;
                            getcount++;

                            Rectangle combinedRect = combine(curArea, nextRect);

                            if (combinedRect.Height < averageHeight * 1.3)
                            {
                                if (!curArea.Equals(nextRect))
                                {
                                    DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                    DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                    DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                    detailRectList.Add(dc);
                                }
                                rectList.Remove(curArea);
                                rectList.Remove(nextRect);

                                rectList.Add(combinedRect);
                                getEqual = true;
                            }
                        }

                    }
                }
            }
            return rectList;
        }


        /// <summary>
        /// Merges every pair within combinValue by calDistance, with no DetailRect or size check,
        /// so a chain of close boxes can end up as one box over repeated passes. A combined
        /// DetailRect is still appended for each merge. Each merge is also passed to
        /// ShowThreeCombineRectInGraph with the running counters and the given log flags.
        /// </summary>
        static List<Rectangle> anyDirectionExecCombineRect_familyTree(List<Rectangle> originRectList, List<Rectangle> rectList, string drIdList,
            float combinValue, string bgDebugFile,
            bool writePhaseLog,bool writeDetailLog,string debugDir)
        {
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drIdList);
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle curArea = rectList[i];
                        Rectangle nextRect = rectList[j];
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance <= combinValue
                            )
                        {
                            i++;
                            j++;
                            getcount++;
                            Rectangle combinedRect = combine(curArea, nextRect);
                            DebugHelper.ShowThreeCombineRectInGraph(bgDebugFile, rectList, combinedRect, curArea, nextRect, "during ", "combineLittleRect",
                                getcount, count, writePhaseLog, writeDetailLog, debugDir);
                            bool isLeft = true;
                            if (!curArea.Equals(nextRect))
                            {
                                DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                detailRectList.Add(dc);
                            }
                            /*图片分割小图片*/
                            rectList.Remove(curArea);
                            rectList.Remove(nextRect);

                            rectList.Add(combinedRect);
                            getEqual = true;

                        }
                    }
                }
            }
            return rectList;

        }


        /// <summary>
        /// Same as anyDirectionExecCombineRect_familyTree, except that a pair must also pass
        /// canDetailCombine; there is still no size limit. The family-tree pipelines call it with 2
        /// and with combineValve.
        /// </summary>
        static List<Rectangle> anyDirectionExecCombineRectWithoutRoundSize(
            List<Rectangle> originRectList, List<Rectangle> rectList, string drListId,
            float combinValue, string bgDebugFile,bool writePhaseLog,bool writeDetailLog,
            string debugDir)
        {

            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle curArea = rectList[i];
                        Rectangle nextRect = rectList[j];
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance <= combinValue
                            && canDetailCombine(originRectList, detailRectList, curArea, nextRect)
                            )
                        {
                            i++;
                            j++;
                            getcount++;
                            Rectangle combinedRect = combine(curArea, nextRect);
                            DebugHelper.ShowThreeCombineRectInGraph(bgDebugFile, rectList, combinedRect, curArea, nextRect, "during ", "combineLittleRect",
                                getcount, count, writePhaseLog, writeDetailLog, debugDir);
                            bool isLeft = true;
                            if (!curArea.Equals(nextRect))
                            {
                                DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                detailRectList.Add(dc);
                            }
                            /*图片分割小图片*/
                            rectList.Remove(curArea);
                            rectList.Remove(nextRect);

                            rectList.Add(combinedRect);
                            getEqual = true;

                        }
                    }
                }
            }
            return rectList;

        }
        /// <summary>
        /// 任意方向 在一个距离之内的合并 不适用防止图文合并
        /// </summary>
        /// <param name="rectList1"></param>
        /// <param name="combineValue"></param>
        /// <returns></returns>
        public static List<Rectangle> anyDirectionExecCombineRect(
            List<Rectangle> rectList1, float combineValue,int maxSize=150)
        {
            //rectList是为了删除和增加临时的 
            if (rectList1.Count > 10000)
                return rectList1;
            // Above 10000 rectangles, the input list itself is returned with no merge. Otherwise
            // the work is done on a copy, so the caller's list is not changed. Rectangles wider or
            // taller than maxSize (150 by default) never take part, and pairs within combineValve
            // merge with no other test.
            List<Rectangle> rectList = ListUtil.cloneRectangleList(rectList1);
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    //如果字已经足够大 那就没有合并的必要了
                    Rectangle curArea = rectList[i];
                    if (curArea.Width > maxSize || curArea.Height > maxSize)
                        continue;
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle nextRect = rectList[j];
                        if (curArea == nextRect)
                            continue;
                        if (nextRect.Width > maxSize || nextRect.Height > maxSize)
                            continue;
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance <= combineValue)
                        {
                            getcount++;

                            Rectangle combinedRect = combine(curArea, nextRect);
                            rectList.Remove(curArea);
                            rectList.Remove(nextRect);
                            rectList.Add(combinedRect);
                            getEqual = true;
                            // After a merge, curArea is reloaded from position i while i is below
                            // the last index, so the remaining j values are tested against
                            // whatever element now sits there.
                            if (i < rectList.Count - 1)
                                curArea = rectList[i];
                        }
                    }
                }
            }
            return rectList;

        }

        /// <summary>
        /// 任意方向 在一个距离之内的合并 不适用防止图文合并
        /// </summary>
        /// <param name="rectList1"></param>
        /// <param name="combineValue"></param>
        /// <returns></returns>
        public static List<Rectangle> anyDirectionExecCombineRect(
            List<Rectangle> rectList, float combineValue,string bgDebugFile,int imgWidth,int imgHeight,bool onlyCombineNotOverlap=false,int avgSize=-1)
        {
            // Works on the given list in place. With onlyCombineNotOverlap set, overlapping pairs
            // are left apart. With avgSize above 0, a union wider or taller than 1.5 * avgSize is
            // refused; avgSize 20 allows at most 30 on each side. The default of -1 turns the size
            // test off.
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            while (getEqual)
            {
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curArea = rectList[i];
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle nextRect = rectList[j];
                        if (curArea == nextRect)
                            continue;
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance <= combineValue)
                        {
                            if (onlyCombineNotOverlap)
                            {
                                bool ifOverlap = RectDistance.areTwoRectsOverlapped(curArea,nextRect);
                                if(ifOverlap)
                                    continue;
                            }
                            getcount++;

                            Rectangle combinedRect = combine(curArea, nextRect);
                            if(avgSize>0)
                            {
                                  if(combinedRect.Width>avgSize*1.5||combinedRect.Height>avgSize*1.5)
                                      continue;
                            }
                            rectList.Remove(curArea);
                            rectList.Remove(nextRect);
                            rectList.Add(combinedRect);
                            getEqual = true;
                            if (i < rectList.Count - 1)
                                curArea = rectList[i];
                        }
                    }
                }
            }
            return rectList;
        }


        /// <summary>
        /// 最慢的 
        /// </summary>
        /// <param name="originRectList"></param>
        /// <param name="roundSize"></param>
        /// <param name="rectList"></param>
        /// <param name="drIdList"></param>
        /// <param name="combinValue"></param>
        /// <param name="bgDebugFile"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        static List<Rectangle> anyDirectionExecCombineRectSlow(List<Rectangle> originRectList, float roundSize, List<Rectangle> rectList, string drIdList, float combinValue, string bgDebugFile, float averageWidth, float averageHeight,int imgWidth,int imgHeight)
        {
            // Merges pairs within combinValue that pass canDetailCombine, when the union is below
            // 1.2 times both averages and its width/height rate lies between 0.83333 and 1.2.
            // Adding 0.1 to the height keeps the rate finite for a zero height. With averages
            // 21x20, a 24x22 union gives 24/22.1, about 1.09, and merges, while a 30x15 union
            // gives about 1.99 and is refused. i and j advance whenever the distance test passes,
            // even when the size test refuses.
            DateTime dt = DateTime.Now;
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drIdList);
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            int time = 0;
            while (getEqual)
            {
                time++;
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle curArea = rectList[i];
                        Rectangle nextRect = rectList[j];
                        double distance = RectDistance.calDistance(curArea, nextRect);
                        if (distance <= combinValue
                            && canDetailCombine(originRectList,detailRectList, curArea, nextRect)
                            )
                        {
                            i++;
                            j++;
                            getcount++;
                            Rectangle combinedRect = combine(curArea, nextRect);
                            float lenthRate = combinedRect.Width / (combinedRect.Height + 0.1F);
                            if (combinedRect.Height  < averageHeight*1.2
                                && combinedRect.Width < averageWidth *1.2
                                && lenthRate < 1.2 && lenthRate > 0.83333
                                )
                            {
                                if (!curArea.Equals(nextRect))
                                {
                                    DetailRect d1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, curArea);
                                    DetailRect d2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                    DetailRect dc = DetailRectUtil.combinDetailRect(d1, d2);
                                    detailRectList.Add(dc);
                                }
                                rectList.Remove(curArea);
                                rectList.Remove(nextRect);
                                rectList.Add(combinedRect);
                                getEqual = true;
                            }
                        }
                    }
                }
            }
            DateTime dt2 = DateTime.Now;
            return rectList;
        }


        /// <summary>
        /// 任意方向 在一个距离之内的合并 不适用防止图文合并
        /// </summary>
        /// <param name="rectList1"></param>
        /// <param name="combineValue"></param>
        /// <returns></returns>
        private static List<Rectangle> anyDirectionExecCombineRect(
            List<Rectangle> originRectList, float roundSize, List<Rectangle> rectList, float combinValue, string bgDebugFile, float averageWidth, float averageHeight,int imageWidth,int imageHeight)
        {
            // Merges pairs within combinValue when the union is below 1.5 times both averages and
            // its width/height rate is between 0.666667 and 1.5. The distance is truncated to int
            // before the comparison, so 2.9 becomes 2 and passes a limit of 2. With averages
            // 20x20, a 28x22 union (rate about 1.27) merges, while a 29x12 union (rate about 2.4)
            // does not. No DetailRect check is made here.
            DateTime dt = DateTime.Now;
            string debugDir = GetPara.getDebugDir();
            bool getEqual = true;
            int getcount = 0;
            int count = 0;
            int time = 0;
            while (getEqual)
            {
                time++;
                getEqual = false;
                for (int i = 0; i < rectList.Count; i++)
                {
                    Rectangle curRect = rectList[i];
                    for (int j = i + 1; j < rectList.Count; j++)
                    {
                        count++;
                        Rectangle nextRect = rectList[j];
                        int distance =(int) RectDistance.calDistance(curRect, nextRect);
                        if (curRect == nextRect)
                            continue;
                        if (distance <= combinValue)
                        {
                            getcount++;
                            Rectangle combineRect = combine(curRect, nextRect);
                            /*如果被求得的矩形 超过了基准矩形一定的值 则直接不合并*/
                            float lenthRate = combineRect.Width / (combineRect.Height + 0.1F);
                            if (combineRect.Height < averageHeight * 1.5 && combineRect.Width < averageWidth * 1.5
                                && lenthRate < 1.5 && lenthRate > 0.666667)
                            {
                                rectList.Remove(curRect);
                                rectList.Remove(nextRect);
                                rectList.Add(combineRect);
                                getEqual = true;
                                if (i < rectList.Count - 1)
                                    curRect = rectList[i];
                            }
                        }
                    }
                }
            }
            DateTime dt2 = DateTime.Now;
            return rectList;
        }


        /// <summary>
        /// Looks for an element with the same X, Y, Width and Height and returns on the first hit;
        /// an empty list gives false.
        /// </summary>
        private static bool rectInList(List<Rectangle> list, Rectangle rect)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Rectangle tmp = list[i];
                if (
                   tmp.X == rect.X &&
                   rect.Y == tmp.Y &&
                   rect.Width == tmp.Width &&
                   rect.Height == tmp.Height
                   )
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 这里需要注意的是  矩形的坐标系和位图的坐标系不一样 直接看到的矩形的大小比宽度和高度都要+1
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static System.Drawing.RectangleF combine(System.Drawing.RectangleF rect1, System.Drawing.RectangleF rect2)
        {
            // Bounding box of two float rectangles: the smaller left and top, and the larger right
            // (X + Width) and bottom (Y + Height). The variables named width and height hold those
            // right and bottom edges until the final subtraction. Example: (1.5,2,3,4) and
            // (4,1,2,2) give left 1.5, top 1, right 6 and bottom 6, so (1.5,1,4.5,5).
            float x = getMin(rect1.X, rect2.X);
            float y = getMin(rect1.Y, rect2.Y);
            //矩形的右上角坐标
            float width = getMax(rect1.X + rect1.Width, rect2.X + rect2.Width);
            float height = getMax(rect1.Y + rect1.Height, rect2.Y + rect2.Height);
            return new System.Drawing.RectangleF(x, y, width - x, height - y);
        }

        /// <summary>
        /// 这里需要注意的是  矩形的坐标系和位图的坐标系不一样 直接看到的矩形的大小比宽度和高度都要+1
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static System.Drawing.Rectangle combine(System.Drawing.Rectangle rect1, System.Drawing.Rectangle rect2)
        {
            // Integer version of the same union, used by every merge pass in this class. Example:
            // (10,20,5,8) and (12,30,6,4) give left 10, top 20, right 18 and bottom 34, so
            // (10,20,8,14). A zero-size rectangle still counts by its position.
            int x = getMin(rect1.X, rect2.X);
            int y = getMin(rect1.Y, rect2.Y);
            //矩形的右上角坐标
            int width = getMax(rect1.X + rect1.Width, rect2.X + rect2.Width);
            int height = getMax(rect1.Y + rect1.Height, rect2.Y + rect2.Height);
            return new System.Drawing.Rectangle(x, y, width - x, height - y);
        }



        /// <summary>
        /// Smaller of two ints; a tie returns x1, which has the same value.
        /// </summary>
        private static int getMin(int x1, int x2)
        {
            return x1 > x2 ? x2 : x1;
        }

        private static int getMax(int x1, int x2)
        {
            return x1 > x2 ? x1 : x2;
        }



        /// <summary>
        /// Float versions of the helpers. Every comparison with NaN is false, so with a NaN
        /// argument getMin returns x1 and getMax returns x2.
        /// </summary>
        private static float getMin(float x1, float x2)
        {
            return x1 > x2 ? x2 : x1;
        }

        private static float getMax(float x1, float x2)
        {
            return x1 > x2 ? x1 : x2;
        }
    }
}
