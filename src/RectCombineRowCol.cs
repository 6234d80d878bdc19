/*
 * Collapses each row of rectangles into one rectangle through RectCombine.combineRect, giving one
 * output per row in the same order as arrangeList; an empty arrangeList gives an empty list.
 */
using System.Collections.Generic;
using System.Drawing;
namespace Rect
{
    public class RectCombineRowCol
    {
        public static List<Rectangle> getColRectList(List<List<Rectangle>> arrangeList)
        {
            List<Rectangle> allList = new List<Rectangle>();
            for (int i = 0; i < arrangeList.Count; i++)
            {
                List<Rectangle> rowList = arrangeList[i];
                Rectangle comRect = RectCombine.combineRect(rowList);//单行内合并，把左右大括号行内的合并到一起
                allList.Add(comRect);
            }
            return allList;
        }

        
    }
}
