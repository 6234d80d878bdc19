/*
 * Measures the empty space around a point inside a bounding rectangle, treating the listed
 * rectangles as occupied. The two public methods return 0 when the start point is already
 * occupied. Otherwise they use the explore helpers to walk outward in fixed steps in both opposite
 * directions, and return the distance between the two stopping points. Every hit test goes through
 * pointInRectList and pointInRect, whose bounds are inclusive. No state is kept between calls.
 */
using System.Drawing;
using System.Collections.Generic;

namespace Rect
{
   public class RectExplore
    {
        #region 获得点的空白宽度
        /// <summary>
        /// 获得点的水平空白的像素宽度
        /// </summary>
        /// <param name="charRect"></param>
        /// <param name="allCharOriginRectList"></param>
        /// <param name="beginPoint"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public static float horizonExploreEmpytWidth(Rectangle charRect, List<Rectangle> allCharOriginRectList, Point beginPoint, int step)
        {
            // Example: charRect (0,0,100,20), occupied (30,0,10,20) and (70,0,10,20), beginPoint
            // (50,10), step 5. The rightward walk stops at X 70, and the leftward walk stops at 40
            // on the first rectangle's inclusive right edge, so the width is 30.
            if (pointInRectList(allCharOriginRectList, beginPoint)) {
                return 0;
            }
            Point rightLastPoint = exploreToRight(charRect, allCharOriginRectList, beginPoint, step);
            Point leftLastPoint = exploreToLeft(charRect, allCharOriginRectList, beginPoint, step);
            // Each stopping point is the first position found occupied or outside charRect, so the
            // width spans beyond the last free position on both sides.
            return rightLastPoint.X - leftLastPoint.X;
        }
        /// <summary>
        /// 获得点的垂直空白的像素长度
        /// </summary>
        /// <param name="charRect"></param>
        /// <param name="singleCharOriginRectList"></param>
        /// <param name="beginPoint"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        public static float verticalExploreEmpytHeight(Rectangle charRect, List<Rectangle> singleCharOriginRectList, Point beginPoint, int step)
        {
            // A start point inside any listed rectangle has no empty height.
            if ( pointInRectList(singleCharOriginRectList,beginPoint))
            {
                return 0;
            }
            Point downPoint = exploreToDown(charRect, singleCharOriginRectList, beginPoint,step);
            Point upPoint = exploreToUp(charRect, singleCharOriginRectList, beginPoint,step);
            return downPoint.Y - upPoint.Y;
        }
        /// <summary>
        /// 匹配向右的重合
        /// </summary>
        /// <param name="charRect"></param>
        /// <param name="singleCharOriginRectList"></param>
        /// <param name="beginPoint"></param>
        /// <returns></returns>
        static Point exploreToRight(Rectangle charRect, List<Rectangle> singleCharOriginRectList, Point beginPoint,int step)
        {
            bool hasOverlapp = true;/*当前口方向有重合*/
            Point p = new Point(beginPoint.X, beginPoint.Y);
            bool inBigRect = pointInRect(charRect, p);
            // The flag stays true while the current point is free. The loop returns the first
            // stepped point that is occupied or outside charRect. A beginPoint outside charRect is
            // returned unchanged. Since each pass moves p by step, the walk ends only once p
            // enters a listed rectangle or leaves charRect.
            while (hasOverlapp && inBigRect)/*当前方向有重合,则继续寻找*/
            {
                hasOverlapp = false;
                p.X = p.X + step;
                inBigRect = pointInRect(charRect, p);
                if (!pointInRectList(singleCharOriginRectList, p))
                {
                    hasOverlapp = true;
                }
            }
            return p;
        }
        /// <summary>
        /// 匹配向左的重合
        /// </summary>
        /// <param name="charRect"></param>
        /// <param name="singleCharOriginRectList"></param>
        /// <param name="beginPoint"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        static Point exploreToLeft(Rectangle charRect, List<Rectangle> singleCharOriginRectList, Point beginPoint, int step)
        {
            bool hasOverlapp = true;/*当前口方向有重合*/
            Point p = new Point(beginPoint.X, beginPoint.Y);
            bool inBigRect = pointInRect(charRect, p);
            // Same walk as exploreToRight, with X decreasing.
            while (hasOverlapp && inBigRect)/*当前方向有重合,则继续寻找*/
            {
                hasOverlapp = false;
                p.X = p.X - step;
                inBigRect = pointInRect(charRect, p);
                if (!pointInRectList(singleCharOriginRectList, p))
                {
                    hasOverlapp = true;
                }
            }
            return p;
        }
        /// <summary>
        /// 匹配向下的重合
        /// </summary>
        /// <param name="charRect"></param>
        /// <param name="singleCharOriginRectList"></param>
        /// <param name="beginPoint"></param>
        /// <param name="step"></param>
        /// <returns></returns>
        static Point exploreToDown(Rectangle charRect, List<Rectangle> singleCharOriginRectList, Point beginPoint, int step)
        {
            bool hasOverlapp = true;/*当前口方向有重合*/
            Point p = new Point(beginPoint.X, beginPoint.Y);
            bool inBigRect = pointInRect(charRect, p);
            // Same walk along Y, with Y increasing.
            while (hasOverlapp && inBigRect)/*当前方向有重合,则继续寻找*/
            {
                hasOverlapp = false;
                p.Y = p.Y + step;
                inBigRect = pointInRect(charRect, p);
                if (!pointInRectList(singleCharOriginRectList, p))
                {
                    hasOverlapp = true;
                }
            }
            return p;
        }
        /// <summary>
        /// 匹配向上的重合
        /// </summary>
        /// <param name="charRect"></param>
        /// <param name="singleCharOriginRectList"></param>
        /// <param name="beginPoint"></param>
        /// <returns></returns>
        static Point exploreToUp(Rectangle charRect, List<Rectangle> singleCharOriginRectList, Point beginPoint, int step)
        {
            bool hasOverlapp = true;/*当前口方向有重合*/
            Point p = new Point(beginPoint.X, beginPoint.Y);
            bool inBigRect = pointInRect(charRect, p);
            // Same walk along Y, with Y decreasing.
            while (hasOverlapp && inBigRect)/*当前方向有重合,则继续寻找*/
            {
                hasOverlapp = false;
                p.Y = p.Y - step;
                inBigRect = pointInRect(charRect, p);
                if (!pointInRectList(singleCharOriginRectList, p))
                {
                    hasOverlapp = true;
                }
            }
            return p;
        }
        /// <summary>
        /// 检查指定点是否在矩形列表内
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="p"></param>
        /// <returns></returns>
       static bool pointInRectList(List<Rectangle> rectList, Point p)
        {
            // Returns at the first containing rectangle, so an empty list means the point is free.
            for (int j = 0; j < rectList.Count; j++)
            {
                Rectangle r = rectList[j];
                if (pointInRect(r, p)) {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 指定的点是否在矩形内
        /// </summary>
        /// <param name="rect"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        static bool pointInRect(Rectangle rect, Point p)
        {
            // All four edges are inclusive, so a point on X + Width or Y + Height counts as
            // inside; this is why a walk stops on a neighbour's far edge.
            if (p.X >= rect.X &&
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
        #endregion
    }
}
