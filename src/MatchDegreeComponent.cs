/*
 * Holds two rectangles and a float score for the pair.
 */
using System.Drawing;

namespace Rect {
    //两个矩形的匹配度
    public class MatchDegreeComponent {
        public Rectangle rect1;
        public Rectangle rect2;
        public float matchDegree;
    }
}
