/*
 * Groups text-box rectangles into reading-order lines and reduces each group to one bounding
 * rectangle. arrangeRect keeps the boxes with positive size and peels groups off the remaining
 * list: columns when oldChinese is set, rows otherwise. Each group chains in every box within a
 * fixed offset of a member, and the group list is re-sorted after each addition. getLineList then
 * bounds each group and keeps only those whose boxes fill the bounding height enough. Helpers
 * signal no match with X = -1, and an optional PictureBox shows each row box as it is taken.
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

namespace Rect {
    public class RectArrangeLine {
        PictureBox picBox = null;

        /// <summary>
        /// 从传入的排序完毕的文本行中分析得到每个文本行在原始图中的包含矩形,然后存成list
        /// </summary>
        /// <param name="arrangeList"></param>
        /// <returns></returns>
        public List<Rectangle> getLineList(List<List<Rectangle>> arrangeList) {
            List<Rectangle> lineList = new List<Rectangle>();
            for (int i = 0; i < arrangeList.Count; i++) {
                List<Rectangle> rectlist = arrangeList[i];
                Rectangle rect = RectCombine.combineRect(rectlist);
                float totalArea = RectStatistic.getAverageHeight(rectlist) * rectlist.Count;
                // Float division, so a zero bounding height yields infinity or NaN instead of
                // throwing.
                float ratio = totalArea / rect.Height;
                //只有平均高度和组合高度差不太多时，才保留该文本行
                if (ratio > 0.6) {
                    lineList.Add(rect);
                }                
            }
            return lineList;
        }

        public void setPicBox(PictureBox pbox) {
            picBox = pbox;
        }
        /// <summary>
        /// row counts the groups and col is the longest group's length; for sizes 4, 1 and 6 that
        /// is 3 and 6, and an empty list gives 0 and 0.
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
        public List<List<Rectangle>> arrangeRect(List<Rectangle> rectList1, bool oldChinese) {
            // Boxes with zero or negative width or height are left out of this working copy, and
            // the caller's list is not changed.
            List<Rectangle> rectList = new List<Rectangle>();
            for (int i = 0; i < rectList1.Count; i++) {
                Rectangle rect = rectList1[i];
                if (rect.Width > 0 && rect.Height > 0) {
                    rectList.Add(rect);
                }
            }

            List<List<Rectangle>> arrangeList = new List<List<Rectangle>>();
            // getCol and getRow always take at least the first remaining box, so every pass
            // shrinks rectList and the loop ends.
            while (rectList.Count > 0) {
                if (oldChinese) {
                    // A box joins the column when its left edge is within 5 of any member's,
                    // whatever its Y; columns are ordered by descending average X.
                    List<Rectangle> col = getCol(ref rectList);
                    col = sortElementInCol(col, true);
                    arrangeList.Add(col);
                    arrangeList = sortCol(arrangeList);
                } else {
                    // A box joins the row when its top is within 10 of any member's, at any X;
                    // rows are ordered by ascending average Y.
                    List<Rectangle> row = getRow(ref rectList);
                    row = sortElementInCol(row, false);
                    arrangeList.Add(row);
                    arrangeList = sortRow(arrangeList);
                }
            }
            return arrangeList;
        }

        /// <summary>
        /// 对指定列排序
        //如果sortOnYCoord==false,就按矩形左上角坐标中的x升序排序，反之按y升序排序
        /// </summary>
        /// <param name="col"></param>
        /// <param name="sortOnYCoord"></param>
        /// <returns></returns>
        private List<Rectangle> sortElementInCol(List<Rectangle> col, bool sortOnYCoord) {
            // In-place exchange sort, ascending by Y or by X; after each outer step position i
            // holds the smallest remaining key.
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
        /// Puts the group with the largest RectStatistic.getAverageX first.
        /// </summary>
        private List<List<Rectangle>> sortCol(List<List<Rectangle>> colList) {
            for (int i = 0; i <= colList.Count - 1; i++) {
                for (int j = i + 1; j <= colList.Count - 1; j++) {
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
        /// Puts the group with the smallest RectStatistic.getAverageY first.
        /// </summary>
        private List<List<Rectangle>> sortRow(List<List<Rectangle>> rowList) {
            for (int i = 0; i <= rowList.Count - 1; i++) {
                for (int j = i + 1; j <= rowList.Count - 1; j++) {
                    List<Rectangle> row = rowList[i];
                    float y = RectStatistic.getAverageY(row);

                    List<Rectangle> row1 = rowList[j];
                    float y1 = RectStatistic.getAverageY(row1);
                    if (y > y1) {
                        rowList[i] = row1;
                        rowList[j] = row;
                    }
                }
            }
            return rowList;
        }

        /// <summary>
        /// Picks the candidate from either list closest to curRect by RectDistance.calDistance.
        /// Only boxes wider than 0.66 of averageWidth and taller than 0.66 of averageHeight count,
        /// so averages 30 and 45 need more than 19.8 and 29.7. A later box replaces the current one
        /// only when strictly closer. With no candidate the result is an empty Rectangle and
        /// minDistance stays 10000.
        /// </summary>
        private static Rectangle getNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList,
            Rectangle curRect, out double minDistance,float averageWidth,float averageHeight) {
            minDistance = 10000;
            Rectangle minDistanceRect;
            minDistanceRect = new Rectangle();

            for (int cIter = 0; cIter < rectList.Count; cIter++) {
                Rectangle r = rectList[cIter];

                if (r.Width > averageWidth * 0.66 && r.Height > averageHeight*0.66) {
                    double distance = RectDistance.calDistance(curRect, r);
                    if (distance < minDistance) {
                        minDistance = distance;
                        minDistanceRect = r;
                    }
                }                
            }
            for (int nIter = 0; nIter < newRectList.Count; nIter++) {
                Rectangle r = newRectList[nIter];
                if (r.Width > averageWidth * 0.66 && r.Height > averageHeight * 0.66) {
                    double distance = RectDistance.calDistance(curRect, r);
                    if (distance < minDistance) {
                        minDistance = distance;
                        minDistanceRect = r;
                    }
                }                  
            }
            return minDistanceRect;
        }

        /// <summary>
        /// Tries above before below, passing 3·d and d, with d the mean of the two averages;
        /// averages 20 and 30 give 75 and 25. No neighbour gives width and height -1.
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
        /// Left is tried before right, passing 2 for the left search and 1 for the right.
        /// </summary>
        private static Rectangle getHorizonNeighbour(List<Rectangle> rectList, List<Rectangle> newRectList, Rectangle curRect) {
            List<Rectangle> all = new List<Rectangle>();
            all.AddRange(rectList);
            all.AddRange(newRectList);
            Rectangle neighbourRect;
            bool hasNeighbour = RectNeighBour.hasNeighbourLeft(all, curRect,2, out neighbourRect);
            if (hasNeighbour) {
                return neighbourRect;
            }

            hasNeighbour = RectNeighBour.hasNeighbourRight(all, curRect,1,out neighbourRect);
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
        private Rectangle getNextRectInRow(List<Rectangle> rectList, List<Rectangle> newRowRectList, float yValve) {
            // Returns the first box in rectList order whose top lies within yValve of any member's
            // top. With yValve 10 and a member at top 200, a box at 208 joins, and later a box at
            // 216 joins through the 208 box.
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle curRect = rectList[i];
                Rectangle rectTmp = new Rectangle(curRect.X, curRect.Y, curRect.Width, curRect.Height);
                for (int j = 0; j < newRowRectList.Count; j++) {
                    Rectangle newRowRect = newRowRectList[j];
                    float valveX = Math.Abs(newRowRect.X - rectTmp.X);
                    float valveY = Math.Abs(newRowRect.Y - rectTmp.Y);
                    if (valveY <= yValve ) {       //通过改变参数，抓大放小
                        return curRect;
                    }
                }
            }
            // Callers treat any result with negative X as no match.
            return new Rectangle(-1, -1, 0, 0);
        }
        /// <summary>
        /// 在指定区域内找到第一个与newColRectList中某元素x偏差不超过xValve的元素
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="newColRectList"></param>
        /// <returns></returns>
        private Rectangle getNextRectInCol(List<Rectangle> rectList, List<Rectangle> newColRectList, float xValve) {
            // Returns the first box whose left edge lies within xValve of any member's; the box's
            // Y plays no part.
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle curRect = rectList[i];
                Rectangle rectTmp = new Rectangle(curRect.X, curRect.Y, curRect.Width, curRect.Height);
                for (int j = 0; j < newColRectList.Count; j++) {
                    Rectangle newRowRect = newColRectList[j];
                    float valveX = Math.Abs(newRowRect.X - rectTmp.X);
                    float valveY = Math.Abs(newRowRect.Y - rectTmp.Y);
                    if (valveX <= xValve  ) {       //通过改变参数，抓大放小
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
        private Rectangle findFirstNotShortAndThinRect(List<Rectangle> rectList) {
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
        /// Needs picBox.Image to be set, because the 3-pixel green outline is drawn directly onto
        /// that image before the control refreshes.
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
        /// Shrinks rectList in place. Both branches seed with element 0 and draw it only when its X
        /// is not negative. Rows then grow with getNextRectInRow at threshold 10 until it finds
        /// nothing.
        /// </summary>
        private List<Rectangle> getRow(ref List<Rectangle> rectList) {
            List<Rectangle> row = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0) {
                return row;
            }
            Rectangle rect = findFirstNotShortAndThinRect(rectList);
            if (rect.X >= 0) {
                row.Add(rect);
                // Rectangle is a struct, so Remove drops the first box with equal coordinates;
                // duplicates are taken one per call.
                rectList.Remove(rect);
                drawRect(rect);
            } else {
                rect = rectList[0];
                row.Add(rect);
                rectList.Remove(rect);
            }

            while (true) {
                Rectangle nextRect = getNextRectInRow(rectList, row, 10);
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
        /// Same as getRow but uses getNextRectInCol at threshold 5 and draws nothing.
        /// </summary>
        private List<Rectangle> getCol(ref List<Rectangle> rectList) {
            List<Rectangle> col = new List<Rectangle>();
            if (rectList == null || rectList.Count == 0) {
                return col;
            }

            Rectangle rect = findFirstNotShortAndThinRect(rectList);
            if (rect.X >= 0) {
                col.Add(rect);
                rectList.Remove(rect);
            } else {
                rect = rectList[0];
                col.Add(rect);
                rectList.Remove(rect);
            }
            while (true) {
                Rectangle nextRect = getNextRectInCol(rectList, col, 5);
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
