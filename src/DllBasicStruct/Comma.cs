/*
 * Plain holder with public fields and no behaviour; callers set each field.
 */
using System.Drawing;

namespace DllBasicStruct
{
    //逗号的信息：位置，是否在字的下方，字高
    public class Comma
    {
        public Rectangle rect;
        public bool isBottom;
        public float averageHeight;
    }
}
