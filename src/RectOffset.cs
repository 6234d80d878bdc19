/*
 * Returns a new list with every rectangle shifted by the offsets, sizes unchanged; (10,20,5,5)
 * shifted by (3,-4) becomes (13,16,5,5). A null list gives null.
 */
using System.Collections.Generic;

using System.Drawing;

namespace Rect {
    public class RectOffset {
        //将矩形平移一定距离
        public static List<Rectangle> moveRectList(List<Rectangle> list, int offsetX, int offsetY) {
            if (list == null) {
                return null;
            }
            List<Rectangle> resList = new List<Rectangle>();
            for (int i = 0; i < list.Count; i++) {
                Rectangle rect = list[i];
                Rectangle newRect = new Rectangle(rect.X + offsetX, rect.Y + offsetY, rect.Width, rect.Height);
                resList.Add(newRect);
            }

            return resList;
        }
    }

}
