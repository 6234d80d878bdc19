/*
 * Estimates average character width and height from a set of rectangles. Every rectangle is
 * projected onto an x and a y count array, getEdgePointList turns each array into the indexes
 * where coverage starts and stops, and getSplitAverage averages the lengths of those covered runs.
 * Both averages stay 0 when an axis has fewer than two edges.
 */
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Rect;

namespace Rect{
    /// <summary>
    /// Holds a pair of integer coordinates, x1 and x2.
    /// </summary>
    public class Interval{
        public int x1;
        public int x2;
    }


    public class IntervalUtil {

        //根据minRectList估算字体大小      
        //获得页面的相当于计数坐标 
        //以后的函数均是传计数坐标进来，不用重新统计执行速度
        public static void SimulateCharWidthOrHeight(List<Rectangle> rectList,int width,int height, out float averageWidth,out float averageHeight){
            averageWidth = 0; averageHeight = 0;
            int[] xAxis = new int[width];
            int[] yAxis = new int[height];
            for (int i = 0; i < rectList.Count; i++){
                Rectangle r = rectList[i];
                // Each rectangle adds one to Width+1 columns, X through X+Width inclusive; columns
                // at or past width are not counted.
                for (int k = r.X; k <= r.X + r.Width && k < width; k++){
                    xAxis[k]++;
                }
                for (int k = r.Y; k <= r.Y + r.Height && k < height; k++){
                    yAxis[k]++;
                }
            }//end of search

            // Threshold 0 means any position covered by at least one rectangle counts as part of a
            // run.
            List<int> resultX = getEdgePointList(xAxis,0);
            List<int> resultY = getEdgePointList(yAxis,0);
            if (resultX.Count >= 2){
                averageWidth = getSplitAverage(resultX);
            }
            if (resultY.Count >= 2){
                averageHeight = getSplitAverage(resultY);
            }
        }

        /// <summary>
        /// Treats the list as start,end pairs and averages only runs longer than 10; edges
        /// [5,30,40,45,60,90] give runs 25, 5 and 30, so (25+30)/2 = 27.5. A trailing unpaired
        /// start is ignored, and with no qualifying run the result is 0.
        /// </summary>
        private static float getSplitAverage(List<int> list) {
            int sum = 0; //十字夹方式
            int helpTime = 0;
            for (int i = 0; i < list.Count - 1; i += 2) {
                int temp = list[i + 1] - list[i];
                if (temp > 10) {
                    helpTime++;
                    sum += temp;
                } 
            }
            if (helpTime == 0) {
                helpTime = 1;
            }
            return ((float)sum / helpTime);
        }

        //获得所有的边
        private static bool isBlack(int value,int valve) {
            // The comparison is strict, so a value equal to the threshold counts as empty.
            if (value > valve) {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Records index 0 if the array starts covered, then every index where coverage changes, so
        /// each run's start is followed by the first uncovered index after it.
        /// </summary>
        private static List<int> getEdgePointList(int[] axis,int valve) {
            List<int> edgeList = new List<int>();
            bool isLastPointBlack = isBlack(axis[0],valve);
            if (isLastPointBlack) {
                edgeList.Add(0);
            }
            for (int i = 1; i < axis.Length;i++ ) {
                bool isNowPointBlack = isBlack(axis[i],valve);
                if (isLastPointBlack != isNowPointBlack) {
                    edgeList.Add(i);
                }
                isLastPointBlack = isNowPointBlack;
            }
            return edgeList;
        }

        
       
    }
}
