/*
 * Saves and loads rectangle lists as text, one rectangle per line in the form produced by
 * Rectangle.ToString, so saveRectFile and loadRectFile read back each other's output.
 */
using System;
using System.Collections.Generic;

using System.Drawing;

namespace Rect{
    //矩形文件存放
    public class RectFile {

        //直接读取，最后为去掉换行符
        public static List<Rectangle> loadRectFile(string fileName) {
            List<Rectangle> resRectList = new List<Rectangle>();
            // Each line returned by DllFile.loadFileInfo becomes one rectangle, in file order.
            List<string> infoList = DllFile.DllFile.loadFileInfo(fileName);
            for(int i=0;i<infoList.Count;i++){
                Rectangle temRect = getRect(infoList[i].ToString());
                resRectList.Add(temRect);
            }
            return resRectList;
        }

        /// <summary>
        /// Parses text such as "{X=10,Y=20,Width=30,Height=40}": braces are stripped, the text is
        /// split on commas, and the number after '=' is taken from the first four parts by
        /// position, so key names are not checked.
        /// </summary>
        private static Rectangle getRect(string str) {
            str = str.Replace("{", "");
            str = str.Replace("}", "");
            string[] strArr = str.Split(new char[] { ',' });
            string[] temStr = strArr[0].Split(new char[] { '=' });
            // A part that is not a valid integer makes Convert.ToInt32 throw, and fewer than four
            // comma parts makes the array index throw.
            int x = Convert.ToInt32(temStr[1]);
            temStr = strArr[1].Split(new char[] { '=' });
            int y = Convert.ToInt32(temStr[1]);

            temStr = strArr[2].Split(new char[] { '=' });
            int width = Convert.ToInt32(temStr[1]);
            temStr = strArr[3].Split(new char[] { '=' });
            int height = Convert.ToInt32(temStr[1]);

            return new Rectangle(x, y, width, height);
        }

        //存放识别出来的矩形
        public static void saveRectFile(string fileName, List<Rectangle> rectList) {
            List<string> resList = new List<string>();
            for (int i = 0; i < rectList.Count;i++ ) {
                Rectangle r = rectList[i];
                string str = r.ToString();
                resList.Add(str);
            }
            // The file is written fresh from the list.
            DllFile.DllFile.writeNew(resList, fileName);
        }

        /// <summary>
        /// Puts a comma before every item, e.g. ",{X=1,Y=2,Width=3,Height=4},{X=...}"; an empty
        /// list gives "".
        /// </summary>
        public static string toString(List<Rectangle> rectList) {
            string ret="";
            for (int i = 0; i < rectList.Count; i++) {
                Rectangle r = rectList[i];
                ret = ret + ","+ r.ToString();
            }
            return ret;
        }
    }
}
