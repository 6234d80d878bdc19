/*
 * Orders rectangles and lines. The list overloads load every item into a non-generic SortedList as
 * both key and value, using a coordinate comparer from the DllBasicStruct namespace. They then
 * clear the caller's list and refill it from the sorted keys, so the same list instance comes back
 * sorted. Items the comparer reports as equal collapse to the first one seen, which can shorten
 * the list. The two-argument overloads swap a pair of rectangles in place through ref parameters,
 * and the remaining helpers pick one rectangle of two by size.
 */
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using DllBasicStruct;


namespace Rect
{
    public class RectSort
    {
        /// <summary>
        /// Returns whichever rectangle is strictly narrower; on equal widths rect2 wins.
        /// </summary>
        public static Rectangle getMinWidthRect(Rectangle rect1, Rectangle rect2)
        {
            if (rect1.Width < rect2.Width)
            {
                return rect1;
            }
            else
            {
                return rect2;
            }
        }
        /// <summary>
        /// Returns whichever rectangle is strictly shorter; on equal heights rect2 wins.
        /// </summary>
        public static Rectangle getMinHeightRect(Rectangle rect1, Rectangle rect2)
        {
            if (rect1.Height < rect2.Height)
            {
                return rect1;
            }
            else
            {
                return rect2;
            }
        }
        /// <summary>
        /// True only when r1 beats r2 in both width and height; a tie in either dimension gives
        /// false.
        /// </summary>
        public static bool absolutelyLarger(Rectangle r1, Rectangle r2)
        {
            if (r1.Width > r2.Width &&
                r1.Height > r2.Height)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sorts by the Y comparer and removes duplicates, mutating the argument. For example,
        /// three lines where two compare equal leave a two-item list.
        /// </summary>
        public static List<Line> sortByY_Ascend(List<Line> lineList)
        {
            ComparerLineYCoord cyc = new ComparerLineYCoord();
            SortedList sl = new SortedList(cyc);
            for (int i = 0; i < lineList.Count; i++)
            {
                try
                {
                    // SortedList.Add throws when an equal key already exists; the empty catch
                    // drops that item so the first occurrence is kept.
                    sl.Add(lineList[i], lineList[i]);
                }
                catch
                {
                }
            }
            // Clearing only after all items are copied out keeps the data; callers holding the
            // same list reference see the new order.
            lineList.Clear();
            for (int i = 0; i < sl.Count; i++)
            {
                lineList.Add((Line)sl.GetKey(i));
            }
            return lineList;
        }
        /// <summary>
        /// Same as the Y overload for lines, but ordered by the X comparer.
        /// </summary>
        public static List<Line> sortByX_Ascend(List<Line> lineList)
        {
            ComparerLineXCoord cyc = new ComparerLineXCoord();
            SortedList sl = new SortedList(cyc);
            for (int i = 0; i < lineList.Count; i++)
            {
                try
                {
                    sl.Add(lineList[i], lineList[i]);
                }
                catch
                {
                }
            }
            lineList.Clear();
            for (int i = 0; i < sl.Count; i++)
            {
                lineList.Add((Line)sl.GetKey(i));
            }
            return lineList;
        }

        /// <summary>
        /// Ascending X sort of rectangles, with the same in-place refill and duplicate dropping.
        /// </summary>
        public static List<Rectangle> sortByX_Ascend(List<Rectangle> rectList)
        {
            ComparerXCoord cyc = new ComparerXCoord();
            SortedList sl = new SortedList(cyc);
            for (int i = 0; i < rectList.Count; i++)
            {
                try
                {
                    sl.Add(rectList[i], rectList[i]);
                }
                catch
                {
                }
            }
            rectList.Clear();
            for (int i = 0; i < sl.Count; i++)
            {
                rectList.Add((Rectangle)sl.GetKey(i));
            }
            return rectList;
        }
        /// <summary>
        /// Descending order comes from reading the ascending keys from the end; with 3 keys the
        /// indexes read are 2, 1, 0.
        /// </summary>
        public static List<Rectangle> sortByX_Descend(List<Rectangle> rectList)
        {
            ComparerXCoord cyc = new ComparerXCoord();
            SortedList sl = new SortedList(cyc);
            for (int i = 0; i < rectList.Count; i++)
            {
                // Duplicates are skipped by a lookup before Add, so no exception is raised; the
                // first occurrence stays.
                if (sl.IndexOfKey(rectList[i]) < 0)
                {
                    sl.Add(rectList[i], rectList[i]);
                }
            }
            rectList.Clear();

            for (int i = 0; i < sl.Count; i++)
            {
                rectList.Add((Rectangle)sl.GetKey(sl.Count - 1 - i));
            }
            return rectList;
        }

        /// <summary>
        /// Ascending Y sort of rectangles; ContainsKey filters items equal under the comparer
        /// before Add.
        /// </summary>
        public static List<Rectangle> sortByY_Ascend(List<Rectangle> rectList)
        {
            ComparerYCoord cyc = new ComparerYCoord();
            SortedList sl = new SortedList(cyc);
            for (int i = 0; i < rectList.Count; i++)
            {
                if (!sl.ContainsKey(rectList[i]))
                {
                    sl.Add(rectList[i], rectList[i]);
                }
            }
            rectList.Clear();

            for (int i = 0; i < sl.Count; i++)
            {
                rectList.Add((Rectangle)sl.GetKey(i));
            }
            return rectList;
        }


        /// <summary>
        /// Swaps only when r1.X is greater, so equal X leaves the pair unchanged.
        /// </summary>
        public static void sortByX_Ascend(ref Rectangle r1, ref Rectangle r2)
        {
            if (r1.X > r2.X)
            {
                Rectangle r = r1;
                r1 = r2;
                r2 = r;
            }
        }
        /// <summary>
        /// Swaps only when r1.Y is greater; equal Y keeps the order.
        /// </summary>
        public static void sortByY_Ascend(ref Rectangle r1, ref Rectangle r2)
        {
            if (r1.Y > r2.Y)
            {
                Rectangle r = r1;
                r1 = r2;
                r2 = r;
            }
        }
        /// <summary>
        /// Puts the wider rectangle first; equal widths are not swapped.
        /// </summary>
        public static void sortByWidth_Descend(ref Rectangle r1, ref Rectangle r2)
        {
            if (r1.Width < r2.Width)
            {
                Rectangle r = r1;
                r1 = r2;
                r2 = r;
            }
        }
        /// <summary>
        /// Puts the taller rectangle first; equal heights are not swapped.
        /// </summary>
        public static void sortByHeight_Descend(ref Rectangle r1, ref Rectangle r2)
        {
            if (r1.Height < r2.Height)
            {
                Rectangle r = r1;
                r1 = r2;
                r2 = r;
            }
        }

    }
}
