using System.IO;

namespace DllGetPara
{
    //调用者可以修改的参数
    public class Para
    {
        //最多几个字粘连在一起
        public static int maxCharAdjoinCount = 2;
        //去掉相对整页过大的矩形
        public static bool removeLargeRateRect = false;
        //保存每一步图片的目录
        public static string debugDir = Path.Combine(Path.GetTempPath(), "RectDebug");
    }
}
