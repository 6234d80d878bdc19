/*
 * Produces the points of a rectangle's left edge, one for each pixel row from Y to Y+Height-1, so
 * a height of zero or less gives an empty list.
 */
using System.Collections.Generic;

using System.Drawing;
using DllBasicStruct;

namespace Rect{
    public class RectTriangleLine{
        public static List<Point> getVerticalRectTriangleLineAllPoint(Rectangle rect){
            List<Point> list = new List<Point>();
            float k = ((float)rect.Width + 0.001f) / ((float)rect.Height + 0.00001f);
            for (int i = 0; i < rect.Height; i++){
                Point pt = new Point();
                pt.Y = rect.Y + i;
                pt.X = rect.X;
                list.Add(pt);
            }
            return list;
        }
    }
}
