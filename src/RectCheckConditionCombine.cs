/*
 * Holds stateless predicates that test whether two boxes look like a punctuation fragment beside a
 * character, or two small fragments, using their sizes against the average character width and
 * height. Most of the tests first reorder the pair (by width, by X, or through RectSort) so that
 * r1 is the reference box. Each then runs a chain of early rejections: size ratios, the X and Y
 * overlap flags from RectDistance, and how close the edges line up. It returns true only when
 * every check passes.
 */
using System;
using System.Drawing;

namespace Rect
{
  public class RectCheckConditionCombine
  {
    /// <summary>
    /// 检查矩形1和矩形2，是否是需要合并的短斜横线和字符
    /// </summary>
    /// <param name="r1"></param>
    /// <param name="r2"></param>
    /// <param name="averageWidth"></param>
    /// <param name="averageHeight"></param>
    /// <returns></returns>
    public static bool isShortMiddlePointAndCharWrongCombine(Rectangle r1, Rectangle r2, float averageWidth, float averageHeight)
    {
      // 确保r1是较大的矩形
      if (r1.Width < r2.Width)
      {
        // Swapping makes r1 the wider box; with equal widths the given order is kept.
        var tmp = r1;
        r1 = r2;
        r2 = tmp;
      }

      // 较大矩形的左边不能位于较小矩形的右侧
      if (r1.Left > r2.Left)
      {
        // The wider box must start at or to the left of the narrower one.
        return false;
      }

      // 如果较大的矩形不是标准大小，跳过
      if (r1.Width / averageWidth < 0.8 || r1.Height / averageHeight < 0.8)
      {
        return false;
      }

      // 如果较小的矩形不是较小的，跳过
      if (r2.Width / averageWidth > 0.4 || r2.Height / averageHeight > 0.4)
      {
        // With averageWidth 20 and averageHeight 30, r1 needs at least 16 by 24 and r2 may be at
        // most 8 by 12.
        return false;
      }

      // 检查是否存在上下重叠
      bool isXLineOverLap = RectDistance.areTwoRectsXOverlapped(r1, r2);
      bool isYLineOverLap = RectDistance.areTwoRectsYOverlapped(r1, r2);

      // 如果没有上下重叠，跳过
      if (!isYLineOverLap || isXLineOverLap)
      {
        // Only pairs reported as Y-overlapped and not X-overlapped go on.
        return false;
      }

      // 计算矩形顶部和底部的垂直距离    
      double topDiff = Math.Abs(r1.Y - r2.Y);
      double bottomDiff = Math.Abs(r1.Y + r1.Height - r2.Y - r2.Height);

      // 如果偏移量小于10，跳过
      if (topDiff < 10 || bottomDiff < 10)
      {
        // Both edges must be at least 10 apart; r1 at Y 100 with height 30 against r2 at Y 112
        // with height 6 gives 12 and 12, which passes, while a small box flush with either edge
        // fails.
        return false;
      }


      return true;
    }



    /// <summary>
    /// 检查矩形1和矩形2，是否是需要合并的短横线和非逗号的部分字符
    /// </summary>
    /// <param name="r1"></param>
    /// <param name="r2"></param>
    /// <param name="averageWidth"></param>
    /// <param name="averageHeight"></param>
    /// <returns></returns>
    public static bool isShortCommaAndPartCharWrongCombine(Rectangle r1, Rectangle r2, float averageWidth, float averageHeight)
    {
      // 确保r1是较大的矩形
      if (r1.Width < r2.Width)
      {
        var tmp = r1;
        r1 = r2;
        r2 = tmp;
      }

      // 如果较小的矩形已经是标准大小，跳出，这个情况肯定不需要合并
      if (r2.Width / averageWidth > 0.4 || r2.Height / averageHeight > 0.4)
      {
        // Unlike the middle-point check, r1's size is not tested here; only r2 must be small.
        return false;
      }

      // 检查是否存在上下重叠
      bool isXLineOverLap = RectDistance.areTwoRectsXOverlapped(r1, r2);
      bool isYLineOverLap = RectDistance.areTwoRectsYOverlapped(r1, r2);

      // 如果没有上下重叠，跳过
      if (!isYLineOverLap || isXLineOverLap)
      {
        return false;
      }

      // 计算矩形顶部和底部的垂直距离    
      double topDiff = Math.Abs(r1.Y - r2.Y);            
      double bottomDiff = Math.Abs(r1.Y + r1.Height - r2.Y - r2.Height);
    
      // 如果顶部和底部的偏移量都大于10，跳过
      if (topDiff > 10 && bottomDiff > 10)
      {
        // This is the reverse of the middle-point edge test: passing needs either edge within 10,
        // so topDiff 3 and bottomDiff 20 returns true, and exactly 10 still counts as aligned.
        return false;
      }


      return true;
    }

    /// <summary>
    /// 检查矩形1和矩形2，是否是需要合并的逗号和完整字符
    /// </summary>
    /// <param name="r1"></param>
    /// <param name="r2"></param>
    /// <param name="averageWidth"></param>
    /// <param name="averageHeight"></param>
    /// <returns></returns>
    public static bool isShortCommaAndCharWrongCombine(Rectangle r1, Rectangle r2, float averageWidth, float averageHeight)
    {
      // 确保r1是较大的矩形
      if (r1.Width < r2.Width)
      {
        var tmp = r1;
        r1 = r2;
        r2 = tmp;
      }

      // 如果较大的矩形不是标准大小，跳过
      if (r1.Width / averageWidth < 0.8 || r1.Height / averageHeight < 0.8)
      {
        return false;
      }

      // 如果较小的矩形不是较小的，跳过
      if (r2.Width / averageWidth > 0.4 || r2.Height / averageHeight > 0.4)
      {
        return false;
      }

      // 检查是否存在上下重叠
      bool isXLineOverLap = RectDistance.areTwoRectsXOverlapped(r1, r2);
      bool isYLineOverLap = RectDistance.areTwoRectsYOverlapped(r1, r2);

      // 如果上下和左右都有重叠，跳过
      if (isYLineOverLap && isXLineOverLap)
      {
        return false;
      }

      // 如果上下和左右都没有重叠，也跳过
      if (!isYLineOverLap && !isXLineOverLap)
      {
        // Together with the previous check, exactly one overlap flag must be set, so the small box
        // sits beside the large one or above or below it.
        return false;
      }

      // 计算矩形各边之间的距离    
      double topDiff = Math.Abs(r1.Y - r2.Y);
      double bottomDiff = Math.Abs(r1.Y + r1.Height - r2.Y - r2.Height);
      double leftDiff = Math.Abs(r1.X - r2.X);
      double rightDiff = Math.Abs(r1.X + r1.Width - r2.X - r2.Width);

      // 如果各边的偏移量都大于10，跳过
      if (topDiff > 10 && bottomDiff > 10 && leftDiff > 10 && rightDiff > 10)
      {
        // Any single edge within 10 pixels lets the pair pass.
        return false;
      }


      return true;
    }

    /// <summary>
    /// 检查矩形1和矩形2，是否是需要感叹号和引号的正斜杠
    /// </summary>
    /// <param name="r1"></param>
    /// <param name="r2"></param>
    /// <param name="averageWidth"></param>
    /// <param name="averageHeight"></param>
    /// <returns></returns>
    public static bool isExclamationMarkAndQuotaWrongCombine(Rectangle r1, Rectangle r2, float averageWidth, float averageHeight)
    {
      // 确保r1是左侧的矩形
      if (r1.X > r2.X)
      {
        // Here the pair is ordered by X rather than width, and the left box must also be at least
        // as tall as the right.
        var tmp = r1;
        r1 = r2;
        r2 = tmp;
      }

      // 如果较大的矩形不符合标准规定的高度，需要确保较大矩形的真实高度比较大
      if (r1.Height < r2.Height)
      {
        return false;
      }

      // 如果较大的矩形不是标准大小，跳过      
      if (r1.Height / averageHeight < 0.7)
      {
        // With averageHeight 30, the left box needs height at least 21 and the right box at most
        // 12.
        return false;
      }

      // 如果较小的矩形不是较小的，跳过
      if (r2.Height / averageHeight > 0.4)
      {
        return false;
      }

      // 如果矩形之间的垂直偏差过大，跳过
      double topDiff = Math.Abs(r1.Y - r2.Y);
      if (topDiff > 10)
      {
        // The tops must be within 10 pixels.
        return false;
      }

      // 检查是否存在上下重叠
      bool isXLineOverLap = RectDistance.areTwoRectsXOverlapped(r1, r2);
      bool isYLineOverLap = RectDistance.areTwoRectsYOverlapped(r1, r2);

      // X方向有重叠，跳过
      if (isXLineOverLap)
      {
        return false;
      }

      if (!isYLineOverLap)
      {
        return false;
      }

      float areaXOverLapDis = RectDistance.calYOverLapRectXDistance(r1, r2);

      if (areaXOverLapDis < 5)
      {
        // The pair fails when the helper's horizontal distance for Y-overlapped boxes is under 5.
        return false;
      }

      return true;
    }

    /// <summary>
    /// 检查矩形1和矩形2，是否是需要横向逗号的正斜杠
    /// </summary>
    /// <param name="r1"></param>
    /// <param name="r2"></param>
    /// <param name="averageWidth"></param>
    /// <param name="averageHeight"></param>
    /// <returns></returns>
    public static bool isHorizonCommaAndCommaWrongCombine(Rectangle r1, Rectangle r2, float averageWidth, float averageHeight)
    {
      //两个矩形重叠了，认为是个完整的字符被裁剪成了两个矩阵，不合并。
      if (RectDistance.calDistance(r1, r2) == 0)
      {
        // A zero distance from RectDistance.calDistance ends the test before any size check.
        return false;
      }

      float areaXOverLapDis = RectDistance.calYOverLapRectXDistance(r1, r2);
      float areaYOverLapDis = RectDistance.calXOverLapRectYDistance(r1, r2);

      if (areaXOverLapDis < 5 || areaYOverLapDis < 5)
      {
        // Both helper distances must be at least 5.
        return false;
      }

      if (r1.Width > averageWidth / 2 || r1.Height > averageHeight / 2 || r2.Width > averageWidth / 2 || r2.Height > averageHeight / 2)
      {
        // All four sides must be at most half the average; with averageWidth 20, any width over 10
        // rejects.
        return false;
      }

      return true;
    }


    /// <summary>
    /// 检查矩形1和矩形2，是否是需要横向逗号的正斜杠
    /// </summary>
    /// <param name="r1"></param>
    /// <param name="r2"></param>
    /// <returns></returns>
    public static bool isHorizonCommaAndCharWrongCombine(Rectangle r1, Rectangle r2)
    {
      //两个矩形重叠了，认为是个完整的字符被裁剪成了两个矩阵，不合并。
      if (RectDistance.calDistance(r1, r2) == 0)
      {
        return false;
      }

      //将矩形(r1,r2)分别按照(长度、高度)(宽度、顶点坐标Y)的优先级排序。
      RectSort.sortByWidth_Descend(ref r1,ref r2);

      //如果两个矩形的长和宽差异不大，说明不是一个完整的字符和横向的标点，是其他情况，不合并。
      if (r1.Width / (r2.Width + 0.001f) <= 2.5 || r1.Height / (r2.Height + 0.001f) <= 2.5)
      {
        // Adding 0.001f avoids dividing by a zero-size r2; both ratios must exceed 2.5, so r1
        // 30x40 with r2 10x12 passes, but r2 12 wide gives exactly 2.5 and fails.
        return false;
      }


      //两个矩形的“顶边”或者“底边”需要大致位于一条线上，否则不可能出现截断的逗号
      if (Math.Abs(r2.Y - r1.Y) >=5 && Math.Abs((r2.Y + r2.Height) - (r1.Y + r1.Height)) >= 5)
      {
        // The pair fails only when both top and bottom edges differ by 5 or more; a top or bottom
        // within 4 pixels is enough to pass.
        return false;
      }
      return true;
    }
  }
}
