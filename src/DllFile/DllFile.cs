/*
 * Thin wrappers over File for reading and writing text files as lists of lines.
 */
using System.Collections.Generic;
using System.IO;

namespace DllFile
{
    public class DllFile
    {
        //按行读取，去掉换行符
        public static List<string> loadFileInfo(string fileName)
        {
            return new List<string>(File.ReadAllLines(fileName));
        }

        //写一个新文件，一行一个
        public static void writeNew(List<string> lines, string fileName)
        {
            // Overwrites the file if it already exists.
            File.WriteAllLines(fileName, lines);
        }
    }
}
