/*
 * Loads the retail-screen shortcut settings from RetailShortCutList.xml in the main program's
 * folder into static fields and lets callers change one stored value. LoadXmlConfig walks each
 * child of the root, matches its ItemName case-insensitively against the m_ constants, and fills
 * one SCListStruct per shortcut through ReadValue, plus the IsApplySC flag. The read-only
 * properties return those cached copies. SetValue writes a struct's Value back into the shared
 * XmlDocument and saves the file, so a load must come first, and the cached fields change only on
 * the next load.
 */
using System;
using System.Xml;
using System.IO;

namespace pos.ClientConfig
{
    /// <summary>
    /// One shortcut entry. A field never filled by LoadXmlConfig keeps the default struct, with
    /// Name and Description null and Value 0; this constructor instead gives an empty Description.
    /// </summary>
    public struct SCListStruct
    {
        public string Name;
        public int Value;
        public string Description;
        public SCListStruct(string name)
        {
            Name = name;
            Value = 0;
            Description = string.Empty;
        }
    }

    public class SCListConfig
    {
        private const string _xmlFileName = "RetailShortCutList.xml";

        #region 常量变量区
        /// <summary>
        /// Names of the child elements inside each item of the file; the m_ constants below are the
        /// ItemName values compared against them.
        /// </summary>
        public const string ITEMNAME = "ItemName";
        public const string ITEMVALUE = "ItemValue";
        public const string ITEMDESCRIPTION = "ItemDescription";
        public const string m_FootInfo = "FootInfo";
        public const string m_NewBill = "NewBill";
        public const string m_ChangeSales = "ChangeSales";
        public const string m_HangUpBill = "HangUpBill";
        public const string m_PayBill = "PayBill";
        public const string m_ChangeStatus = "ChangeStatus";
        public const string m_ChangeQuantity = "ChangeQuantity";
        public const string m_ChangeAmount = "ChangeAmount";
        public const string m_TotalChgAmount = "TotalChgAmount";
        public const string m_ProcessHuangUp = "ProcessHuangUp";
        public const string m_MultiInput = "MultiInput";
        public const string m_RemarkInput = "RemarkInput";
        /// <summary>
        /// Names the on/off flag, which is read with bool.Parse rather than through ReadValue.
        /// </summary>
        public const string m_IsApplySC = "IsApplySC";
        public const string m_DeleteKey = "DeleteKey";

        /// <summary>
        /// Only LoadXmlConfig fills these caches; entries absent from the file stay at the default
        /// struct.
        /// </summary>
        private static SCListStruct _FootInfo;//小票内容
        private static SCListStruct _NewBill;//创建新单
        private static SCListStruct _ChangeSales;//更改营业员
        private static SCListStruct _HangUpBill;//暂存单据
        private static SCListStruct _PayBill;//输入付款
        private static SCListStruct _ChangeStatus;//商品金额改价
        private static SCListStruct _ChangeQuantity;//修改数量
        private static SCListStruct _ChangeAmount;//修改单品价格
        private static SCListStruct _TotalChgAmount;//整单调价
        private static SCListStruct _ProcessHangUp;//取暂存单
        private static SCListStruct _MultiInput;//多项输入
        private static SCListStruct _RemarkInput;//标注商品
        private static SCListStruct _DeleteKey;//删除键
        #endregion

        /// <summary>
        /// 主程序路径
        /// </summary>
        private static string _mainExePath =XmlAppConfig.MainExePath;
        /// <summary>
        /// 当前站点是否应用快捷方式
        /// </summary>
        private static bool _IsApplySC = false;
        /// <summary>
        /// 是否应用快捷方式
        /// </summary>
        public static bool IsApplySC
        {
            // Stays false until LoadXmlConfig reads a matching item, and remains false if the file
            // has none.
            get
            {
                return _IsApplySC;
            }
        }
        /// <summary>
        /// Loading, LoadOneElement and both writers share this document; external resources
        /// referenced in the file are not resolved.
        /// </summary>
        private static XmlDocument _doc = new XmlDocument { XmlResolver = null };
        
        public SCListConfig()
        {
        }
        /// <summary>
        /// 获取快捷方式配置
        /// </summary>
        /// <returns>是否成功</returns>
        public static bool LoadXmlConfig()
        {
            // The path is MainExePath followed directly by the file name, so that path must end
            // with a separator.
            try
            {
                _doc.Load(_mainExePath + _xmlFileName);

                foreach (System.Xml.XmlElement element in _doc.DocumentElement.SelectNodes("*"))
                {
                    // Both sides are upper-cased, so "isapplysc" also matches. An unknown ItemName
                    // is skipped, and a repeated one overwrites the earlier result. The flag text
                    // must parse as true or false, otherwise bool.Parse throws.
                    if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_IsApplySC.ToUpper())
                        _IsApplySC = bool.Parse(element[ITEMVALUE].InnerText);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_FootInfo.ToUpper())
                        _FootInfo = ReadValue(element, m_FootInfo);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_NewBill.ToUpper())
                        _NewBill = ReadValue(element, m_NewBill);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_ChangeSales.ToUpper())
                        _ChangeSales = ReadValue(element, m_ChangeSales);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_HangUpBill.ToUpper())
                        _HangUpBill = ReadValue(element, m_HangUpBill);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_PayBill.ToUpper())
                        _PayBill = ReadValue(element, m_PayBill);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_ChangeStatus.ToUpper())
                        _ChangeStatus = ReadValue(element, m_ChangeStatus);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_ChangeQuantity.ToUpper())
                        _ChangeQuantity = ReadValue(element, m_ChangeQuantity);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_ChangeAmount.ToUpper())
                        _ChangeAmount = ReadValue(element, m_ChangeAmount);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_TotalChgAmount.ToUpper())
                        _TotalChgAmount = ReadValue(element, m_TotalChgAmount);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_ProcessHuangUp.ToUpper())
                        _ProcessHangUp = ReadValue(element, m_ProcessHuangUp);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_MultiInput.ToUpper())
                        _MultiInput = ReadValue(element, m_MultiInput);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_RemarkInput.ToUpper())
                        _RemarkInput = ReadValue(element, m_RemarkInput);
                    else if (element[ITEMNAME].InnerText.Trim().ToUpper() == m_DeleteKey.ToUpper())
                        _DeleteKey = ReadValue(element, m_DeleteKey);
                }
                return true;
            }
            catch (Exception ex)
            {
                // A missing file, an item lacking a child element or a bad flag all end the loop
                // here. Fields set by earlier items keep their new values, the rest keep their old
                // ones, and the error goes to the event log.
                ClientLogManager.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// 从配置文件中读取一个值
        /// </summary>
        /// <returns></returns>
        private static string LoadOneElement(string xname)
        {
            // Reloads the shared document from disk, replacing what LoadXmlConfig loaded, so later
            // writes start from this copy.
            _doc.Load(_mainExePath + _xmlFileName);

            foreach (System.Xml.XmlElement element in _doc.DocumentElement.SelectNodes("*"))
            {
                // Unlike LoadXmlConfig, this match is case-sensitive; with no match the result is
                // an empty string.
                if (element[ITEMNAME].InnerText.Trim() == xname)
                {
                    return element[ITEMVALUE].InnerText.Trim();
                }
            }
            return string.Empty;
        }
        
        /// <summary>
        /// 写入配置文件
        /// </summary>
        /// <param name="elementName">节点名称</param>
        /// <param name="elementValue">节点值</param>
        private static void WriteXmlConfig(string elementName, string elementValue)
        {
            // Matching is trimmed and case-sensitive, and only the first matching item changes.
            // _doc must already be loaded, because an unloaded document has no root.
            foreach (System.Xml.XmlElement element in _doc.DocumentElement.SelectNodes("*"))
            {
                if (element[ITEMNAME].InnerText.Trim() == elementName)
                {
                    element[ITEMVALUE].InnerText = elementValue;
                    break;
                }
            }
            
            // The read-only flag is lifted for Save and set again afterwards, leaving ReadOnly as
            // the only attribute; if Save throws, the file stays writable.
            System.IO.FileInfo file = new System.IO.FileInfo(_mainExePath + _xmlFileName);
            file.Attributes = System.IO.FileAttributes.Normal;
            _doc.Save(_mainExePath + _xmlFileName);
            file.Attributes = System.IO.FileAttributes.ReadOnly;
        }

        private static void WriteXmlConfig(SCListStruct scl)
        {
            foreach (System.Xml.XmlElement element in _doc.DocumentElement.SelectNodes("*"))
            {
                // Only Value is written, as a decimal string: 113 becomes "113". Description is
                // not saved. A struct with a null Name, such as an unloaded default, matches
                // nothing, yet the file is still rewritten.
                if (element[ITEMNAME].InnerText.Trim() == scl.Name)
                {
                    element[ITEMVALUE].InnerText = scl.Value.ToString();
                    break;
                }
            }

            System.IO.FileInfo file = new System.IO.FileInfo(_mainExePath + _xmlFileName);
            file.Attributes = System.IO.FileAttributes.Normal;
            _doc.Save(_mainExePath + _xmlFileName);
            file.Attributes = System.IO.FileAttributes.ReadOnly;
        }

        /// <summary>
        /// Returns the default struct with Value 0 when the name does not match (compared after
        /// trimming). A non-integer value also leaves Value at 0.
        /// </summary>
        public static SCListStruct ReadValue(XmlElement element, string itname)
        {
            SCListStruct scl = new SCListStruct(itname);
            // LoadXmlConfig calls this only after the same comparison succeeded, so from there the
            // branch is always taken. Name holds the constant, not the file's spelling, so an item
            // whose case differs in the file loads here but is not found by the case-sensitive
            // WriteXmlConfig(SCListStruct).
            if (element[ITEMNAME].InnerText.Trim().ToUpper() == itname.ToUpper())
            {
                try
                {
                    // Surrounding spaces are trimmed first, so " 113 " gives 113.
                    scl.Value = int.Parse(element[ITEMVALUE].InnerText.Trim());
                }
                catch { }
                // A missing ItemDescription child throws here, outside the inner try, so the
                // exception stops LoadXmlConfig's loop.
                scl.Description = element[ITEMDESCRIPTION].InnerText;
            }
            return scl;
        }

        public static void  SetValue(SCListStruct scl)
        {
            // LoadXmlConfig must have loaded _doc first. The cached property is not updated, so it
            // shows the new Value only after a reload.
            WriteXmlConfig(scl);
        }

        /// <summary>
        /// Each property returns a copy of the struct, so changing its fields leaves the cache
        /// alone; pass the changed copy to SetValue to store its Value.
        /// </summary>
        public static SCListStruct FootInfo
        {
            get
            {
                return _FootInfo;
            }
        }

        public static SCListStruct NewBill
        {
            get
            {
                return _NewBill;
            }
        }

        public static SCListStruct ChangeSales
        {
            get
            {
                return _ChangeSales;
            }
        }

        public static SCListStruct HangUpBill
        {
            get
            {
                return _HangUpBill;
            }
        }

        public static SCListStruct PayBill
        {
            get
            {
                return _PayBill;
            }
        }

        public static SCListStruct ChangeStatus
        {
            get
            {
                return _ChangeStatus;
            }
        }

        public static SCListStruct ChangeQuantity
        {
            get
            {
                return _ChangeQuantity;
            }
        }

        public static SCListStruct ChangeAmount
        {
            get
            {
                return _ChangeAmount;
            }
        }

        public static SCListStruct TotalChgAmount
        {
            get
            {
                return _TotalChgAmount;
            }
        }

        /// <summary>
        /// The property name differs in spelling from the ProcessHuangUp item name.
        /// </summary>
        public static SCListStruct ProcessHangUp
        {
            get
            {
                return _ProcessHangUp;
            }
        }

        public static SCListStruct MultiInput
        {
            get
            {
                return _MultiInput;
            }
        }

        public static SCListStruct RemarkInput
        {
            get
            {
                return _RemarkInput;
            }
        }

        public static SCListStruct DeleteKey
        {
            get
            {
                return _DeleteKey;
            }
        }
    }
}
