/*
 * Reads update settings from UpdataInfo.xml in the program's startup folder into static fields and
 * exposes them through read-only properties. LoadXmlConfig must run first; until then, and for any
 * key the file lacks, each property returns an empty string.
 */
using System;
using System.Xml;
using System.Windows.Forms;

namespace pos.ClientConfig
{
    public class XmlUpdateConfig
    {
        private const string _xmlFileName = "UpdataInfo.xml";
        private const string _varName = "varName";
        private const string _varValue = "varValue";
        private const string _varDescription = "varDescription";
        public const string m_UserId = "UserId";
        public const string m_Password = "Password";
        public const string m_URL = "URL";
        public const string m_BAK = "BAK";
        public const string m_UpData = "Updata";


        private static string _mainExePath = string.Empty;

        private static System.Xml.XmlDocument _doc = new XmlDocument();

		private static string _UserId = string.Empty;

		private static string _Password = string.Empty;
		
		private static string _URL = string.Empty;

		private static string _BAK = string.Empty;

		private static string _UpData = string.Empty;

		/// <summary>
		/// Public, but every member is static, so instances carry no state.
		/// </summary>
		public XmlUpdateConfig()
        {

        }

        static XmlUpdateConfig()
        {
            // Adds a trailing backslash so the file name can be appended directly; this class
            // offers no way to change the folder afterwards.
            string tempPath = System.Windows.Forms.Application.StartupPath;
            if (!tempPath.EndsWith("\\")) tempPath = tempPath + "\\";
            _mainExePath =  tempPath;
        }

        public static bool LoadXmlConfig()
        {
            try
            {
                _doc.Load(_mainExePath + _xmlFileName);
                foreach (XmlElement node in _doc.DocumentElement.SelectNodes("*"))
                {
                    // Exact, case-sensitive match on the trimmed name. Unknown names are skipped,
                    // a later duplicate overwrites an earlier one, and a missing varName or
                    // varValue child throws and ends the load.
                    if (node[_varName].InnerText.Trim() == m_UserId)
                        _UserId = node[_varValue].InnerText.Trim();
					else if (node[_varName].InnerText.Trim() == m_URL)
                        _URL = node[_varValue].InnerText.Trim();
                    else if (node[_varName].InnerText.Trim() == m_Password)
                        _Password = node[_varValue].InnerText.Trim();
                    else if (node[_varName].InnerText.Trim() == m_BAK)
                        _BAK = node[_varValue].InnerText.Trim();
					else if (node[_varName].InnerText.Trim() == m_UpData)
                        _UpData = node[_varValue].InnerText.Trim();
                }
            }
            catch (Exception e)
            {
				// Logs and returns false; fields set before the failure keep their new values.
				ClientLogManager.WriteError(e);
                return false;
            }
            return true;
        }

		public static string User
		{
			// Returns the value of the UserId entry.
			get { return _UserId; }
		}

		public static string Password
		{
			get { return _Password; }
		}

		public static string URL
		{
			get { return _URL; }
		}

		public static string BAK
		{
			get { return _BAK; }
		}

		public static string UpData
		{
			get { return _UpData; }
		}
    }
}
