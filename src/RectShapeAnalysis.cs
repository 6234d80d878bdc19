/*
 * Loads the DetailRect list for drListId, finds the DetailRect matching rect among originRectList,
 * and measures with DetailRectUtil.getDistance how far it lies from each of rect's four corners.
 */
using System.Collections.Generic;
using System.Drawing;
using DllBasicStruct;

namespace Rect
{
    public class RectShapeAnalysis
    {
        public static bool theForthAngleHavePoint(List<Rectangle> originRectList,Rectangle rect, string drListId)
        {
            List<DllDetailRect.DetailRect> drList = DllDetailRect.DetailRectUtil.getDetailRectList(drListId);


            DllDetailRect.DetailRect dr = DllDetailRect.DetailRectUtil.GetDetailRectByRect(originRectList,drList, rect);

            // Despite their names, the four points are the corners: top-left, top-right,
            // bottom-left and bottom-right.
            POS northPos = new POS(rect.X, rect.Y); 
            
            POS eastPos = new POS(rect.X + rect.Width, rect.Y);

            POS southPos = new POS(rect.X, rect.Y+rect.Height);

            POS westPos = new POS(rect.X + rect.Width, rect.Y+rect.Height);
            double e1 = DllDetailRect.DetailRectUtil.getDistance(dr, northPos);
            double e2 = DllDetailRect.DetailRectUtil.getDistance(dr, eastPos);
            double e3 = DllDetailRect.DetailRectUtil.getDistance(dr, southPos);
            double e4 = DllDetailRect.DetailRectUtil.getDistance(dr, westPos);

            return false;
        }
    }
}
