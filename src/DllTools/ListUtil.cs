/*
 * Copies a rectangle list; since Rectangle is a value type, editing either list or its items
 * leaves the other unchanged.
 */
using System.Collections.Generic;
using System.Drawing;

namespace DllTools
{
    public class ListUtil
    {
        public static List<Rectangle> cloneRectangleList(List<Rectangle> rectList)
        {
            return new List<Rectangle>(rectList);
        }
    }
}
