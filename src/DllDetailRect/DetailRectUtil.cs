/*
 * Keeps component lists in a static dictionary keyed by a caller-chosen id and shared by all
 * callers. It finds the component for a rectangle, merging the contained original components when
 * no exact match exists. It also measures the shortest pixel distance between components or from a
 * point.
 */
using DllBasicStruct;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace DllDetailRect
{
    public class DetailRectUtil
    {
        //调用者按id存放的连通域列表
        private static Dictionary<string, List<DetailRect>> detailRectListDic = new Dictionary<string, List<DetailRect>>();

        public static void setDetailRectList(string id, List<DetailRect> drList)
        {
            // Replaces any list stored earlier under the same id.
            detailRectListDic[id] = drList;
        }

        //没有存放过的id得到一个空列表
        public static List<DetailRect> getDetailRectList(string id)
        {
            List<DetailRect> drList;
            // An unknown id stores the new empty list, so items the caller adds to it are seen by
            // later gets.
            if (!detailRectListDic.TryGetValue(id, out drList))
            {
                drList = new List<DetailRect>();
                detailRectListDic[id] = drList;
            }
            return drList;
        }

        //矩形对应的连通域，没有的话把矩形内所有原始矩形的连通域合起来，都没有返回null
        public static DetailRect GetDetailRectByRect(List<Rectangle> originRectList, List<DetailRect> drList, Rectangle rect)
        {
            // Matches on X, Y, Width and Height all being equal; the first match wins.
            DetailRect dr = drList.Find(d => d.rect == rect);
            if (dr != null)
            {
                return dr;
            }
            DetailRect res = null;
            for (int i = 0; i < originRectList.Count; i++)
            {
                Rectangle originRect = originRectList[i];
                // Only originals lying wholly inside rect count; partial overlaps are skipped.
                if (!rect.Contains(originRect))
                {
                    continue;
                }
                DetailRect part = drList.Find(d => d.rect == originRect);
                if (part != null)
                {
                    // Folds the parts in list order, e.g. A, B, C become combine(combine(A, B),
                    // C); with one part, the stored object itself is returned.
                    res = res == null ? part : combinDetailRect(res, part);
                }
            }
            return res;
        }

        public static DetailRect combinDetailRect(DetailRect dr1, DetailRect dr2)
        {
            // Builds a new list, so neither input changes; shared points are kept twice.
            List<Point> pointList = new List<Point>(dr1.pointList1);
            pointList.AddRange(dr2.pointList1);
            return new DetailRect(Rectangle.Union(dr1.rect, dr2.rect), pointList);
        }

        //两个连通域的点之间的最小距离
        public static double getDistance(DetailRect dr1, DetailRect dr2)
        {
            // Compares every pair of points; if either list is empty the result stays
            // double.MaxValue.
            double minDistance = double.MaxValue;
            foreach (Point p in dr1.pointList1)
            {
                minDistance = Math.Min(minDistance, getDistance(dr2, new POS(p.X, p.Y)));
            }
            return minDistance;
        }

        //点到连通域的最小距离
        public static double getDistance(DetailRect dr, POS pos)
        {
            double minDistance = double.MaxValue;
            foreach (Point p in dr.pointList1)
            {
                // Euclidean distance, e.g. offsets 3 and 4 give 5.
                double dx = p.X - pos.x;
                double dy = p.Y - pos.y;
                minDistance = Math.Min(minDistance, Math.Sqrt(dx * dx + dy * dy));
            }
            return minDistance;
        }
    }
}
