/*
 * Holds the point-of-sale settings from PosConfig.xml in static fields, fills them from the file's
 * name/value entries, and writes changes back into the same file. LoadXmlConfig reads every entry
 * at once into the cached fields. Each Load* method instead rereads the file through
 * LoadOneElement to refresh a single field. Getters return the cached field, and setters go
 * through WriteXmlConfig, which edits the shared XmlDocument or adds an entry through
 * CreateXmlConfig and then saves the file. A setter does not change the cached field, so a new
 * value is seen only after a later load, and writing needs the document to have been loaded first.
 */
using System;
using System.Xml;
using System.Windows.Forms;
using System.IO;



namespace pos.ClientConfig
{
    //程序配置类,用于读写配置参数
    public class XmlPosConfig
    {
        /// <summary>
        /// Joined straight onto _mainExePath for every load and save, so that path must already end
        /// in a separator.
        /// </summary>
        private const string _xmlFileName = "PosConfig.xml";
        /// <summary>
        /// Keys matched against the trimmed varName text of each entry. LoadOneElement always
        /// compares them exactly, while LoadXmlConfig ignores case only in its branches from
        /// PandStoreCharge onward.
        /// </summary>
        public const string m_ModifySaleRetPrice = "ModifySaleRetPrice";
        public const string m_PwdNotice = "PwdNotice";
        public const string m_Password = "Password";
        public const string m_DiscountLimit = "DiscountLimit";
        public const string m_DiscountCount = "DiscountCount";
        public const string m_StylePicDirName = "StylePicDirName";
        public const string m_PriceSelection = "PriceSelection";
        public const string m_AmountSelection = "AmountSelection";
        public const string m_ListDayCount = "ListDayCount";
        public const string m_VIPRechargeNM = "VIPRechargeNM";
        public const string m_IsPrint = "IsPrint";
        public const string m_IsBalance = "IsBalance";//暂时用作是否确认要停止品牌前缀扩充的选项
        public const string m_POSNo = "POSNo";
        public const string m_IsWellenorBalance = "IsWellenorBalance";//暂时用作判断分析中是否用常规查询的选项
        public const string m_PandStoreCharge = "PandStoreCharge";//判断是否输入货号查询库存品牌
        public const string m_RetailPrefixNo = "RetailPrefixNo";//门店拼格货号显示
        
        
        /// <summary>
        /// Each child of the root element must have a varName and a varValue child. The loaders
        /// read these children directly, so a missing child throws.
        /// </summary>
        private const string _varName = "varName";
        private const string _varValue = "varValue";
        private const string _varDescription = "varDescription";

        public const string m_VerifyLocalMDB = "VerifyLocalMDB";
        public const string m_WellenorTeMai = "WellenorTeMai";
        public const string m_PrintMethod = "PrintMethod";
        public const string m_FakeRate = "FakeRate";
        public const string m_FakeRateVisible = "FakeRateVisible";
        public const string m_FakeSaleVisible = "FakeSaleVisible";
        public const string m_FakeVisible = "FakeVisible";
        public const string m_PosUcg = "PosUcg";//会员冲减积分
        public const string m_UserCustomerView = "UserCustomerView";//是否启用客显
        public const string m_VipPrefix = "VipPrefix";//不可更改的会员授信折扣上限

        public const string m_SkuPriceSelection = "SkuPriceSelection";

        public const string m_VailePos = "VailePos";//自动传输
        public const string m_DBChoose = "DBChoose";//用于切换读取数据库
        public const string m_Com = "Com";
        /// <summary>
        /// The key text written to and read from the file is IsCustomPrint, not CustomPrint.
        /// </summary>
        public const string m_CustomPrint = "IsCustomPrint";
        public const string m_SerialNum = "SerialNum";//用于品牌专柜地址写档
        public const string m_DevHandle = "DevHandle";//品牌专柜门店控制指令
        public const string m_TaskBarState = "TaskBarState";
        public const string m_VIPPic = "VIPPic";//贵宾显示图片
        /// <summary>
        /// The key text itself starts with an underscore, so the entry must be named _Attrib.
        /// </summary>
        public const string m_Attrib = "_Attrib";
        //配置文件的路径
        private static string _mainExePath = string.Empty;
        //是否允许直接修改零售单中的成交价
        private static bool _modifySaleRetPrice = true;
        //退货、修改零售单时是否进行密码确认

        
        
        
        private static bool _pwdNotice = true;


        //存放pos管理员的登陆密码
        private static string _passWord = string.Empty;

        //是否允许进行折扣的限制
        private static bool _discountLimit = true;


        /// <summary>
        /// Key for the HDSend entry. Unlike the other keys it is private, so outside code reaches
        /// it only through the HDSend property.
        /// </summary>
        private static string m_HDsend = "HDSend";
        /// <summary>
        /// No per-key loader reads HDSend, so after the setter writes it only LoadXmlConfig brings
        /// the new value into this field.
        /// </summary>
        private static bool _HDSend = false;
        //不进行折扣允许的最低折扣
        private static double _discountCount = 1;


        /// <summary>
        /// Kept without a trailing backslash by default; the StylePicDirName getter appends one to
        /// this field on first read.
        /// </summary>
        private static string _stylepicdirname = "StylePictures";

        /// <summary>
        /// These defaults hold until a load finds the matching entry, and they remain if the entry
        /// is missing, because no loader resets fields before reading.
        /// </summary>
        private static int _priceSelection = 1;
        private static int _amountSelection = 1;
        /// <summary>
        /// Stored as read from the file; the ListDayCount getter hands it out negated, so 7 becomes
        /// -7.
        /// </summary>
        private static int _listDayCount = 7;
        private static int _VIPRechargeNM = 1;

        /// <summary>
        /// Parsed without a guard in LoadXmlConfig, so text other than True or False in any case
        /// aborts the whole load.
        /// </summary>
        private static bool _isPrint = false;
        private static bool _isBalance = false;

        
        //门店编号
        private static string _posNo = "X";

        //常规查询
        private static bool _isWellenorBalance =false;

        //判断是否输入货号查询库存品牌
        private static bool _PandStoreCharge = false;
        /// <summary>
        /// Unlike the other text values, LoadXmlConfig stores this one untrimmed, so spaces around
        /// the value in the file are kept.
        /// </summary>
        private static string _RetailPrefixNo = string.Empty;
        /// <summary>
        /// Shared by every load and write. Each load replaces its content from disk, and
        /// WriteXmlConfig edits whatever it last held before saving it.
        /// </summary>
        private static System.Xml.XmlDocument _doc = new XmlDocument();
        private static string _VerifyLocalMDB = string.Empty;
        /// <summary>
        /// When LoadXmlConfig meets text that does not parse for this and the other guarded keys,
        /// it puts the field back to its initial value shown here instead of failing.
        /// </summary>
        private static int _WellenorTeMai=1;
        private static int _PrintMethod=0;
        private static double _FakeRate=1.0;
        private static bool _FakeRateVisible=false;
        private static bool _FakeSaleVisible = false;
        private static bool _FakeVisible = false;
        private static int _PosUcg = 1;
        private static bool _UserCustomerView = false;
        private static string _VipPrefix = "";

        /// <summary>
        /// Reset to 1 by LoadXmlConfig on bad text, but LoadSkuPriceSelection throws on the same
        /// text.
        /// </summary>
        private static int _SkuPriceSelection = 1;

        private static bool _VailePos = false;

        /// <summary>
        /// Only LoadXmlConfig fills this field; there is no setter or per-key loader for it.
        /// </summary>
        private static int _DBChoose = 1;

        /// <summary>
        /// Falls back to 100 when the Com text does not parse during LoadXmlConfig.
        /// </summary>
        private static int _Com = 100;

        private static bool _CustomPrint = false;

        private static string _SerialNum = "05500391";

        /// <summary>
        /// If the DevHandle text does not parse as a long, LoadXmlConfig keeps whatever this field
        /// already held, unlike the other guarded keys, which reset to a default.
        /// </summary>
        private static long _DevHandle = 12912464;

        private static int _TaskBarState = 0;//默认0

        /// <summary>
        /// Set only by LoadXmlConfig; the VIPPic setter writes the file but no per-key loader
        /// rereads it.
        /// </summary>
        private static string _VIPPic = "";
        /// <summary>
        /// Public, so callers can change the cached value directly without touching the file, while
        /// the Attrib setter writes the file without changing this field.
        /// </summary>
        public static string _Attrib = "";
        /// <summary>
        /// Private constructor: the class is used only through its static members.
        /// </summary>
        private XmlPosConfig()
        {
        }
        /// <summary>
        /// Runs before the first use of any static member. The backslash check lets the file name
        /// be appended by plain concatenation, e.g. C:\Pos becomes C:\Pos\.
        /// </summary>
        static XmlPosConfig()
        {
            string tempPath = System.Windows.Forms.Application.StartupPath;
            if (!tempPath.EndsWith("\\")) tempPath = tempPath + "\\";
            _mainExePath = tempPath;
        }

        public static void SetMainExePath(string path)
        {
            // Stored unchanged, so the path must end with a separator: C:\Pos would give
            // C:\PosPosConfig.xml. Every later load and write rebuilds the full path from this
            // field.
            _mainExePath = path;
        }

        //加载系统配置
        public static bool LoadXmlConfig()
        {
            // Copies each root child's varValue into the field whose key matches its varName.
            // Names that match no key are skipped, and a later duplicate overwrites an earlier
            // one. An exception not caught per entry ends the loop, is logged and gives false;
            // causes include a missing file, a missing varName or varValue child, or bad text for
            // an unguarded key. Fields set by earlier entries keep their new values, and later
            // ones keep their old values.
            try
            {
                _doc.Load(_mainExePath + _xmlFileName);
                foreach (XmlElement node in _doc.DocumentElement.SelectNodes("*"))
                {
                    // The branches form one chain, so the first matching key wins. Branches
                    // without their own try, like this bool.Parse, let text such as yes abort the
                    // whole load.
                    if (node[_varName].InnerText.Trim() == m_ModifySaleRetPrice)
                        _modifySaleRetPrice = bool.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_SerialNum)
                        _SerialNum =node[_varValue].InnerText.Trim();
                    else if (node[_varName].InnerText.Trim() == m_DevHandle)
                    {
                        // Bad text here keeps the previous handle rather than restoring a default.
                        try
                        {
                            _DevHandle = long.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch { }
                        
                    }
                    else if (node[_varName].InnerText.Trim() == m_VailePos)
                    {
                        // In this and the other guarded branches, text that fails to parse sets
                        // the field's initial default and the loop goes on to the next entry.
                        try
                        {
                            _VailePos = bool.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _VailePos = false;
                        }

                    }
                    else if (node[_varName].InnerText.Trim() == m_CustomPrint)
                        _CustomPrint = bool.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_PwdNotice)
                        _pwdNotice = bool.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_Password)
                        _passWord = node[_varValue].InnerText.Trim();
                    else if (node[_varName].InnerText.Trim() == m_DiscountLimit)
                        _discountLimit = bool.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_DiscountCount)
                        _discountCount = double.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_StylePicDirName)
                        _stylepicdirname = node[_varValue].InnerText.Trim();
                    else if (node[_varName].InnerText.Trim() == m_PriceSelection)
                        _priceSelection = int.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_ListDayCount)
                        _listDayCount = int.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_VIPRechargeNM)
                        _VIPRechargeNM = int.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_IsPrint)
                        _isPrint = bool.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_IsBalance)
                        _isBalance = bool.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_IsWellenorBalance)
                        _isWellenorBalance = bool.Parse(node[_varValue].InnerText.Trim());
                    else if (node[_varName].InnerText.Trim() == m_POSNo)
                        _posNo = node[_varValue].InnerText.Trim();
                    else if(node[_varName].InnerText.Trim().ToUpper() == m_PandStoreCharge.ToUpper())
                        _PandStoreCharge = bool.Parse(node[_varValue].InnerText.Trim());
                    else if(node[_varName].InnerText.Trim().ToUpper() == m_RetailPrefixNo.ToUpper())
                        _RetailPrefixNo = node[_varValue].InnerText;
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_VerifyLocalMDB.ToUpper())
                        _VerifyLocalMDB = node[_varValue].InnerText.Trim();
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_WellenorTeMai.ToUpper())
                    {
                        // From the PandStoreCharge branch on, keys are compared after ToUpper, so
                        // wellenortemai also matches. LoadOneElement and the per-key loaders still
                        // need the exact case.
                        try
                        {
                            _WellenorTeMai = int.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _WellenorTeMai = 1;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_PrintMethod.ToUpper())
                    {
                        try
                        {
                            _PrintMethod = int.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _PrintMethod = 0;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_FakeRate.ToUpper())
                    {
                        try
                        {
                            _FakeRate = double.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _FakeRate = 1.0;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_FakeRateVisible.ToUpper())
                    {
                        try
                        {
                            _FakeRateVisible = bool.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _FakeRateVisible = false;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_FakeSaleVisible.ToUpper())
                    {
                        try
                        {
                            _FakeSaleVisible = bool.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _FakeSaleVisible = false;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_FakeVisible.ToUpper())
                    {
                        try
                        {
                            _FakeVisible = bool.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _FakeVisible = false;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_PosUcg.ToUpper())
                    {
                        try
                        {
                            _PosUcg = int.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _PosUcg = 1;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_UserCustomerView.ToUpper())
                    {
                        try
                        {
                            _UserCustomerView = bool.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _UserCustomerView = false;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_VipPrefix.ToUpper())
                        _VipPrefix = node[_varValue].InnerText.Trim();
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_SkuPriceSelection.ToUpper())
                    {
                        try
                        {
                            _SkuPriceSelection = int.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _SkuPriceSelection = 1;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_AmountSelection.ToUpper())
                    {
                        try
                        {
                            _amountSelection = int.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _amountSelection = 1;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_Attrib.ToUpper())
                    {
                        try
                        {
                            // Reading InnerText cannot fail on content, so this catch only sees a
                            // missing varValue child; it then sets _Attrib to empty instead of
                            // aborting the load.
                            _Attrib = node[_varValue].InnerText.Trim();
                        }
                        catch
                        {
                            _Attrib = "";
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_HDsend.ToUpper())
                    {
                        try
                        {
                            _HDSend = bool.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _HDSend = false;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_DBChoose.ToUpper())
                    {
                        try
                        {
                            _DBChoose = int.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _DBChoose = 1;
                        }
                    }
                    else if (node[_varName].InnerText.Trim().ToUpper() == m_Com.ToUpper())
                    {
                        try
                        {
                            _Com = int.Parse(node[_varValue].InnerText.Trim());
                        }
                        catch
                        {
                            _Com = 100;
                        }

                    }else
                        if (node[_varName].InnerText.Trim().ToUpper() == m_TaskBarState.ToUpper())
                        {
                            try
                            {
                                _TaskBarState = int.Parse(node[_varValue].InnerText.Trim());
                            }
                            catch
                            {
                                _TaskBarState = 0;
                            }

                        }else
                            if (node[_varName].InnerText.Trim().ToUpper() == m_VIPPic.ToUpper())
                            {
                                try
                                {
                                    // As with _Attrib, the catch only handles a missing varValue
                                    // child and leaves VIPPic empty.
                                    _VIPPic = node[_varValue].InnerText.Trim();
                                }
                                catch
                                {
                                    _VIPPic = "";
                                }

                            }
                }
                // Reached only if every entry was handled without an unguarded exception.
                return true;
            }
            catch (Exception e)
            {
                // Logs the error and reports false instead of throwing, so callers must check the
                // result to know whether the fields were refreshed.
                ClientLogManager.WriteError(e);
                return false;
            }
        }

        public static void loadCustomerView()
        {
            // Per-key loaders share one rule: an empty result (a missing entry or an empty value)
            // leaves the field as it is. Text that does not parse throws FormatException to the
            // caller, because nothing here catches it.
            string xmlCustomerView = LoadOneElement(m_UserCustomerView);
            if (xmlCustomerView.Length != 0)
                _UserCustomerView = bool.Parse(xmlCustomerView);
        }

        public static void LoadPosUcg()
        {
            // Rereads the whole file through LoadOneElement. The match is case-sensitive, so an
            // entry named posucg is picked up by LoadXmlConfig but not here.
            string tempPosUcg = LoadOneElement(m_PosUcg);
            if (tempPosUcg.Length != 0)
                _PosUcg = int.Parse(tempPosUcg);
        }
        public static void loadVipPrefix()
        {
            // Any non-empty text is accepted as it is, so there is no parse step that could fail.
            string xmlVipPrefix = LoadOneElement(m_VipPrefix);
            if (xmlVipPrefix.Length != 0)
                _VipPrefix = xmlVipPrefix;
        }
        public static void LoadCustomPrint()
        {
            string tempCustomPrint = LoadOneElement(m_CustomPrint);
            if (tempCustomPrint.Length != 0)
                _CustomPrint = bool.Parse(tempCustomPrint);
        }
        //重新加载销售属性参数
        public static void LoadAttrib()
        {
            // An empty value cannot clear _Attrib through this loader; it keeps its previous
            // content.
            string tempAttrib = LoadOneElement(m_Attrib);
            if (tempAttrib.Length != 0)
                _Attrib = tempAttrib;
        }
        //重新加载是否允许直接修改零售单中的成交价设置
        public static void LoadModifySaleRetPrice()
        {
            string temp = LoadOneElement(m_ModifySaleRetPrice);
            if (temp.Length != 0)
                _modifySaleRetPrice = bool.Parse(temp);
        }

        //重新加载是否不显虚假零售单
        public static void LoadFakeVisible()
        {
            // Bad text throws here, whereas LoadXmlConfig would set _FakeVisible to false and
            // continue.
            string temp = LoadOneElement(m_FakeVisible);
            if (temp.Length != 0)
                _FakeVisible = bool.Parse(temp);
        }
        //退货、修改零售单时是否进行密码确认
        public static void LoadPwdNotice()
        {
            string temp = LoadOneElement(m_PwdNotice);
            if (temp.Length != 0)
                _pwdNotice = bool.Parse(temp);
        }
        //重新加载虚假零售单折扣比例
        public static void LoadFakeRate()
        {
            // LoadXmlConfig falls back to 1.0 on bad text, but this loader throws instead.
            string temp = LoadOneElement(m_FakeRate);
            if (temp.Length != 0)
                _FakeRate = double.Parse(temp);
        }
        //重新加载是否允许虚假零售单
        public static void LoadFakeSaleVisible()
        {
            string temp = LoadOneElement(m_FakeSaleVisible);
            if (temp.Length != 0)
                _FakeSaleVisible = bool.Parse(temp);
        }
        public static void LoadFakeRateVisible()
        {
            string temp = LoadOneElement(m_FakeRateVisible);
            if (temp.Length != 0)
                _FakeRateVisible = bool.Parse(temp);
        }
        //常规查询
        public static void LoadWellenorBalance()
        {
            string temp = LoadOneElement(m_IsWellenorBalance);
            if (temp.Length != 0)
                _isWellenorBalance = bool.Parse(temp);
        }
        //加载密码参数
        public static void LoadPassword()
        {
            // Unlike the other loaders, this assigns even an empty result, so a missing Password
            // entry clears the cached password.
            _passWord = LoadOneElement(m_Password);
        }
        //重新加载是否允许有限折扣设置
        public static void LoadDiscountLimit()
        {
            string temp = LoadOneElement(m_DiscountLimit);
            if (temp.Length != 0)
                _discountLimit = bool.Parse(temp);
        }
        //重新加载当无法进行折扣是允许的最低折扣设置
        public static void LoadDiscountCount()
        {
            // Parsed with the current culture, the same one the DiscountCount setter formats with.
            string temp = LoadOneElement(m_DiscountCount);
            if (temp.Length != 0)
                _discountCount = double.Parse(temp);
        }
        //重新加载判断是否输入货号查询库存品牌
        public static void LoadPandStoreCharge()
        {
            // Exact-case lookup here, though LoadXmlConfig matches this key in any case.
            string temp = LoadOneElement(m_PandStoreCharge);
            if (temp.Length != 0)
                _PandStoreCharge = bool.Parse(temp);
        }
        public static void LoadSkuPriceSelection()
        {
            // Throws on bad text, where LoadXmlConfig would fall back to 1.
            string temp = LoadOneElement(m_SkuPriceSelection);
            if (temp.Length != 0)
                _SkuPriceSelection = int.Parse(temp);
        }
        public static void LoadTaskBarState()
        {
            // Throws on bad text, where LoadXmlConfig would fall back to 0.
            string temp = LoadOneElement(m_TaskBarState);
            if (temp.Length != 0)
                _TaskBarState = int.Parse(temp);
        }
        //读取单个配置项参数
        private static string LoadOneElement(string xname)
        {
            // Reloads the file into the shared _doc on every call, so the result reflects the disk
            // even after writes. Any failure to load throws to the caller.
            _doc.Load(_mainExePath + _xmlFileName);
            foreach (XmlElement node in _doc.DocumentElement.SelectNodes("*"))
            {
                // Exact, case-sensitive match on the trimmed name. The first matching entry wins,
                // unlike LoadXmlConfig, where a later duplicate overwrites an earlier one.
                if (node[_varName].InnerText.Trim() == xname)
                    return node[_varValue].InnerText.Trim();
            }
            // An empty string also comes back when the entry exists with empty text, so callers
            // cannot tell the two cases apart.
            return string.Empty;
        }

        //修改Xml配置文件
        private static void WriteXmlConfig(string elementName, string elementValue)
        {
            // Edits the document already held in _doc, so LoadXmlConfig or a per-key loader must
            // have run first. With nothing loaded, DocumentElement is null and the search throws.
            bool addNew = true;
            //查找参数是否存在
            foreach (XmlElement node in _doc.DocumentElement.SelectNodes("*"))
            {
                // Only the first entry with this exact name is changed. The cached static field is
                // left alone, so getters return the old value until the next load.
                if (node[_varName].InnerText.Trim() == elementName)
                {
                    node[_varValue].InnerText = elementValue;
                    addNew = false;
                    break;
                }
            }
            // On this path no entry was edited, so the reload inside CreateXmlConfig drops no
            // change made here.
            if (addNew)//如果参数不存在添加新参数
                CreateXmlConfig(elementName, elementValue);

            //保存到XML文件中
            FileInfo fileInfo = new FileInfo(_mainExePath + _xmlFileName);
            // The file is left read-only after each save, so the flag is cleared first or Save
            // would be refused. Setting Attributes throws if the file does not exist.
            fileInfo.Attributes = FileAttributes.Normal;
            //保存配置表
            _doc.Save(_mainExePath + _xmlFileName);
            // Restores read-only, so any other code writing this file must clear the flag first,
            // as this method does.
            fileInfo.Attributes = FileAttributes.ReadOnly;
        }

        //添加Xml配置文件中的一个新条目
        private static void CreateXmlConfig(string elementName, string elementValue)
        {
            //加载文档
            _doc.Load(_mainExePath + _xmlFileName);

            //创建新的内容元素
            XmlElement pos = _doc.CreateElement("pos");

            // New entries are a pos element with varName, varValue and an empty Remark child,
            // which is the shape the loaders read.
            XmlElement varName = _doc.CreateElement(_varName);
            varName.InnerText = elementName;
            pos.AppendChild(varName);

            XmlElement varValue = _doc.CreateElement(_varValue);
            varValue.InnerText = elementValue;
            pos.AppendChild(varValue);

            XmlElement remark = _doc.CreateElement("Remark");
            remark.InnerText = "";
            pos.AppendChild(remark);
            //添加到文件中
            _doc.DocumentElement.AppendChild(pos);
        }
        public static void LoadVIPRechargeNM()
        {
            // Same rule as the other per-key loaders: an empty result keeps the field, and
            // unparsable text throws.
            string temp = LoadOneElement(m_VIPRechargeNM);
            if (temp.Length != 0)
                _VIPRechargeNM = int.Parse(temp);
        }


        public static int xmlCom
        {
            get { return _Com; }
            // Like every setter here, this writes the file and leaves _Com unchanged. No per-key
            // loader exists for Com, so only LoadXmlConfig brings in the new value.
            set { WriteXmlConfig(m_Com, value.ToString()); }
        }
        //用于切换数据库
        public static int DBChoose
        {
            // Read-only: the value comes only from the file through LoadXmlConfig.
            get { return _DBChoose; }
        }
        public static long DevHandle
        {
            get { return _DevHandle; }
            // Written with long.ToString, which LoadXmlConfig reads back with long.Parse.
            set { WriteXmlConfig(m_DevHandle, value.ToString()); }
        }
        //是否启用自定义打印
        public static bool CustomPrint
        {
            get { return _CustomPrint; }
            // bool.ToString writes True or False, which bool.Parse in the loaders reads back
            // without regard to case.
            set { WriteXmlConfig(m_CustomPrint, value.ToString()); }
        }
        //专柜编码
        public static string SerialNum
        {
            get { return _SerialNum; }
            set { WriteXmlConfig(m_SerialNum, value.ToString()); }
        }
        //是否允许自动发送
        public static bool ValiePos
        {
            get { return _VailePos; }
            // The property is named ValiePos, but it reads and writes the VailePos entry.
            set { WriteXmlConfig(m_VailePos, value.ToString()); }
        }

        public static bool UserCustomerView
        {
            get { return _UserCustomerView; }
            set { WriteXmlConfig(m_UserCustomerView, value.ToString()); }
        }
        //配置文件所在的路径
        public static string MainExePath
        {
            // Ends with a backslash when set by the static constructor; after SetMainExePath it is
            // whatever the caller passed.
            get { return _mainExePath; }
        }

        //配置文件全名（包括扩展名）
        public static string ConfigFileName
        {
            // File name only; combine it with MainExePath for the full path.
            get { return _xmlFileName; }
        }

        //是否允许修改零售单成交价
        public static bool ModifySaleRetPrice
        {
            get { return _modifySaleRetPrice; }
            // LoadModifySaleRetPrice or LoadXmlConfig must run before the getter reflects this
            // write.
            set { WriteXmlConfig(m_ModifySaleRetPrice, value.ToString()); }
        }
        //是否允许调整会员积分
        public static int PosUcg
        {
            get { return _PosUcg; }
            set { WriteXmlConfig(m_PosUcg, value.ToString()); }
        }
        //不可更改的会员授信折扣上限
        public static string VipPrefix
        {
            get { return _VipPrefix; }
            // LoadVipPrefix ignores an empty value, so writing an empty prefix does not clear the
            // cached one until LoadXmlConfig runs.
            set { WriteXmlConfig(m_VipPrefix, value.ToString());}
        }
        //退货、修改零售单是否进行密码确认
        public static bool PwdNotice
        {
            get { return _pwdNotice; }
            set { WriteXmlConfig(m_PwdNotice, value.ToString()); }
        }
        //pos的管理员密码
        public static string PassWord
        {
            get { return _passWord; }
            // Written as given; LoadPassword and LoadXmlConfig read it back trimmed, so spaces at
            // either end are dropped.
            set { WriteXmlConfig(m_Password, value); }
        }
        //是否存在折扣上限限制
        public static bool DiscountLimit
        {
            get { return _discountLimit; }
            set { WriteXmlConfig(m_DiscountLimit, value.ToString()); }
        }


        public static bool HDSend
        {
            get { return _HDSend; }
            // Writes under the HDSend key; only LoadXmlConfig rereads it.
            set { WriteXmlConfig(m_HDsend, value.ToString()); }
        }

        //折扣上限发生后控制销售的最低折扣
        public static double DiscountCount
        {
            get { return _discountCount; }
            // Written in the current culture's number format, the same format the loaders parse
            // with.
            set { WriteXmlConfig(m_DiscountCount, value.ToString()); }
        }
        //商品款式图片限位文件夹
        public static string StylePicDirName
        {
            get
            {
                // Appends a backslash to the field itself on first read, e.g. StylePictures
                // becomes StylePictures\, so later reads return the same text. The setter writes
                // the value without adding one.
                if (!_stylepicdirname.EndsWith("\\")) _stylepicdirname = _stylepicdirname + "\\";
                return _stylepicdirname;
            }
            set { WriteXmlConfig(m_StylePicDirName, value); }
        }
        //价格选择
        public static int PriceSelection
        {
            get { return _priceSelection; }
            set { WriteXmlConfig(m_PriceSelection, value.ToString()); }
        }
        public static int AmountSelection
        {
            get { return _amountSelection; }
            set { WriteXmlConfig(m_AmountSelection, value.ToString()); }
        }
        //货号价格设置
        public static int SkuPriceSelection
        {
            get { return _SkuPriceSelection; }
            set { WriteXmlConfig(m_SkuPriceSelection, value.ToString()); }
        }
        //订单查询查询范围
        public static int ListDayCount
        {
            get
            {
                // Always zero or negative: a stored 7 or -7 both come back as -7.
                return -Math.Abs(_listDayCount);
            }
            set
            {
                // Stores the magnitude, so setting -3 writes 3 and the getter later returns -3.
                WriteXmlConfig(m_ListDayCount, Math.Abs(value).ToString());
            }
        }
        //会员充值路径
        public static int VIPRechargeNM
        {
            get { return _VIPRechargeNM; }
            set { WriteXmlConfig(m_VIPRechargeNM, value.ToString()); }
        }
        public static bool IsPrint
        {
            get { return _isPrint; }
            // Read back only by LoadXmlConfig, where bad text aborts the load.
            set { WriteXmlConfig(m_IsPrint, value.ToString()); }
        }
        /// <summary>
        /// 暂时用作是否确认要停止品牌前缀扩充的选项
        /// </summary>
        public static bool IsBalance
        {
            get { return _isBalance; }
            set { WriteXmlConfig(m_IsBalance, value.ToString()); }
        }

        /// <summary>
        /// 暂时用作判断分析中是否用常规查询的选项
        /// </summary>
        public static bool IsWellenorBalance
        {
            get { return _isWellenorBalance; }
            set { WriteXmlConfig(m_IsWellenorBalance, value.ToString()); }
        }

        //门店编号
        public static string POSNo
        {
            // Upper-cases on every read, so a stored x is returned as X; the file keeps the case
            // given to the setter.
            get { return _posNo.ToUpper(); }
            set { WriteXmlConfig(m_POSNo, value.ToString()); }
        }

        //判断是否输入货号查询库存品牌
        public static bool PandStoreCharge
        {
            get { return _PandStoreCharge; }
            set { WriteXmlConfig(m_PandStoreCharge, value.ToString()); }
        }
        //门店拼格货号显示
        public static string RetailPrefixNo
        {
            get { return _RetailPrefixNo; }
            set { WriteXmlConfig(m_RetailPrefixNo, value.ToString()); }
        }
        public static string VerifyLocalMDB
        {
            get { return _VerifyLocalMDB; }
            // Read back only through LoadXmlConfig, which keeps the trimmed text.
            set { WriteXmlConfig(m_VerifyLocalMDB, value.ToString()); }
        }
        //虚假零售单折扣比例

        public static double FakeRate
        {
            get { return _FakeRate; }
            set
            {
                // Written in the current culture's decimal format, which LoadXmlConfig and
                // LoadFakeRate parse with the same culture.
                WriteXmlConfig(m_FakeRate, value.ToString());
            }
        }
        //是否允许虚假零售单
        public static bool FakeRateVisiable
        {
            get { return _FakeRateVisible; }
            set { WriteXmlConfig(m_FakeRateVisible, value.ToString()); }
        }
        //是否允许虚假零售单
        public static bool FakeSaleVisiable
        {
            get { return _FakeSaleVisible; }
            set { WriteXmlConfig(m_FakeSaleVisible, value.ToString()); }
        }

        //是否不显虚假零售单
        public static bool FakeVisiable
        {
            get { return _FakeVisible; }
            set { WriteXmlConfig(m_FakeVisible, value.ToString()); }
        }
        
        //贴盒标设置
        public static int WellenorTeMai
        {
            get { return _WellenorTeMai; }
            // Read back only through LoadXmlConfig, which falls back to 1 on bad text.
            set { WriteXmlConfig(m_WellenorTeMai, value.ToString()); }
        }
        public static int PrintMethod
        {
            get { return _PrintMethod; }
            set { WriteXmlConfig(m_PrintMethod, value.ToString()); }
        }
        public static int TaskBarState
        {
            get { return _TaskBarState; }
            // Refreshed by LoadTaskBarState or LoadXmlConfig after it is set.
            set { WriteXmlConfig(m_TaskBarState, value.ToString()); }
        }

        public static string VIPPic
        {
            get { return _VIPPic; }
            set { WriteXmlConfig(m_VIPPic, value.ToString()); }
        }

        public static string Attrib
        {
            get { return _Attrib; }
            // LoadAttrib or LoadXmlConfig must run before the getter returns the written value.
            set { WriteXmlConfig(m_Attrib, value.ToString()); }
        }



    }
}
