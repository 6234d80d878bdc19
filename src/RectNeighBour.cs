/*
 * Static neighbour queries over axis-aligned Rectangles, built on RectDistance for gaps and
 * overlaps and on RectSort for picking the narrower or shorter rect of a pair. Each query makes
 * one linear pass over the candidate list. The directional hasNeighbour methods first require the
 * candidate to lie wholly on one side of rect, then a gap below distValve, then enough overlap on
 * the cross axis. The charSize variants for left and right gather every match and return the one
 * with the nearest center; the others stop at the first match in list order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Rect
{
    public class RectNeighBour
    {
        /// <summary>
        /// Counts entries whose calDistance from rect is strictly below distValve; an empty list
        /// gives 0.
        /// </summary>
        public static int getNeighbourCount(List<Rectangle> rectList, Rectangle rect, float distValve)
        {
            int count = 0;
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle neighbour = rectList[i];
                if (RectDistance.calDistance(rect, neighbour) < distValve)
                    count++;
            }
            return count;


        }

        /// <summary>
        /// Collects rects stacked with rect in one column: gap at most distance (a gap equal to
        /// distance still passes), width between 1/1.2 and 1.2 times averageWidth, and X overlap
        /// longer than two thirds of the narrower width.
        /// </summary>
        public static List<Rectangle> getVerticalNeighbour(List<Rectangle> rectList, Rectangle rect, float averageWidth, float distance)
        {
            List<Rectangle> neighbourList = new List<Rectangle>();

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle neighbour = rectList[i];
                float dist= (float)RectDistance.calDistance(rect, neighbour);
                if (dist > distance)
                    continue;

                // Width is int and averageWidth float, so this is float division. With
                // averageWidth 20, widths 17 (0.85) and 23 (1.15) pass and 24 (1.2) fails. An
                // averageWidth of 0 gives infinity or NaN, which rejects every candidate.
                float rate=(neighbour.Width/averageWidth);
                if ( rate < 1.2 && rate >= 0.8333)
                {
                    bool overlaped = RectDistance.areTwoRectsXOverlapped(rect, neighbour);
                    if (overlaped)
                    {
                        float xCoordOverlapLength = RectDistance.getXCoordOverlapLength(rect, neighbour);

                        Rectangle smallRect = RectSort.getMinWidthRect(rect, neighbour);

                        // smallRect.Width * 2 / 3 is integer arithmetic, so a width of 10 gives a
                        // threshold of 6 that the overlap must exceed.
                        if (xCoordOverlapLength > smallRect.Width * 2 / 3)
                        {
                            neighbourList.Add(neighbour);
                        }
                    }
                }
            
            }

            return neighbourList;
        }

        /// <summary>
        /// Row counterpart of getVerticalNeighbour: the same distance test and [0.8333, 1.2) size
        /// test, applied to height against averageHeight, with Y overlap longer than two thirds of
        /// the shorter height.
        /// </summary>
        public static List<Rectangle> getHorizonNeighbour(List<Rectangle> rectList, Rectangle rect, float averageHeight, float distance)
        {
            List<Rectangle> neighbourList = new List<Rectangle>();

            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle neighbour = rectList[i];

                
                float dist=(float)RectDistance.calDistance(rect, neighbour);
                if (dist > distance)
                    continue;

                float rate=neighbour.Height / averageHeight;
                if (rate < 1.2 && rate >= 0.8333)
                {
                    bool overlaped = RectDistance.areTwoRectsYOverlapped(rect, neighbour);
                    if (overlaped)
                    {
                        // xCoordOverlapLength here holds the Y overlap from
                        // getYCoordOverlapLength.
                        float xCoordOverlapLength = RectDistance.getYCoordOverlapLength(rect, neighbour);

                        Rectangle smallRect = RectSort.getMinHeightRect(rect, neighbour);

                        if (xCoordOverlapLength > smallRect.Height * 2 / 3)
                        {
                            neighbourList.Add(neighbour);
                        }
                    }
                }

            }

            return neighbourList;
        }
        /// <summary>
        /// Finds the qualifying rect lying wholly to the left of rect whose center is nearest.
        /// Candidates pass the side, gap and Y overlap tests plus a width-dependent overlap rule,
        /// are gathered, and the nearest one is returned through neighBour.
        /// </summary>
        public static bool hasNeighbourLeft(List<Rectangle> rectList, Rectangle rect, float distValve, float charSize,out Rectangle neighBour)
        {
            // neighBour doubles as the loop variable. On a false return it holds the last entry
            // examined, or (1,1,1,1) if rectList is empty, so callers should read it only after
            // true.
            neighBour = new Rectangle(1,1,1,1);
            List<Rectangle> neighbourList = new List<Rectangle>();
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                // Rejects any candidate whose right edge passes rect's left edge; a right edge
                // exactly at rect.X still counts as left.
                if (neighBour.X + neighBour.Width > rect.X)
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsYOverlapped(rect, neighBour);
                    if (overlaped)
                    {
                        float yOverlapLen = RectDistance.getYCoordOverlapLength(rect, neighBour);

                        Rectangle smallRect = RectSort.getMinHeightRect(rect, neighBour);


                        // Width picks the overlap rule. Pieces at least charSize/2 wide need Y
                        // overlap above two thirds of the shorter height, and pieces under
                        // charSize/3 only need overlap above charSize/3. With charSize 30, widths
                        // of 15 or more use the height rule, widths under 10 need overlap above
                        // 10, and widths from 10 up to 15 are dropped.
                        if (neighBour.Width >= charSize / 2)
                        {
                            if (yOverlapLen > smallRect.Height * 2 / 3)
                            {
                                neighbourList.Add(neighBour);
                            }
                            
                        }
                        else if (neighBour.Width < charSize / 3)
                        {
                            if (yOverlapLen > charSize / 3)
                            {
                                neighbourList.Add(neighBour);
                            }
                        }
                        else
                        { 
                            //one noise .ignore.
                        }
                    }
                }

            }

            if(neighbourList.Count==0)
                return false;

            // The choice is by center distance, not the edge gap used for filtering; ties keep the
            // earlier entry.
            neighBour = getNearestRect(neighbourList, rect);


            return true;


        }

        /// <summary>
        /// Debug rendering on a 2000 by 2000 black canvas: all rects are drawn in white and the
        /// neighbour list in red, with rect filled green and neighbour filled yellow. The image is
        /// saved as a JPEG named from the current time plus a new GUID, so repeated calls write
        /// separate files; anything beyond 2000 pixels is clipped.
        /// </summary>
        private static void drawRect(Rectangle rect, Rectangle neighbour,List<Rectangle> neighbourList,List<Rectangle> rectList)
        {
            Bitmap bp = new Bitmap(2000, 2000);
            Graphics gh=Graphics.FromImage(bp);
            gh.FillRectangle(new SolidBrush(Color.Black), new Rectangle(0, 0, 2000, 2000));
            Pen pen = new Pen(Color.Red);
            Pen penb = new Pen(Color.Green);
            Pen penp = new Pen(Color.Yellow);
            Pen pen1 = new Pen(Color.White);

            for (int i = 0; i < rectList.Count; i++)
            {
                gh.DrawRectangle(pen1, rectList[i]);
            }
            for (int i = 0; i < neighbourList.Count; i++)
            {
                gh.DrawRectangle(pen, neighbourList[i]);
            }
            gh.FillRectangle(new SolidBrush(Color.Green), rect);
            gh.FillRectangle(new SolidBrush(Color.Yellow), neighbour);
            bp.Save(@"d:\temp\rectArrange"+DateTime.Now.ToString("yyyy-MM-dd-hh-mm-ss-ffff") + Guid.NewGuid().ToString() + ".jpg");
        }

        /// <summary>
        /// Linear scan for the smallest center distance. The start value 10000 acts as a cap: an
        /// empty list, or one whose centers are all at least 10000 away, yields the empty Rectangle
        /// (0,0,0,0). Ties keep the earlier entry because the comparison is strict.
        /// </summary>
        private static Rectangle getNearestRect(List<Rectangle> neighbourList, Rectangle rect)
        {
           
            Rectangle res=new Rectangle(0,0,0,0);
            double minDist = 10000;
            for (int i = 0; i < neighbourList.Count; i++)
            {
                double distance = RectDistance.calCenterDistance(rect, neighbourList[i]);
                if (distance < minDist)
                {
                    res = neighbourList[i];
                    minDist=distance;
                }
            }
            return res;
        }

        /// <summary>
        /// Left test without the width rule. It returns true at the first entry in list order that
        /// is wholly left, closer than distValve and overlapping in Y by more than two thirds of
        /// the shorter height. That entry is left in neighBour and is not necessarily the nearest.
        /// </summary>
        public static bool hasNeighbourLeft(List<Rectangle> rectList, Rectangle rect, float distValve,out Rectangle neighBour)
        {
            neighBour = new Rectangle(1, 1, 1, 1);
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                if (neighBour.X + neighBour.Width > rect.X)   
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsYOverlapped(
                        rect, neighBour);
                    if (overlaped)
                    {
                        float yOverlapLen = RectDistance.getYCoordOverlapLength(rect, neighBour);
                        Rectangle smallRect = RectSort.getMinHeightRect(rect, neighBour);
                        if (yOverlapLen > smallRect.Height * 2 / 3)
                            return true;
                    }
                }

            }


            return false;
        }
        /// <summary>
        /// Mirror of the charSize left search: a candidate qualifies only if its left edge is at or
        /// beyond rect's right edge. The same gap, Y overlap and width rules then apply, the
        /// nearest center wins, and neighBour is meaningful only on true.
        /// </summary>
        public static bool hasNeighbourRight(List<Rectangle> rectList, Rectangle rect, float distValve, float charSize,out Rectangle neighBour)
        {

            List<Rectangle> neighbourList = new List<Rectangle>();
            neighBour = new Rectangle(1, 1, 1, 1);
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                if (rect.X + rect.Width > neighBour.X)
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsYOverlapped(
                        rect, neighBour);
                    if (overlaped)
                    {
                        float yOverlapLen = RectDistance.getYCoordOverlapLength(rect, neighBour);
                        Rectangle smallRect = RectSort.getMinHeightRect(rect, neighBour);
                        if (neighBour.Width >= charSize / 2)
                        {
                            if (yOverlapLen > smallRect.Height * 2 / 3)
                            {
                                neighbourList.Add(neighBour);
                            }

                        }
                        else if (neighBour.Width < charSize / 3)
                        {
                            if (yOverlapLen > charSize / 3)
                            {
                                neighbourList.Add(neighBour);
                            }
                        }
                        else
                        {
                            //one noise .ignore.
                        }
                        
                    }
                }

            }

            if(neighbourList.Count==0)
                return false;

            neighBour = getNearestRect(neighbourList, rect);


            return true;


        }
        /// <summary>
        /// First-match right test: the left version without charSize, with the side check reversed.
        /// </summary>
        public static bool hasNeighbourRight(List<Rectangle> rectList, Rectangle rect, float distValve,out Rectangle neighBour)
        {
            neighBour = new Rectangle(1, 1, 1, 1);
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                if (rect.X + rect.Width > neighBour.X)
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsYOverlapped(
                        rect, neighBour);
                    if (overlaped)
                    {
                        float yOverlapLen = RectDistance.getYCoordOverlapLength(rect, neighBour);
                        Rectangle smallRect = RectSort.getMinHeightRect(rect, neighBour);
                        if (yOverlapLen > smallRect.Height * 2 / 3)
                            return true;
                    }
                }

            }


            return false;


        }

        /// <summary>
        /// Returns true at the first entry lying wholly above rect (bottom edge at or above rect.Y)
        /// that is closer than distValve and overlaps in X by more than two thirds of the narrower
        /// width.
        /// </summary>
        public static bool hasNeighbourTop(List<Rectangle> rectList, Rectangle rect, float distValve, float charSize,out Rectangle neighBour)
        {
            neighBour = new Rectangle(1, 1, 1, 1);
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                if (neighBour.Y + neighBour.Height > rect.Y)
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsXOverlapped(
                        rect, neighBour);
                    if (overlaped)
                    {
                        // yOverlapLen here holds the X overlap from getXCoordOverlapLength,
                        // compared against the narrower width.
                        float yOverlapLen = RectDistance.getXCoordOverlapLength(rect, neighBour);
                        Rectangle smallRect = RectSort.getMinWidthRect(neighBour, rect);
                        if (yOverlapLen > smallRect.Width * 2 / 3)
                            return true;
                    }
                }

            }


            return false;
        }
        /// <summary>
        /// Upward first-match test; neighBour holds the match on true and the last entry examined
        /// on false.
        /// </summary>
        public static bool hasNeighbourTop(List<Rectangle> rectList, Rectangle rect, float distValve,out Rectangle neighBour)
        {
            neighBour = new Rectangle(1, 1, 1, 1);
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                if (neighBour.Y + neighBour.Height > rect.Y)
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsXOverlapped(
                        rect, neighBour);
                    if (overlaped)
                    {
                        float yOverlapLen = RectDistance.getXCoordOverlapLength(rect, neighBour);
                        Rectangle smallRect = RectSort.getMinWidthRect(neighBour, rect);
                        if (yOverlapLen > smallRect.Width * 2 / 3)
                            return true;
                    }
                }

            }


            return false;
        }

        /// <summary>
        /// Downward counterpart: a candidate must have neighBour.Y at or below rect.Y +
        /// rect.Height. The same gap and X overlap rule then applies, returning at the first match.
        /// </summary>
        public static bool hasNeighbourBottom(List<Rectangle> rectList, Rectangle rect, float distValve, float charSize,out Rectangle neighBour)
        {
            neighBour = new Rectangle(1, 1, 1, 1);
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                if (rect.Y + rect.Height> neighBour.Y)
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsXOverlapped(
                        rect, neighBour);
                    if (overlaped)
                    {
                        float yOverlapLen = RectDistance.getXCoordOverlapLength(rect, neighBour);
                        Rectangle smallRect = RectSort.getMinWidthRect(neighBour, rect);
                        if (yOverlapLen > smallRect.Width * 2 / 3)
                            return true;
                    }
                }

            }


            return false;
        }
        /// <summary>
        /// First-match downward test with the same checks as the overload above.
        /// </summary>
        public static bool hasNeighbourBottom(List<Rectangle> rectList, Rectangle rect, float distValve,out Rectangle neighBour)
        {
            neighBour = new Rectangle(1, 1, 1, 1);
            for (int i = 0; i < rectList.Count; i++)
            {
                neighBour = rectList[i];
                if (rect.Y + rect.Height > neighBour.Y)
                    continue;
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    bool overlaped = RectDistance.areTwoRectsXOverlapped(
                        rect, neighBour);
                    if (overlaped)
                    {
                        float yOverlapLen = RectDistance.getXCoordOverlapLength(rect, neighBour);
                        Rectangle smallRect = RectSort.getMinWidthRect(neighBour, rect);
                        if (yOverlapLen > smallRect.Width * 2 / 3)
                            return true;
                    }
                }

            }


            return false;
        }


        /// <summary>
        /// True as soon as any entry is closer than distValve by calDistance, with no side or
        /// overlap condition; an empty list gives false. getAroundRectList uses it for group
        /// membership.
        /// </summary>
        public static bool isNeighbour(List<Rectangle> rectList, Rectangle rect, float distValve)
        {
            for (int i = 0; i < rectList.Count; i++)
            {
                Rectangle neighBour = rectList[i];
               
                double dist = RectDistance.calDistance(rect, neighBour);
                if (dist < distValve)
                {
                    return true;
                }


            }


            return false;


        }
    }
}
