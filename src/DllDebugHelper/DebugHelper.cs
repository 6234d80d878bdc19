/*
 * Draws rectangles onto a copy of a page image and saves the result as a PNG, for inspecting
 * intermediate results. Each public method first checks its own flag: the phase image needs
 * writePhaseLog and the combine images need writeDetailLog, while the other flag is ignored. Each
 * then loads or receives the bitmap, draws through drawRect and writes through save. Calls with
 * the same step, phase, i and j overwrite the same file.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace DllDebugHelper
{
    //把每一步的矩形画到页面图片上，存成png，方便查看每一步的结果
    public class DebugHelper
    {
        //阶段图片，writePhaseLog为true时才写
        public static void ShowRectInGraph(string bgFile, List<Rectangle> rectList, string phase, string step,
            int i, int j, bool writePhaseLog, bool writeDetailLog, string dir)
        {
            if (!writePhaseLog)
            {
                return;
            }
            // The page is reloaded from disk on every call and disposed once the image is saved.
            using (Bitmap bmp = new Bitmap(bgFile))
            {
                ShowRectInGraph(bmp, rectList, phase, step, i, j, Color.Red, dir);
            }
        }

        //在bmp的副本上用color画出矩形，bmp为null时什么都不做
        public static void ShowRectInGraph(Bitmap bmp, List<Rectangle> rectList, string phase, string step,
            int i, int j, Color color, string dir)
        {
            if (bmp == null)
            {
                return;
            }
            // Only the copy is drawn on and disposed; the caller's bitmap stays unchanged and
            // remains the caller's to dispose.
            using (Bitmap canvas = drawRect(bmp, rectList, color))
            {
                save(canvas, phase, step, i, j, dir);
            }
        }

        //合并的一步：所有矩形，合并后的矩形和它的两部分各用一种颜色，writeDetailLog为true时才写
        public static void ShowCombineRectInGraph(string bgFile, List<Rectangle> rectList, Rectangle combinedRect,
            Rectangle rect1, Rectangle rect2, string phase, string step, int i, int j,
            bool writePhaseLog, bool writeDetailLog, string dir)
        {
            if (!writeDetailLog)
            {
                return;
            }
            using (Bitmap bmp = new Bitmap(bgFile))
            using (Bitmap canvas = drawRect(bmp, rectList, Color.Red))
            using (Graphics g = Graphics.FromImage(canvas))
            {
                // These outlines are drawn over the red ones in this order, so where outlines
                // overlap, rect2's orange shows on top.
                g.DrawRectangle(Pens.Blue, combinedRect);
                g.DrawRectangle(Pens.Green, rect1);
                g.DrawRectangle(Pens.Orange, rect2);
                save(canvas, phase, step, i, j, dir);
            }
        }

        public static void ShowThreeCombineRectInGraph(string bgFile, List<Rectangle> rectList, Rectangle combinedRect,
            Rectangle rect1, Rectangle rect2, string phase, string step, int i, int j,
            bool writePhaseLog, bool writeDetailLog, string dir)
        {
            // Produces the same picture as the two-part version and is likewise gated only by
            // writeDetailLog.
            ShowCombineRectInGraph(bgFile, rectList, combinedRect, rect1, rect2, phase, step, i, j,
                writePhaseLog, writeDetailLog, dir);
        }

        //复制一份图片（索引色的图片不能直接画），在上面画矩形
        private static Bitmap drawRect(Bitmap bmp, List<Rectangle> rectList, Color color)
        {
            // Bitmap(width, height) is 32-bit ARGB, so Graphics.FromImage accepts it whatever the
            // source format; the caller must dispose the returned bitmap.
            Bitmap canvas = new Bitmap(bmp.Width, bmp.Height);
            using (Graphics g = Graphics.FromImage(canvas))
            using (Pen pen = new Pen(color))
            {
                // Passing an explicit size maps the source pixel for pixel, even when its DPI
                // differs from the canvas.
                g.DrawImage(bmp, 0, 0, bmp.Width, bmp.Height);
                foreach (Rectangle rect in rectList)
                {
                    g.DrawRectangle(pen, rect);
                }
            }
            return canvas;
        }

        private static void save(Bitmap bmp, string phase, string step, int i, int j, string dir)
        {
            // This does nothing if the directory already exists.
            Directory.CreateDirectory(dir);
            // For example, step "2", phase " combine ", i 3 and j 0 give "2_combine_3_0.png"; only
            // phase is trimmed.
            string fileName = step + "_" + phase.Trim() + "_" + i + "_" + j + ".png";
            bmp.Save(Path.Combine(dir, fileName), ImageFormat.Png);
        }
    }
}
