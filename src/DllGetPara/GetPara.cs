/*
 * Returns working directories: the debug one from Para.debugDir and the system temp path.
 */
using System.IO;

namespace DllGetPara
{
    public class GetPara
    {
        public static string getDebugDir()
        {
            return Para.debugDir;
        }

        public static string getTempDir()
        {
            return Path.GetTempPath();
        }
    }
}
