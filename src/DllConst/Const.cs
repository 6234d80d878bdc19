/*
 * Public static fields, so any caller can read or change them at run time.
 */
namespace DllConst
{
    public class Const
    {
        //矩形偏离所在行（列）的最大距离，乘以平均字高（字宽）
        public static float rowOffsetRate = 0.5f;
        /// <summary>
        /// With an average width of 20 this allows a 10-pixel offset.
        /// </summary>
        public static float colOffsetRate = 0.5f;
        //小于它的是噪点
        public static float maxVoiceSize = 2;
        //大于它的不是单个字
        public static float maxSingleCharSize = 150;
    }
}
