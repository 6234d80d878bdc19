/*
 * Crops a rectangle out of a bitmap.
 */
using System.Drawing;

namespace DllImageUtil
{
    public class ImageUtil
    {
        //截取图片中矩形内的部分
        public static Image copyImage(Bitmap img, Rectangle rect)
        {
            // Keeps the source pixel format; rect must lie inside the image.
            return img.Clone(rect, img.PixelFormat);
        }
    }
}
