/*
 * Pairs a bounding rectangle with its pixel points; the constructor keeps the given list reference
 * rather than copying it.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllDetailRect
{
    //一个连通域：外接矩形和笔画上的每个点
    public class DetailRect
    {
        public Rectangle rect;
        public List<Point> pointList1;

        public DetailRect(Rectangle rect, List<Point> pointList1)
        {
            this.rect = rect;
            this.pointList1 = pointList1;
        }
    }
}
