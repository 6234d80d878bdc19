/*
 * Picks out small marks such as commas, dots and short strokes from rectangles found on a page.
 * Most methods filter a list by size relative to an average character width and height supplied by
 * the caller, then confirm candidates by looking at neighbouring rectangles through RectNeighBour,
 * RectDistance and a distance index. getCommaList and getOldArrangeCommaList return both the
 * rectangles and a parallel list of Comma records saying whether each mark sits at the top or
 * bottom of its line, and combineDoubleQuota then merges close pairs of those records while
 * keeping the rectangle list in step. Lookups such as checkIsComma and getCommaInfo match
 * rectangles by exact value.
 */
using System;
using System.Collections.Generic;

using System.Drawing;
using DllBasicStruct;
using DllTools;

using DllSplitImage;
using DllGetPara;

namespace Rect {
    //get comma
    public class RectGetComma {
        //获得所有的横纵邻域点集，typelist为所有的很小候选矩形，typeRect为原图的所有矩形
        //评判的依据:人认为评判为逗号的矩形，八方向找矩形都不能在原图中找到！！原图中找1000左右
        public static List<Rectangle> getCommaListFromCompareOrignRectList(List<Rectangle> originRectList, List<Rectangle> finalRectList, int imgWidth, int imgHeight, int avgSize) {
            // A small rectangle from originRectList is kept when the distance index finds no
            // rectangle of finalRectList near it, or when none of the neighbours found lies at
            // distance 0 from it.
            List<Rectangle> resList = new List<Rectangle>();
            //去儿合并信号包裹的数据集组，取矩阵包围盒相交？这里默认全部是矩阵无旋转

            DllFastFilterRectByDistance.FastFilterRectByDistance fastCFilter = new DllFastFilterRectByDistance.FastFilterRectByDistance(imgWidth, imgHeight);
            fastCFilter.addRectList(finalRectList);

            for (int i = 0; i < originRectList.Count; i++) {
                Rectangle rect = originRectList[i];
                // Only rectangles under 40% of avgSize in both dimensions are tested; with avgSize
                // 40 that is under 16 pixels, searched within a 120 by 120 neighbourhood.
                if (rect.Height < avgSize * 0.4f && rect.Width < avgSize * 0.4f) {
                    List<Rectangle> neigb1 = fastCFilter.getNeighbourList(rect, avgSize*3, avgSize*3);

                    if (neigb1.Count == 0) {
                        resList.Add(rect);
                        continue;
                    }
                    bool isAlone = true;
                    bool isDuplit = false;
                    for (int j = 0; j < neigb1.Count; j++) {
                        Rectangle temp = neigb1[j];
                        double len = RectDistance.calDistance(rect, temp);
                        if (len == 0) {
                            isDuplit = true;
                            break;
                        }
                    }
                    if (!isDuplit) {
                        resList.Add(rect);
                    }
                }
            }
            return resList;
        }

        //判断某个矩形是否为单一矩形
        public static bool checkIsChineseOne(List<Rectangle> oneList, Rectangle rect) {
            if (oneList == null) {
                return false;
            }
            for (int i = 0; i < oneList.Count; i++) {
                Rectangle temRect = oneList[i];
                // Rectangle == compares X, Y, Width and Height, so only an identical rectangle
                // matches.
                if (temRect == rect) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if any Comma record has a rect equal by value to rect; a null list gives
        /// false.
        /// </summary>
        public static bool checkIsComma(List<Comma> commaPosList, Rectangle rect) {
            if (commaPosList == null) {
                return false;
            }
            for (int i = 0; i < commaPosList.Count; i++) {
                Comma temRect = commaPosList[i];
                if (temRect.rect == rect) {
                    return true;
                }
            }
            return false;
        }
        //找最近的逗号信息
        public static Comma getCommaInfo(List<Comma> commaPosList, Rectangle rect) {
            // Returns the first record whose rect equals rect exactly, or null if none does.
            for (int i = 0; i < commaPosList.Count; i++) {
                Comma commaTemp = commaPosList[i];
                if (commaTemp.rect == rect) {
                    return commaTemp;
                }
            }
            return null;
        }

        //获得最近矩形，向上寻找
        private static Rectangle getNearestRectUpDirection(List<Rectangle> rectList, Rectangle rect) {
            //这里默认找两个左右的但是也不一定，仅仅是我们实际遇到两个
            //判断是否和上一个一样大一样高,判断是否在第一个矩形的下边
            //循环，找寻最近上方矩形，这个原则上不会太大，不需要管，如果横坐标重叠，纵左标也要不管
            float minLength = 10000;
            // Stays (0,0,0,0) when nothing qualifies, and callers then measure the gap to y=0.
            Rectangle realRect = new Rectangle(0, 0, 0, 0);
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle tempRect=rectList[i];
                 // A candidate must end strictly above rect's top and within 30 pixels of it.
                 if(tempRect.Y+tempRect.Height<rect.Y &&Math.Abs(tempRect.Y+tempRect.Height-rect.Y)<30){
                     // It must also overlap rect horizontally; among those, the one with the
                     // smallest vertical gap wins.
                     float max_min=RectDistance.getXCoordOverlapLength(rect,tempRect);
                     if(max_min>0){
                         float temval=Math.Abs(tempRect.Y+tempRect.Height-rect.Y);
                         if(temval<minLength){
                             minLength=temval;
                             realRect=tempRect;
                         }
                     }
                }//end of 寻找重叠的情况
            }//end of 寻找本页中的每个矩形
            return realRect;
        }

        //获得可能的无汉字列表
        public static List<Rectangle> getPossibleNoChineseList(List<Rectangle> rectList, float averageWidth, float averageHeight) {
            List<Rectangle> retList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle rect = rectList[i];
                // Keeps rectangles narrower than 0.75 of the average width and taller than half
                // the average height; with averages 40 by 40 that means width under 30 and height
                // over 20.
                float widthRat = rect.Width / averageWidth; float heightRat = rect.Height / averageHeight;
                //打个比方欢迎 这个两个个字的长宽是汉字的0.5-0.6,高度是本列的0.6-0.7
                if (widthRat < 0.75 && heightRat > 0.5f) {
                    retList.Add(rect);
                }
            }
            return retList;
        }

        //获得竖着一的列表
        public static List<Rectangle> getVerticalOneList(List<Rectangle> rectList, float averageWidth, float averageHeight) {
            List<Rectangle> retList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++) {                
                Rectangle rect = rectList[i];
                // Thin upright strokes: with averages 40 by 40, width under 10 and height between
                // 20 and about 66.7.
                if (rect.Width < averageWidth * 1 / 4 && rect.Height > averageHeight * 2 / 4 && rect.Height < averageHeight * 5 / 3) {
                    retList.Add(rect);
                }
            }
            return retList;            
        }

        //获得中间是长边的情况
        private static bool checkThirdLineLongest(List<Rectangle> rectList) {
            // Needs at least three rectangles; returns true when the third one after sorting by Y
            // is wider than both others.
            rectList = RectSort.sortByY_Ascend(rectList);
            if (rectList[2].Width > rectList[1].Width && rectList[2].Width > rectList[0].Width) {
                return true;
            }
            return false;
        }

        //获得潜在第三行列表，此时原始图上去找，不在合并后的图片上去找
        public static List<Rectangle> getChineseThreeList(List<Rectangle> rectList, float averageWidth, float averageHeight,string backFileName) {
            List<Rectangle> retList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle rect = rectList[i];
                // Prints a marker when a rectangle lies inside a fixed coordinate window.
                if (rect.X > 1166 && rect.Y > 381 && rect.X < 1216 && rect.Y < 435) {
                    Console.WriteLine("checked!!");
                }
                // The first stroke must be flat: height under a quarter of the average height and
                // width between half and 5/3 of the average width.
                if (rect.Height < averageHeight * 1 / 4 && rect.Width > averageWidth * 2 / 4 && rect.Width < averageWidth * 5 / 3) {
                    for (int k = 0; k < rectList.Count && k != i; k++) {
                        Rectangle rect1 = rectList[k];
                        Rectangle comb1 = RectCombine.combine(rect, rect1);
                        if (rect.X > 1166 && rect.Y > 381 && rect1.X > 1166 && rect1.Y > 381 && rect.X < 1216 && rect.Y < 435 && rect1.X < 1216 && rect1.Y < 435) {
                            Console.WriteLine("checked!!");
                        }
                        // The second stroke must meet the same flat-stroke limits, and its union
                        // with the first must stay under 1.3 times the average in both dimensions.
                        if (comb1.Height < averageHeight * 1.3
                           && comb1.Width < averageWidth * 1.3
                           && rect1.Height < averageHeight * 1 / 4 && rect1.Width > averageWidth * 2 / 4 && rect1.Width < averageWidth * 5 / 3) {
                            for (int j = 0; j < rectList.Count && j != i && j != k; j++) {
                                Rectangle rect2 = rectList[j];
                                Rectangle comb2 = RectCombine.combine(comb1, rect2);
                                List<Rectangle> rectList1 = new List<Rectangle>();
                                rectList1.Add(rect); rectList1.Add(rect1); rectList1.Add(rect2);
                                // When all three strokes fall inside the fixed window, they are
                                // printed and drawn to a debug image in the configured debug
                                // directory.
                                if (rect.X > 1166 && rect.Y > 381 && rect1.X > 1166 && rect1.Y > 381 && rect2.X > 1166 && rect2.Y > 381 && rect.X < 1216 && rect.Y < 435 && rect1.X < 1216 && rect1.Y < 435 && rect2.X < 1216 && rect2.Y < 435) {
                                    Console.WriteLine("checked!!");


                                    string res = GetPara.getDebugDir();
                                    DllDebugHelper.DebugHelper.ShowRectInGraph(backFileName, rectList1, "after", "foundPossibleThree", 1, 1, true, false, res);
                                }
                                bool bapd = checkThirdLineLongest(rectList1);
                                // A triple is accepted when the third stroke after sorting by Y is
                                // the widest, the third stroke is flat too, and the union of all
                                // three lies between 0.7 and 1.3 of the average size in both
                                // dimensions; the union is added, not the strokes.
                                if (bapd &&comb2.Height < averageHeight * 1.3 && comb2.Width < averageWidth * 1.3 && comb2.Height > averageHeight * 0.7 && comb2.Width > averageWidth * 0.7
                                    &&rect2.Height < averageHeight * 1 / 4 && rect2.Width > averageWidth * 2 / 4 && rect2.Width < averageWidth * 5 / 3) {
                                    retList.Add(comb2);
                                }
                            }//end of j
                        }
                    }//end of k
                }
            }//end of i
            return retList;
        }

        //获得横着一的列表
        public static List<Rectangle> getChineseOneList(List<Rectangle> rectList, float averageWidth, float averageHeight) {
            List<Rectangle> retList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle rect = rectList[i];
                // Prints a marker when a rectangle lies inside a fixed coordinate window.
                if (rect.X > 1464 && rect.Y > 358 && rect.X < 1514 && rect.Y < 374) {
                    Console.WriteLine("check");
                }
                // Flat strokes: with averages 40 by 40, height under 10 and width between 20 and
                // about 66.7.
                if (rect.Height < averageHeight * 1 / 4 && rect.Width > averageWidth * 2 / 4 && rect.Width < averageWidth * 5 / 3) {
                    retList.Add(rect);
                }
            }
            return retList;
        }

        //获得逗号的集合，注意，这里的获得公分有一个假设，除去句号，分数线和逗号以外，其他的矩形不会比这些还小
        //获得逗号所用的值需要调用着自己传一下averageWidth, averageHeight进去，这样做是方便别处调用时候可以用不同的valvePara
        public static List<Rectangle> getCommaList(List<Rectangle> rectList, float averageWidth, float averageHeight, out List<Comma> commaPosList) {
            List<Rectangle> retList = new List<Rectangle>();
            commaPosList = new List<Comma>();
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle rect = rectList[i];
                // Only rectangles under half the average in both dimensions are considered at all.
                if (rect.Height < averageHeight / 2 && rect.Width < averageWidth / 2) {
                    // Neighbours on the same line are collected using the average height and twice
                    // the average width; a rectangle that RectDistance.isRigidRectInRectList
                    // reports for this list is skipped.
                    List<Rectangle> histList = RectNeighBour.getHorizonNeighbour(rectList, rect, averageHeight, averageWidth * 2);
                    bool hasAlone = RectDistance.isRigidRectInRectList(histList, rect);
                    if (!hasAlone) {
                        Rectangle box = RectCombine.combineRect(histList);//这里没有0个，因为最起码自己在里面
                        // l and b are the candidate's top and bottom, compared with the top and
                        // bottom of the union of its neighbours.
                        int l = rect.Y; int b = rect.Y + rect.Height;
                        int lOffset = Math.Abs(l - box.Top);
                        int bOffset = Math.Abs(b - box.Bottom);
                        // The candidate must line up within 5 pixels with the line's top or bottom
                        // and measure between 1/8 and 1/3 of the average in both dimensions; with
                        // averages 48 by 48 that is 6 to 16 pixels.
                        if ((lOffset < 5 || bOffset < 5) //标准当时20%，现在缩紧
                            && (rect.Width <= averageWidth / 3 && rect.Width >= averageWidth / 8
                            && rect.Height <= averageHeight / 3 && rect.Height >= averageHeight / 8)) {

                            //下面两条是否加上的疑问来源：对于带横线的单个小点目前不清楚要不要，比如基于正人数据集，图118竖点下面的横线要不要当作逗号向下移位移过去？，要!其实是分数线带小数点
                            //加上:如果相交，而且他的上方空3-4像素有矩形，那么根本不可能是逗号！加上相交的原因因为逗号只有左下或者左上相交的例子
                            //加上另一个理由是要注意比如3 4万亿6类型，此时4多半句如果判别不加上会有重大危害                           

                            Comma comma = new Comma();
                            // The line height taken from the neighbour union is stored in the
                            // record, not the caller's average.
                            comma.averageHeight = box.Height;
                            comma.rect = rect;
                            // When both edges line up, the top test wins and the mark is recorded
                            // as top-aligned.
                            if (lOffset < 5) {
                                comma.isBottom = false;
                            } else {
                                comma.isBottom = true;
                                Rectangle nearinUPRect = getNearestRectUpDirection(rectList, rect);
                                // With no rectangle above, nearinUPRect is empty and offset equals
                                // rect.Y, so a bottom mark is dropped only if it lies within half
                                // the average height of the page top.
                                float offset = Math.Abs(nearinUPRect.Y + nearinUPRect.Height - rect.Y);
                                // A bottom mark with a rectangle ending less than half the average
                                // height above it is skipped and never recorded.
                                if (offset < averageHeight / 2) {
                                    continue;
                                } 

                            }//end of isBottom Judge
                            // Both lists grow together, so index n of commaPosList describes index
                            // n of the returned list.
                            commaPosList.Add(comma);
                            retList.Add(rect);
                        }//end of
                    }//end of 判别是否是合并后单个
                   
                }//end of height
            }
            return retList;
        }

        //判定小部分的逗号并且将其合并到逗号列表
        public static List<Rectangle> combineDoubleQuota(ref List<Comma> commaPosList, ref List<Rectangle> rectList, float averageWidth) {

            bool has = true;
            while (has) {
                has = false;
                // The !has test stops the outer loop right after a merge, so each merge starts a
                // fresh scan over the changed list.
                for (int i = 0; i < commaPosList.Count && !has; i++) {
                    Comma commaA = commaPosList[i];
                    Rectangle rect1 = commaA.rect;
                    for (int k = i + 1; k < commaPosList.Count; k++) {
                        Comma commaB = commaPosList[k];
                        Rectangle rect2 = commaB.rect;
                        double dis = RectDistance.calDistance(rect1, rect2);
                        double oft = Math.Abs(rect1.Height - rect2.Height);
                        // Two marks are merged when their heights differ by less than 10 pixels
                        // and their distance is under a fifth of the average width; with
                        // averageWidth 50 that is under 10.
                        if (oft < 10 && dis < averageWidth / 5) {
                            //生成新的Comma布尔值一样，长宽用平均值,矩形为combine
                            Rectangle res = RectCombine.combine(rect1, rect2);
                            Comma newComma = new Comma();
                            newComma.rect = res;
                            // The merged record keeps the top or bottom flag and the stored height
                            // of the first mark of the pair.
                            newComma.isBottom = commaA.isBottom;
                            newComma.averageHeight = commaA.averageHeight;
                            commaPosList.Add(newComma);
                            commaPosList.Remove(commaA);
                            commaPosList.Remove(commaB);
                            // rectList is kept in step: both old rectangles are removed by value
                            // and the union is appended, and both lists reach the caller through
                            // ref.
                            rectList.Remove(commaA.rect);
                            rectList.Remove(commaB.rect);
                            rectList.Add(res);

                            has = true;
                            break;
                        }
                    }
                }
            }//end of all while结尾

            // The result lists the remaining records' rectangles in list order, merged ones last.
            List<Rectangle> returnList = new List<Rectangle>();
            for (int i = 0; i < commaPosList.Count; i++) {
                Comma aComma = commaPosList[i];
                returnList.Add(aComma.rect);
            }
            return returnList;
        }

        //获得逗号的集合，注意，这里的获得公分有一个假设，除去句号，分数线和逗号以外，其他的矩形不会比这些还小
        //专门处理数组排列的逗号，逗号从左下角变为左上角，
        public static List<Rectangle> getOldArrangeCommaList(List<Rectangle> rectList, float averageWidth, float averageHeight, out List<Comma> commaPosList) {
            List<Rectangle> retList = new List<Rectangle>();
            commaPosList = new List<Comma>();
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle rect = rectList[i];
                // Candidates are under 40% of the average in both dimensions.
                if (rect.Height < averageHeight * 0.4f  && rect.Width < averageWidth * 0.4f) {
                    // Neighbours are collected above and below, using the average width and four
                    // times the average height.
                    List<Rectangle> vertList = RectNeighBour.getVerticalNeighbour(rectList, rect, averageWidth, averageHeight * 4);
                    bool hasAlone = RectDistance.isRigidRectInRectList(vertList, rect);
                    if (!hasAlone) {
                        Rectangle box = RectCombine.combineRect(vertList);//这里没有0个，因为最起码自己在里面
                        int l = rect.X; int r = rect.X + rect.Width;
                        int lOffset = Math.Abs(l - box.Left);
                        int rOffset = Math.Abs(r - box.Right);
                        // Alignment is tested on the left and right edges of the column, with a
                        // 10-pixel tolerance.
                        if (lOffset < 10 || rOffset < 10) {
                            Comma comma = new Comma();
                            // The column width of the neighbour union is stored in the height
                            // field.
                            comma.averageHeight = box.Width;//逗号的宽度，还是高度？
                            comma.rect = rect;
                            // A left-aligned mark is recorded as top (isBottom false); a mark
                            // aligned only on the right is recorded as bottom, and left wins when
                            // both match.
                            if (lOffset < 10) {
                                comma.isBottom = false;
                            } else {
                                comma.isBottom = true;
                            }
                            commaPosList.Add(comma);
                            retList.Add(rect);
                        }//end of
                    }//end of 判别是否是合并后单个
                    
                }//end of height
            }
            return retList;
        }
    }
}
