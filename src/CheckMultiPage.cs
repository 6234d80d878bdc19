/*
 * Finds a column that splits a page of rectangles into two pages: checkMultiPage scans columns
 * inside the union of all rectangles, keeps those whose 50-pixel band to the right touches no
 * rectangle, and returns the one closest to the image centre, or -1.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Rect{
    //检查是否为双页
    public class CheckMultiPage {
        //判断某一列过了某一个矩形
        private static bool checkLinePassRect(int x, Rectangle r) {
            // Each rectangle is widened by 5 pixels on both sides, so x counts as inside from
            // r.X-5 through r.X+r.Width+5 inclusive.
            int left = r.X - 5;
            int right = r.X + r.Width + 5;
            if (left <= x && !(right < x)) {
                return true;
            }
            return false;
        }

        //判断某一列是否过了矩形集合
        private static bool checkLinePassRectList(int x, List<Rectangle> list) {
            for (int i = 0; i < list.Count; i++) {
                // Probes x, x+2, ..., x+50, so a column is free only if that whole band is clear;
                // a rectangle at X=100, Width=20 blocks x=60 because probe 96 falls in 95..125.
                for (int k = 0; k <= 50; k += 2) {
                    if (checkLinePassRect(x + k, list[i])) {
                        return true;
                    }
                }
            }
            return false;
        }

        //检查是否有双页
        public static int checkMultiPage(List<Rectangle> rectList, int bmpWidth) {
            //如果矩形一个都没有那么就返回
            if (rectList == null || rectList.Count == 0) {
                return -1;
            }

            int x = -1;
            float distanceFromMiddle = -1;
            int maySPlitX = -1;

            Rectangle comb = RectCombine.combineRect(rectList);

            // Columns within 100 pixels of either side of the union box are never tested.
            for (int i = comb.X + 100; i <= comb.X + comb.Width - 100; i++) {
                //判断某一列是否过了矩形集合
                if (!checkLinePassRectList(i, rectList)) {
                    x = i;

                    float rat = (float)x / (float)bmpWidth;
                    // rat is the distance to the nearer image edge as a fraction, at most 0.5;
                    // with bmpWidth 1000, x=520 gives 0.48, and the strict comparison below keeps
                    // the leftmost on ties.
                    if (rat > 0.5) {
                        rat = 1 - rat;
                    }

                    //这里拿最接近01/2分开的张数
                    if (rat > distanceFromMiddle) {
                        distanceFromMiddle = rat;
                        maySPlitX = x;
                    }
                }
            }
            // If no free column was found, distanceFromMiddle is still -1, so -1 is returned.
            if (distanceFromMiddle > 0.4 && distanceFromMiddle < 0.6) {
                return maySPlitX;
            } else {
                return -1;
            }
        }
    }
}
