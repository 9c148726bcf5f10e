using System.Text;
using System.Runtime.InteropServices;

namespace norvatec
{
    class INI
    {
        //写入INI文件
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section,string key, string value,string filePath);
        //读取INI文件
        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key, string def, StringBuilder retVal,int size, string filePath);

        /// <summary>  
        /// 写数值到配置文件
        /// </summary>  
        /// <param name="section">节点名称[如[TypeName]]  </param>
        /// <param name="key">键  </param>
        /// <param name="value">值 </param>
        /// <param name="IniFilePath">文件路径</param>
        public static void WriteIni(string section, string key, string value, string IniFilePath)
        {

            WritePrivateProfileString(section, key, value, IniFilePath);
        }

        /// <summary>  
        /// 读取数值从INI配置文件
        /// </summary> 
        /// <param name="section">节点名称</param>  
        /// <param name="key">键  </param>
        /// <param name="IniFilePath">文件路径 </param>
        /// <returns>返回值 </returns>
        public static string ReadIni(string section, string key, string IniFilePath)
        {
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(section, key, "", temp, 255, IniFilePath);
            return temp.ToString();
        }

    }

}
