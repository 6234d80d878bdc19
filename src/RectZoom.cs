/*
 * Scales rectangles by one factor, as a new list; a null list gives null.
 */
using System.Collections.Generic;

using System.Drawing;

namespace Rect {
    public class RectZoom {
        //把List<rectangle>进行缩放
        public static List<Rectangle> rectZoom(List<Rectangle> rectList,float zoomRate) {
            if (rectList == null) {
                return null;
            }
            List<Rectangle> resList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++) {
                resList.Add(zoomRect(rectList[i], zoomRate));
            }
            return resList;
        }

        //矩形缩小，长宽同乘
        public static Rectangle zoomRect(Rectangle r,float zr) {
            float x=r.X*zr;
            float y=r.Y*zr;
            float width=r.Width*zr;
            float height=r.Height*zr;
            return new Rectangle((int)x,(int)y,(int)width,(int)height);
        }
    }
}
