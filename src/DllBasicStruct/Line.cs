/*
 * Holds one public floating-point point, p1, and defines no methods.
 */
using System.Drawing;

namespace DllBasicStruct
{
    //线段，按起点排序
    public class Line
    {
        public PointF p1;
    }
}
