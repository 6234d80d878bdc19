/*
 * Keeps a flat list of rectangles that callers add and remove. It answers neighbour queries by
 * testing every stored rectangle against an enlarged area.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllFastFilterRectByDistance
{
    //一页上的矩形，用来找某个矩形附近的矩形
    public class FastFilterRectByDistance
    {
        private List<Rectangle> rectList = new List<Rectangle>();

        //页面的宽和高：所有矩形都在页面里
        public FastFilterRectByDistance(int imgWidth, int imgHeight)
        {
        }

        public void addRect(Rectangle rect)
        {
            rectList.Add(rect);
        }

        public void addRectList(List<Rectangle> rectList)
        {
            this.rectList.AddRange(rectList);
        }

        public void removeRect(Rectangle rect)
        {
            // Removes only the first equal rectangle, so a rectangle added twice stays once.
            rectList.Remove(rect);
        }

        //与左右扩大xDistance、上下扩大yDistance的矩形相交的所有矩形
        public List<Rectangle> getNeighbourList(Rectangle rect, float xDistance, float yDistance)
        {
            // For example, (10,10,5,5) with xDistance 2 and yDistance 3 gives the area (8,7,9,11).
            RectangleF area = new RectangleF(rect.X - xDistance, rect.Y - yDistance,
                rect.Width + 2 * xDistance, rect.Height + 2 * yDistance);
            // IntersectsWith excludes rectangles that only touch an edge; the query rectangle
            // itself is returned if stored.
            return rectList.FindAll(r => area.IntersectsWith(r));
        }
    }
}
