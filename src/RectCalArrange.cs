/*
 * Decides whether a set of text boxes is arranged mostly vertically (true) or horizontally
 * (false). The main isOldArrange overload filters out small boxes and runs a combine pass, keeping
 * the combined list only when it holds more than 50 boxes. For each box of at least character size
 * it then finds the nearest neighbour with getNearestRect and calDistance, and isVerticalDirection
 * casts a vertical or horizontal vote; more vertical votes returns true. The simpler overload only
 * compares the total width and total height from RectStatistic.
 */
using DllBasicStruct;
using DllDebugHelper;
using DllDetailRect;
using DllFile;
using DllGetPara;
using DllImageUtil;
using DllTools;
using System;
using System.Collections.Generic;
using System.Drawing;
namespace Rect
{
  public class RectCalArrange
  {
    //计算面积大小的函数 
    private static float getAreaSize(List<Rectangle> rectlist)
    {
      // Each area is computed as an int product and added to the float total; an empty list
      // returns 0.
      float totalArea = 0;
      for (int i = 0; i < rectlist.Count; i++)
      {
        Rectangle curRect = rectlist[i];
        totalArea += curRect.Width * curRect.Height;
      }
      return totalArea;
    }

    /// <summary>
    /// UIMAGE数据是不对称的，以高为基准
    /// </summary>
    /// <returns></returns>
    public static bool isOldArrange(List<Rectangle> rectList)
    {
      //求凭条中包含字符串的矩形的总高
      float totalHeight = RectStatistic.getTotalHeight(rectList);
      //求凭条中包含字符串的矩形的总宽
      float totalWidth = RectStatistic.getTotalWidth(rectList);
      //宽小于高度则识别为一行
      if (totalWidth > totalHeight)
      {
        // Only strictly wider totals count as horizontal; equal totals fall through to true.
        return false;
      }
      else
      {
        return true;
      }
    }

    /// <summary>
    /// Returns the box with the smaller Y; on equal Y the second argument is returned, and the
    /// three helpers below break ties the same way.
    /// </summary>
    public static Rectangle getUpRect(Rectangle rect1, Rectangle rect2)
    {
      int up = rect1.Y;
      int down = rect2.Y;
      if (up < down)
      {
        return rect1;
      }
      else
      {
        return rect2;
      }

    }
    public static Rectangle getDownRect(Rectangle rect1, Rectangle rect2)
    {
      int up = rect1.Y;
      int down = rect2.Y;
      if (up > down)
      {
        return rect1;
      }
      else
      {
        return rect2;
      }

    }
    public static Rectangle getLeftRect(Rectangle rect1, Rectangle rect2)
    {
      int left = rect1.X;
      int right = rect2.X;

      if (left < right)
      {
        return rect1;
      }
      else
      {
        return rect2;
      }
    }
    public static Rectangle getRightRect(Rectangle rect1, Rectangle rect2)
    {
      int left = rect1.X;
      int right = rect2.X;

      if (left > right)
      {
        return rect1;
      }
      else
      {
        return rect2;
      }
    }

    public static bool isOldArrange(List<Rectangle> rectList2, Bitmap bmp = null, int fastCharSize = -1)
    {
      // The directory is used only as the output location for the debug images below.
      string logTempDir = DllGetPara.GetPara.getTempDir();
      List<Rectangle> rectList = ListUtil.cloneRectangleList(rectList2);
      //过滤偏小的矩形
      rectList = RectFilter.filterRect(rectList, 2, 150);
      //第一步，顺着每个方向检测，合并矩形
     var rectListAfCombine = RectCombine.anyDirectionExecCombineRect(rectList, 1, 150);

       DebugHelper.ShowRectInGraph(bmp, rectListAfCombine, "after", "anyDirectionExecCombineRect", 1, 1, Color.Red, logTempDir);     

      // The combined boxes replace the filtered ones only above 50 boxes; for example 40 combined
      // boxes leaves the filtered, uncombined list to be voted on.
      if (rectListAfCombine.Count > 50)
      {
        rectList = rectListAfCombine;
      }
      
      // This second image shows whichever list was chosen, under the same labels as the first.
      DebugHelper.ShowRectInGraph(bmp, rectList, "after", "anyDirectionExecCombineRect", 1, 1, Color.Red, logTempDir);



      //判断是否是单行存单；
      int oldArrCount = 0;
      int verticalArrCount = 0;
      for (int i = 0; i < rectList.Count; i++)
      {
        Rectangle curRect = rectList[i];
        //过滤一下矩形，确保不要用标点做判定的依据      
        if(curRect.Width < fastCharSize * 2/3 || curRect.Height < fastCharSize * 2 / 3)
        {
          continue;
        }

        Rectangle nearestRect = getNearestRect(rectList, curRect,fastCharSize);
        //如果两个矩形有大量重叠，认为是同一个字符或者单词，不参与判定的计算。
        if (RectDistance.isInOut(curRect, nearestRect))
        {
          continue;
        }
       
        bool isVerDirec = isVerticalDirection(curRect, nearestRect);          
        if (isVerDirec)
        {
          verticalArrCount++;
        }
        else
        {
          oldArrCount++;
        }

      }

      //当相近的矩形在垂直方向上的填过大于水平方向时候，
      if (verticalArrCount > oldArrCount)
      {
        Console.WriteLine("is old arrange？true");
        //则这些矩形的排列是垂直方向的偏多
        return true;
      }
      else
      {
        //或是排列方向是水平的
        Console.WriteLine("is old arrange？false");
        return false;
      }
    }

    /// <summary>
    /// 判断矩形是否是垂直方向，
    /// 比如，矩形1在矩形2的上方，就是垂直方向的排列。
    /// 比如，矩形1在矩形2的左侧，就是水平方向的排列。
    /// </summary>
    /// <param name="rect1"></param>
    /// <param name="rect2"></param>
    /// <returns></returns>
    public static bool isVerticalDirection(Rectangle rect1, Rectangle rect2)
    {
      // The final else branch handles both overlaps true and both false, comparing the centre
      // offsets; for centres (10,10) and (14,30), disX 4 < disY 20 gives vertical, and equal
      // offsets also give vertical.
      bool rectOverlapX = RectDistance.areTwoRectsXOverlapped(rect1, rect2);
      bool rectOverlapY = RectDistance.areTwoRectsYOverlapped(rect1, rect2);
      //当两个矩形在X方向重叠，Y方向没重叠，两个矩形是垂直方向排列的
      if (rectOverlapX && !rectOverlapY)
      {
        return true;
      }      
      //当两个矩形在X方向没重叠，Y方向重叠，两个矩形是水平方向排列的
      else if (!rectOverlapX && rectOverlapY)
      {
        return false;
      }
      //当两个矩形在y方向和x方向都出现重叠时候，判定两个矩形是垂直方向排列还是水平方向排列，
      //用两个矩形的中心点连线的方向来判定
      else
      {
        // Centres use integer division, so odd sizes round down.
        int recX1 = rect1.X + rect1.Width / 2;
        int recY1 = rect1.Y + rect1.Height / 2;

        int recX2 = rect2.X + rect2.Width / 2;
        int recY2 = rect2.Y + rect2.Height / 2;
        int disX = Math.Abs(recX1 - recX2);
        int disY = Math.Abs(recY1 - recY2);
        //连线偏水平
        if (disX > disY)
        {
          return false;
        }
        else
        {
          //连线偏垂直
          return true;

        }
      }
    }

    /// <summary>
    /// Euclidean distance between the integer centres, with the squares computed in int before
    /// Math.Sqrt.
    /// </summary>
    private static double calDistance(Rectangle rect1, Rectangle rect2)
    {
      int recX1 = rect1.X + rect1.Width / 2;
      int recY1 = rect1.Y + rect1.Height / 2;
  
      int recX2 = rect2.X + rect2.Width / 2;
      int recY2 = rect2.Y + rect2.Height / 2;
      return Math.Sqrt((recX1 - recX2) * (recX1 - recX2) + (recY1 - recY2) * (recY1 - recY2));
    }
    /// <summary>
    /// Candidates are skipped if they are below the fastCharSize threshold, reported by isInOut,
    /// equal to rect, or under 10 in both sides; the closest remaining one is kept.
    /// </summary>
    private static Rectangle getNearestRect(List<Rectangle> rectList, Rectangle rect, int fastCharSize = -1)
    {
      Rectangle  lessRect;
      double minDis = 100000;
      // rectList[0] is the fallback when no candidate passes, so the result may be rect itself; an
      // empty list throws here.
      lessRect = rectList[0];
      for (int i = 0; i < rectList.Count; i++)
      {
        Rectangle other = rectList[i];
        if (other.Width < fastCharSize * 2 / 3 || other.Height < fastCharSize * 2 / 3)
        {
          continue;
        }
        if (RectDistance.isInOut(rect, other))
        {
          continue;
        }
        // Rectangle equality compares bounds by value, so a duplicate box with the same bounds is
        // skipped as well.
        if (other == rect)
        {
          continue;
        }
        if (other.Width < 10 && other.Height < 10)
        {
          continue;
        }
        double tempDis = calDistance(rect, other);
        if (tempDis < minDis)
        {
          minDis = tempDis;
          lessRect = other;
        }

      }
      return lessRect;
    }
  }
}
