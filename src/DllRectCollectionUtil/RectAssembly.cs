/*
 * Concatenates two rectangle lists into a new list, leaving both inputs untouched.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllRectCollectionUtil
{
    public class RectAssembly
    {
        //返回新的列表：先是list1的矩形，再是list2的
        public static List<Rectangle> addRange(List<Rectangle> list1, List<Rectangle> list2)
        {
            // Keeps duplicates; list1's order comes first, then list2's.
            List<Rectangle> resList = new List<Rectangle>(list1);
            resList.AddRange(list2);
            return resList;
        }
    }
}
