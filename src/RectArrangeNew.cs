/*
 * Groups character rectangles into reading lines. Rows are ordered top to bottom and read left to
 * right, or with oldChinese, columns are ordered right to left and read top to bottom. arrangeRect
 * repeatedly lets getRow or getCol take a seed out of a shared working list and move in rectangles
 * aligned with any line member, so the list shrinks until empty. Small or thin boxes borrow the Y
 * or X of a nearby neighbour before being compared, so they can join the line of the boxes beside
 * them. When a PictureBox was supplied through setPicBox, getRow outlines rectangles on its image
 * as they are added to a row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllRectCollectionUtil;
using DllConst;
using System.Windows.Forms;
using DllDebugHelper;

namespace Rect
{
    public class RectArrangeNew
    {
        /// <summary>
        /// Optional display target; drawRect does nothing while it is null.
        /// </summary>
        PictureBox picBox;

        public void setPicBox(PictureBox pbox)
        {
            this.picBox = pbox;
        }

        /// <summary>
        /// Returns the number of lines as row and the longest line length as col. Lines of 4 and 7
        /// rectangles give 4 and 7, and an empty list gives 0 and 0.
        /// </summary>
        public void getRowAndCol(List<List<Rectangle>> arrangeList, out int row,out int col)
        {
            row = arrangeList.Count;
            col = 0;
            for (int i = 0; i < row; i++)
            {
                List<Rectangle> eachRow = arrangeList[i];
                if (eachRow.Count > col)
                {
                    col = eachRow.Count;
                }
            }

        }

        /// <summary>
        /// Drops rectangles with non-positive width or height, then builds lines until none are
        /// left.
        /// </summary>
        public List<List<Rectangle>> arrangeRect(List<Rectangle> rectList1, float averageWidth, float averageHeight, bool oldChinese)
        {
            List<Rectangle> rectList = new List<Rectangle>();
            for (int i = 0; i < rectList1.Count; i++)
            {
                Rectangle tempRect = rectList1[i];
                if (tempRect.Width > 0 && tempRect.Height > 0)
                {
                    rectList.Add(tempRect);
                }
            }

            List<List<Rectangle>> arrangeList = new List<List<Rectangle>>();
            // getRow and getCol always remove at least their seed, so each pass shrinks rectList
            // and the loop terminates.
            while (rectList.Count > 0)
            {
                if (oldChinese)
                {
                    List<Rectangle> col = getCol(ref rectList, averageWidth, averageHeight);
                    col = sortElementInCol(col, true);
                    arrangeList.Add(col);
                    // The whole line list is re-sorted after each new column, so it stays ordered
                    // right to left throughout the loop.
                    arrangeList = sortCol(arrangeList);
                }
                else
                {
                    List<Rectangle> row = getRow(ref rectList, averageWidth, averageHeight);
                    row = sortElementInCol(row, false);
                    arrangeList.Add(row);
                    // Rows are likewise kept ordered top to bottom after every addition.
                    arrangeList = sortRow(arrangeList);
                }
            }

            return arrangeList;

        }

        /// <summary>
        /// Inserts placeholder rectangles into wide horizontal gaps of a row. For each adjacent
        /// pair, the distance from RectDistance.calYOverLapRectXDistance is compared with two
        /// thirds of averageWidth. With averageWidth 30 the threshold is 20, and a gap of 50
        /// inserts a blank starting 2 pixels right of the left box, 46 wide and 100000 tall. After
        /// an insert the scan restarts from the row start, repeating until a full pass inserts
        /// nothing. The row is modified in place and returned.
        /// </summary>
        private List<Rectangle> insertBlank(List<Rectangle> row, float averageWidth)
        {
            bool hasInsert = true;
            while (hasInsert)
            {
                hasInsert = false;
                for (int i = 0; i < row.Count - 1; i++)
                {
                    Rectangle preRect = row[i];
                    Rectangle lastRect = row[i + 1];
                    float distance = RectDistance.calYOverLapRectXDistance(preRect, lastRect);

                    if (distance > averageWidth * 2 / 3)
                    {
                        int x = preRect.X + preRect.Width + 2;
                        int y = preRect.Y;
                        Rectangle blankRect = new Rectangle(x, y, (int)(distance - 4), 100000);
                        row.Insert(i + 1, blankRect);

                        hasInsert = true;

                        break;
                    }
                }
            }


            return row;
        }

        /// <summary>
        /// 按纵坐标排序
        /// </summary>
        private List<Rectangle> sortElementInCol(List<Rectangle> col, bool sortOnYCoord)
        {

            // Exchange sort in place: after each inner loop, position i holds the smallest
            // remaining Y, or X when sortOnYCoord is false.
            for (int i = 0; i < col.Count; i++)
            {
                for (int j = i+1; j < col.Count; j++)
                {
                    Rectangle rect1 = col[i];
                    Rectangle rect2 = col[j];
                    if ( sortOnYCoord)
                    {
                        if (rect1.Y > rect2.Y)
                        {
                            col[i] = rect2;
                            col[j] = rect1;
                        }
                    }
                    else
                    {
                        if (rect1.X > rect2.X)
                        {
                            col[i] = rect2;
                            col[j] = rect1;
                        }

                    }

                }
            }

            return col;
        }

        /// <summary>
        /// Columns with a larger average X come first, giving right-to-left order. Averages are
        /// recomputed for every compared pair.
        /// </summary>
        private List<List<Rectangle>> sortCol(List<List<Rectangle>> colList)
        {
            for (int i = 0; i <= colList.Count-1; i++)
            {
                for (int j = i + 1; j <= colList.Count-1; j++)
                {
                    List<Rectangle> col1 = colList[i];
                    float x1 = RectStatistic.getAverageX(col1);

                    List<Rectangle> col2 = colList[j];
                    float x2 = RectStatistic.getAverageX(col2);

                    if (x1 < x2)
                    {
                        colList[i] = col2;
                        colList[j] = col1;
                    }

                }
            }

            return colList;
        }

        /// <summary>
        /// Rows with a smaller average Y come first, giving top-to-bottom order.
        /// </summary>
        private List<List<Rectangle>> sortRow(List<List<Rectangle>> rowList)
        {
            for (int i = 0; i <= rowList.Count - 1; i++)
            {
                for (int j = i + 1; j <= rowList.Count - 1; j++)
                {
                    List<Rectangle> row1 = rowList[i];
                    float y1 = RectStatistic.getAverageY(row1);

                    List<Rectangle> row2 = rowList[j];
                    float y2 = RectStatistic.getAverageY(row2);

                    if (y1 > y2)
                    {
                        rowList[i] = row2;
                        rowList[j] = row1;
                    }

                }
            }

            return rowList;
        }

        /// <summary>
        /// Searches the remaining and grouped rectangles together, first above curRect and then
        /// below. It passes offset*3 and offset, where offset is the mean of the two average sizes,
        /// so averages 30 and 40 give 105 and 35. Rectangle(1, 1, -1, -1) signals "not found", and
        /// callers test Width &gt; 0.
        /// </summary>
        private static Rectangle getVerticalNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect, float averageWidth, float averageHeight)
        {
            List<Rectangle> tempList = new List<Rectangle>();
            tempList.AddRange(rectList);
            tempList.AddRange(newRectList);

            float offset = (averageWidth + averageHeight) / 2f;

            Rectangle nearZero;
            bool hasNearLeftZero = RectNeighBour.hasNeighbourTop(tempList, curRect, offset*3, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }


            hasNearLeftZero = RectNeighBour.hasNeighbourBottom(tempList, curRect, offset*3, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }


            return new Rectangle(1, 1, -1, -1);

        }

        /// <summary>
        /// Horizontal counterpart of getVerticalNeighbour: it tries left and then right, with the
        /// same offsets and the same "not found" value.
        /// </summary>
        private static Rectangle getHorizonNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect, float averageWidth, float averageHeight)
        {
            List<Rectangle> tempList = new List<Rectangle>();
            tempList.AddRange(rectList);
            tempList.AddRange(newRectList);

            float offset = (averageWidth + averageHeight) / 2f;

            Rectangle nearZero;
            bool hasNearLeftZero = RectNeighBour.hasNeighbourLeft(tempList, curRect, offset*3, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }

            hasNearLeftZero = RectNeighBour.hasNeighbourRight(tempList, curRect, offset*3, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }


            return new Rectangle(1, 1, -1, -1);

        }

        /// <summary>
        /// Returns the first remaining rectangle whose Y, or a substitute Y, lies within yValve of
        /// the Y of any row member. The rectangle itself is returned, never its neighbour.
        /// Comparing against every member lets the row grow in steps. Rectangle(-1, -1, 0, 0) means
        /// nothing matched.
        /// </summary>
        private Rectangle getNextRectInRow(List<Rectangle> rectList, List<Rectangle> newRowRectList, float yValve,float averageWidth,float averageHeight)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle oriRect = rectList[i];
                Rectangle title = new Rectangle(oriRect.X, oriRect.Y, oriRect.Width, oriRect.Height);

                // Boxes under half averageHeight tall, or under a third of averageHeight wide, are
                // judged by a horizontal neighbour's Y. With averageHeight 40, a 15-pixel-tall box
                // takes the Y of the box beside it.
                if (oriRect.Height < averageHeight/2 || oriRect.Width < averageHeight/3) // 这种中心可能没有在行中，找下周围的
                {

                        Rectangle eachNewRect1 = getHorizonNeighbour(rectList, newRowRectList, oriRect, averageWidth, averageHeight);
                        // Only a found neighbour, marked by positive width, replaces the Y;
                        // otherwise the box is compared at its own position.
                        if (eachNewRect1.Width > 0)
                        {
                            title.Y = eachNewRect1.Y;
                        }

                }

                for (int j = 0; j < newRowRectList.Count; j++)
                {
                    Rectangle anotherRect = newRowRectList[j];
                    float dx = Math.Abs(anotherRect.X - title.X);
                    float dy = Math.Abs(anotherRect.Y - title.Y);


                    if (dy <= yValve)
                    {
                        return oriRect;
                    }


                }
            }

            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// x相差不多的
        /// </summary>
        private Rectangle getNextRectInCol(List<Rectangle> rectList, List<Rectangle> newColRectList, float xValve, float averageWidth, float averageHeight)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle oriRect = rectList[i];
                Rectangle title = new Rectangle(oriRect.X, oriRect.Y, oriRect.Width, oriRect.Height);
                // Boxes narrower than half averageWidth take a vertical neighbour's X for the
                // comparison. With averageWidth 40, anything under 20 wide is aligned by the box
                // above or below it.
                if (oriRect.Width < averageWidth / 2)
                {
                    Rectangle eachNewRect = getVerticalNeighbour(rectList, newColRectList, oriRect, averageWidth, averageHeight);
                    if (eachNewRect.Width > 0)
                    {
                        title.X = eachNewRect.X;
                    }
                }

                for (int j = 0; j < newColRectList.Count; j++)
                {
                    Rectangle anotherRect = newColRectList[j];
                    float dx = Math.Abs(anotherRect.X - title.X);
                    float dy = Math.Abs(anotherRect.Y - title.Y);


                    if (dx <= xValve)
                    {
                        return oriRect;
                    }


                }
            }

            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// Picks the first rectangle whose width and height ratios to the averages both lie
        /// strictly between 0.8 and 1.2. With averages 40 by 50, a 44 by 48 box passes with 1.1 and
        /// 0.96, while a 50 by 50 box fails with 1.25. Zero averages give infinite or NaN ratios,
        /// so none pass and Rectangle(-1, -1, 0, 0) is returned.
        /// </summary>
        private Rectangle findFirstNotShortAndThinRect(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                float ratioWidth = rect.Width / averageWidth;
                float ratioHeight = rect.Height / averageHeight;
                if (
                    ratioWidth < 1.2 && ratioWidth > 0.8
                    && ratioHeight < 1.2 && ratioHeight > 0.8
                    )
                {
                    return rect;
                }
            }

            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// Ignores the averages and returns the first rectangle. An empty list makes the indexer
        /// throw ArgumentOutOfRangeException.
        /// </summary>
        private Rectangle findFirstNotShortAndThinRect_english(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            

            return rectList[0];
        }

        /// <summary>
        /// Draws a 3-pixel green outline of rect onto the PictureBox image and refreshes the
        /// control so the step shows at once. The Graphics and Pen are disposed after drawing.
        /// </summary>
        private void drawRect(Rectangle rect)
        {
            if (picBox != null)
            {
                Pen greenPen = new Pen(Color.Green);
                greenPen.Width = 3.0F;

                Graphics g = Graphics.FromImage(picBox.Image);
                g.DrawRectangle(greenPen, rect);
                picBox.Refresh();
                g.Dispose();
                greenPen.Dispose();
            }
        }

        // 横的
        private List<Rectangle> getRow(ref List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> newRow = new List<Rectangle>();
            // A null or empty list returns an empty row and leaves the list unchanged.
            if (rectList == null || rectList.Count == 0)
            {
                return newRow;
            }

            // 首先从list中查找中标准rect size的
            Rectangle firstRect = findFirstNotShortAndThinRect(rectList, averageWidth, averageHeight);

            // A typical-size seed is preferred and is outlined on the display. Otherwise the first
            // remaining rectangle seeds the row, so every call removes something. X >= 0
            // identifies a found seed, which relies on non-negative coordinates.
            if (firstRect.X >= 0)
            {
                newRow.Add(firstRect);
                // Remove deletes the first rectangle equal by value, so duplicates leave the list
                // one per pick.
                rectList.Remove(firstRect);

                drawRect(firstRect);
            }
            else
            {
                firstRect = rectList[0];
                newRow.Add(firstRect);
                rectList.Remove(firstRect);

            }

            // 然后根据第一个算其
            while (true)
            {
                // The Y tolerance is averageHeight scaled by Const.rowOffsetRate. The loop ends at
                // the first pass that finds no match.
                Rectangle neighbour = getNextRectInRow(rectList, newRow,averageHeight * Const.rowOffsetRate,averageWidth,averageHeight);

                if (neighbour.X >= 0)
                {
                    rectList.Remove(neighbour);
                    newRow.Add(neighbour);

                    drawRect(neighbour);
                }
                else
                {
                    return newRow;
                }
            }
        }

        // 竖的
        private List<Rectangle> getCol(ref List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> newCol = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
            {
                return newCol;
            }

            // Mirror of getRow for columns, with a tolerance of averageWidth times
            // Const.colOffsetRate and no drawing.
            Rectangle firstRect = findFirstNotShortAndThinRect(rectList,averageWidth, averageHeight);

            if (firstRect.X >= 0)
            {
                newCol.Add(firstRect);
                rectList.Remove(firstRect);

            }
            else
            {
                firstRect = rectList[0];
                newCol.Add(firstRect);
                rectList.Remove(firstRect);
            }

            while (true)
            {
                Rectangle neighbour = getNextRectInCol(rectList, newCol, averageWidth * Const.colOffsetRate,averageWidth,averageHeight);
                if (neighbour.X >= 0)
                {
                    rectList.Remove(neighbour);
                    newCol.Add(neighbour);
                }
                else
                {
                    return newCol;
                }
            }
        }

        /// <summary>
        /// Seeds a column with the first remaining rectangle, then repeatedly moves in the first
        /// rectangle whose X is within 5 of the column's current average X. The average is
        /// recomputed after every addition, so the accepted window follows the column: members at X
        /// 100 and 110 average 105, which admits X from 100 to 110.
        /// </summary>
        private List<Rectangle> getColOld(ref List<Rectangle> rectList)
        {
            List<Rectangle> newCol = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
            {
                return newCol;
            }

            newCol.Add(rectList[0]);
            rectList.RemoveAt(0);

            while (true)
            {
                float x = RectStatistic.getAverageX(newCol);

                Rectangle rect = getRect(rectList, x, 5);

                if (rect.X >= 0)
                {
                    rectList.Remove(rect);
                    newCol.Add(rect);
                }
                else
                {
                    return newCol;
                }
            }
        }

        /// <summary>
        /// Linear search for the first rectangle whose X is within valve of x, inclusive;
        /// Rectangle(-1, -1, 0, 0) means none.
        /// </summary>
        private Rectangle getRect(List<Rectangle> list, float x, float valve)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Rectangle rect = list[i];
                float dx = Math.Abs(rect.X - x);
                if (dx <= valve)
                {
                    return rect;
                }
            }

            return new Rectangle(-1, -1, 0, 0);
        }
    }
}
