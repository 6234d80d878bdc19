/*
 * Splits rectangles into groups. Each group starts with the first remaining rectangle and then
 * repeatedly takes any rectangle that RectDistance.testDistance accepts against the growing group,
 * so groups chain transitively. The caller's list is consumed and ends empty.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    /// <summary>
    /// 矩形分组
    /// </summary>
    public class RectGroup
    {
        /// <summary>
        /// 根据 像素距离进行 矩阵分割
        /// </summary>
        public static List<List<Rectangle>> splitRectListByDistance(List<Rectangle> rectList, float distance)
        {
            List<List<Rectangle>> rectGroup = new List<List<Rectangle>>();
            while (rectList.Count > 0)
            {
                Rectangle rect = rectList[0];
                List<Rectangle> singleGroup = new List<Rectangle>();
                singleGroup.Add(rect);
                // Remove takes out only the first equal entry, so duplicate boxes are placed one
                // at a time.
                rectList.Remove(rect);
                Rectangle nextRect = getNextRect(rectList, singleGroup, distance);
                // The (-1,-1,-1,-1) rectangle from getNextRect ends a group. Only Left is checked,
                // so real rectangles need a non-negative X.
                while (nextRect.Left >= 0)
                {
                    singleGroup.Add(nextRect);
                    rectList.Remove(nextRect);
                    nextRect = getNextRect(rectList, singleGroup, distance);
                }
                rectGroup.Add(singleGroup);
            }
            return rectGroup;
        }

        private static Rectangle getNextRect(List<Rectangle> rectList, List<Rectangle> rectGroup, float distance)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                bool b = RectDistance.testDistance(rectGroup, rect, distance);
                if (b)
                {
                    return rect;
                }
            }
            return new Rectangle(-1, -1, -1, -1);
        }
    }
}
