/*
 * Groups text-box rectangles into reading-order lines. arrangeRect copies the boxes that have a
 * positive size. It then peels one group at a time off the remaining list: columns when oldChinese
 * is set, rows otherwise. A group grows by chaining, so every remaining box within fixed offsets
 * of any member joins it. The group list is re-sorted after each addition, and combinCol finally
 * fuses groups whose outlines touch. Helpers return a rectangle with X = -1 to mean nothing was
 * found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DllDetailRect;
using DllGetPara;
using DllBasicStruct;
using DllFile;
using DllSplitImage;
using DllFastFilterRectByDistance;
using DllDebugHelper;
using DllRectCollectionUtil;

namespace Rect {
    public class RectArrangeForSizeEstimate {
        /// <summary>
        /// Null until setPicBox is called; while it is null, drawRect does nothing.
        /// </summary>
        PictureBox picBox = null;
        public void setPicBox(PictureBox pbox) {
            picBox = pbox;
        }
        /// <summary>
        /// row is the number of groups and col the length of the longest one, so groups of 3, 5 and
        /// 2 boxes give row 3 and col 5, and an empty arrangement gives 0 and 0.
        /// </summary>
        public void getRowAndCol(List<List<Rectangle>> arrangeList, out int row, out int col) {
            row = arrangeList.Count;
            col = 0;
            for (int i = 0; i < row; i++) {
                List<Rectangle> rows = arrangeList[i];
                if (rows.Count > col) {
                    col = rows.Count;
                }
            }
        }

        /// <summary>
        /// 先按列求，行末再从左到右求
        /// 修正：求列时，如果x一样，从上到下求，先y大后y小的次序
        /// </summary>
        /// <param name="rectList1"></param>
        /// <returns></returns>
        public List<List<Rectangle>> arrangeRect(List<Rectangle> rectList1,bool oldChinese) {
            // Works on a copy, so the caller's list is left alone; boxes with zero or negative
            // width or height never reach the result.
            List<Rectangle> rectList = new List<Rectangle>();
            for (int i = 0; i < rectList1.Count; i++) {
                Rectangle rect = rectList1[i];
                if (rect.Width > 0 && rect.Height > 0) {
                    rectList.Add(rect);
                }
            }

            List<List<Rectangle>> arrangeList = new List<List<Rectangle>>();
            // Each pass removes at least the first remaining box, so the loop ends once every box
            // is placed.
            while (rectList.Count > 0) {
                if (oldChinese) {
                    // A box joins the column when its left edge is within 3 of a member's and its
                    // top less than 100 away; members are then ordered top to bottom.
                    List<Rectangle> col = getCol(ref rectList,3);
                    col = sortElementInCol(col, true);
                    arrangeList.Add(col);
                    arrangeList = sortCol(arrangeList);
                } else {
                    // A box joins the row when its top is within 10 and its left edge within 100
                    // of a member's; members are then ordered left to right and rows top to
                    // bottom.
                    List<Rectangle> row = getRow(ref rectList,10);
                    row = sortElementInCol(row,false);
                    arrangeList.Add(row);
                    arrangeList = sortRow(arrangeList);
                }
            }

            arrangeList = combinCol(arrangeList);

            return arrangeList;
        }

        /// <summary>
        /// Group i is tested against every later group by RectDistance.calDistance of their
        /// bounding rectangles; at 1 or less both are replaced at position i by
        /// RectAssembly.addRange of the pair, and i is retested because its outline grew. Passes
        /// repeat until none merges; merged groups are not re-sorted.
        /// </summary>
        public List<List<Rectangle>> combinCol(List<List<Rectangle>> colList) {
            if (colList == null || colList.Count == 0) {
                return colList;
            }

            bool combine_next = true;
            while (combine_next) {
                combine_next = false;
                for (int i = 0; i < colList.Count - 1; i++) {
                    while (true) {
                        List<Rectangle> col = colList[i];
                        Rectangle rect = RectCombine.combineRect(col);
                        bool merged = false;
                        for (int j = i + 1; j < colList.Count; j++) {
                            List<Rectangle> col1 = colList[j];
                            Rectangle rect1 = RectCombine.combineRect(col1);
                            double d = RectDistance.calDistance(rect, rect1);
                            if (d <= 1) {           //已经重叠了
                                List<Rectangle> col2=RectAssembly.addRange(col, col1);
                                // List equality is by reference, so exactly these two groups go;
                                // col1 sits after i, so the merged group can go back at i.
                                colList.Remove(col);
                                colList.Remove(col1);
                                colList.Insert(i, col2);
                                // Another full pass is needed because the grown group may now
                                // touch a group earlier in the list.
                                combine_next = true;
                                merged = true;
                                break;
                            }
                        }
                        if (!merged) {
                            break;
                        }
                    }
                }
            }
            return colList;
        }

        /// <summary>
        /// 对指定列排序
        //如果sortOnYCoord==false,就按矩形左上角坐标中的x升序排序，反之按y升序排序
        /// </summary>
        /// <param name="col"></param>
        /// <param name="sortOnYCoord"></param>
        /// <returns></returns>
        private List<Rectangle> sortElementInCol(List<Rectangle> col, bool sortOnYCoord) {
            // In-place exchange sort: after each outer step position i holds the smallest
            // remaining key, Y when sortOnYCoord is set and X otherwise.
            for (int i = 0; i < col.Count; i++) {
                for (int j = i + 1; j < col.Count; j++) {
                    Rectangle rect = col[i];
                    Rectangle rect1 = col[j];
                    if (sortOnYCoord) {//按元素的y坐标排序
                        if (rect.Y > rect1.Y) {
                            col[i] = rect1;
                            col[j] = rect;
                        }
                    } else {//按元素的x坐标排序
                        if (rect.X > rect1.X) {
                            col[i] = rect1;
                            col[j] = rect;
                        }
                    }
                }
            }
            return col;
        }


        /// <summary>
        /// Descending by RectStatistic.getAverageX, so the group with the largest average X comes
        /// first.
        /// </summary>
        private List<List<Rectangle>> sortCol(List<List<Rectangle>> colList) {
            for (int i = 0; i <=  colList.Count - 1; i++) {
                for (int j = i + 1; j <=  colList.Count - 1; j++) {
                    List<Rectangle> col = colList[i];
                    float x = RectStatistic.getAverageX(col);

                    List<Rectangle> col1 = colList[j];
                    float x1 = RectStatistic.getAverageX(col1);
                    if (x < x1) {
                        colList[i] = col1;
                        colList[j] = col;
                    }
                }
            }
            return colList;
        }

        /// <summary>
        /// Ascending by RectStatistic.getAverageY, so the group with the smallest average Y comes
        /// first.
        /// </summary>
        private List<List<Rectangle>> sortRow(List<List<Rectangle>> rowList) {
            for (int i = 0; i <= rowList.Count - 1; i++) {
                for (int j = i + 1; j <= rowList.Count - 1; j++) {
                    List<Rectangle> row = rowList[i];
                    float y = RectStatistic.getAverageY(row);

                    List<Rectangle> row1 = rowList[j];
                    float y1=RectStatistic.getAverageY(row1);
                    if (y > y1) {
                        rowList[i] = row1;
                        rowList[j] = row;
                    }
                }
            }
            return rowList;
        }

        /// <summary>
        /// Searches both lists above curRect first, then below, passing 3·d and d, where d is the
        /// mean of the two averages; averages 20 and 30 give d = 25 and arguments 75 and 25. No
        /// neighbour gives width and height -1.
        /// </summary>
        private static Rectangle getVerticalNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect, float averageWidth,float averageHeight) {
            List<Rectangle> all = new List<Rectangle>();
            all.AddRange(rectList);
            all.AddRange(newRectList);
            float d = (averageWidth + averageHeight) / 2;
            Rectangle neighbourRect;
            bool hasNeighbour = RectNeighBour.hasNeighbourTop(all, curRect, d * 3, d, out neighbourRect);
            if (hasNeighbour) {
                return neighbourRect;
            }

            hasNeighbour = RectNeighBour.hasNeighbourBottom(all, curRect, d * 3, d, out neighbourRect);
            if (hasNeighbour) {
                return neighbourRect;
            }

            return new Rectangle(1, 1, -1, -1);
        }

        /// <summary>
        /// Same search to the left, then to the right, using 1.5·d, so averages 20 and 30 pass 37.5
        /// and 25.
        /// </summary>
        private static Rectangle getHorizonNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect,float averageWidth,float averageHeight) {
            List<Rectangle> all = new List<Rectangle>();
            all.AddRange(rectList);
            all.AddRange(newRectList);
            float d = (averageWidth + averageHeight) / 2;
            Rectangle neighbourRect;
            bool hasNeighbour = RectNeighBour.hasNeighbourLeft(all, curRect, d * 1.5f, d, out neighbourRect);
            if (hasNeighbour) {
                return neighbourRect;
            }

            hasNeighbour = RectNeighBour.hasNeighbourRight(all, curRect, d * 1.5f, d, out neighbourRect);
            if (hasNeighbour) {
                return neighbourRect;
            }

            return new Rectangle(1, 1, -1, -1);
        }

        /// <summary>
        /// 在指定区域内找到第一个与newRowRectList中某元素y偏差不超过yValve的元素
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="newRowRectList"></param>
        /// <returns></returns>
        private Rectangle getNextRectInRow(List<Rectangle> rectList, List<Rectangle> newRowRectList,int yValve) {
            // Returns the first box in rectList order that matches any member, not the nearest
            // one. With yValve 10, a row holding (50,200) accepts (120,205), since dy is 5 and dx
            // is 70. The box (170,205) is 120 from the first member, but once (120,205) has joined
            // it is only 50 away, so it joins on a later call.
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle curRect = rectList[i];
                Rectangle rectTmp = new Rectangle(curRect.X, curRect.Y, curRect.Width, curRect.Height);
                for (int j = 0; j < newRowRectList.Count; j++) {
                    Rectangle newRowRect = newRowRectList[j];
                    float valveX = Math.Abs(newRowRect.X - rectTmp.X);
                    float valveY = Math.Abs(newRowRect.Y - rectTmp.Y);
                    if (valveY <= yValve && valveX <= 100) {       //通过改变参数，抓大放小
                        return curRect;
                    }
                }
            }
            // Callers read X >= 0 as a hit, so any returned box with negative X counts as no
            // match.
            return new Rectangle(-1, -1, 0, 0);
        }
        /// <summary>
        /// 在指定区域内找到第一个与newColRectList中某元素x偏差不超过xValve的元素
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="newColRectList"></param>
        /// <returns></returns>
        private Rectangle getNextRectInCol(List<Rectangle> rectList, List<Rectangle> newColRectList, float xValve) {
            // A match needs left edges within xValve and tops strictly less than 100 apart.
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle curRect = rectList[i];
                Rectangle rectTmp = new Rectangle(curRect.X, curRect.Y, curRect.Width, curRect.Height);
                for (int j = 0; j < newColRectList.Count; j++) {
                    Rectangle newRowRect = newColRectList[j];
                    float valveX = Math.Abs(newRowRect.X - rectTmp.X);
                    float valveY = Math.Abs(newRowRect.Y - rectTmp.Y);                    
                    if (valveX <= xValve && valveY < 100) {       //通过改变参数，抓大放小
                        return curRect;
                    }
                }
            }
            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// 返回列表中的第一个矩形
        /// </summary>
        /// <param name="rectList"></param>
        /// <returns></returns>
        private Rectangle findFirstRect(List<Rectangle> rectList) {
            // The loop body returns on its first run, so element 0 is returned whenever the list
            // is non-empty.
            int index = 0;
            while (index < rectList.Count) {
                Rectangle curRect = rectList[index];
                return curRect;
            }
            return new Rectangle(-1, -1, 0, 0);
        }

        /// <summary>
        /// 返回列表中的第一个矩形
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="averageWidth"></param>
        /// <param name="averageHeight"></param>
        /// <returns></returns>
        private Rectangle findFirstNotShortAndThinRect_english(List<Rectangle> rectList,float averageWidth,float averageHeight) {
            // Ignores both averages; an empty list makes the indexer throw.
            return rectList[0];
        }

        /// <summary>
        /// Draws a 3-pixel green outline onto picBox.Image, which must be set, and refreshes the
        /// control.
        /// </summary>
        private void drawRect(Rectangle rect) {
            if (picBox != null) {
                Pen p = new Pen(Color.Green);
                p.Width = 3;
                Graphics fromImage = Graphics.FromImage(picBox.Image);
                fromImage.DrawRectangle(p, rect);
                picBox.Refresh();
                fromImage.Dispose();
                p.Dispose();
            }
        }

        /// <summary>
        /// Shrinks rectList in place. Both branches seed the row with element 0 and only draw it
        /// when its X is not negative. Hits are then added one at a time until getNextRectInRow
        /// finds none.
        /// </summary>
        private List<Rectangle> getRow(ref List<Rectangle> rectList,int yValve) {
            List<Rectangle> row = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0) {
                return row;
            }
            Rectangle rect = findFirstRect(rectList);
            if (rect.X >= 0) {
                row.Add(rect);
                // Rectangle is a struct, so Remove deletes the first box with equal coordinates,
                // and duplicates are placed one at a time.
                rectList.Remove(rect);
                drawRect(rect);
            } else {
                rect = rectList[0];
                row.Add(rect);
                rectList.Remove(rect);
            }
          
            while (true) {
                Rectangle nextRect = getNextRectInRow(rectList, row,yValve);
                
                if (nextRect.X >= 0) {
                    rectList.Remove(nextRect);
                    row.Add(nextRect);
                    drawRect(nextRect);
                } else {
                    return row;
                }
            }

        }


        /// <summary>
        /// Same scheme as getRow, with getNextRectInCol and without drawing.
        /// </summary>
        private List<Rectangle> getCol(ref List<Rectangle> rectList,int xValve) {
            string debugDir = GetPara.getDebugDir();
            List<Rectangle> col = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0) {
                return col;
            }

            Rectangle rect = findFirstRect(rectList);            
            if (rect.X >= 0) {
                col.Add(rect);
                rectList.Remove(rect);
            } else {
                rect = rectList[0];
                col.Add(rect);
                rectList.Remove(rect);
            }
            while (true) {
                Rectangle nextRect = getNextRectInCol(rectList, col,xValve);
                
                if (nextRect.X >= 0) {
                    rectList.Remove(nextRect);
                    col.Add(nextRect);
                } else {
                    return col;
                }
            }            
        }


        

        /// <summary>
        /// Returns the first box whose left edge lies within valve of x, or else the X = -1
        /// rectangle.
        /// </summary>
        private Rectangle getRect(List<Rectangle> list, float x, float valve) {
            for (int i = 0; i < list.Count; i++) {
                Rectangle rect = list[i];
                float x1 = Math.Abs(rect.X - x);

                if (x1 <= valve) {
                    return rect;
                }
            }
            return new Rectangle(-1, -1, 0, 0);
        }
    }
}
