/*
 * Mutable integer pixel coordinate, used by DetailRectUtil.getDistance as the query point.
 */
namespace DllBasicStruct
{
    //一个像素的位置
    public class POS
    {
        public int x;
        public int y;

        public POS(int x, int y)
        {
            this.x = x;
            this.y = y;
        }
    }
}
