/*
 * Reads and writes the online-upgrade server address kept in AUConfig.xml beside the running
 * executable. The static constructor sets the folder path first. LoadXmlConfig then fills the
 * shared XmlDocument and caches the address. The ConfigServerURL setter edits that same document
 * and saves it back, so a successful load must come before any write.
 */
using System;
using System.Windows.Forms;
namespace pos.ClientConfig
{
    public class AUAppConfig
    {
        /// <summary>
        /// 主程序程序名称定义。
        /// </summary>
        public const string APPPOSFULLNAME = "WinFacade.exe";

        /// <summary>
        /// 传输程序名称定义。
        /// </summary>
        public const string APPTRANSFULLNAME = "wpt.WinPosTrans.exe";

        /// <summary>
        /// 配置文件名称
        /// </summary>
        private const string _xmlFileName = "AUConfig.xml";

        /// <summary>
        /// 节点名称
        /// </summary>
        private const string _ItemName = "ItemName";

        /// <summary>
        /// 节点值
        /// </summary>
        private const string _ItemValue = "ItemValue";

        /// <summary>
        /// 在线升级服务器地址
        /// </summary>
        public const string m_ConfigServerURL = "ConfigServerURL";

        /// <summary>
        /// Both loading and writing use this document; with XmlResolver set to null, external
        /// resources referenced from the file are not fetched while loading.
        /// </summary>
        private static System.Xml.XmlDocument _doc = new System.Xml.XmlDocument { XmlResolver = null };

        /// <summary>
        /// 主程序路径
        /// </summary>
        private static string _mainExePath = string.Empty;

        /// <summary>
        /// 在线升级服务器地址
        /// </summary>
        private static string _serverURL = string.Empty;

        public static string MainExePath
        {
            get
            {
                return AUAppConfig._mainExePath;
            }
        }

        public static string ConfigServerURL
        {
            get
            {
                // Returns the value cached by the last LoadXmlConfig, or empty before any load;
                // setting the property saves the file but leaves this cache unchanged until the
                // next load.
                return AUAppConfig._serverURL;
            }
            set
            {
                // A null value throws on Trim before anything is written.
                WriteXmlConfig(m_ConfigServerURL, value.Trim());
            }
        }

        static AUAppConfig()
        {
            string tempAddr = Application.StartupPath;
            // A trailing separator lets the file name be appended directly: a startup folder
            // C:\App becomes C:\App\, giving C:\App\AUConfig.xml.
            if (!tempAddr.EndsWith("\\")) tempAddr += "\\";
            _mainExePath = tempAddr;
        }

        /// <summary>
        /// 获取在线更新服务器配置
        /// </summary>
        /// <returns>是否成功</returns>
        public static bool LoadXmlConfig()
        {
            try
            {
                _doc.Load(_mainExePath + _xmlFileName);

                foreach (System.Xml.XmlElement element in _doc.DocumentElement.SelectNodes("*"))
                {
                    // Every child of the root needs ItemName and ItemValue children; a missing one
                    // yields null here, and the caught exception makes the method return false. If
                    // several items match, the last wins; if none match, the cache keeps its old
                    // value and the result is still true.
                    if (element[_ItemName].InnerText.Trim() == AUAppConfig.m_ConfigServerURL)
                    {
                        _serverURL = element[_ItemValue].InnerText.Trim();
                        // A value ending in "/upd" becomes "/upd/", so relative paths can be
                        // appended.
                        if (!_serverURL.EndsWith("/")) _serverURL += "/";
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="elementName">节点名称</param>
        /// <param name="elementValue">节点值</param>
        private static void WriteXmlConfig(string elementName, string elementValue)
        {
            // _doc must already be loaded, since an unloaded document has no root and this throws.
            // Only the first matching item changes, and with no match the file is still saved
            // unchanged.
            foreach (System.Xml.XmlElement element in _doc.DocumentElement.SelectNodes("*"))
            {
                if (element[_ItemName].InnerText.Trim() == elementName)
                {
                    element[_ItemValue].InnerText = elementValue;
                    break;
                }
            }

            System.IO.FileInfo file = new System.IO.FileInfo(_mainExePath + _xmlFileName);
            // The read-only flag is cleared so Save can overwrite the file, then restored; the
            // final assignment leaves ReadOnly as the only attribute, and if Save throws the file
            // stays writable.
            file.Attributes = System.IO.FileAttributes.Normal;
            _doc.Save(_mainExePath + _xmlFileName);
            file.Attributes = System.IO.FileAttributes.ReadOnly;
        }
    }
}
