/*
 * Filters lists of System.Drawing rectangles by size, position, aspect ratio, containment and
 * nearness. Most public methods walk their input in order and return a new list of the boxes that
 * pass, without changing the input list. Several tests scale their thresholds by an average
 * character width and height that the caller supplies. The getNotInclude flag on the ratio and
 * size filters sends the collected boxes through filterNotInclude, which turns the result into the
 * boxes that failed. The two grid-line filters chain filterWidthAndHeightOrVerticalRate,
 * filterNotInclude and getHorizonDistanceRectList to strip line boxes and then the boxes lying
 * close to them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace Rect
{
    /// <summary>
    /// 用来过滤矩形
    /// </summary>
    public class RectFilter
    {
        /// <summary>
        /// 清除矩阵位置宽度不合理的矩阵
        /// </summary>
        public static List<Rectangle> clearWrongRect(List<Rectangle> rectList)
        {
            // Keeps, in their original order, only rectangles whose top-left corner has
            // non-negative coordinates and whose width and height are both positive; a zero-height
            // or negative-X box is dropped.
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.X >= 0 && rect.Y >= 0 && rect.Width > 0 && rect.Height > 0)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        ///  获得所有细矩阵
        /// </summary>
        public static List<Rectangle> getThinRectList(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Keeps boxes at least half the average height and no wider than 0.8 of their own
                // height; averageWidth is not read. Example with average height 20: a 10x16 box
                // gives rate 0.8 and whRate about 0.625 and is kept, while 14x16 gives 0.875 and
                // is dropped.
                float rate = rect.Height / averageHeight;
                // The 0.0001 keeps a zero-height box from dividing by zero; such a box has rate 0
                // and fails the height test anyway.
                float whRate = rect.Width / (rect.Height + 0.0001f);
                if (rate >= 0.5 && whRate <= 0.8)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        ///  特别狭窄的矩形 （宽比高是1/4 ，而且宽小于平均高 ）wh
        /// </summary>
        public static List<Rectangle> getLittleWidthRectList(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Compares width against the average height, not the average width; with average
                // height 20, any box up to 14 wide is kept whatever its height.
                float rate = (float)rect.Width / averageHeight;
                if (rate <= 0.7f)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        /// Drops every candidate line box whose four corners are each covered by some enlarged
        /// character box and keeps the rest in order; with an empty character list nothing is
        /// dropped.
        /// </summary>
        public static List<Rectangle> filterTreeLineInChar(List<Rectangle> treeLineRectList, List<Rectangle> charRectList)
        {
            List<Rectangle> newTreeLineRectList = new List<Rectangle>();
            for (int i = 0; i < treeLineRectList.Count; i++)
            {
                Rectangle rect = treeLineRectList[i];
                bool inRect = rectAngleInLargeRectList(charRectList, rect);
                if (!inRect)
                {
                    newTreeLineRectList.Add(rect);
                }
            }
            return newTreeLineRectList;
        }

        /// <summary>
        /// Corner flags accumulate across the whole list, so the four corners may be covered by
        /// different character boxes; returns true as soon as all four are set, false if the list
        /// runs out first.
        /// </summary>
        private static bool rectAngleInLargeRectList(List<Rectangle> rectList, Rectangle rect)
        {
            Point topLeft = new Point(rect.X, rect.Y);
            // Right and bottom corners use X+Width and Y+Height, the first coordinates past the
            // box, so whether they count as inside depends on how RectDistance.isPointInRect
            // treats edges.
            Point topRight = new Point(rect.X + rect.Width, rect.Y);
            Point bottomLeft = new Point(rect.X, rect.Y + rect.Height);
            Point bottomRight = new Point(rect.X + rect.Width, rect.Y + rect.Height);
            bool topLeftIn = false;
            bool topRightIn = false;
            bool bottomLeftIn = false;
            bool bottomRightIn = false;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect2 = rectList[i];
                // Each character box is grown by 40 pixels left and right and 25 up and down:
                // (100,100,20,30) becomes (60,75,100,80).
                Rectangle rect2Big = new Rectangle(rect2.X - 40, rect2.Y - 25, rect2.Width + 80, rect2.Height + 50);
                if (RectDistance.isPointInRect(rect2Big, topLeft))
                {
                    topLeftIn = true;
                }
                if (RectDistance.isPointInRect(rect2Big, topRight))
                {
                    topRightIn = true;
                }
                if (RectDistance.isPointInRect(rect2Big, bottomLeft))
                {
                    bottomLeftIn = true;
                }
                if (RectDistance.isPointInRect(rect2Big, bottomRight))
                {
                    bottomRightIn = true;
                }
                if (topLeftIn && topRightIn && bottomLeftIn && bottomRightIn)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true at the first list entry that RectDistance.isRect2InRect1 accepts, with the
        /// list entry passed as the first argument; an empty list gives false.
        /// </summary>
        private static bool rectInLargeRectList(List<Rectangle> rectList, Rectangle rect)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect2 = rectList[i];
                if (RectDistance.isRect2InRect1(rect2, rect))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true at the first list entry whose RectDistance.calDistance to rect is exactly
        /// zero; an empty list gives false.
        /// </summary>
        private static bool rectOverlapWithLargeRectList(List<Rectangle> rectList, Rectangle rect)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect2 = rectList[i];
                if (RectDistance.calDistance(rect, rect2) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 将查问号位置后面的声音和其他都扔掉
        /// </summary>
        public static List<Rectangle> getOverLapRectList(List<Rectangle> rectList, Rectangle rect)
        {
            // A null list gives an empty list rather than null, unlike filterWidthAndHeight. Only
            // each box's top-left corner is tested against rect, so a box that starts inside rect
            // but extends past it is still kept.
            List<Rectangle> newRectList = new List<Rectangle>();
            if (rectList == null)
            {
                return newRectList;
            }
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                if (RectDistance.isPointInRect(rect, new Point(r.X, r.Y)))
                {
                    newRectList.Add(new Rectangle(r.X, r.Y, r.Width, r.Height));
                }
            }
            return newRectList;
        }

        /// <summary>
        /// 全局大矩形各种有可能的横线
        /// </summary>
        public static List<Rectangle> filterGridLine(List<Rectangle> rectList)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                // Rectangle is a struct, so this changes only the local copy; that copy, now 1
                // wide, is what gets added below.
                if (r.Width == 0)
                {
                    r.Width = 1;
                }
                float fat = (float)r.Height / r.Width;
                // Drops long thin boxes, with a height-to-width ratio above 5 or below 0.2, when
                // either side is over 150. Example: 300x10 gives 0.033 and is dropped; 120x10
                // stays because neither side exceeds 150.
                if ((fat > 5 || fat < (1.0 / 5)) && (r.Width > 150 || r.Height > 150))
                {
                    continue;
                }
                // Any box with a side over 200 is dropped whatever its shape, so a 250x240 block
                // goes here.
                if ((r.Width > 200 || r.Height > 200))
                {
                    continue;
                }
                newRectList.Add(r);
            }
            return newRectList;
        }

        /// <summary>
        ///  获得所有中文的矩形
        /// </summary>
        public static List<Rectangle> getAllChineseRectList(List<Rectangle> rectList, List<Rectangle> originRectList)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            float maxArea;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                int w = rect.Width;
                int h = rect.Height;
                if (h == 0)
                {
                    h = 1;
                }
                // Keeps near-square boxes, width over height between 0.77 and 1.3: a 40x30 box
                // gives 1.33 and is skipped, while 36x30 gives 1.2 and goes on.
                float rate = (float)w / h;
                if (rate > 1.3 || rate < 0.77)
                {
                    continue;
                }
                // A box is kept only if RectSearch.getLittleRectInLargeRect returns more than one
                // entry of originRectList for it.
                List<Rectangle> smallRectList = RectSearch.getLittleRectInLargeRect(originRectList, rect);
                if (smallRectList.Count > 1)
                {
                    //  处理 个本 类似的 中文矩形
                    newRectList.Add(rect);
                }
            }
            //  先滤出最大的面积
            maxArea = getMaxArea(newRectList);
            //  将面积极地小的扔掉
            newRectList = removeLittle(newRectList, maxArea);
            // The list has passed the shape and content tests and the area pruning above; when no
            // box passed, getMaxArea returned 0 and removeLittle had nothing to keep.
            return newRectList;
        }

        /// <summary>
        /// Keeps boxes whose area is more than a third of maxArea. Example: with maxArea 900, a box
        /// of area 301 (ratio about 2.99) is kept and a box of area 300 (ratio exactly 3) is
        /// dropped.
        /// </summary>
        private static List<Rectangle> removeLittle(List<Rectangle> rectList, float maxArea)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                float area = (r.Width * r.Height);
                // A zero-area box counts as area 1, so unless maxArea is below 3 its ratio is
                // large and it is dropped.
                if (area == 0)
                {
                    area = 1;
                }
                if ((maxArea / area) < 3)
                {
                    newRectList.Add(r);
                }
            }

            return newRectList;
        }

        /// <summary>
        /// Starts at 0, so an empty list, or one holding only zero-area boxes, returns 0.
        /// </summary>
        private static float getMaxArea(List<Rectangle> rectList)
        {
            float maxArea = 0;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle r = rectList[i];
                float area = (r.Width * r.Height);
                if (area > maxArea)
                {
                    maxArea = area;
                }
            }
            return maxArea;
        }

        /// <summary>
        /// 获得键盘
        /// </summary>
        public static List<Rectangle> getAllPossibleKeyboardKeyRectList(Image img, List<Rectangle> rectList, List<Rectangle> originRectList)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // When RectSearch.getRealLittleRectInLargeRectForFindKeyPosition finds inner
                // boxes, the candidate is replaced by RectCombine.combineRect of them, so the
                // output holds these combined boxes rather than the input ones.
                List<Rectangle> rectList2 = RectSearch.getRealLittleRectInLargeRectForFindKeyPosition(originRectList, rect);
                if (rectList2.Count > 0)
                {
                    rect = RectCombine.combineRect(rectList2);
                    newRectList.Add(rect);
                }
                // rect was replaced above only when rectList2 was non-empty, so this branch and
                // the one above exclude each other and each candidate adds at most one box.
                if (rectList2.Count == 0)
                {
                    // With nothing found, the candidate is kept unchanged only if it is more than
                    // twice as wide as it is tall and wider than half the image; img.Width / 2 is
                    // integer division, so for an 801-pixel image the box must be wider than 400.
                    if (rect.Width > (rect.Height * 2) && rect.Width > img.Width / 2)
                    {
                        //  如果是 键盘
                        newRectList.Add(rect);
                    }
                }
            }
            return newRectList;
        }

        /// <summary>
        ///  如果左边有声音
        /// </summary>
        /// <param name="rectList"></param>
        /// <param name="mainRectList"></param>
        /// <param name="averageWidth"></param>
        public static List<Rectangle> removeVoice(List<Rectangle> rectList, List<Rectangle> mainRectList, float averageWidth, float averageHeight, string debugBgFileName, bool writePhaseLog, bool writeDetailLog)
        {
            // size, the mean of the average height and width, sets the scale for the tiny-box test
            // and the neighbour search distance. Only rectList, mainRectList and the two averages
            // affect the result.
            float size = (averageHeight + averageWidth) / 2;
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect1 = rectList[i];
                float whRate = (rect1.Width) / (rect1.Height + 0.000001f);
                float heightRate = (rect1.Height) / (averageHeight + 0.000001f);
                float widthRate = (rect1.Width) / (averageWidth + 0.000001f);
                // First kept case: very narrow boxes, under 0.2 of their own height in width,
                // whose height is within a factor of 1.3 of the average; with average height 20
                // that means heights of about 15.4 to 26.
                if (whRate < 0.2 && heightRate < 1.3 && heightRate > (1.0 / 1.3))
                {
                    newRectList.Add(rect1);
                }
                else if (heightRate <= 2 && heightRate >= 1.0f / 2 && widthRate < 0.2)
                {
                    // Second kept case: height between half and double the average and width under
                    // 0.2 of the average width, for example under 4 pixels when the average width
                    // is 20.
                    newRectList.Add(rect1);
                }
                else
                {
                    //  处理类似这种东西{   括号
                    if ((rect1.Width <= 5 || rect1.Height <= 5) && ((rect1.Width + rect1.Height) <= size / 2))
                    {
                        // Boxes with a side of 5 or less whose width plus height is at most size/2
                        // are dropped. With size 20, a 3x6 box (sum 9) is dropped, while a 3x12
                        // box (sum 15) falls through.
                        continue;
                    }
                    //  归类到普通矩形
                    float whRate2 = (rect1.Width + 0.000001f) / (rect1.Height);
                    // widthRate is reused with the ratio inverted, average width over the box's
                    // own width, for the wide-box test below.
                    widthRate = averageWidth / (rect1.Width + 0.00001f);
                    if (whRate2 < 1)
                    {
                        // Flipping ratios below 1 makes whRate2 measure elongation in either
                        // direction, so 10x40 and 40x10 both give about 4.
                        whRate2 = 1 / whRate2;
                    }
                    // Boxes no more than 4 times as long as they are wide are kept as ordinary
                    // shapes.
                    if (whRate2 <= 4)
                    {
                        newRectList.Add(rect1);
                        continue;
                    }
                    // Beyond ratio 4 only wide boxes can survive; tall ones are dropped. Example
                    // with averages of 20x20: a 100x20 box has ratio 5 and widthRate 0.2, so it
                    // stays only if getNeighbourCount reports at least 2 sides.
                    if (rect1.Width > rect1.Height)
                    {
                        if (whRate2 > 4)
                        {
                            int neighbourCount = getNeighbourCount(mainRectList, rect1, size);
                            if (neighbourCount >= 2)
                            {
                                newRectList.Add(rect1);
                                continue;
                            }
                            // A wide box also stays when averageWidth over its width lies between
                            // 0.8 and 1.2, which is about 17 to 25 pixels for an average of 20.
                            if (widthRate < 1.2 && widthRate > 0.8)
                            {
                                newRectList.Add(rect1);
                                continue;
                            }
                        }
                    }
                }
            }
            return newRectList;
        }


        /// <summary>
        /// Counts the sides on which RectNeighBour reports a neighbour in mainRectList, giving 0 to
        /// 4; size is passed as both distance limits, and the found rectangle is discarded.
        /// </summary>
        private static int getNeighbourCount(List<Rectangle> mainRectList, Rectangle rect1, float size)
        {
            Rectangle rect;
            int neighBourCount = 0;
            bool topBool = RectNeighBour.hasNeighbourTop(mainRectList, rect1, size, size, out rect);
            bool bottomBool = RectNeighBour.hasNeighbourBottom(mainRectList, rect1, size, size, out rect);
            bool leftBool = RectNeighBour.hasNeighbourLeft(mainRectList, rect1, size, size, out rect);
            bool rightBool = RectNeighBour.hasNeighbourRight(mainRectList, rect1, size, size, out rect);
            if (topBool)
            {
                neighBourCount++;
            }
            if (bottomBool)
            {
                neighBourCount++;
            }
            if (leftBool)
            {
                neighBourCount++;
            }
            if (rightBool)
            {
                neighBourCount++;
            }
            return neighBourCount;
        }

        /// <summary>
        /// Returns true if any entry equals rect by Rectangle value equality, meaning the same
        /// position and size; an empty list gives false.
        /// </summary>
        public static bool CheckRect(List<Rectangle> rectList, Rectangle rect)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                if (rectList[i].Equals(rect))
                {
                    return true;
                }
            }
            return false;
        }


        /// <summary>
        ///  将 那些非字符的一部分的矩形过滤 
        /// </summary>
        public static List<Rectangle> filterNotCharPart(List<Rectangle> rectList, float averageWidth, float averageHeight)
        {
            // The combined box of the whole list is computed once, before the loop, and serves as
            // the reference for the relative-size test.
            Rectangle combineRect = RectCombine.combineRect(rectList);
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Only when removeLargeRateRect is set: if the whole group is over 300 wide, any
                // box wider than a fifth of it is dropped. This is integer division, so a width of
                // 1000 gives a limit of 200. Height is handled the same way.
                if (DllGetPara.Para.removeLargeRateRect)
                {
                    if (combineRect.Width > 300 && rect.Width > combineRect.Width / 5)
                    {
                        continue;
                    }
                    if (combineRect.Height > 300 && rect.Height > combineRect.Height / 5)
                    {
                        continue;
                    }
                }
                // With N standing for maxCharAdjoinCount, a box larger than N average widths and
                // also N average heights is dropped.
                if (rect.Width > averageWidth * DllGetPara.Para.maxCharAdjoinCount &&
                    rect.Height > averageHeight * DllGetPara.Para.maxCharAdjoinCount)
                    continue;
                // Boxes under 3 pixels in both directions are dropped; a 2x10 box survives this
                // check.
                if (rect.Width < (3) && rect.Height < 3)
                {
                    continue;
                }
                // Height over width; the 0.1 avoids dividing by zero for zero-width boxes.
                float whRate = (float)rect.Height / (rect.Width + 0.1f);
                // Drops long flat boxes. With N = 3 and average width 20, a 100x10 box is wider
                // than 60 and has a ratio of about 0.1, which is under 1/3.
                if (rect.Width > averageWidth * DllGetPara.Para.maxCharAdjoinCount &&
                    whRate < 1f / DllGetPara.Para.maxCharAdjoinCount)
                    continue;
                // The tall mirror case: taller than N average heights and more than N times as
                // tall as it is wide.
                if (rect.Height > averageHeight * DllGetPara.Para.maxCharAdjoinCount &&
                    whRate > DllGetPara.Para.maxCharAdjoinCount)
                    continue;

                newRectList.Add(rect);
            }
            return newRectList;
        }

        /// <summary>
        /// 过滤 min到max之间的矩形（50，120，具体根据经验而定）
        /// </summary>
        public static List<Rectangle> filterRect(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Bounds are inclusive on both width and height, unlike filterSize, which excludes
                // them.
                if (rect.Width >= min && rect.Height >= min && rect.Width <= max && rect.Height <= max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        public static List<Rectangle> filterLeft(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Keeps boxes whose left edge lies in [min, max], ends included.
                if (rect.Left >= min && rect.Left <= max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        public static List<Rectangle> filterTop(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Keeps boxes whose top edge lies in [min, max], ends included.
                if (rect.Top >= min && rect.Top <= max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        /// 过滤 过胖的rect
        /// </summary>
        public static List<Rectangle> filterFat(List<Rectangle> rectList, float fatRate, float averageHeight)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Boxes narrower than fatRate times their height are kept when averageHeight over
                // their height lies strictly between 0.5 and 2. With an average of 20, heights 11
                // to 39 pass.
                if (rect.Width / (rect.Height + 0.000001f) < fatRate)
                {
                    //   横着放的 就保留
                    float heightRate = (float)averageHeight / rect.Height;
                    if (heightRate < 2 && heightRate > 0.5)
                    {
                        newRectList.Add(rect);
                    }

                }
                else
                {
                    // Wider boxes are kept only when shorter than half the average: with an
                    // average of 20, a 30x8 box gives 2.5 and stays, while a 30x10 box gives
                    // exactly 2 and is dropped.
                    float heightRate = (float)averageHeight / rect.Height;
                    if (heightRate > 2)
                    {
                        newRectList.Add(rect);
                    }
                }

            }
            return newRectList;
        }

        /// <summary>
        /// 过滤 过胖的rect
        /// </summary>
        public static List<Rectangle> filterGiant(List<Rectangle> rectList, float heightRate, float averageWidth)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Mirrors filterFat with the roles swapped: boxes whose height is under heightRate
                // times their width are kept when averageWidth over their width lies strictly
                // between 0.5 and 2.
                if (rect.Height / (rect.Width + 0.000001f) < heightRate)
                {
                    float widthRate = (float)averageWidth / rect.Width;
                    if (widthRate < 2 && widthRate > 0.5)
                    {
                        newRectList.Add(rect);
                    }

                }
                else
                {
                    // Taller boxes are kept only when narrower than half the average width.
                    float widthRate = (float)averageWidth / rect.Width;
                    if (widthRate > 2)
                    {
                        newRectList.Add(rect);
                    }
                }
            }
            return newRectList;
        }

        /// <summary>
        ///  过滤position [0,100]之内的所有矩形  [ 100 ,800] 为什么 ？这么限制，方便前期处理，以后自动计算，普适windows屏幕分辨率
        /// </summary>
        public static List<Rectangle> filterSize(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // All four bounds are strict, so a box whose side equals exactly min or max is
                // dropped.
                if (rect.Width > min && rect.Width < max && rect.Height > min && rect.Height < max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        public static List<Rectangle> filterWidth(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Strict bounds on width only; height is ignored.
                if (rect.Width > min && rect.Width < max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        /// 过滤位置位于 【min-max】之间的所有矩形
        /// </summary>
        public static List<Rectangle> filterY(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Strict bounds on the top Y coordinate; a box at exactly min or max is dropped.
                if (rect.Y > min && rect.Y < max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        public static List<Rectangle> filterX(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Strict bounds on the left X coordinate.
                if (rect.X > min && rect.X < max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        /// 过滤太高的 去掉水平的线
        /// </summary>
        public static List<Rectangle> filterHeight(List<Rectangle> rectList, float min, float max)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Strict bounds on height only; width is ignored.
                if (rect.Height > min && rect.Height < max)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        /// 过滤  
        /// </summary>
        public static List<Rectangle> filterWidthAndHeightOrVerticalRate(List<Rectangle> rectList, float minW, float maxW, float minH, float maxH)
        {
            List<Rectangle> newRectList = new List<Rectangle>(); ;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // A box inside all four strict bounds is kept outright.
                if (rect.Width > minW && rect.Width < maxW && rect.Height > minH && rect.Height < maxH)
                {
                    newRectList.Add(rect);
                    continue;
                }
                if (rect.Width > 0)
                {
                    //  如果是超细的矩阵个，比如 上面的横线，左右的竖线，底部的横线，这样就行
                    float whRate = rect.Height / (rect.Width + 0.1f);
                    // Otherwise, a box with positive width is still kept when its height is more
                    // than 5 times its width and above minH. A 30x300 box gives about 9.97 and is
                    // kept even though 30 exceeds a maxW of 20.
                    if (whRate > 5 && rect.Height > minH)
                    {
                        newRectList.Add(rect);
                    }

                }
            }
            return newRectList;
        }

        /// <summary>
        /// 获得矩阵中 高比款 大于0 的矩阵 再让 contains 这些矩阵全部删除
        /// </summary>
        public static List<Rectangle> filterVerticalWidthAndHeightRate(List<Rectangle> rectList, float minRate, bool getNotInclude = false)
        {
            // Collects boxes whose height over width exceeds minRate.
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width == 0)
                {
                    // This changes only the local struct copy, so a zero-width box is added with
                    // width 1.
                    rect.Width = 1;
                }
                float whRate = rect.Height / (rect.Width + 0.1f);
                if (whRate > minRate)
                {
                    newRectList.Add(rect);
                }
            }
            //  这样的原因是  防止像 】这样的被扔掉
            if (getNotInclude)
            {
                // With getNotInclude the result is inverted, because filterNotInclude returns the
                // input boxes that were not collected. With minRate 3 and input 5x30 and 30x30,
                // the default result is [5x30] and the inverted one is [30x30].
                newRectList = filterNotInclude(rectList, newRectList);
            }
            return newRectList;
        }

        /// <summary>
        ///  矩阵包含的矩阵 表格中行sub
        /// </summary>
        public static List<Rectangle> filterIncludeRectRectList(List<Rectangle> rectList)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                // Keeps each box for which RectSearch.getLittleRectInLargeRect, searching the same
                // list, returns any entry; input order is kept.
                List<Rectangle> list2 = RectSearch.getLittleRectInLargeRect(rectList, rectList[i]);
                if (list2.Count > 0)
                {
                    newRectList.Add(rectList[i]);
                }
            }
            return newRectList;
        }


        /// <summary>
        /// 获得矩阵中 高比款 大于0 的矩阵 再让 contains 这些矩阵全部删除
        /// </summary>
        public static List<Rectangle> filterVerticalWidthAndHeightRate(List<Rectangle> rectList, float minRate, float maxRate, bool getNotInclude = false)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width == 0)
                {
                    rect.Width = 1;
                }
                float whRate = rect.Height / (rect.Width + 0.1f);
                // Same as the overload above, with a strict upper bound added: minRate < ratio <
                // maxRate.
                if (whRate > minRate && whRate < maxRate)
                {
                    newRectList.Add(rect);
                }
            }
            //  这样的原因是  防止像 】这样的被扔掉
            if (getNotInclude)
            {
                // Inverts the result in the same way as the overload above.
                newRectList = filterNotInclude(rectList, newRectList);
            }
            return newRectList;
        }

        /// <summary>
        /// 获得矩阵中 高比款 大于0 的矩阵 再让 contains 这些矩阵全部删除
        /// </summary>
        public static List<Rectangle> filterWidthAndHeightRate(List<Rectangle> rectList, float minRate, bool getNotInclude)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width == 0)
                {
                    rect.Width = 1;
                }
                float whRate = rect.Height / (rect.Width + 0.1f);
                if (whRate < 1)
                {
                    // Ratios below 1 are flipped, so this measures elongation in either direction:
                    // 10x50 gives about 4.95 and 50x10 about 5.01, and both pass a minRate of 4.
                    whRate = 1 / whRate;
                }
                if (whRate > minRate)
                {
                    newRectList.Add(rect);
                }
            }
            //  这样的原因是  防止像 】这样的被扔掉
            if (getNotInclude)
            {
                newRectList = filterNotInclude(rectList, newRectList);
            }
            return newRectList;
        }

        /// <summary>
        ///  特别   高和宽 minw->maxw
        /// </summary>
        public static List<Rectangle> filterWidthAddHeight(List<Rectangle> rectList, float minW, float maxW, bool getNotInclude)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Tests width plus height against inclusive bounds: with bounds of 20 to 60, a
                // 25x30 box (sum 55) is kept.
                if (rect.Width + rect.Height >= minW && rect.Width + rect.Height <= maxW)
                {
                    newRectList.Add(rect);
                }
            }
            if (getNotInclude)
            {
                newRectList = filterNotInclude(rectList, newRectList);
            }
            return newRectList;
        }

        /// <summary>
        ///  过滤高度宽度 在某个范围之内的（或者说符合条件的矩阵）
        ///  getNotInclude=true这个表示是否要过滤掉包含的矩阵，因为电脑屏幕釆集的时候，全局界面的背景边框的会被找到
        ///  但是临时的字符边框不会被找到
        /// </summary>
        public static List<Rectangle> filterWidthAndHeight(List<Rectangle> rectList, float minW, float maxW, float minH, float maxH, bool getNotInclude)
        {
            if (rectList == null)
            {
                // A null list returns null here, while getOverLapRectList returns an empty list.
                return null;
            }
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // All four bounds are inclusive.
                if (rect.Width >= minW && rect.Width <= maxW && rect.Height >= minH && rect.Height <= maxH)
                {
                    newRectList.Add(rect);
                }
            }
            if (getNotInclude)
            {
                // getNotInclude inverts the result, returning the boxes outside the bounds.
                newRectList = filterNotInclude(rectList, newRectList);
            }
            return newRectList;
        }

        /// <summary>
        /// 从rect列表中移除rect1
        /// </summary>
        public static List<Rectangle> remove(List<Rectangle> rectList, Rectangle rect1)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // Compares all four fields, so every copy equal to rect1 is removed, not just the
                // first; if rect1 is absent, the result is an unchanged copy.
                if (rect.X == rect1.X && rect.Y == rect1.Y && rect.Width == rect1.Width && rect.Height == rect1.Height)
                {
                    continue;
                }
                newRectList.Add(rect);
            }
            return newRectList;
        }

        /// <summary>
        ///  过滤掉 还没有装入 refNewRectList 的矩阵
        /// </summary>
        public static List<Rectangle> filterNotInclude(List<Rectangle> rectList, List<Rectangle> includeList)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                // IndexOf uses Rectangle value equality, so an input box is dropped if any equal
                // box is in includeList, and all its duplicates go with it. The cost is the input
                // size times the size of includeList.
                if (includeList.IndexOf(rect) < 0)
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        /// <summary>
        /// 过滤过滤的垂直横线
        /// </summary>
        public static List<Rectangle> filterVerticalGridLine(List<Rectangle> rectList)
        {
            // First collects boxes under 20 wide and between 100 and 10000 tall, plus the boxes
            // over 100 tall that are more than 5 times as tall as they are wide, and removes them
            // from the list.
            List<Rectangle> horizonRectList = filterWidthAndHeightOrVerticalRate(rectList, 0, 20, 100, 10000);
            rectList = filterNotInclude(rectList, horizonRectList);
            // Then also removes remaining boxes that getHorizonDistanceRectList finds tall or
            // narrow and within 3 of a box removed in the first step; distances are measured only
            // to those boxes, so the order of the steps matters.
            List<Rectangle> distanceList = getHorizonDistanceRectList(rectList, horizonRectList);
            rectList = filterNotInclude(rectList, distanceList);
            return rectList;
        }

        /// <summary>
        /// 过滤过滤的垂直横线
        /// </summary>
        public static List<Rectangle> filterHorizonGridLine(List<Rectangle> rectList)
        {
            // These bounds select boxes 100 to 10000 wide and under 20 tall, plus the tall thin
            // boxes the fallback accepts; despite the variable name, most of them are horizontal
            // strips.
            List<Rectangle> verticalRectList = filterWidthAndHeightOrVerticalRate(rectList, 100, 10000, 0, 20);
            rectList = filterNotInclude(rectList, verticalRectList);
            // As in filterVerticalGridLine, nearby tall or narrow boxes are then removed, using
            // distances to the strips removed first.
            List<Rectangle> distanceList = getHorizonDistanceRectList(rectList, verticalRectList);
            rectList = filterNotInclude(rectList, distanceList);
            return rectList;
        }

        /// <summary>
        /// 去掉比例是1:1.6且距离竖线很小的矩阵
        /// </summary>
        public static List<Rectangle> getHorizonDistanceRectList(List<Rectangle> rectList, List<Rectangle> verticalRectList)
        {
            List<Rectangle> newRectList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect = rectList[i];
                if (rect.Width == 0) { rect.Width = 1; }
                // Height over width, with zero width treated as 1.
                float rate1 = (float)rect.Height / (rect.Width);
                float distance = getNearestHorizonDistance(verticalRectList, rect);
                // Collects a box when its nearest distance is under 3 and it is either more than
                // twice as tall as it is wide or under 10 wide. An empty reference list leaves the
                // distance at 1000, so nothing is collected.
                if (distance < 3 && (rate1 > 2 || rect.Width < 10))
                {
                    newRectList.Add(rect);
                }
            }
            return newRectList;
        }

        public static float getNearestHorizonDistance(List<Rectangle> rectList, Rectangle rect)
        {
            // Starts at 1000 as the result for no reference boxes; returns the smallest
            // RectDistance.calYOverLapRectXDistance over all entries, so any value of 1000 or more
            // comes back as 1000.
            float distance = 1000f;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle rect2 = rectList[i];
                float t = RectDistance.calYOverLapRectXDistance(rect, rect2);
                if (t < distance)
                {
                    distance = t;
                }
            }
            return distance;
        }
    }
}
