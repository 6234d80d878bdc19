/*
 * Groups character rectangles into reading lines. Normally these are rows ordered top to bottom,
 * each read left to right. With oldChinese they are columns ordered right to left, each read top
 * to bottom. arrangeRect drives the work by calling getRow or getCol, which take a seed out of a
 * shared working list and keep moving in any remaining rectangle that lines up with a member of
 * the growing line, until the list is empty. Each finished line is ordered internally, then the
 * lines are ordered against each other. needPlain and getRowAndCol inspect an arranged result
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DllRectCollectionUtil;
using DllConst;
using System.Windows.Forms;
using DllDebugHelper;
using DllDetailRect;
using DllGetPara;

namespace Rect
{
    /// <summary>
    /// The only instance field is picBox, so arrangeRect builds every result from its arguments
    /// alone.
    /// </summary>
    public class RectArrangeForAnalysisGoogleResult
    {
        PictureBox picBox;

        /// <summary>
        /// Returns true when the boxes of the arranged lines overlap vertically. Each line is
        /// reduced by RectCombine.combineRect to one rectangle, the boxes are sorted by Y, and each
        /// is checked against the next. A box spanning Y 0 to 50 followed by one starting at Y 45
        /// gives 50 &gt; 45, so the result is true. With zero or one line there is no pair and the
        /// result is false.
        /// </summary>
        public static bool needPlain(List<List<Rectangle>> arrangeList)
        {
            List<Rectangle> list = new List<Rectangle>();
            for (int i = 0; i < arrangeList.Count; i++)
            {
                Rectangle rect = RectCombine.combineRect(arrangeList[i]);
                list.Add(rect);
            }

            list = RectSort.sortByY_Ascend(list);

            for (int i = 0; i < list.Count - 1; i++)
            {
                Rectangle preline = list[i];
                Rectangle nextline = list[i + 1];
                // Only neighbours in sorted order are compared. A box whose bottom equals the next
                // box's top does not count as overlap.
                if (preline.Y + preline.Height > nextline.Y)
                {
                    return true;
                }
            }

            return false;
        }

        

        public void setPicBox(PictureBox pbox)
        {
            this.picBox = pbox;
        }

        /// <summary>
        /// Returns the number of lines as row and the length of the longest line as col. Lines of
        /// 3, 5 and 2 rectangles give row 3 and col 5, and an empty list gives 0 and 0.
        /// </summary>
        public void getRowAndCol(List<List<Rectangle>> arrangeList, out int row, out int col)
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
        /// Rectangles with zero or negative width or height are dropped first. averageWidth and
        /// averageHeight set the size tolerances used when seeding a line and when deciding which
        /// rectangles join it.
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
            // Each getRow or getCol call removes at least its seed from rectList. The list
            // therefore shrinks on every pass, and the loop ends once every rectangle belongs to
            // some line.
            while (rectList.Count > 0)
            {
                if (oldChinese)
                {
                    List<Rectangle> col = getCol(ref rectList, averageWidth, averageHeight);
                    // Columns are ordered top to bottom by Y.
                    col = sortElementInCol(col, true);
                    arrangeList.Add(col);
                }
                else
                {
                    List<Rectangle> row = getRow(ref rectList, averageWidth, averageHeight);
                    // Rows are ordered left to right by X.
                    row = sortElementInCol(row, false);
                    arrangeList.Add(row);
                }
            }

            // Lines are ordered once, after all are built. Columns go by falling average X, so the
            // rightmost comes first, and rows go by rising average Y.
            if (oldChinese)
            {
                arrangeList = sortCol(arrangeList);
            }
            else
            {
                arrangeList = sortRow(arrangeList);
            }

            return arrangeList;

        }

        /// <summary>
        /// 按纵坐标排序
        /// </summary>
        private List<Rectangle> sortElementInCol(List<Rectangle> col, bool sortOnYCoord)
        {

            // Exchange sort in place: after the inner loop for index i, position i holds the
            // smallest remaining Y, or the smallest X when sortOnYCoord is false. The same list
            // instance is returned.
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
        /// Orders columns by descending average X from RectStatistic.getAverageX, so a column
        /// averaging X 300 is placed before one averaging 120. The list is reordered in place and
        /// returned.
        /// </summary>
        private List<List<Rectangle>> sortCol(List<List<Rectangle>> colList)
        {
            for (int i = 0; i <= colList.Count - 1; i++)
            {
                for (int j = i + 1; j <= colList.Count - 1; j++)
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
        /// Orders rows by ascending average Y, topmost row first, reordering the list in place.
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
        /// 按最近的算斜角距离，返回最近的举行
        /// </summary>
        private static Rectangle getNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect, out double minDistance, float averageWidth, float averageHeight)
        {
            // minDistance starts at 10000, so a candidate farther than that by
            // RectDistance.calDistance is never picked. If nothing qualifies, the result is an
            // empty Rectangle and minDistance stays 10000.
            minDistance = 10000;
            Rectangle rect = new Rectangle();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle tempRect = rectList[i];
                // Only candidates larger than two thirds of the averages in both directions are
                // considered. With averageWidth 40, a candidate must be wider than 26.4.
                if (tempRect.Width > averageWidth * 0.66
                    && tempRect.Height > averageHeight * 0.66
                    )
                {
                    double distance = RectDistance.calDistance(curRect, tempRect);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        rect = tempRect;
                    }
                }

            }

            // The second list uses the same rule. A strictly smaller distance here replaces the
            // best from the first list, while a tie keeps the earlier one.
            for (int i = 0; i < newRectList.Count; i++)
            {
                Rectangle tempRect = newRectList[i];
                if (tempRect.Width > averageWidth * 0.66
                    && tempRect.Height > averageHeight * 0.66
                   )
                {
                    double distance = RectDistance.calDistance(curRect, tempRect);
                    if (distance < minDistance)
                    {
                        minDistance = distance;
                        rect = tempRect;
                    }
                }

            }

            return rect;
        }

        /// <summary>
        /// Searches the remaining and already grouped rectangles together, first for a neighbour
        /// above curRect and then below. It returns the first one RectNeighBour reports, passing
        /// offset*3 and offset, where offset is the mean of the two average sizes. When neither
        /// side has one, Rectangle(1, 1, -1, -1) is returned, its negative width marking "not
        /// found".
        /// </summary>
        private static Rectangle getVerticalNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect, float averageWidth, float averageHeight)
        {
            List<Rectangle> tempList = new List<Rectangle>();
            tempList.AddRange(rectList);
            tempList.AddRange(newRectList);

            float offset = (averageWidth + averageHeight) / 2f;

            Rectangle nearZero;
            bool hasNearLeftZero = RectNeighBour.hasNeighbourTop(tempList, curRect, offset * 3, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }


            hasNearLeftZero = RectNeighBour.hasNeighbourBottom(tempList, curRect, offset * 3, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }


            return new Rectangle(1, 1, -1, -1);

        }

        /// <summary>
        /// Horizontal counterpart of getVerticalNeighbour: it tries left before right, passes
        /// offset*1 and offset, and uses the same "not found" value.
        /// </summary>
        private static Rectangle getHorizonNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect, float averageWidth, float averageHeight)
        {
            List<Rectangle> tempList = new List<Rectangle>();
            tempList.AddRange(rectList);
            tempList.AddRange(newRectList);

            float offset = (averageWidth + averageHeight) / 2f;

            Rectangle nearZero;
            bool hasNearLeftZero = RectNeighBour.hasNeighbourLeft(tempList, curRect, offset * 1, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }

            hasNearLeftZero = RectNeighBour.hasNeighbourRight(tempList, curRect, offset * 1, offset, out nearZero);
            if (hasNearLeftZero)
            {
                return nearZero;
            }


            return new Rectangle(1, 1, -1, -1);

        }

        /// <summary>
        /// Returns the first remaining rectangle whose Y is within yValve of the Y of any rectangle
        /// already in the row. Because every member is compared, the row can grow in steps: with
        /// yValve 20, a box at Y 115 joins a row holding Y 100, and then a box at Y 130 joins
        /// through it. Rectangle(-1, -1, 0, 0) is returned when nothing matches, and callers test X
        /// &gt;= 0.
        /// </summary>
        private Rectangle getNextRectInRow(List<Rectangle> rectList, List<Rectangle> newRowRectList, float yValve)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle oriRect = rectList[i];
                Rectangle title = new Rectangle(oriRect.X, oriRect.Y, oriRect.Width, oriRect.Height);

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
        private Rectangle getNextRectInCol(List<Rectangle> rectList, List<Rectangle> newColRectList, float xValve)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle oriRect = rectList[i];
                Rectangle title = new Rectangle(oriRect.X, oriRect.Y, oriRect.Width, oriRect.Height);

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
        /// Picks the first rectangle whose width and height are both strictly between 0.8 and 1.2
        /// times the averages. With averages 40 by 50, a 36 by 62 box gives ratios 0.9 and 1.24 and
        /// is skipped. If an average is zero the ratios become infinite or NaN, no box passes, and
        /// Rectangle(-1, -1, 0, 0) is returned.
        /// </summary>
        private Rectangle findFirstNotShortAndThinRect(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                float ratioWidth = rect.Width / averageWidth;
                float ratioHeight = rect.Height / averageHeight;
                if (ratioWidth < 1.2 && ratioWidth > 0.8
                    && ratioHeight < 1.2 && ratioHeight > 0.8)
                {
                    return rect;
                }
            }

            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// Renders a debugging snapshot onto a 2000 by 2000 bitmap. The background is black with
        /// the text of rect at the top left, every rectangle in rectList is outlined white and
        /// neighbourList is outlined red. rect is then filled green and neighbour yellow on top.
        /// </summary>
        private static void drawRect(Rectangle rect, Rectangle neighbour, List<Rectangle> neighbourList, List<Rectangle> rectList)
        {
            Bitmap bmp = new Bitmap(2000, 2000);
            Graphics g = Graphics.FromImage(bmp);
            g.FillRectangle(new SolidBrush(Color.Black), new Rectangle(0, 0, 2000, 2000));

            g.DrawString(rect.ToString(), new Font("宋体", 64), new SolidBrush(Color.White), new Point(0, 0));

            

            Pen p = new Pen(Color.Red);
            Pen greenPen = new Pen(Color.Green);
            Pen yelloPen = new Pen(Color.Yellow);

            Pen writePen = new Pen(Color.White);
            for (int i = 0; i < rectList.Count; i++)
            {
                g.DrawRectangle(writePen, rectList[i]);
            }

            for (int i = 0; i < neighbourList.Count; i++)
            {
                g.DrawRectangle(p, neighbourList[i]);
            }

            g.FillRectangle(new SolidBrush(Color.Green), rect);
            g.FillRectangle(new SolidBrush(Color.Yellow), neighbour);

            // The file name joins a timestamp and a new GUID, so repeated calls within the same
            // tick do not overwrite each other.
            bmp.Save("d:\\temp\\rectArrange" + DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss-ffff") + Guid.NewGuid().ToString() + ".jpg");
        }

        // 横的
        private List<Rectangle> getRow(ref List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> newRow = new List<Rectangle>();
            // A null or empty list yields an empty row without touching the list. Otherwise
            // rectList is changed in place, and the caller relies on those removals.
            if (rectList == null || rectList.Count == 0)
            {
                return newRow;
            }

            // 首先从list中查找中标准rect size的
            Rectangle firstRect = findFirstNotShortAndThinRect(rectList, averageWidth, averageHeight);

            // A seed of typical character size is preferred. When none exists, the first remaining
            // rectangle seeds the row so every call still removes something. A found seed is
            // recognised by X >= 0, which relies on coordinates being non-negative.
            if (firstRect.X >= 0)
            {
                newRow.Add(firstRect);
                // Remove deletes the first rectangle equal by value, so duplicate boxes leave the
                // list one at a time.
                rectList.Remove(firstRect);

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
                // Each pass moves one matching rectangle into the row, with a tolerance of
                // averageHeight scaled by Const.rowOffsetRate. The method returns at the first
                // pass that finds no match.
                Rectangle neighbour = getNextRectInRow(rectList, newRow, averageHeight * Const.rowOffsetRate);
                if (neighbour.X >= 0)
                {
                    rectList.Remove(neighbour);
                    newRow.Add(neighbour);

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

            // Mirror of getRow for columns: same seed choice, then rectangles whose X is within
            // averageWidth times Const.colOffsetRate of any member are moved in until none match.
            Rectangle firstRect = findFirstNotShortAndThinRect(rectList, averageWidth, averageHeight);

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
                Rectangle neighbour = getNextRectInCol(rectList, newCol, averageWidth * Const.colOffsetRate);
                if (neighbour.X >= 0 )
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
    }
}
