/*
 * Groups rectangles into rows or columns with a fixed tolerance of 50 and no size averages, and
 * measures the rows. arrangeRectByRow and arrangeRectByCol copy the rectangles of positive size,
 * then repeatedly pull one group from that working list. The first remaining rectangle seeds each
 * group. A rectangle joins when its bottom edge (rows) or X (columns) is within 50 of a member's.
 * Rows end up right to left inside and top to bottom overall; columns end up top to bottom inside
 * and right to left overall.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectArrangeFamilyTreeGraphNode
    {
        /// <summary>
        /// Optional display target; added rectangles are outlined on it only after setPicBox has
        /// set it.
        /// </summary>
        private System.Windows.Forms.PictureBox picBox=null;
        public void setPicBox(System.Windows.Forms.PictureBox pbox)
        {
            picBox = pbox;
        }
      /// <summary>
      /// Largest absolute difference between consecutive entries. Example: 10, 40, 55 gives 30.
      /// With fewer than two entries the loop does not run and the result is -1.
      /// </summary>
      public static float getMaxRowDistance(List<float> list)
        {
            float maxRowDistance = -1;
            for(int i=0;i<list.Count-1;i++)
            {
                float float1 = (float)list[i];
                float float2 = (float)list[i + 1];
                float distance = Math.Abs(float1 - float2);
                if(distance>maxRowDistance)
                {
                    maxRowDistance = distance;
                }
            }
            return maxRowDistance;
        }
      /// <summary>
      /// For each group, computes the mean of its rectangles' bottom edges (Y + Height). Example:
      /// bottoms 50 and 60 give 55. Sums are kept as int and divided as float, so an empty group
      /// yields NaN.
      /// </summary>
      public List<float> getRowCoord(List<List<Rectangle>> arrangeList)
      {
          List<float> result = new List<float>();
          int count = arrangeList.Count;
          int aveY = 0;
          for (int i = 0; i < count; i++)
          {
              List<Rectangle> list1 = arrangeList[i];
              aveY = 0;
              for (int j = 0; j < list1.Count;j++ )
              {
                  Rectangle rect1 =list1[j];
                  aveY = aveY + rect1.Y + rect1.Height;
              }
              float fAveY = (float)aveY / list1.Count;
              result.Add(fAveY);
          }
          return result;
      }
      /// <summary>
      /// Group count and largest group size, e.g. groups of 4 and 6 give row 2 and col 6.
      /// </summary>
      public void getRowAndCol(List<List<Rectangle>> arrangeList,out int row,out int col)
      {
          row = arrangeList.Count;
          col = 0;
          for (int j = 0; j < row; j++)
          {
              List<Rectangle> list1 = arrangeList[j];
              if (list1.Count>col)
              {
                  col = list1.Count;
              }
          }
      }
        /// <summary>
        /// Row grouping. Each pass removes one row, sorts it by descending X and re-sorts all rows
        /// by ascending RectStatistic.getAverageY. Rectangles without positive width and height are
        /// dropped, and the input list is left unchanged.
        /// </summary>
        public List<List<Rectangle>> arrangeRectByRow(List<Rectangle> rectList1)
        {
            List<Rectangle> rectList=new List<Rectangle>();
            for(int j = 0; j < rectList1.Count; j++)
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
                {

                    List<Rectangle> rowList = getRow(ref rectList);
                    rowList = sortElementInRow(rowList);
                    resultRowList.Add(rowList);
                    resultRowList = sortRow(resultRowList);
                }             
            }
            return resultRowList;
        }
        /// <summary>
        /// Column grouping. Each pass removes one column, sorts it by ascending Y and re-sorts all
        /// columns by descending RectStatistic.getAverageX.
        /// </summary>
        public List<List<Rectangle>> arrangeRectByCol(List<Rectangle> rectList1)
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
                {

                    List<Rectangle> rowList = getCol(ref rectList);
                    rowList = sortElementInCol(rowList);
                    resultRowList.Add(rowList);
                    resultRowList = sortCol(resultRowList);
                }             
            }
            return resultRowList;
        }
        /// <summary>
        /// Exchange sort that swaps when the earlier X is smaller, giving descending X with the
        /// right-most rectangle first.
        /// </summary>
        private List<Rectangle> sortElementInRow(List<Rectangle> row)
        {
            for (int i = 0; i < row.Count; i++)
            {
                for (int j = i + 1; j < row.Count; j++)
                {
                    Rectangle rect1 = row[i];
                    Rectangle rect2 = row[j];
                    if (rect1.X < rect2.X)
                    {
                        row[i] = rect2;
                        row[j] = rect1;
                    }
                }
            }
            return row;
        }

        /// <summary>
        /// Exchange sort to ascending Y, top rectangle first; O(n²) and not stable.
        /// </summary>
        private List<Rectangle> sortElementInCol(List<Rectangle> col)
        {
            for (int i = 0; i < col.Count; i++)
            {
                for (int j = i + 1; j < col.Count; j++)
                {
                    Rectangle rect1 = col[i];
                    Rectangle rect2 = col[j];
                    if (rect1.Y > rect2.Y)
                    {
                        col[i] = rect2;
                        col[j] = rect1;
                    }
                }
            }
            return col;
        }
        /// <summary>
        /// Descending average X, right-most column first.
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
        /// Ascending average Y, top row first.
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
        /// Returns the first remaining rectangle whose bottom edge is within yValve of any row
        /// member's bottom, or (-1, -1, 0, 0). Example: a member ending at 200 and a candidate
        /// ending at 240 differ by 40, which is within a valve of 50.
        /// </summary>
        private Rectangle getNextRectInRow(List<Rectangle> rectList, List<Rectangle> newRowRectList, float yValve)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle curRect = rectList[i];
                for (int j = 0; j < newRowRectList.Count; j++)
                {
                    Rectangle rect = newRowRectList[j];
                    float distance = Math.Abs(rect.Y + rect.Height - curRect.Y - curRect.Height);
                    if (distance <= yValve)
                    {
                        return curRect;
                    }
                }
            }
            return new Rectangle(-1,-1,0,0);
        }
        /// <summary>
        /// Same search on left edges: returns the first remaining rectangle whose X is within
        /// xValve of any member's X.
        /// </summary>
        private Rectangle getNextRectInCol(List<Rectangle> rectList, List<Rectangle> newRowRectList, float xValve)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle curRect = rectList[i];
                for (int j = 0; j < newRowRectList.Count; j++)
                {
                    Rectangle rect = newRowRectList[j];
                    float distance = Math.Abs(rect.X - curRect.X );
                    if (distance <= xValve)
                    {
                        return curRect;
                    }
                }
            }
            return new Rectangle(-1, -1, 0, 0);
        }
        /// <summary>
        /// Despite its name this returns the first element unchecked, or (-1, -1, 0, 0) for an
        /// empty list.
        /// </summary>
        private Rectangle findFirstNotShortAndThinRect(List<Rectangle> rectList)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];

                return rect;
            }
            return new Rectangle(-1, -1, 0, 0);
        }
        /// <summary>
        /// Returns rectList[0] and throws on an empty list.
        /// </summary>
        private Rectangle findFirstNotShortAndThinRect_english(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
                Rectangle rect = rectList[0];
                return rect;
        }
        /// <summary>
        /// Outlines rect in 3-pixel green on the PictureBox's image and refreshes the control; does
        /// nothing without a box.
        /// </summary>
        private void drawRect(Rectangle rect)
        {
            if (picBox!= null)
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
        /// Removes one row from rectList. It seeds the row with the first rectangle, then adds and
        /// draws rectangles whose bottom edge lies within 50 of any member's, until none fits. The
        /// else branch runs only when the first rectangle has a negative X, and it then picks that
        /// same rectangle.
        /// </summary>
        private List<Rectangle> getRow(ref List<Rectangle> rectList)
        {
            List<Rectangle> row = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
                return row;
            Rectangle rect = findFirstNotShortAndThinRect(rectList);
            if (rect.X>=0)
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
                Rectangle nextRect = getNextRectInRow(rectList, row, 50);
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
        /// Column counterpart of getRow. It uses the same seeding, then adds rectangles whose X
        /// lies within 50 of any member's X.
        /// </summary>
        private List<Rectangle> getCol(ref List<Rectangle> rectList)
        {
            List<Rectangle> row = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0)
                return row;
            Rectangle rect = findFirstNotShortAndThinRect(rectList);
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
                Rectangle nextRect = getNextRectInCol(rectList, row, 50);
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
    }
}
