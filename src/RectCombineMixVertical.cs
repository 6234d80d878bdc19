/*
 * Merges candidate character bounding boxes found on an image into larger boxes, mostly by joining
 * pieces stacked one above the other, and runs the filtering and splitting stages around those
 * merges. Each merging method follows the same fixed-point pattern: it tests pairs, and when a
 * pair is accepted it replaces both rectangles in the caller's list with their bounding union; the
 * outer loop then repeats until a full pass merges nothing. The list passed in is changed in place
 * and also returned. Most variants keep a FastFilterRectByDistance index sized to the image in
 * step with the list, so only nearby rectangles are tested. Some also look up DetailRect data
 * loaded by an id and append a merged DetailRect when they join two boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
 
using System.Windows.Forms;
using DllDetailRect;
using DllGetPara;
using DllConst;
using DllDebugHelper;
using DllFastFilterRectByDistance;
using DllSplitImage;
using DllRectCollectionUtil;
using DllImageUtil;

namespace Rect {
    /// <summary>
    /// Has only static members and no state, so each method works only on the lists and values it
    /// is passed.
    /// </summary>
    public class RectCombineMixVertical {
        /// <summary>
        /// Repeatedly joins any pair that RectDistance.isInOut accepts into one bounding box, until
        /// no such pair is left. It tests every pair (i, j&gt;i) directly, without a neighbour
        /// index. Each merge removes two entries and adds one, so the list shrinks by one per merge
        /// and the loop ends.
        /// </summary>
        public static List<Rectangle> inOutCombine(String backGroundFileName, List<Rectangle> rectList) {
            String debugDir = GetPara.getDebugDir();
            // Set again after each merge so that the while loop rescans the changed list from
            // index 0.
            bool needRecomibe = true;
            // Counts every pair tested over all passes; used only as a frame number for the debug
            // drawing.
            int count = 0;
            while (needRecomibe) {
                needRecomibe = false;
                for (int i = 0; i < rectList.Count; i++) {
                    Rectangle rootRect = rectList[i];
                    for (int j = i + 1; j < rectList.Count; j++) {
                        count++;
                        Rectangle nextRect = rectList[j];
                        // Skips a pair with identical position and size, because merging a box
                        // with its own duplicate would not change the list.
                        if (rootRect.X == nextRect.X && rootRect.Y == nextRect.Y && rootRect.Width == nextRect.Width && rootRect.Height == nextRect.Height) {
                            continue;
                        }
                        if (RectDistance.isInOut(rootRect, nextRect)) {
                            Rectangle combinedRect = RectCombine.combine(rootRect, nextRect);
                            // List.Remove on Rectangle values removes the first equal element, so
                            // the two inputs are found by value even though the list was appended
                            // to earlier.
                            rectList.Remove(rootRect);
                            rectList.Remove(nextRect);
                            rectList.Add(combinedRect);
                             
                            DebugHelper.ShowCombineRectInGraph(backGroundFileName, rectList, combinedRect, rootRect, nextRect, "during ",  "inOutCombine", 0, count, false, true, debugDir);
                            // After a merge, indexes i and j no longer match the list, so both
                            // loops are left at once and the scan restarts from the beginning.
                            needRecomibe = true;
                            break;
                        }
                    }
                    if (needRecomibe) {
                        break;
                    }
                }
            }
            return rectList;
        }
        // 实现 根据 rectList 中的 rect 计算 出 所有图片中出现的 rect 所组合到一起形成的 大 rect 
        public static Rectangle combineRect(List<Rectangle> rectList) {
            // Null or empty input gives a zero-sized rectangle at the origin instead of throwing.
            if (rectList == null || rectList.Count == 0) {
                return new Rectangle(0, 0, 0, 0);
            }
            // Starts from the first box and widens it with each later one through combine; a
            // single-element list returns that element unchanged.
            Rectangle totalRect = rectList[0];
            for (int i = 1; i < rectList.Count; i++) {
                Rectangle eachRect = rectList[i];
                totalRect = combine(totalRect, eachRect);
            }
            return totalRect;
        }
        /// <summary>
        /// Width divided by height as a float, with a height of 0 treated as 1; for example 30x0
        /// gives 30 and 30x20 gives 1.5.
        /// </summary>
        static float getWidthHeightRate(Rectangle rect) {
            float height = rect.Height;
            if (height == 0) {
                height = 1;
            }
            return rect.Width / height;
        }
        /// <summary>
        /// Largest of three ints: first the larger of x1 and x2, then that compared with x3; for 3,
        /// 9, 5 it returns 9.
        /// </summary>
        private static int getMax(int x1, int x2, int x3) {
            int maxOne = x1 > x2 ? x1 : x2;
            int max = maxOne > x3 ? maxOne : x3;
            return max;
        }

        /// <summary>
        /// Shorter entry point that runs only execVerticalCombineTwo and draws its result.
        /// allSplittedRectList is always returned empty here, because this path does no splitting.
        /// </summary>
        public static List<Rectangle> combineTwo(List<Rectangle> originRectList, List<Rectangle> rectList, out List<Rectangle> allSplittedRectList, string drListId, float roundSize, String debug_backGroundFileName, bool writePhaseLog, bool writeDetailLog, string debugDir,int imageWidth,int imageHeight) {
            allSplittedRectList = new List<Rectangle>();
            List<Rectangle> bigFilterRectList = new List<Rectangle>();
            bigFilterRectList = execVerticalCombineTwo(originRectList, roundSize, rectList, drListId, debug_backGroundFileName, imageWidth, imageHeight);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, bigFilterRectList, "after", "execVerticalCombineTwo", 1, 1, writePhaseLog, writeDetailLog, debugDir);
            return bigFilterRectList;
        }
        /// <summary>
        /// Runs the full pipeline in order: filter out non-character parts, merge vertical pieces,
        /// merge nested boxes, combine split characters, join giant and little pieces, and finally
        /// split connected characters. The rectangles set aside at each filtering step are added
        /// back before the last two stages, so they are still in the result but skip the merges in
        /// between. averageWidth and averageHeight are set by the split-character stage unless the
        /// caller passes a positive aWidth.
        /// </summary>
        public static List<Rectangle> combineRect(List<Rectangle> originRectList, List<Rectangle> rectList, out List<Rectangle> allSplittedRectList, string drListId, float roundSize, out float averageWidth,
            out float averageHeight, float aWidth, float aHeight,
             String debug_backGroundFileName, bool writePhaseLog, bool writeDetailLog, string debugDir,int imageWidth,int imageHeight) {
            // Out parameters need values before any return; allSplittedRectList is filled for real
            // only by the final splitChinese call.
            allSplittedRectList = new List<Rectangle>();
            averageWidth = 0;
            averageHeight = 0;
            List<Rectangle> bigFilterRectList = new List<Rectangle>();
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, rectList, "before", "01200_filterNotCharPart", 1, 1, writePhaseLog, writeDetailLog, debugDir);
            // The width limit passed is ten times the caller's average width, while the height
            // limit is the average height itself.
            bigFilterRectList = RectFilter.filterNotCharPart(rectList, aWidth*10, aHeight);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, bigFilterRectList, "after", "01200_filterNotCharPart", 1, 1, writePhaseLog, writeDetailLog, debugDir);
            // Rectangles from the input that are not in the kept set. They bypass every merge
            // below and are appended again just before the giant/little stage.
            List<Rectangle> filteredRectList = RectFilter.filterNotInclude(rectList, bigFilterRectList);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, bigFilterRectList, "before", "00300_anyDirectionExecCombineRect", 1, 1, writePhaseLog, writeDetailLog, debugDir);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, bigFilterRectList, "after", "anyDirectionExecCombineRect_2", 1, 1, writePhaseLog, writeDetailLog, debugDir);
            // The arrangement is measured before any merging changes the boxes, and that value is
            // later handed to combineUpDownSplitChinese.
            bool isArrangeOld = RectCalArrange.isOldArrange(bigFilterRectList);

            // The distance limit for vertical joining is derived from roundSize; for example,
            // roundSize 40 gives 40 / 2.5 = 16.
            bigFilterRectList = execUpDownCombineRect(originRectList, roundSize, bigFilterRectList, drListId, roundSize / 2.5f, debug_backGroundFileName, imageWidth, imageHeight);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, bigFilterRectList, "after", "execUpDownCombineRect", 1, 1, writePhaseLog, writeDetailLog, debugDir);

            // Nested boxes are merged after the vertical pass, so a piece that the vertical merge
            // enlarged can now absorb boxes lying inside it.
            bigFilterRectList = inOutCombine(debug_backGroundFileName, bigFilterRectList);
            DebugHelper.ShowRectInGraph(debug_backGroundFileName, bigFilterRectList, "after", "01000_execInOutCombineRect", 1, 1, writePhaseLog, writeDetailLog, debugDir);
            List<Rectangle> charFilterRectList;
            List<Rectangle> extraSingleCharFilterRectList;
            // Splits the merged boxes by the two Const size limits. The boxes that fall outside
            // are kept in extraSingleCharFilterRectList and rejoin the list after the
            // split-character stage.
            charFilterRectList = RectFilter.filterRect(bigFilterRectList, Const.maxVoiceSize, Const.maxSingleCharSize);
            extraSingleCharFilterRectList = RectFilter.filterNotInclude(bigFilterRectList, charFilterRectList);

                DebugHelper.ShowRectInGraph(debug_backGroundFileName, charFilterRectList, "before", "00600_combineSplitChinese", 1, 1, writePhaseLog, writeDetailLog, debugDir);
                // Only the size-filtered boxes go through this stage, and it sets averageWidth and
                // averageHeight through its out parameters.
                charFilterRectList = RectCombineSplitChinese.combineUpDownSplitChinese(isArrangeOld, originRectList, charFilterRectList, drListId, out averageWidth, out averageHeight, debug_backGroundFileName, writePhaseLog, writeDetailLog, debugDir);
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, charFilterRectList, "after", "00600_combineSplitChinese", 1, 1, writePhaseLog, writeDetailLog, debugDir);
                charFilterRectList.AddRange(extraSingleCharFilterRectList);
                charFilterRectList.AddRange(filteredRectList);
                // A positive caller-supplied average width overrides both computed averages.
                // Because this comes before the giant/little and split stages, those stages use
                // the caller's values.
                if (aWidth > 0) {
                    averageHeight = aHeight;
                    averageWidth = aWidth;
                }

                DebugHelper.ShowRectInGraph(debug_backGroundFileName, charFilterRectList, "before", "verticalCombineGiantAndLittle", 1, 1, writePhaseLog, writeDetailLog, debugDir);
                charFilterRectList = RectCombineGiantAndLittle.upDownCombineGiantAndLittle(charFilterRectList, averageHeight, debug_backGroundFileName, writePhaseLog, writeDetailLog, debugDir);
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, charFilterRectList, "after", "verticalCombineGiantAndLittle", 1, 1, writePhaseLog, writeDetailLog, debugDir);
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, charFilterRectList, "before", "horizonCombineLittleAndLittle", 1, 1, writePhaseLog, writeDetailLog, debugDir);
                DebugHelper.ShowRectInGraph(debug_backGroundFileName, charFilterRectList, "after", "00600_combineSplitChinese", 1, 1, writePhaseLog, writeDetailLog, debugDir);
                    // Last stage; it also fills allSplittedRectList through its out parameter.
                    charFilterRectList = RectSplitConnectedChinese.splitChinese(charFilterRectList, out allSplittedRectList, averageWidth, averageHeight, debug_backGroundFileName, false);
            return charFilterRectList;
        }
        /// <summary>
        /// Accepts a pair as two halves of one character only if their bounding box is at least 0.8
        /// as wide as it is tall and the upper piece is no wider than the lower piece but at least
        /// half its width. For example, an upper piece 30 wide over a lower piece 40 wide passes,
        /// because 20 &lt;= 30 &lt;= 40; an upper piece 15 wide fails.
        /// </summary>
        private static bool isPossibleTwo(Rectangle rect1, Rectangle rect2,float averageWidth) {
            Rectangle topRect = getTopRect(rect1, rect2);
            Rectangle bottomRect = getBottomRect(rect1, rect2);
            Rectangle combRect = RectCombine.combine(rect1, rect2);
            float wh_rate = (float)combRect.Width / (float)combRect.Height;
            if (wh_rate < 0.8) {
                return false;
            }
            if (topRect.Width > bottomRect.Width) {
                return false;
            }
            if (topRect.Width < bottomRect.Width / 2f) {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns whichever rectangle starts higher; on equal Top it returns rect1.
        /// </summary>
        private static Rectangle getTopRect(Rectangle rect1, Rectangle rect2) {
            if (rect1.Top > rect2.Top) {
                return rect2;
            }
            else {
                return rect1;
            }
        }
        /// <summary>
        /// Mirror of getTopRect: on equal Top it returns rect2, so the two helpers always pick
        /// different arguments.
        /// </summary>
        private static Rectangle getBottomRect(Rectangle rect1, Rectangle rect2) {
            if (rect1.Top > rect2.Top) {
                return rect1;
            }
            else {
                return rect2;
            }
        }
        /// <summary>
        /// Joins flat pieces (height at most 0.3 of width) that overlap on the x axis and lie
        /// vertically, as long as the joined box stays under 1.5 times roundSize on both sides. The
        /// neighbour index is updated on every merge so later queries see the current boxes. Merged
        /// DetailRect entries are appended to the list loaded for drListId.
        /// </summary>
        public static List<Rectangle> execVerticalCombineTwo(List<Rectangle> originRectList, float roundSize, List<Rectangle> rectList, string drListId, string debug_bg_file,int imgWidth,int imgHeight) {
            String debugDir = GetPara.getDebugDir();
            FastFilterRectByDistance fastFilterRectByDistance = new FastFilterRectByDistance(imgWidth, imgHeight);
            // Loads the index with the starting boxes; from here on every Remove/Add on rectList
            // is repeated on the index so the two stay matched.
            fastFilterRectByDistance.addRectList(rectList);
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            bool needRecomibe = true;
            int combineCount = 0;
            int innerCount = 0;
            while (needRecomibe) {
                needRecomibe = false;
                for (int i = 0; i < rectList.Count; i++) {
                    Rectangle rootRect = rectList[i];
                    // Height over width; for example 40x10 gives 0.25 and is considered, while
                    // 40x20 gives 0.5 and is skipped.
                    float wh = (float)rootRect.Height / (float)rootRect.Width;
                    if (wh > 0.3) {
                        continue;
                    }
                    // Only rectangles the index returns near rootRect are tested, instead of the
                    // whole list.
                    List<Rectangle> targetRectList = fastFilterRectByDistance.getNeighbourList(rootRect, 50, 100);
                    for (int j = 0; j < targetRectList.Count; j++) {
                        innerCount++;
                        Rectangle nextRect = targetRectList[j];
                        float nextWh = (float)nextRect.Height / (float)nextRect.Width;
                        if (nextWh > 0.3) {
                            continue;
                        }
                        
                        // The index can return rootRect itself, and this equality check skips it
                        // as well as any exact duplicate.
                        if (rootRect.Left == nextRect.Left && rootRect.Height == nextRect.Height && rootRect.Top == nextRect.Top
                            && rootRect.Width == nextRect.Width) {
                            continue;
                        } 
                        // The pair must share some horizontal span; side-by-side boxes with no x
                        // overlap are never joined here.
                        float xLength = RectDistance.getXCoordOverlapLength(rootRect, nextRect);
                        if (xLength <= 0) {
                            continue;
                        }
                        Rectangle combineRect = combine(rootRect, nextRect);
                        // Draws every candidate pair that got this far, before the shape test, for
                        // debugging.
                        DebugHelper.ShowCombineRectInGraph(debug_bg_file, rectList, combineRect, rootRect, nextRect, "during ", "execVerticalCombineTwo", combineCount, innerCount, false, true, debugDir);

                        if (!isPossibleTwo(rootRect, nextRect, roundSize)) {
                            continue;
                        }
                        double distance = RectDistance.calDistance(rootRect, nextRect);
                        if (RectCalArrange.isVerticalDirection(rootRect, nextRect)) {
                            combineCount++;
                            // Size cap on the joined box; with roundSize 40, both sides must be
                            // under 60.
                            if (combineRect.Width < roundSize * 1.5 && combineRect.Height < roundSize * 1.5) {
                                i++;
                                j++;
                                if (!rootRect.Equals(nextRect)) {
                                    // The detail records of both parts are looked up and merged,
                                    // so the new combined rectangle also has a DetailRect entry in
                                    // the working list.
                                    DetailRect innerDetailRect1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rootRect);
                                    DetailRect innerDetailRect2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                    DetailRect combinedDetailRect = DetailRectUtil.combinDetailRect(innerDetailRect1, innerDetailRect2);
                                    detailRectList.Add(combinedDetailRect);

                                }
                                
                                DebugHelper.ShowThreeCombineRectInGraph(debug_bg_file, rectList, combineRect, rootRect, nextRect, "during ", "verticalCombine", combineCount, innerCount, false, true, GetPara.getDebugDir());
                                // Both parts are removed by value and the union is appended at the
                                // end, keeping the list and the index in step.
                                rectList.Remove(rootRect);
                                rectList.Remove(nextRect);
                                rectList.Add(combineRect);
                                fastFilterRectByDistance.removeRect(rootRect);
                                fastFilterRectByDistance.removeRect(nextRect);
                                fastFilterRectByDistance.addRect(combineRect);
                                needRecomibe = true;
                                // If rootRect is still ahead in the current candidate list, it is
                                // dropped so that it is not tested again as its own neighbour
                                // after being merged.
                                if (targetRectList.IndexOf(rootRect) > j) {
                                    targetRectList.Remove(rootRect);
                                }
                                // rootRect is pointed at the box now at index i, or at the new
                                // union when i is at or past the last index, so the inner loop
                                // keeps going with a rectangle that still exists.
                                if (i < rectList.Count - 1) {
                                    rootRect = rectList[i];
                                }
                                else {
                                    rootRect = combineRect;
                                }
                            }
                        }
                    }
                }
            }
            return rectList;
        }
        /// <summary>
        /// Joins vertically arranged boxes that overlap on the x axis when they are closer than
        /// verticlValue, their detail data passes canDetailCombine, and the result is about square
        /// and under 1.2 times roundSize on each side. It uses the same index upkeep and DetailRect
        /// merging as execVerticalCombineTwo, but without the flatness filter.
        /// </summary>
        public static List<Rectangle> execUpDownCombineRect(List<Rectangle> originRectList, float roundSize, List<Rectangle> rectList, string drListId, float verticlValue, string debug_bg_file,int imgWidth,int imgHeight) {
            FastFilterRectByDistance fastFilterRectByDistance = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastFilterRectByDistance.addRectList(rectList);
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drListId);
            bool needRecomibe = true;
            int combineCount = 0;
            int innerCount = 0;
            while (needRecomibe) {
                needRecomibe = false;
                for (int i = 0; i < rectList.Count; i++) {
                    Rectangle rootRect = rectList[i];
                    List<Rectangle> targetRectList = fastFilterRectByDistance.getNeighbourList(rootRect, 50, 100);
                    for (int j = 0; j < targetRectList.Count; j++) {
                        innerCount++;
                        Rectangle nextRect = targetRectList[j];
                        // Skips rootRect itself and exact duplicates returned by the neighbour
                        // query.
                        if (rootRect.Left == nextRect.Left && rootRect.Height == nextRect.Height && rootRect.Top == nextRect.Top
                              && rootRect.Width == nextRect.Width) {
                            continue;
                        } 
                        float xLength = RectDistance.getXCoordOverlapLength(rootRect, nextRect);
                        if (xLength <= 0) {
                            continue;
                        }
                        Rectangle combineRect = combine(rootRect, nextRect);
                        double distance = RectDistance.calDistance(rootRect, nextRect);
                        // Distance is checked first, and the detail test runs only when the boxes
                        // are close enough.
                        if (distance < verticlValue && canDetailCombine(originRectList, detailRectList, rootRect, nextRect)) {
                            if (RectCalArrange.isVerticalDirection(rootRect, nextRect)) {
                                combineCount++;
                                // Width over height folded to be at most 1, so tall and wide boxes
                                // are treated alike; for example, 30x35 gives about 0.857 and
                                // passes, while 30x40 gives 0.75 and fails.
                                float ratio = (float)combineRect.Width / (float)combineRect.Height;
                                if (ratio > 1.0f) {
                                    ratio = 1.0f / ratio;
                                }
                                // With roundSize 40, both sides of the joined box must be under
                                // 48.
                                if (combineRect.Width < roundSize * 1.2 && combineRect.Height < roundSize * 1.2 && ratio > 0.833) {
                                    i++;
                                    j++;
                                    if (!rootRect.Equals(nextRect)) {
                                        DetailRect innerDetailRect1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rootRect);
                                        DetailRect innerDetailRect2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                        DetailRect combinedDetailRect = DetailRectUtil.combinDetailRect(innerDetailRect1, innerDetailRect2);
                                        detailRectList.Add(combinedDetailRect);
                                    }
                                    rectList.Remove(rootRect);
                                    rectList.Remove(nextRect);
                                    rectList.Add(combineRect);
                                    fastFilterRectByDistance.removeRect(rootRect);
                                    fastFilterRectByDistance.removeRect(nextRect);
                                    fastFilterRectByDistance.addRect(combineRect);
                                    needRecomibe = true;
                                    // As in the other merge loops, rootRect is dropped from the
                                    // rest of the candidate list and then pointed at a rectangle
                                    // that still exists.
                                    if (targetRectList.IndexOf(rootRect) > j) {
                                        targetRectList.Remove(rootRect);
                                    }
                                    if (i < rectList.Count - 1) {
                                        rootRect = rectList[i];
                                    }
                                    else {
                                        rootRect = combineRect;
                                    }
                                }
                            }
                        }
                        
                    }
                }
            }
            return rectList;
        }
        /// <summary>
        /// Decides from the detail records whether two boxes may be joined. Missing detail for
        /// either box means no join; boxes with at most one point each always join; a detail
        /// distance under 15 always joins. Otherwise the distance must be below a fifth of some
        /// side of either box, and the boxes must also overlap.
        /// </summary>
        private static bool canDetailCombine(List<Rectangle> originRectList,List<DetailRect> detailRectList,Rectangle rect1,Rectangle rect2) {
            DetailRect detailRect1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rect1);
            DetailRect detailRect2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rect2);
            // A lookup that finds nothing is reported on the console, and the pair is refused.
            if (detailRect1 == null || detailRect2 == null) {
                Console.WriteLine("error!!!!!!!!!!!!!!!!!!");
                return false;
            }
            // When both records hold at most one point in pointList1, the distance is not computed
            // at all.
            if (detailRect1.pointList1.Count <= 1 && detailRect2.pointList1.Count <= 1) {
                return true;
            }
            double stringDistance = DetailRectUtil.getDistance(detailRect1, detailRect2);
            if (stringDistance < 15) {
                return true;
            }
            // The sides are ints, so /5 is integer division; for a 50x40 box the limits are 10 and
            // 8, and a distance of 9 passes on width alone, so the overlap check decides.
            if (stringDistance < rect1.Width / 5 || stringDistance < rect1.Height / 5 || stringDistance < rect2.Width / 5 || stringDistance < rect2.Height / 5) {
                if (RectDistance.areTwoRectsOverlapped(rect1, rect2)) {
                    return true;
                }
                else {
                    return false;
                }
            }
            else {
                return false;
            }
        }
        /// <summary>
        /// Merges nested pairs (RectDistance.isInOut) found through the neighbour index until none
        /// remain. Unlike inOutCombine, it keeps scanning after a merge instead of restarting at
        /// once.
        /// </summary>
        public static List<Rectangle> execInOutCombineRect(List<Rectangle> rectList, String bgDebugFile,int imgWidth,int imgHeight) {
            FastFilterRectByDistance fastFilterRectByDistance = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastFilterRectByDistance.addRectList(rectList);
            bool needRecomibe = true;
            
            int combineCount = 0;
            while (needRecomibe) {
                needRecomibe = false;
                for (int i = 0; i < rectList.Count; i++) {
                    Rectangle rootRect = rectList[i];
                    List<Rectangle> targetRectList = fastFilterRectByDistance.getNeighbourList(rootRect, 100, 100);
                    for (int j = 0; j < targetRectList.Count; j++) {
                        Rectangle nextRect = targetRectList[j];
                        // Rectangle == compares position and size, so this skips rootRect itself
                        // and any exact duplicate.
                        if (nextRect == rootRect) {
                            continue;
                        }
                        if (RectDistance.isInOut(rootRect, nextRect)) {
                            combineCount++;
                            Rectangle combinedRect = combine(rootRect, nextRect);
                            // The union is appended before the parts are removed. If it equals
                            // rootRect because rootRect contains nextRect, Remove deletes the
                            // earlier original and the appended copy stays.
                            rectList.Add(combinedRect);
                            rectList.Remove(rootRect);
                            rectList.Remove(nextRect);
                            fastFilterRectByDistance.removeRect(rootRect);
                            fastFilterRectByDistance.removeRect(nextRect);
                            fastFilterRectByDistance.addRect(combinedRect);
                            needRecomibe = true;
                            if (targetRectList.IndexOf(rootRect) > j) {
                                targetRectList.Remove(rootRect);
                            }
                            if (i < rectList.Count - 1) {
                                rootRect = rectList[i];
                            }
                            else {
                                rootRect = combinedRect;
                            }
                        }
                    }
                }
            }
            return rectList;
        }
        /// <summary>
        /// Same nested merge, but boxes larger than twice the average in both width and height are
        /// left out, as either member of a pair. For example, with averages 20x20 a 45x45 box is
        /// skipped, while 45x30 is still tested.
        /// </summary>
        public static List<Rectangle> execInOutCombineRect(List<Rectangle> rectList, String bgDebugFile, float averageWidth, float averHeight, int imgWidth, int imgHeight) {
            String debugDir = GetPara.getDebugDir();
            FastFilterRectByDistance fastFilterRectByDistance = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastFilterRectByDistance.addRectList(rectList);
            bool needRecomibe = true;
            
            int combineCount = 0;
            int innerCount = 0;
            while (needRecomibe) {
                needRecomibe = false;
                for (int i = 0; i < rectList.Count; i++) {
                    Rectangle rootRect = rectList[i];
                    // Both sides must be large to skip the box; a box that is large in only one
                    // direction still takes part.
                    if (rootRect.Width > averageWidth * 2 && rootRect.Height > averHeight * 2) {
                        continue;
                    }
                    List<Rectangle> targetRectList = fastFilterRectByDistance.getNeighbourList(rootRect, 100, 100);
                    for (int j = 0; j < targetRectList.Count; j++) {
                        innerCount++;
                        Rectangle nextRect = targetRectList[j];
                        if (nextRect == rootRect) {
                            continue;
                        }
                        if (nextRect.Width > averageWidth * 2 && nextRect.Height > averHeight * 2) {
                            continue;
                        }
                         
                        if (RectDistance.isInOut(rootRect, nextRect)) {
                            combineCount++;
                            Rectangle combinedRect = combine(rootRect, nextRect);
                            
                            // Adds the union first, then removes both parts by value, then mirrors
                            // the same change in the index.
                            rectList.Add(combinedRect);
                            rectList.Remove(rootRect);
                            rectList.Remove(nextRect);
                            fastFilterRectByDistance.removeRect(rootRect);
                            fastFilterRectByDistance.removeRect(nextRect);
                            fastFilterRectByDistance.addRect(combinedRect);
                            needRecomibe = true;
                            if (targetRectList.IndexOf(rootRect) > j) {
                                targetRectList.Remove(rootRect);
                            }
                            if (i < rectList.Count - 1) {
                                rootRect = rectList[i];
                            }
                            else {
                                rootRect = combinedRect;
                            }
                        }
                    }
                }
            }
            return rectList;
        }
        /// <summary>
        /// Joins any two neighbours whose calDistance is at most combineValue, with no size, shape
        /// or direction limit. Repeated passes can therefore chain many boxes into one large box.
        /// </summary>
        public static List<Rectangle> anyDirectionExecCombineRect(List<Rectangle> rectList, float combineValue, String bgDebugFile,int imgWidth,int imgHeight) {
            FastFilterRectByDistance fastFilterRectByDistance = new FastFilterRectByDistance(imgWidth, imgHeight);
            fastFilterRectByDistance.addRectList(rectList);
            bool needRecomibe = true;
            
            int combineCount = 0;

            int innerCount = 0;
            while (needRecomibe) {
                needRecomibe = false;
                for (int i = 0; i < rectList.Count; i++) {
                    Rectangle rootRect = rectList[i];
                    // Note that the neighbour query here uses 100 and 50, while the nested-merge
                    // methods pass 100 and 100.
                    List<Rectangle> targetRectList = fastFilterRectByDistance.getNeighbourList(rootRect, 100, 50);
                    for (int j = 0; j < targetRectList.Count; j++) {
                        innerCount++;
                        Rectangle nextRect = targetRectList[j];
                        if (rootRect == nextRect) {
                            continue;
                        }
                        double distance = RectDistance.calDistance(rootRect, nextRect);
                        // The only acceptance test in this variant; the union is formed as soon as
                        // the distance is within the limit.
                        if (distance <= combineValue) {
                            combineCount++;
                            Rectangle combinedRect = combine(rootRect, nextRect);
                            
                            rectList.Remove(rootRect);
                            rectList.Remove(nextRect);
                            
                            rectList.Add(combinedRect);
                            fastFilterRectByDistance.removeRect(rootRect);
                            fastFilterRectByDistance.removeRect(nextRect);
                            fastFilterRectByDistance.addRect(combinedRect);
                            needRecomibe = true;
                            if (targetRectList.IndexOf(rootRect) > j) {
                                targetRectList.Remove(rootRect);
                            }
                            if (i < rectList.Count - 1) {
                                rootRect = rectList[i];
                            }
                            else {
                                rootRect = combinedRect;
                            }
                        }
                    }
                }
            }
            return rectList;
        }
        /// <summary>
        /// Joins close neighbours in any direction when canDetailCombine allows it and the result
        /// stays under 1.2 times the average width and height, with a width-to-height rate between
        /// 0.83333 and 1.2. The neighbour window is taken from the averages instead of fixed
        /// numbers.
        /// </summary>
        private  static List<Rectangle> anyDirectionExecCombineRect(List<Rectangle> originRectList,float roundSize, List<Rectangle> rectList, string drIdList, float combinValue, String bgDebugFile,float averageWidth,float averageHeight,int imageWidth,int imageHeight) {
            String debugDir = GetPara.getDebugDir();
            FastFilterRectByDistance fastFilterRectByDistance = new FastFilterRectByDistance(imageWidth, imageHeight);
            fastFilterRectByDistance.addRectList(rectList);
            List<DetailRect> detailRectList = DetailRectUtil.getDetailRectList(drIdList);
            bool needRecomibe = true;
            int combineCount = 0;
            int innerCount = 0;
            // Counts passes of the outer loop; it is only incremented here.
            int recombineCount = 0;
            while (needRecomibe) {
                recombineCount ++;
                needRecomibe = false;
                for (int i = 0; i < rectList.Count; i++) {
                    Rectangle rootRect = rectList[i];
                    // The search window is one average width by one average height, so it scales
                    // with the character size.
                    List<Rectangle> targetRectList = fastFilterRectByDistance.getNeighbourList(rootRect, averageWidth * 1, averageHeight * 1);
                    for (int j = 0; j < targetRectList.Count; j++) {
                        innerCount++;
                        Rectangle nextRect = targetRectList[j];
                        if (rootRect == nextRect) {
                            continue;
                        }
                        double distance = RectDistance.calDistance(rootRect, nextRect);
                        if (distance <= combinValue && canDetailCombine(originRectList, detailRectList, rootRect, nextRect)) {
                            combineCount++;
                            Rectangle combinedRect = combine(rootRect, nextRect);
                            // Adding 0.1 to the height keeps the division defined for zero-height
                            // boxes. For example, 32x30 gives about 1.063, which is inside the
                            // allowed range.
                            float wh_rate = combinedRect.Width / (combinedRect.Height + 0.1f);
                            // With averages 30x30 both sides must be under 36, so joins that
                            // produce more than about one character's size are refused.
                            if (combinedRect.Height < averageHeight * 1.2 && combinedRect.Width < averageWidth * 1.2
                                    && wh_rate < 1.2 && wh_rate > 0.83333) {
                                if (!rootRect.Equals(nextRect)) {
                                    DetailRect innerDetailRect1 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, rootRect);
                                    DetailRect innerDetailRect2 = DetailRectUtil.GetDetailRectByRect(originRectList, detailRectList, nextRect);
                                    DetailRect combinedDetailRect = DetailRectUtil.combinDetailRect(innerDetailRect1, innerDetailRect2);
                                    detailRectList.Add(combinedDetailRect);

                                }
                                rectList.Remove(rootRect);
                                rectList.Remove(nextRect);
                                rectList.Add(combinedRect);
                                fastFilterRectByDistance.removeRect(rootRect);
                                fastFilterRectByDistance.removeRect(nextRect);
                                fastFilterRectByDistance.addRect(combinedRect);
                                needRecomibe = true;
                                if (targetRectList.IndexOf(rootRect) > j) {
                                    targetRectList.Remove(rootRect);
                                }
                                if (i < rectList.Count - 1) {
                                    rootRect = rectList[i];
                                }
                                else {
                                    rootRect = combinedRect;
                                }
                            }
                        }
                    }
                }
            }
            return rectList;
        }
        /// <summary>
        /// Linear search for a rectangle with the same X, Y, Width and Height. It returns true on
        /// the first match and false for an empty list.
        /// </summary>
        static bool rectInList(List<Rectangle> list, Rectangle rect) {
            for (int i = 0; i < list.Count; i++) {
                Rectangle eachRect = list[i];
                if (eachRect.X == rect.X && rect.Y == eachRect.Y && rect.Width == eachRect.Width && rect.Height == eachRect.Height) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Smallest rectangle covering both inputs. For example, (10,20,30,40) and (25,5,10,10)
        /// give left 10, top 5, right max(40,35) = 40 and bottom max(60,15) = 60, so the result is
        /// (10,5,30,55).
        /// </summary>
        public static Rectangle combine(Rectangle rect1, Rectangle rect2) {
            int x = getMin(rect1.X, rect2.X);
            int y = getMin(rect1.Y, rect2.Y);
            int maxX = getMax(rect1.X + rect1.Width, rect2.X + rect2.Width);
            int maxY = getMax(rect1.Y + rect1.Height, rect2.Y + rect2.Height);
            return new Rectangle(x, y, maxX - x, maxY - y);
        }
        /// <summary>
        /// Smaller of two ints; on a tie either argument is the same value.
        /// </summary>
        private static int getMin(int x1, int x2) {
            return x1 > x2 ? x2  : x1;
        }
        /// <summary>
        /// Two-argument overload of getMax, used by combine to find the right and bottom edges.
        /// </summary>
        private static int getMax(int x1, int x2) {
            return x1 > x2 ? x1 : x2;
        }
    }
}
