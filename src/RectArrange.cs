/*
 * Groups loose rectangles into ordered rows or columns, and tests whether such groups overlap
 * vertically. Each arrange method copies the rectangles of positive size and then repeatedly pulls
 * one group out of that working list. It seeds the group with a rectangle near the average size,
 * or else the first one, and grows it with any remaining rectangle close enough to a member. It
 * then sorts the members and re-sorts the whole result. Before matching, small rectangles borrow a
 * neighbour's Y or X through the RectNeighBour checks. An optional PictureBox, set through
 * setPicBox, gets green outlines of rectangles as row building picks them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectArrange
    {
        /// <summary>
        /// Returns true when the groups overlap vertically. Each group becomes one rectangle
        /// through RectCombine.combineRect, the results are ordered by RectSort.sortByY_Ascend, and
        /// overlap means a bottom edge (Y + Height) goes past the next rectangle's Y. Example: A at
        /// Y 10 with Height 30 ends at 40 and B starts at Y 35, so 40 &gt; 35 and the result is
        /// true. With zero or one group the loop never runs and the result is false.
        /// </summary>
        public static bool needPlain(List<List<Rectangle>> arrangeList)
        {
            List<Rectangle> allRectList = new List<Rectangle>();
            //列 或行的坐标取平均值，排序，只要有一个比后面的大，说明有交叉，需要全盘分析
            for (int i = 0; i < arrangeList.Count; i++)
            {
                Rectangle rect = RectCombine.combineRect(arrangeList[i]);
                allRectList.Add(rect);
            }
            // Only neighbouring pairs are compared below, so the check depends on this order.
            allRectList = RectSort.sortByY_Ascend(allRectList);
            for (int i = 0; i < allRectList.Count - 1; i++)
            {
                Rectangle rect = allRectList[i];
                Rectangle rect2 = allRectList[i + 1];
                if (rect.Y + rect.Height > rect2.Y)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Optional display target; while it is null every drawRect(Rectangle) call does nothing.
        /// </summary>
        private System.Windows.Forms.PictureBox picBox=null;
        public void setPicBox(System.Windows.Forms.PictureBox pbox)
        {
            picBox = pbox;
        }

        /// <summary>
        /// Row count is the number of groups and column count is the size of the largest group.
        /// Example: groups of 3, 5 and 2 rectangles give row 3 and col 5. An empty list gives 0 and
        /// 0.
        /// </summary>
        public void getRowAndCol(List<List<Rectangle>> arrangeList, out int row, out int col)
        {
            row = arrangeList.Count;
            col = 0;
            for (int j = 0; j < row; j++)
            {
                List<Rectangle> list1 = arrangeList[j];
                if (list1.Count > col)
                {
                    col = list1.Count;
                }
            }
        }
        /// <summary>
        /// Splits rectList1 into columns when oldChinese is true, otherwise into rows. The caller's
        /// list is not changed, because rectangles are copied into a working list first. Each loop
        /// pass removes one whole group from the working list, so the loop ends once every
        /// rectangle is placed. Columns are sorted by ascending Y inside and ordered by descending
        /// average X. Rows are sorted by ascending X inside and ordered by ascending average Y. The
        /// full result is re-sorted after each group is added.
        /// </summary>
        public List<List<Rectangle>> arrangeRect(List<Rectangle> rectList1, float averageWidth, float averageHeight,bool oldChinese)
        {
            List<Rectangle> rectList = new List<Rectangle>();
            for (int j = 0; j < rectList1.Count; j++)
            {
                Rectangle rect1 = rectList1[j];
                // Rectangles with zero or negative width or height are dropped here and never
                // appear in the output.
                if (rect1.Width > 0 && rect1.Height > 0)
                {
                    rectList.Add(rect1);
                }
            }
            List<List<Rectangle>> resultRowList = new List<List<Rectangle>>();
            while (rectList.Count > 0)
            {
                if (oldChinese)
                {
                    List<Rectangle> rowList = getCol(ref rectList,averageWidth,averageHeight);
                    rowList = sortElementInCol(rowList,true);
                    resultRowList.Add(rowList);
                    resultRowList = sortCol(resultRowList);
                }
                else
                {
                    List<Rectangle> rowList = getRow(ref rectList, averageWidth, averageHeight);
                    rowList = sortElementInCol(rowList,false);
                    resultRowList.Add(rowList);
                    resultRowList = sortRow(resultRowList);
                }           
            }
            return resultRowList;
        }
        /// <summary>
        /// Row-only variant. Each row comes from getRow_English, which groups by vertical distance
        /// alone, and is sorted by X. insertBlank then pads every wide horizontal gap with a blank
        /// rectangle. Rows are ordered by ascending average Y.
        /// </summary>
        public List<List<Rectangle>> arrangeRect_English(List<Rectangle> rectList1, float averageWidth, float averageHeight)
        {
            List<Rectangle> rectList = new List<Rectangle>();
            for (int j = 0; j < rectList1.Count; j++)
            {
                Rectangle rect1 = rectList1[j];
                if (rect1.Width > 0 && rect1.Height > 0)
                {
                    rectList.Add(rect1);
                }
            }
            List<List<Rectangle>> resultRowList = new List<List<Rectangle>>();
            while (rectList.Count > 0)
            {
                List<Rectangle> rowList = getRow_English(ref rectList, averageWidth, averageHeight);
                rowList = sortElementInCol(rowList,false);
                // Blanks are inserted after sorting because insertBlank compares only neighbouring
                // entries, which must already be in X order.
                rowList = insertBlank(rowList, averageWidth);
                resultRowList.Add(rowList);
                resultRowList = sortRow(resultRowList);
            }
            return resultRowList;
        }

        /// <summary>
        /// Inserts blank rectangles into wide gaps of a row sorted by X. Each scan checks
        /// neighbouring pairs with RectDistance.calYOverLapRectXDistance. The first gap wider than
        /// two thirds of averageWidth gets a blank, and the scan restarts from the start because
        /// the list has just changed. The loop stops after a pass that inserts nothing. The list is
        /// changed in place and also returned.
        /// </summary>
        private List<Rectangle> insertBlank(List<Rectangle> row,float averageWidth)
        {
            bool found = true;
            while (found)
            {
                found = false;
                for (int j = 0; j < row.Count - 1; j++)
                {
                    Rectangle rect1 = row[j];
                    Rectangle rect2 = row[j + 1];
                    float distance = RectDistance.calYOverLapRectXDistance(rect1, rect2);
                    // Example: averageWidth 30 gives a threshold of 20. A gap of 26 inserts a
                    // blank 22 wide at rect1.X + rect1.Width + 2, which leaves 2 pixels clear on
                    // each side.
                    if (distance > averageWidth * 2 / 3)
                    {
                        int x = rect1.X + rect1.Width + 2;
                        int y = rect1.Y ;
                        Rectangle blankRect = new Rectangle(x, y, (int)(distance-4), 100000);
                        row.Insert(j + 1, blankRect);
                        found = true;
                        break;
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// Exchange sort in place: ascending Y when sortOnYCoord is true, else ascending X. Each
        /// pair (i, j) with j &gt; i is swapped when out of order, so after pass i position i holds
        /// the smallest remaining key. It takes O(n²) steps and is not stable, so equal keys may
        /// change order.
        /// </summary>
        private List<Rectangle> sortElementInCol(List<Rectangle> col,bool sortOnYCoord)
        {
            for (int i = 0; i < col.Count; i++)
            {
                for (int j = i + 1; j < col.Count; j++)
                {
                    Rectangle rect1 = col[i];
                    Rectangle rect2 = col[j];
                    if (sortOnYCoord)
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
        /// Orders columns by descending RectStatistic.getAverageX, so the right-most column comes
        /// first. It uses the same O(n²) exchange pattern and recomputes both averages for every
        /// pair.
        /// </summary>
        private List<List<Rectangle>> sortCol(List<List<Rectangle>> colList)
        {
            for (int i = 0; i <= colList.Count - 1; i++)
            {
                for (int j = i + 1; j <= colList.Count - 1; j++)
                {
                    List<Rectangle> row1 = colList[i];
                    float averageX1 = RectStatistic.getAverageX(row1);
                    List<Rectangle> row2 = colList[j];
                    float averageX2 = RectStatistic.getAverageX(row2);
                    if (averageX1 < averageX2)
                    {
                        colList[i] = row2;
                        colList[j] = row1;
                    }
                }
            }
            return colList;
        }
        /// <summary>
        /// Orders rows by ascending RectStatistic.getAverageY, top row first, with the same
        /// exchange pattern.
        /// </summary>
        private List<List<Rectangle>> sortRow(List<List<Rectangle>> rowList)
        {
            for (int i = 0; i <= rowList.Count - 1; i++)
            {
                for (int j = i + 1; j <= rowList.Count - 1; j++)
                {
                    List<Rectangle> row1 = rowList[i];
                    float averageY1 = RectStatistic.getAverageY(row1);
                    List<Rectangle> row2 = rowList[j];
                    float averageY2 = RectStatistic.getAverageY(row2);
                    if (averageY1 > averageY2)
                    {
                        rowList[i] = row2;
                        rowList[j] = row1;
                    }
                }
            }
            return rowList;
        }
        /// <summary>
        /// Picks the rectangle with the smallest RectDistance.calDistance to curRect, from both
        /// lists. Only rectangles whose width and height each exceed 0.66 of the averages take
        /// part. minDistance starts at 10000, so a candidate must be closer than that. If none is,
        /// the result is new Rectangle() and minDistance stays 10000. Only a strictly smaller
        /// distance replaces the best, so on ties rectList entries win over newRectList entries.
        /// </summary>
        private static Rectangle getNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect, out double minDistance, float averageWidth, float averageHeight)
        {
            minDistance = 10000;
            Rectangle minDRect = new Rectangle();
            for (int j = 0; j < rectList.Count; j++)
            {
                Rectangle rect = rectList[j];
                if (rect.Width > averageWidth * 0.66 && rect.Height > averageHeight * 0.66)
                {
                    double distance = RectDistance.calDistance(curRect, rect);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        minDRect = rect;
                    }
                }
            }
            for (int j = 0; j < newRectList.Count; j++)
            {
                Rectangle rect = newRectList[j];
                if (rect.Width > averageWidth * 0.66 && rect.Height > averageHeight * 0.66)
                {
                    double distance = RectDistance.calDistance(curRect, rect);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        minDRect = rect;
                    }
                }
            }

            return minDRect;
        }
        /// <summary>
        /// Looks for a neighbour above curRect, then below, among the remaining and already grouped
        /// rectangles together. It passes 3 × averageWH and averageWH to the RectNeighBour checks.
        /// Example: averageWidth 20 and averageHeight 40 give averageWH 30 and a first argument of
        /// 90. When neither side has one, the result (1, 1, -1, -1) has negative width, which
        /// callers detect with Width &gt; 0.
        /// </summary>
        private static Rectangle getVerticalNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect,  float averageWidth, float averageHeight)
        {
            List<Rectangle> allRectList = new List<Rectangle>();
            allRectList.AddRange(rectList);
            allRectList.AddRange(newRectList);

            float averageWH = (averageWidth + averageHeight) / 2f;
            Rectangle rect ;
            bool found = RectNeighBour.hasNeighbourTop(allRectList, curRect, 3 * averageWH, averageWH, out rect);
            if (found)
            {
                return rect;
            }
            else
            {
                found = RectNeighBour.hasNeighbourBottom(allRectList, curRect, 3 * averageWH, averageWH, out rect);
                if (found)
                {
                    return rect;
                }
                else
                {
                    return new Rectangle(1, 1, -1, -1);
                }
            }
        }
        /// <summary>
        /// Same as getVerticalNeighbour but checks left, then right, with 1 × averageWH as the
        /// first argument. Left wins when both sides have a neighbour.
        /// </summary>
        private static Rectangle getHorizonNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect,  float averageWidth, float averageHeight)
        {
            List<Rectangle> allRectList = new List<Rectangle>();
            allRectList.AddRange(rectList);
            allRectList.AddRange(newRectList);

            float averageWH = (averageWidth + averageHeight) / 2f;
            Rectangle rect ;
            bool found = RectNeighBour.hasNeighbourLeft(allRectList,curRect, 1 * averageWH, averageWH, out rect);
            if (found)
            {
                return rect;
            }
            else
            {
                found = RectNeighBour.hasNeighbourRight(allRectList,curRect,1*averageWH, averageWH, out rect);
                if (found)
                {
                    return rect;
                }
                else
                {
                    return new Rectangle(1, 1, -1, -1);
                }
            }
        }
        /// <summary>
        /// Returns the first remaining rectangle that fits the row being built, or (-1, -1, 0, 0);
        /// callers test X &gt;= 0 to tell the two apart. A candidate fits when its top is within
        /// yValve and its X within 4 × averageWidth of any member, not just the last one. A row can
        /// therefore grow in either direction.
        /// </summary>
        private Rectangle getNextRectInRow(List<Rectangle> rectList, List<Rectangle> newRowRectList, float yValve,float averageWidth,float averageHeight)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                Rectangle calRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                //高度小于于平均高的一半，或者宽度小于平均高的1/3，可能是标点符号，有可能会因为噪点，导致高度调到很高，这里需要调整高度到相邻的标点符号上
                if (rect.Height < averageHeight/2f || rect.Width < averageHeight / 3f)
                {
                    // Example: with averageHeight 40, a rectangle under 20 high or under about
                    // 13.3 wide counts as small. Only calRect takes the neighbour's Y. rect itself
                    // is returned, so the caller's Remove matches the stored value.
                    Rectangle nearest = getHorizonNeighbour(rectList, newRowRectList, rect, averageWidth,averageHeight);
                    if (nearest.Width > 0)
                    {
                        calRect.Y = nearest.Y;
                    }
                }
                for (int j = 0; j < newRowRectList.Count; j++)
                {
                    Rectangle newRect = newRowRectList[j];

                    float xDistance =Math.Abs(newRect.X-calRect.X);
                    float yDistance = Math.Abs(newRect.Y  - calRect.Y );
                    // Example: averageWidth 30 lets a candidate join members up to 120 away in X.
                    if (yDistance <= yValve && xDistance <= averageWidth * 4)
                    {
                        return rect;
                    }
                }
            }
            return new Rectangle(-1, -1, 0, 0);
        }
        /// <summary>
        /// English variant. Only rectangles lower than half of averageHeight borrow a horizontal
        /// neighbour's Y. A candidate fits on vertical distance alone, with no limit on X distance.
        /// </summary>
        private Rectangle getNextRectInRow_English(List<Rectangle> rectList, List<Rectangle> newRowRectList, float yValve,float averageWidth,float averageHeight)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                Rectangle calRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                if (rect.Height < averageHeight / 2f)
                {
                    Rectangle nearest = getHorizonNeighbour(rectList, newRowRectList, rect, averageWidth, averageHeight);
                    if (nearest.Width > 0)
                    {
                        calRect.Y = nearest.Y;
                    }

                }
                for (int j = 0; j < newRowRectList.Count; j++)
                {
                    Rectangle newRect = newRowRectList[j];

                    float xDistance = Math.Abs(newRect.X - calRect.X);
                    float yDistance = Math.Abs(newRect.Y - calRect.Y);
                    if (yDistance <= yValve)
                    {
                        return rect;
                    }
                }
            }
            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// Column counterpart of getNextRectInRow. A rectangle narrower than half of averageWidth
        /// takes a vertical neighbour's X into calRect. The first remaining rectangle whose X is
        /// within xValve of any column member is returned, or (-1, -1, 0, 0) when none is.
        /// </summary>
        private Rectangle getNextRectInCol(List<Rectangle> rectList, List<Rectangle> newColRectList, float xValve, float averageWidth, float averageHeight)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                Rectangle calRect = new Rectangle(rect.X, rect.Y, rect.Width, rect.Height);
                if (rect.Width < averageWidth /2f)
                {
                    Rectangle nearest =getVerticalNeighbour(rectList, newColRectList,rect , averageWidth, averageHeight);
                    if (nearest.Width > 0)
                    {
                        calRect.X = nearest.X;
                    }
                }
                for (int j = 0; j < newColRectList.Count; j++)
                {
                    Rectangle newRect = newColRectList[j];

                    float xDistance = Math.Abs(newRect.X - calRect.X);
                    float yDistance = Math.Abs(newRect.Y  - calRect.Y);
                        if (xDistance <= xValve)
                        {
                            return rect;
                        }
                }
            }
            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// Picks the first rectangle whose width and height both lie strictly between 0.8 and 1.2
        /// times the averages. Example: with averageWidth 30 the width must be above 24 and below
        /// 36. If an average is zero the ratios become infinity or NaN and no test passes. The (-1,
        /// -1, 0, 0) result then makes the caller fall back to the first rectangle.
        /// </summary>
        private Rectangle findFirstNotShortAndThinRect(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                float xRate = (float)rect.Width / (float)averageWidth;
                float yRate = (float)rect.Height / (float)averageHeight;
                if (xRate < 1.2 && xRate > 0.8 && yRate < 1.2 && yRate > 0.8)
                {
                    return rect;
                }
            }
            return new Rectangle(-1,-1,0,0);
        }
        /// <summary>
        /// Returns the first element with no size test. It throws on an empty list, which
        /// getRow_English rules out before calling.
        /// </summary>
        private Rectangle findFirstNotShortAndThinRect_english(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
                Rectangle rect = rectList[0];
                return rect;
        }
        /// <summary>
        /// Draws a 3-pixel green outline straight onto the PictureBox's current image and refreshes
        /// the control, so the picked rectangle shows at once. Nothing happens unless setPicBox
        /// supplied a box.
        /// </summary>
        private void drawRect(Rectangle rect)
        {
            if (picBox != null)
            {
                System.Drawing.Pen p = new Pen(Color.Green);
                p.Width = 3;
                Graphics g = Graphics.FromImage(picBox.Image);
                g.DrawRectangle(p, rect);
                picBox.Refresh();
                g.Dispose();
                p.Dispose();
            }
        }
        /// <summary>
        /// Renders a 2000 by 2000 image with a black background and rect's text at the top left.
        /// rectList is outlined white and neighbourList red. rect is filled green and neighbour
        /// yellow last, so they stay on top. The file name joins a timestamp and a new GUID, so
        /// successive saves get distinct names.
        /// </summary>
        private static void  drawRect(Rectangle rect,Rectangle neighbour, List<Rectangle> neighbourList, List<Rectangle> rectList)
        {
            Bitmap bitmap = new Bitmap(2000,2000);
            Graphics g = Graphics.FromImage(bitmap);
            g.FillRectangle(new SolidBrush(Color.Black), new Rectangle(0, 0, 2000, 2000));
            g.DrawString(rect.ToString(), new Font("宋体", 64), new SolidBrush(Color.White), new Point(0, 0));
            Pen pen1 = new Pen(Color.Red);
            Pen pen2 = new Pen(Color.Green);
            Pen pen3 = new Pen(Color.Yellow);
            Pen pen4 = new Pen(Color.White);
            for (int i = 0; i < rectList.Count; i++)
            {
                g.DrawRectangle(pen4, rectList[i]);
            }
            for (int i = 0; i < neighbourList.Count; i++)
            {
                g.DrawRectangle(pen1, neighbourList[i]);
            }
            g.FillRectangle(new SolidBrush(Color.Green), rect);
            g.FillRectangle(new SolidBrush(Color.Yellow), neighbour);
            bitmap.Save(@"d:\temp\rectArrange"+DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss-ffff")+Guid.NewGuid().ToString()+".jpg");
        }
        /// <summary>
        /// Removes one row from rectList and returns it. The seed is the first near-average
        /// rectangle, which is drawn, or else the first rectangle. getNextRectInRow is then called
        /// until it reports no match, and each hit moves from rectList to row. Hits are compared
        /// with every member, so the row grows by chaining. List.Remove uses Rectangle value
        /// equality, so with duplicates each call takes one equal copy.
        /// </summary>
        private List<Rectangle> getRow(ref List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> row = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
                return row;
            Rectangle rect = findFirstNotShortAndThinRect(rectList, averageWidth, averageHeight);
            if (rect.X >= 0)
            {
                row.Add(rect);
                rectList.Remove(rect);
                drawRect(rect);
            }
            else
            {
                rect = rectList[0];
                row.Add(rect);
                rectList.Remove(rect);
            }
            while (true)
            {
                // The vertical tolerance is averageHeight scaled by DllConst.Const.rowOffsetRate.
                Rectangle nextRect = getNextRectInRow(rectList, row, averageHeight*DllConst.Const.rowOffsetRate, averageWidth, averageHeight);
                if (nextRect.X >= 0)
                {
                    rectList.Remove(nextRect);
                    row.Add(nextRect);
                }
                else
                {
                    return row;
                }
            }
        }
        /// <summary>
        /// English row extraction. The seed is the first rectangle, the vertical tolerance is
        /// averageHeight itself, and every added rectangle is drawn.
        /// </summary>
        private List<Rectangle> getRow_English(ref List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> row = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
                return row;
            Rectangle rect = findFirstNotShortAndThinRect_english(rectList, averageWidth, averageHeight);
            if (rect.X >= 0)
            {
                row.Add(rect);
                rectList.Remove(rect);
                drawRect(rect);
            }
            else
            {
                rect = rectList[0];
                row.Add(rect);
                rectList.Remove(rect);
            }
            while (true)
            {
                Rectangle nextRect = getNextRectInRow_English(rectList, row, averageHeight, averageWidth, averageHeight);
                if (nextRect.X >= 0)
                {
                    rectList.Remove(nextRect);
                    row.Add(nextRect);
                    drawRect(nextRect);
                }
                else
                {
                    return row;
                }
            }
        }

        /// <summary>
        /// Column counterpart of getRow. It seeds with a near-average rectangle or the first one.
        /// It then adds rectangles whose X lies within averageWidth × DllConst.Const.colOffsetRate
        /// of any member. Nothing is drawn.
        /// </summary>
        private List<Rectangle> getCol(ref List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> col = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
                return col;
            Rectangle rect = findFirstNotShortAndThinRect(rectList, averageWidth, averageHeight);
            if (rect.X >= 0)
            {
                col.Add(rect);
                rectList.Remove(rect);
            }
            else
            {
                rect = rectList[0];
                col.Add(rect);
                rectList.Remove(rect);
            }
            while (true)
            {
                Rectangle nextRect = getNextRectInCol(rectList, col, averageWidth*DllConst.Const.colOffsetRate,averageWidth,averageHeight);
                if (nextRect.X >= 0)
                {
                    rectList.Remove(nextRect);
                    col.Add(nextRect);
                }
                else
                {
                    return col;
                }
            }
        }
        /// <summary>
        /// Builds a column from the first rectangle. It then repeatedly takes the first remaining
        /// rectangle whose X is within 5 of the column's current average X. The average is
        /// recomputed after each addition, so the accepted band follows the column.
        /// </summary>
        private List<Rectangle> getColOld(ref List<Rectangle> rectList)
        {
            List<Rectangle> row = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
                return row;
            row.Add(rectList[0]);
            rectList.RemoveAt(0);
            while (true)
            {
                float averageX = RectStatistic.getAverageX(row);
                Rectangle nextRect = getRect(rectList, averageX, 5);
                if (nextRect.X >= 0)
                {
                    rectList.Remove(nextRect);
                    row.Add(nextRect);
                }
                else
                {
                    return row;
                }
            }
        }
        /// <summary>
        /// Linear search for the first rectangle with |X - x| &lt;= valve, otherwise (-1, -1, 0,
        /// 0). Example: x 100 and valve 5 accept X from 95 to 105.
        /// </summary>
        private Rectangle getRect(List<Rectangle> list, float x, float valve)
        {
            for (int i = 0; i < list.Count; i++)
            {
                Rectangle rect = list[i];
                float tempdistance = Math.Abs(rect.X - x);
                if (tempdistance <= valve)
                {
                    return rect;
                }
            }
            return new Rectangle(-1, -1, 0, 0);
        }
    }
}
