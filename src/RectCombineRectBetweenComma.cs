/*
 * Sorts rectangles by ascending X and walks them in order, treating any rectangle that
 * RectFilter.CheckRect finds in commaList as a separator. Each run of non-comma rectangles between
 * separators is merged into one rectangle, and comma rectangles are kept as they are, so [a, b,
 * comma, c] becomes [merged a+b, comma, merged c].
 */
using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectCombineRectBetweenComma
    {
        public static List<Rectangle> CombineRectBetweenComma(List<Rectangle> rectList, List<Rectangle> commaList)
        {
            rectList = RectSort.sortByX_Ascend(rectList);
            List<Rectangle> allList = new List<Rectangle>();
            List<Rectangle> tempRectList = new List<Rectangle>();
            
            for (int j = 0; j < rectList.Count; j++)
            {
                Rectangle data = rectList[j];
                bool exist = RectFilter.CheckRect(commaList, data);
                if (exist == true)
                {
                    // Two commas in a row add no empty merge, since a run is only flushed when it
                    // holds rectangles.
                    if (tempRectList.Count > 0)
                    {
                        Rectangle commbineRect = RectCombine.combineRect(tempRectList);
                        allList.Add(commbineRect);
                        tempRectList.Clear();
                    }
                    allList.Add(data);
                }
                else
                {
                    tempRectList.Add(data);
                }
            }
            if (tempRectList.Count > 0)
            {
                Rectangle finalRect = RectCombine.combineRect(tempRectList);
                allList.Add(finalRect);
            }
            tempRectList.Clear();
            return allList;
        }
    }
}
