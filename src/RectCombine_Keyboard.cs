/*
 * Merges rectangles for one page in two passes: rectangles at most 2 apart are joined first, then
 * RectCombine.execInOutCombineRect works on the result, and the outcome is drawn to a debug image
 * before it is returned.
 */
using System.Collections.Generic;

using System.Drawing;
using DllBasicStruct;
using DllDetailRect;
using DllSplitImage;
using DllDebugHelper;

namespace Rect{
    //基于键盘去合并矩形，头一个函数很关键，调用下面函数情况下多
    public class RectCombine_Keyboard{
        public static List<Rectangle> combineRect_KeyBoard(List<Rectangle> originRectList, List<Rectangle> rectList, string drListId, string debug_backGroundFileName, bool writePhaseLog, bool writeDetailLog, string debugDir, int imgWidth, int imgHeight) {
            List<Rectangle> resList = new List<Rectangle>();

            // The distance limit of 2 is fixed here; the detail-rectangle id list is passed
            // through to the merging pass.
            resList = anyDirectionExecCombineRect_KeyBoard(originRectList, rectList, drListId, 2f, debug_backGroundFileName);
            resList = RectCombine.execInOutCombineRect(resList, debug_backGroundFileName, imgWidth, imgHeight);

            // The debug image shows the list after both passes; the flags and debugDir decide
            // whether anything is written.
            DllDebugHelper.DebugHelper.ShowRectInGraph(debug_backGroundFileName, resList, "after", "01000_execInOutCombineRect",
                1, 1,
                writePhaseLog, writeDetailLog, debugDir);

            return resList;
        }

        //合并四周小于某个像素的矩形
        private static List<Rectangle> anyDirectionExecCombineRect_KeyBoard(List<Rectangle> originRectList, List<Rectangle> rectList, string drIdList, float combinValue,string bgDebugFile) {
            // The detail-rectangle list is loaded from drIdList before merging starts.
            List<DetailRect> detRectList = DetailRectUtil.getDetailRectList(drIdList);
            bool hasRect = true;
            int helpcnt = 0;
            int doublecnt = 0;
            // Passes repeat until one full sweep over all pairs finds nothing within combinValue,
            // since every merge creates a new rectangle that may now be close to others.
            while (hasRect) {
                hasRect = false;
                for (int i = 0; i < rectList.Count; i++) {
                    for (int k = i + 1; k < rectList.Count; k++) {
                        doublecnt++;

                        Rectangle rect1 = rectList[i];
                        Rectangle rect2 = rectList[k];
                        // Pairs at exactly combinValue are merged as well.
                        double len = RectDistance.calDistance(rect1, rect2);
                        if (len <= combinValue) {
                            i++; k++;
                            helpcnt++;

                            // Both originals are removed by value and their union is appended, so
                            // rectList, the caller's own list, is changed in place and that same
                            // list is returned.
                            Rectangle r = RectCombine.combine(rect1, rect2);
                            rectList.Remove(rect1);
                            rectList.Remove(rect2);
                            rectList.Add(r);
                            hasRect = true;

                        }
                    }
                }
            }
            return rectList;
        }//end of anyDirectionExecCombineRect

    }

}
