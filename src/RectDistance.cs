/*
 * Measures spatial relations between axis-aligned rectangles: distances between centres, edges and
 * corners, overlap of their projections on each axis, and strict or edge-inclusive containment.
 * The list helpers loop over a list and pass each element to calDistance or isRigidRect2InRect1.
 * calDistance is the main distance routine. It uses the centre-based overlap tests to pick a case,
 * then hands the pair to the vertical-gap, horizontal-gap or corner-to-corner calculation. All
 * methods are static and keep no state, so they can be called in any order.
 */
using System;

using System.Drawing;
using System.Collections.Generic;

namespace Rect
{
    public  class RectDistance
    {

        /// <summary>
        /// Centres are computed in integer arithmetic, so odd widths and heights are truncated. For
        /// example, r1 (0,0,10,10) has centre (5,5) and r2 (20,0,10,10) has centre (25,5), giving
        /// 20 whether or not the rectangles overlap.
        /// </summary>
        public static float calCenterDistance(Rectangle r1, Rectangle r2)
        {
            int x1 = r1.X + r1.Width / 2;
            int y1 = r1.Y + r1.Height / 2;
            int x2 = r2.X + r2.Width / 2;
            int y2 = r2.Y + r2.Height / 2;
            return (float)Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }
        /// <summary>
        /// 指定的点是否在矩形内
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool isPointInRect(Rectangle rect, Point p)
        {
            // All four bounds are inclusive, so a point lying on X + Width or Y + Height still
            // counts as inside.
            if (p.X >= rect.X  &&
                  p.Y >= rect.Y &&
                  p.X <= rect.X + rect.Width &&
                  p.Y <= rect.Y + rect.Height)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the smallest calDistance between rect and any list element, with each Rectangle
        /// widened to RectangleF for that call. The search starts from 10000, so an empty list, or
        /// one whose elements are all 10000 or farther away, yields 10000.
        /// </summary>
        public static float getMinDistance(List<Rectangle> rectList, Rectangle rect)
        {
            float minDistance = 10000;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rProcessed = rectList[i];
                float thisDistance = (float)calDistance(rect, rProcessed);

                if ( thisDistance < minDistance)
                {
                    minDistance = thisDistance;
                }
            }
            return minDistance;
        }
        /// <summary>
        /// 测试指定矩形和rectList中是否存在间距小于给定值的矩形
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="rect"></param>
        /// <param name="distance"></param>
        /// <returns></returns>
        public static bool testDistance(List<Rectangle> rectList, Rectangle rect, float distance)
        {
            // Stops at the first element whose calDistance is strictly below distance. An empty
            // list returns false, and so does a zero threshold, since calDistance never returns a
            // negative value.
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rProcessed = rectList[i];
                float thisDistance = (float)calDistance(rect, rProcessed);
                if (thisDistance < distance) {
                    return true;
                }
            }
            return false;
        }
        #region 投影长度
        /// <summary>
        /// 求两矩形左右的投影距离
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static float getXCoordOverlapLength(Rectangle rect1, Rectangle rect2)
        {
            //保证线段1起始坐标小于线段2起始坐标
            RectSort.sortByX_Ascend(ref rect1, ref rect2);
            //线段1的结束坐标小于线段2的起始坐标，因此不重叠
            if (rect1.X + rect1.Width < rect2.X)
            {
                // The first span ends before the second begins, so no length is shared. Spans that
                // merely touch fall through to the last expression, which then gives 0.
                return 0;
            }
            //线段1的结束坐标大于线段2的结束坐标时
            if (rect1.X + rect1.Width > rect2.X + rect2.Width)
            {
                // The second span lies wholly inside the first, so the overlap is its full width;
                // spans 0–50 and 10–30 give 20.
                return rect2.Width;
            }

            //两线段产生重叠，重叠不完全
            return rect1.X + rect1.Width - rect2.X;
        }
        /// <summary>
        /// 求两矩形上下的投影距离
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static float getYCoordOverlapLength(Rectangle rect1, Rectangle rect2)
        {
            //保证线段1起始坐标小于线段2起始坐标
            RectSort.sortByY_Ascend(ref rect1, ref rect2);
            //线段1的结束坐标小于线段2的起始坐标，因此不重叠
            if (rect1.Y + rect1.Height < rect2.Y)
            {
                // A gap between the vertical spans means no shared height.
                return 0;
            }
            //线段1的结束坐标大于线段2的结束坐标时
            if (rect1.Y + rect1.Height > rect2.Y + rect2.Height)
            {
                // The second span is contained in the first, so its whole height is shared; Y
                // spans 0–40 and 5–15 give 10.
                return rect2.Height;
            }

            //两线段产生重叠，重叠不完全
            return rect1.Y + rect1.Height - rect2.Y;
        }
        #endregion
        /// <summary>
        /// 测试rect是否严格位于rectList中某个矩形之内
        /// </summary>
        public static bool isRigidRectInRectList(List<Rectangle> rectList, Rectangle rect)
        {
            // Uses the strict test, so a rectangle that shares any edge with a list element, or
            // equals it, is not counted as inside.
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rCheck = rectList[i];
                if (isRigidRect2InRect1(rCheck, rect))
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// (取决于图像中矩形的左上角)检查矩形2是否严格位于矩形1之内
        /// </summary>
        /// <param name="r1"></param>
        /// <param name="r2"></param>
        public static bool isRigidRect2InRect1(Rectangle r1, Rectangle r2)
        {

            //严格内,r2比r1小
            if (r1.X < r2.X &&
                r1.Y < r2.Y &&
                r1.X + r1.Width > r2.X + r2.Width
                &&
                r1.Y + r1.Height > r2.Y + r2.Height
                )
            {
                // All four comparisons are strict, so r2 must sit at least one unit inside every
                // edge of r1, and equal rectangles return false.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 检查两个矩形是否严格内外
        /// </summary>
        /// <param name="r1"></param>
        /// <param name="r2"></param>
        public static bool isRigidInOut(Rectangle r1, Rectangle r2)
        {
            //内
            if (r1.X < r2.X &&
                r1.Y < r2.Y &&
                r1.X + r1.Width > r2.X + r2.Width
                &&
                r1.Y + r1.Height > r2.Y + r2.Height
                )
            {
                return true;
            }
            //外
            if (r1.X > r2.X &&
                 r1.Y > r2.Y &&
                 r1.X + r1.Width < r2.X + r2.Width
                 &&
                 r1.Y + r1.Height < r2.Y + r2.Height
                 )
            {
                // This is the mirror case, where r1 lies strictly inside r2, so swapping the
                // arguments does not change the result.
                return true;
            }
            return false;
        }
        /// <summary>
        /// 测试是否r2在r1之内或者之外,包括边缘
        /// </summary>
        /// <param name="r1"></param>
        /// <param name="r2"></param>
        /// <returns></returns>
        public static bool isInOut(Rectangle r1, Rectangle r2)
        {
            //内
            if (r1.X <= r2.X &&
                r1.Y <= r2.Y &&
                r1.X + r1.Width >= r2.X + r2.Width
                &&
                r1.Y + r1.Height >= r2.Y + r2.Height
                )
            {
                // This is edge-inclusive containment of r2 in r1, and identical rectangles satisfy
                // this branch.
                return true;
            }
            //外,r2比r1大
            if (r1.X >= r2.X &&
                 r1.Y >= r2.Y &&
                 r1.X + r1.Width <= r2.X + r2.Width
                 &&
                 r1.Y + r1.Height <= r2.Y + r2.Height
                 )
            {
                // Here r1 is contained in r2 with shared edges allowed, which makes the test
                // symmetric in its arguments.
                return true;
            }
            return false;
        }
        /// <summary>
        /// Same test as the first branch of isInOut: true when r2 fits within r1, with shared edges
        /// and equal rectangles included.
        /// </summary>
        public static bool isRect2InRect1(Rectangle r1, Rectangle r2)
        {

            //内
            if (r1.X <= r2.X &&
                r1.Y <= r2.Y &&
                r1.X + r1.Width >= r2.X + r2.Width
                &&
                r1.Y + r1.Height >= r2.Y + r2.Height
                )
            {
                return true;

            }


            return false;
        }
       /// <summary>
       /// 计算两个矩形最近的距离
       /// </summary>
       /// <param name="rect1"></param>
       /// <param name="rect2"></param>
       /// <returns></returns>
        public static double calDistance(RectangleF rect1, RectangleF rect2)
        {
            float x1Lefttop = rect1.Left;
            float y1Lefttop = rect1.Top;
            float x1Rightbottom = x1Lefttop + rect1.Width;
            float y1Rightbottom = y1Lefttop + rect1.Height;

            float x2Lefttop = rect2.Left;
            float y2Lefttop = rect2.Top;
            float x2Rightbottom = x2Lefttop + rect2.Width;
            float y2Rightbottom = y2Lefttop + rect2.Height;


            /*两个矩形是重叠的*/
            if (areTwoRectsOverlapped(rect1, rect2))
            {
                // The centre test treats touching rectangles as overlapping, so rectangles sharing
                // an edge or a corner are at distance 0.
                return 0;
            }
            /*矩形是x重叠的*/
            if (areTwoRectsXOverlapped(rect1, rect2))
            {
                // The horizontal projections meet but the rectangles do not, so the gap is
                // vertical. Example: rect1 (0,0,10,10) and rect2 (5,20,10,10) have a centre gap of
                // 5 in X (not above the half-width sum 10) and 20 in Y (above 10). The vertical
                // edge differences are 20, 30, 10 and 20, so the result is 10.
                return calXOverLapRectYDistance(rect1, rect2);
            }
            /*矩形是Y重叠的*/
            if (areTwoRectsYOverlapped(rect1, rect2))
            {
                // Only the vertical projections meet here, so the gap is measured along X.
                return calYOverLapRectXDistance(rect1, rect2);
            }
            /*矩形是无重叠的,求最近的点的距离*/
            return calNoOverLapRectDistance(rect1, rect2);

        }

        /// <summary>
        /// 计算过度线性重叠时两矩形的距离
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static float calXOverLapRectYDistance(RectangleF rect1, RectangleF rect2)
        {
            // Works only on the Y spans, so the caller must already know that the horizontal
            // projections meet.
            float y1Lefttop = rect1.Top;
            float y1Rightbottom = y1Lefttop + rect1.Height;

            float y2Lefttop = rect2.Top;
            float y2Rightbottom = y2Lefttop + rect2.Height;

            /*半重叠情况1*/
            if (y1Lefttop < y2Lefttop && y1Rightbottom >= y2Lefttop)
            {
                // rect1 starts above rect2 and reaches at least its top, so the vertical spans
                // meet or touch and there is no gap.
                return 0;
            }
            /*半重叠情况2*/
            if (y2Lefttop < y1Lefttop && y2Rightbottom >= y1Lefttop)
            {
                // Spans with equal tops match neither check and fall through to the edge
                // comparisons, where distance1 is then 0.
                return 0;
            }
            /*无重叠情况,测量最近线段距离*/
            float distance1 = (float)Math.Abs(y1Lefttop - y2Lefttop);
            float distance2 = (float)Math.Abs(y1Lefttop  - y2Rightbottom);
            float distance3 = (float)Math.Abs(y1Rightbottom - y2Lefttop);
            float distance4 = (float)Math.Abs(y1Rightbottom - y2Rightbottom);
            // The gap is the smallest of the four edge-to-edge differences. Because the search
            // starts from 10000, a gap of 10000 or more is reported as 10000.
            float result = 10000;
            if (distance1 < result) result = distance1;
            if (distance2 < result) result = distance2;
            if (distance3 < result) result = distance3;
            if (distance4 < result) result = distance4;
            return result;
        }

        /// <summary>
        /// 求过度水平重叠时候的距离
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static float calYOverLapRectXDistance(RectangleF rect1, RectangleF rect2)
        {
            // Works the same way as calXOverLapRectYDistance, but on the X spans only.
            float x1Lefttop = rect1.X;
            float x1Rightbottom = x1Lefttop + rect1.Width;

            float x2Lefttop = rect2.X;
            float x2Rightbottom = x2Lefttop + rect2.Width;

            /*半重叠情况1*/
            if (x1Lefttop < x2Lefttop && x1Rightbottom >= x2Lefttop)
            {
                return 0;
            }
            /*半重叠情况2*/
            if (x2Lefttop < x1Lefttop && x2Rightbottom >= x1Lefttop)
            {
                return 0;
            }

            float distance1 = (float)Math.Abs(x1Lefttop - x2Lefttop);
            float distance2 = (float)Math.Abs(x1Lefttop - x2Rightbottom);
            float distance3 = (float)Math.Abs(x1Rightbottom - x2Lefttop);
            float distance4 = (float)Math.Abs(x1Rightbottom - x2Rightbottom);
            // Uses the same 10000 starting value. Spans 0–10 and 25–40 give differences 25, 40, 15
            // and 30, so the result is 15.
            float result = 10000;
            if (distance1 < result) result = distance1;
            if (distance2 < result) result = distance2;
            if (distance3 < result) result = distance3;
            if (distance4 < result) result = distance4;
            return result;
        }
        /// <summary>
        /// 求无重叠的矩形的距离
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static float calNoOverLapRectDistance(RectangleF rect1, RectangleF rect2)
        {
            // Each rectangle's corners are stored as index 0 (X, Y), 1 (X, Y+Height), 2 (X+Width,
            // Y) and 3 (X+Width, Y+Height).
            float[] rect1X = new float[4];
            float[] rect1Y = new float[4];

            float[] rect2X = new float[4];
            float[] rect2Y = new float[4];

            rect1X[0] = rect1.X;
            rect1Y[0] = rect1.Y;

            rect1X[1] = rect1.X;
            rect1Y[1] = rect1.Y + rect1.Height;

            rect1X[2] = rect1.X + rect1.Width;
            rect1Y[2] = rect1.Y;

            rect1X[3] = rect1.X + rect1.Width;
            rect1Y[3] = rect1.Y + rect1.Height;


            rect2X[0] = rect2.X;
            rect2Y[0] = rect2.Y;

            rect2X[1] = rect2.X;
            rect2Y[1] = rect2.Y + rect2.Height;

            rect2X[2] = rect2.X + rect2.Width;
            rect2Y[2] = rect2.Y;

            rect2X[3] = rect2.X + rect2.Width;
            rect2Y[3] = rect2.Y + rect2.Height;


            // All 16 corner pairs are compared by squared distance, so only one square root is
            // needed, at the end. Example: (0,0,10,10) and (13,14,10,10) are closest at corners
            // (10,10) and (13,14), with squared distance 9 + 16 = 25, so the result is 5.
            float result = float.MaxValue;

            for (int i = 0; i < 4; i++)
            {
                for (int j = 0; j < 4; j++)
                {
                    float dis = (rect1X[i] - rect2X[j]) * (rect1X[i] - rect2X[j]) + (rect1Y[i] - rect2Y[j]) * (rect1Y[i] - rect2Y[j]);
                    if (dis <= result)
                    {
                        result = dis;
                    }
                }
            }

            result = (float)Math.Sqrt(result);
            /*过度重叠，比较4个点计算出来的距离*/
            if (areTwoRectsXOverlapped(rect1, rect2)) /*过度垂线重叠，可以计算大致的垂线距离*/
            {
                // When a projection meets, the straight gap can be shorter than any corner pair,
                // so the smaller value wins. Calls coming through calDistance never reach this
                // branch or the next, because overlapping projections are handled there first.
                float temp1 = calXOverLapRectYDistance(rect1, rect2);
                return temp1 < result ? temp1 : result;
            }
            if (areTwoRectsYOverlapped(rect1, rect2))
            {
                float temp1 = calYOverLapRectXDistance(rect1, rect2);
                return temp1 < result ? temp1 : result;
            }
            return result;
        }
        #region 简易方式判断两矩形重叠情况
        /*矩形1中心和矩形2中心的距离，1/2 (R1.width+R2.width) 为横向上的最大距离,1/2 (R1.hegith+R2.heigth) 为纵向上的最大距离。
         * 则在横向上有：if(abs(X11 - X21) > 1/2 (R1.width+R2.width)) 是两矩形横向上无相交;否则 横向上有相交；
         * 在纵向上：if(abs(Y11 - Y21) > 1/2 (R1.heigth+R2.heigth)) 是两矩形纵向上无相交；否则 纵向上有相交。*/
        /// <summary>
        ///  两个矩形是否重叠
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns>true为重叠</returns>
        public static bool areTwoRectsOverlapped(RectangleF rect1, RectangleF rect2)
        {
            // Rectangles overlap when the centre offsets on both axes are no larger than half the
            // sum of the sizes. Example: (0,0,10,10) and (10,0,10,10) have an X offset of 10,
            // equal to widthAdd, so touching rectangles count as overlapping.
            float centerX1 = rect1.X + rect1.Width / 2;
            float centerY1 = rect1.Y + rect1.Height / 2;
            float centerX2 = rect2.X + rect2.Width / 2;
            float centerY2 = rect2.Y + rect2.Height / 2;

            float distanceY = (float)Math.Abs(centerY1 - centerY2);/*  矩形中点间的垂线距离*/
            float distanceX = (float)Math.Abs(centerX1 - centerX2);/*  矩形中点间的水平距离*/

            float heightAdd = (rect1.Height + rect2.Height) / 2;
            float widthAdd = (rect1.Width + rect2.Width) / 2;

            if (distanceY > heightAdd || distanceX > widthAdd) return false;/*矩形中点间垂线，水平方向距离大于矩形高度和宽度的平均值，则为无重叠*/
            return true;
        }
        /// <summary>
        /// 判断两矩形是否X重叠,true为X重叠
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static bool areTwoRectsXOverlapped(RectangleF rect1, RectangleF rect2)
        {
            float centerX1 = rect1.X + rect1.Width / 2;
            float centerY1 = rect1.Y + rect1.Height / 2;
            float centerX2 = rect2.X + rect2.Width / 2;
            float centerY2 = rect2.Y + rect2.Height / 2;

            float distanceY = (float)Math.Abs(centerY1 - centerY2);
            float distanceX = (float)Math.Abs(centerX1 - centerX2);

            float heightAdd = (rect1.Height + rect2.Height) / 2;
            float widthAdd = (rect1.Width + rect2.Width) / 2;

            // Only the X test is applied, so this reports whether the horizontal projections meet
            // or touch, whatever the vertical positions.
            if (distanceX > widthAdd) return false;
            return true;
        }
        /// <summary>
        /// 判断两矩形是否Y重叠, true为Y重叠
        /// </summary>
        /// <param name="rect1"></param>
        /// <param name="rect2"></param>
        /// <returns></returns>
        public static bool areTwoRectsYOverlapped(RectangleF rect1, RectangleF rect2)
        {
            float centerX1 = rect1.X + rect1.Width / 2;
            float centerY1 = rect1.Y + rect1.Height / 2;
            float centerX2 = rect2.X + rect2.Width / 2;
            float centerY2 = rect2.Y + rect2.Height / 2;

            float distanceY = (float)Math.Abs(centerY1 - centerY2);
            float distanceX = (float)Math.Abs(centerX1 - centerX2);

            float heightAdd = (rect1.Height + rect2.Height) / 2;
            float widthAdd = (rect1.Width + rect2.Width) / 2;

            // Only the Y test is applied, so this is true when the vertical projections meet or
            // touch.
            if (distanceY > heightAdd) return false;
            return true;
        }
        #endregion
    }
}
