/*
 * Holds the point-of-sale client's settings from AppConfig.xml in the program directory, keeping
 * them in static fields that start with built-in defaults. The file is a root element whose child
 * records each hold a varName and a varValue element. LoadXmlConfig reads every known name in one
 * pass, while the Load* methods re-read the file for a single name. Getters return the cached
 * fields, but setters only write the record back through WriteXmlConfig, so a changed value
 * appears in its getter only after a later load. Every method shares one XmlDocument, so a load
 * must happen before any write, and a write saves whatever the last load put in it.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace pos.ClientConfig
{
	public class XmlAppConfig
	{
		//固定配置文件的名字
		private const string _xmlFileName="AppConfig.xml";

	   //定义目录中节点的名字
		public const string _onlineviptempCub="OnVipTemp.cub";
		public const string _offRetailCub="OffRetailTemp.cub";
		public const string _onlineRetailCub="OnRetailTemp.cub";
		public const string _onlineStoreCub="OnStoreTemp.cub";
		public const string _onlineBuySaleStoreCub="OnBuySaleStoreTemp.cub";

		/// <summary>
		/// Record names, matched against the trimmed varName text with an ordinal, case-sensitive
		/// comparison; any of them can also be passed to ModXmlConfig.
		/// </summary>
		public const string m_StoreId="StoreId";
		public const string m_ServerURL="ServerURL";
		public const string m_ShowSerialForm="ShowSerialForm";
		public const string m_PcOnlineNow="PcOnlineNow";
		public const string m_MyDSN="MyDSN";
		public const string m_picX="picX";
		public const string m_picY="picY";
		public const string m_picWidth="picWidth";
		public const string m_picHeight="picHeight";
		public const string m_AccessFileName="AccessFileName";
		public const string m_AccessPassword="AccessPassword";
		public const string m_AccessRetailFileName="AccessRetailFileName";
		public const string m_WinTransUI="WinTransUI";
        
		/// <summary>
		/// Child element names inside each record; if a record lacks either one, node[...] returns
		/// null and the read that uses it throws.
		/// </summary>
		private const string _varName="varName";
		private const string _varValue="varValue";

		public const string m_LastUserId = "LastUserId";
		public const string m_LastSalesId = "LastSalesId";
		public const string m_LastSalesName = "LastSalesName";
		public const string m_BillPrinterName="BillPrinterName";
        public const string m_RetailPrinterName = "RetailPrinterName";
        public const string m_PrintTemplate = "PrintTemplate";

		//主程序目录
		private static string _mainExePath;
		
		//固定节点对应的变量
		private static string _storeId;
		private static string _serverURL; 
		private static bool _showSerialForm;
		private static bool _pcOnlineNow;
		private static string _mydsn;
		private static int _picx;
		private static int  _picy;
		private static int _picWidth;
		private static int _picHeight;
		private static string _accessFileName;
		private static string _accessPassword;
		private static string _accessRetailFileName;
		private static string _winTransUI;
		
		//xml对象
		private static XmlDocument _doc;

		/// <summary>
		/// LoadXmlConfig fills these from the file; the printer and template values also have their
		/// own single-value loaders.
		/// </summary>
		private static string _LastUserId = string.Empty;
		private static string _LastSalesId = string.Empty;
		private static string _LastSalesName = string.Empty;
		private static string _BillPrinterName = string.Empty;
		private static string _RetailPrinterName = string.Empty;
        private static string _PrintTemplate = string.Empty;
		/// <summary>
		/// 构造函数
		/// </summary>
		static XmlAppConfig()
		{
			_mainExePath=string.Empty;
			_storeId=string.Empty;
			_serverURL=string.Empty;
			_showSerialForm=false;
			_pcOnlineNow=false;
			_mydsn=string.Empty;
			// Image box defaults stay in effect until LoadXmlConfig or LoadPicBoxConfig meets the
			// matching record.
			_picx=500;
			_picy=249;
			_picWidth=329;
			_picHeight=333;
			_accessFileName="Cyvalix60Pos.mdb";
			_accessPassword="<access-password>";
			_accessRetailFileName= "Cyvalix60PosRetail.mdb";
			_winTransUI="\\WinTransUI.exe";

			// Shared by every load and write below. It stays empty until a load, and calling
			// WriteXmlConfig before then throws because DocumentElement is null.
			_doc=new XmlDocument();

			_LastUserId=string.Empty;
			_LastSalesId=string.Empty;
			_LastSalesName=string.Empty;
			_BillPrinterName=string.Empty;
			_RetailPrinterName=string.Empty;
            _PrintTemplate=string.Empty;

			//获得应用程序启动时的路径
			string tmp= System.Windows.Forms.Application.StartupPath;

			// Adding a trailing separator lets every file path be built by plain concatenation
			// with a file name.
			if(!tmp.EndsWith("\\"))
				tmp=tmp+"\\";

			//主程序路径
			_mainExePath=tmp;
		}

		/// <summary>
		/// 设置主程序目录(只能由客户端的登陆程序调用)
		/// </summary>
		public static void SetMainExePath(string path)
		{
			// Stored as given, with no separator added, so the caller must end the path with a
			// backslash: "dir" would make the config path "dirAppConfig.xml".
			_mainExePath=path;
		}
		
		/// <summary>
		/// 装载现有的配置信息
		/// </summary>
		/// <returns>成功为true</returns>
		public static bool LoadXmlConfig()
		{
			// Any failure is logged and returns false: a missing file, bad XML, a record without
			// varName or varValue, or a value that bool.Parse or int.Parse rejects. Fields set
			// before the failing record keep their new values. Unknown names are skipped, and when
			// a name appears twice the later record wins.
			try
			{
				//装载文档
				_doc.Load(_mainExePath+_xmlFileName);

				//遍历所有元素(记录)
				foreach(XmlElement node in _doc.DocumentElement.SelectNodes("*"))
				{
					if(node[_varName].InnerText.Trim()==m_StoreId)
						_storeId=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_ServerURL)
					{
						_serverURL=node[_varValue].InnerText.Trim();
						// Ensures a trailing slash so paths can be appended; "abc" becomes "abc/",
						// and a value already ending in "/" is kept as is.
						if(!_serverURL.EndsWith("/"))
							_serverURL=_serverURL+"/";
					}
					else if(node[_varName].InnerText.Trim()==m_ShowSerialForm)
						_showSerialForm=bool.Parse(node[_varValue].InnerText.Trim());
					else if(node[_varName].InnerText.Trim()==m_PcOnlineNow)
						_pcOnlineNow=bool.Parse(node[_varValue].InnerText.Trim());
					else if(node[_varName].InnerText.Trim()==m_MyDSN)
						_mydsn=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_picX)
						_picx=int.Parse(node[_varValue].InnerText.Trim());				
					else if(node[_varName].InnerText.Trim()==m_picY)
						_picy=int.Parse(node[_varValue].InnerText.Trim());
					else if(node[_varName].InnerText.Trim()==m_picWidth)
						_picWidth=int.Parse(node[_varValue].InnerText.Trim());
					else if(node[_varName].InnerText.Trim()==m_picHeight)
						_picHeight=int.Parse(node[_varValue].InnerText.Trim());
					else if(node[_varName].InnerText.Trim()==m_AccessFileName)
						_accessFileName=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_AccessRetailFileName)
						_accessRetailFileName=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_AccessPassword)
						_accessPassword=node[_varValue].InnerText.Trim();

					//保存当前机器上收银用户最后的名字
					else if(node[_varName].InnerText.Trim()==m_LastUserId)
						_LastUserId=node[_varValue].InnerText.Trim();
					//保存当前机器上收银用户最后的名字
					else if(node[_varName].InnerText.Trim()==m_LastSalesId)
						_LastSalesId=node[_varValue].InnerText.Trim();
					//保存当前机器上收银用户最后的名字
					else if(node[_varName].InnerText.Trim()==m_LastSalesName)
						_LastSalesName=node[_varValue].InnerText.Trim();
					//保存当前机器上收银用户最后的小票打印机
					else if(node[_varName].InnerText.Trim()==m_BillPrinterName)
						_BillPrinterName=node[_varValue].InnerText.Trim();
					//保存当前机器上收银用户最后的零售打印机
					else if(node[_varName].InnerText.Trim()==m_RetailPrinterName)
						_RetailPrinterName=node[_varValue].InnerText.Trim();
                    //保存当前机器上收银用户最后的打印模板
                    else if (node[_varName].InnerText.Trim() == m_PrintTemplate)
                        _PrintTemplate = node[_varValue].InnerText.Trim();

					else if(node[_varName].InnerText.Trim()==m_WinTransUI)
						_winTransUI=node[_varValue].InnerText.Trim();
				}
				//返回处理是否成功
				return true;
			}
			catch(Exception ex)
			{
				ClientLogManager.WriteError(ex);
				return  false;
			}
		}
		
		//装载StoreId
		public static void LoadStoreId()
		{
			// This assigns the result even when it is empty, so a missing record clears StoreId.
			_storeId=LoadOneElement(m_StoreId);
		}
		//装载LoadServerURL
		public static void LoadServerURL()
		{
			// The Load* methods have no try, so a missing or malformed file throws to the caller.
			// A missing record yields "", which then becomes "/".
			_serverURL=LoadOneElement(m_ServerURL);
			if (!_serverURL.EndsWith("/"))
				_serverURL=_serverURL+"/";
		}
		//装载ShowSerialForm
		public static void LoadShowSerial()
		{
			// An empty result (record missing or blank) leaves the current value. Any other text
			// must be "true" or "false" in any letter case, or bool.Parse throws.
			string flag=LoadOneElement(m_ShowSerialForm);
			if(flag.Length!=0)
				_showSerialForm=bool.Parse(flag);
		}
		//装载LoadPcOnline
		public static void LoadPcOnline()
		{
			// Follows the same rule as LoadShowSerial: an empty result keeps the current value.
			string flag=LoadOneElement(m_PcOnlineNow);
			if(flag.Length!=0)
				_pcOnlineNow=bool.Parse(flag);
		}
		//装载LoadMyDSN
		public static void LoadMyDSN()
		{
			_mydsn=LoadOneElement(m_MyDSN);
		}
		//装载当前机器上收银用户最后的小票打印机
		public static void LoadBillPrinterName()
		{
			// A blank or missing record keeps the cached value, so a printer read by an earlier
			// LoadXmlConfig is not cleared.
			var printerName = LoadOneElement(m_BillPrinterName);
			if (printerName.Length != 0)
				_BillPrinterName = printerName;
		}
		//装载当前机器上收银用户最后的零售打印机
		public static void LoadRetailPrinterName()
		{
			var printerName = LoadOneElement(m_RetailPrinterName);
			if (printerName.Length != 0)
				_RetailPrinterName = printerName;
		}
		//装载当前机器上收银用户最后的打印模板
		public static void LoadPrintTemplate()
		{
            var printTemplate = LoadOneElement(m_PrintTemplate);
			if (printTemplate.Length != 0)
				_PrintTemplate = printTemplate;
		}
		//修改Xml中节点配置
		public static void ModXmlConfig(string elementName,string elementValue)
		{
			// Any name is passed straight through, so a name not among the constants is added as a
			// new record.
			WriteXmlConfig(elementName,elementValue);
		}
		/// <summary>
		/// 装载单个节点的配置
		/// </summary>
		private static string LoadOneElement(string xname)
		{
			//装载文档
			_doc.Load(_mainExePath+_xmlFileName);
			//遍历所有元素(记录)
			foreach(XmlElement node in _doc.DocumentElement.SelectNodes("*"))
			{
				// The file is reloaded on each call, which discards any unsaved change in the
				// shared document. The first match is returned, so with duplicate names the result
				// can differ from LoadXmlConfig, which keeps the last. A blank value and a missing
				// record both give string.Empty.
				if(node[_varName].InnerText.Trim()==xname)
					return node[_varValue].InnerText.Trim();
			}	
			return string.Empty;
		}
		/// <summary>
		/// 保存符合规定的节点配置的xml文档
		/// </summary>
		private static void WriteXmlConfig(string elementName,string elementValue)
		{
			// This edits the document from the last load rather than re-reading the file. Only the
			// first record whose trimmed name matches is changed, and the value is stored
			// untrimmed while the readers trim it.
			bool addNew=true;
			//遍历所有元素(记录)
			foreach(XmlElement node in _doc.DocumentElement.SelectNodes("*"))
			{
				if(node[_varName].InnerText.Trim()==elementName)
				{
					node[_varValue].InnerText=elementValue;
					addNew=false;
					break;
				}
			}
			//没有找到要修改的值 新增
			if(addNew)
				CreateXmlConfig(elementName,elementValue);

			//更改文件属性为系统，以避免被改动
			FileInfo fi= new FileInfo(_mainExePath+_xmlFileName);
			// Assigning Attributes replaces the whole set, so any read-only or hidden flag is
			// dropped and the file ends up Normal. If the file does not exist, setting attributes
			// throws before anything is saved.
			fi.Attributes=FileAttributes.System;

			//保存到文件
			_doc.Save(_mainExePath+_xmlFileName);

			//更改文件属性回历史
			fi.Attributes=FileAttributes.Normal;
		}
		/// <summary>
		/// 创建一个新的节点
		/// </summary>
		private static void CreateXmlConfig(string elementName,string elementValue)
		{
			//装载文档
			_doc.Load(_mainExePath+_xmlFileName);

			//增加一个元素(记录)
			XmlElement nodeNewDB= _doc.CreateElement("pos");

			//增加子元素varName						
			XmlElement nodeVarName = _doc.CreateElement(_varName);
			// The reload at the start of this method loses no edit, because WriteXmlConfig calls
			// it only when no record matched. The appended record reaches disk only when the
			// caller saves.
			nodeVarName.InnerText = elementName;

			nodeNewDB.AppendChild(nodeVarName); 

			//增加子元素varValue						
			XmlElement nodeVarValue = _doc.CreateElement(_varValue);
			nodeVarValue.InnerText = elementValue;
			nodeNewDB.AppendChild(nodeVarValue); 

			//增加子元素Remark
			XmlElement nodeRemark= _doc.CreateElement("Remark");
			// The readers select every child of the root, so neither the record's element name
			// "pos" nor this empty Remark affects reading.
			nodeRemark.InnerText=@"";
			nodeNewDB.AppendChild(nodeRemark); 


			//把新节点放入到原文档中
			_doc.DocumentElement.AppendChild(nodeNewDB); 
		}

		#region 属性集合
		/// <summary>
		/// 返回主程序目录
		/// </summary>
		public static string MainExePath{get{ return _mainExePath;}}
		/// <summary>
		/// 返回配置文件名
		/// </summary>
		public static string ConfigFileName{get{ return _xmlFileName;}}
		
		/// <summary>
		/// There is no setter; only LoadXmlConfig sets this from the file.
		/// </summary>
		public static string WinTransUI{get{ return _winTransUI;}}
		#endregion

		#region storeid
		//商店编号
		public static string StoreId
		{
			// Returns the cached value; the setter writes the file and leaves this field
			// unchanged.
			get{ return _storeId;}
			set{WriteXmlConfig(m_StoreId,value);}
		}
		#endregion

		#region serverurl
		//服务器url
		public static string ServerURL
		{
			get{ return _serverURL;}
			set{WriteXmlConfig(m_ServerURL,value);}
		}
		#endregion

		#region ShowSerialForm
		//是否显示序列号窗体
		public static bool	ShowSerialForm
		{
			get{ return _showSerialForm;}
			// bool.ToString produces "True" or "False", which bool.Parse in the loaders reads
			// back.
			set{WriteXmlConfig(m_ShowSerialForm,value.ToString());}
		}
		#endregion

		#region PcOnlineNow
		//是否在线
		public static bool	PcOnlineNow
		{
			get{ return _pcOnlineNow;}
			set{WriteXmlConfig(m_PcOnlineNow,value.ToString());}
		}
		#endregion

		#region MyDSN
		//数据源名称
		public static string MyDSN
		{
			get{ return _mydsn;}
			set{WriteXmlConfig(m_MyDSN,value);}
		}
		#endregion

		#region 映像框配置
		//水平坐标
		public static int MyPicX
		{
			get{ return _picx;}
			// Written with int.ToString and read back by LoadXmlConfig or LoadPicBoxConfig.
			set{WriteXmlConfig(m_picX,value.ToString());}
		}
		//垂直坐标
		public static int MyPicY
		{
			get{ return _picy;}
			set{WriteXmlConfig(m_picY,value.ToString());}
		}
		
		//映像框宽度
		public static int MyPicWidth
		{
			get{ return _picWidth;}
			set{WriteXmlConfig(m_picWidth,value.ToString());}
		}
	
		//映像框高度
		public static int MyPicHeight
		{
			get{ return _picHeight;}
			set{WriteXmlConfig(m_picHeight,value.ToString());}
		}
		#endregion

		#region Access数据库配置
		//数据库文件名
		public static string AccessFileName
		{
			
			get
			{
				// Appends the extension when it is missing and keeps the result in the field. The
				// check is case-sensitive, so "Pos.MDB" becomes "Pos.MDB.mdb".
				if(!_accessFileName.EndsWith(".mdb"))
					_accessFileName=_accessFileName+".mdb";				

				return _accessFileName;
			}
			set{WriteXmlConfig(m_AccessFileName,value);}
		}
		public static string AccessPassword
		{
			get
			{
				_accessPassword="<access-password>";


				return _accessPassword;
			}
			set{WriteXmlConfig(m_AccessPassword,value);}
		}
		//保存当前机器上收银用户最后的名字
		public static string LastUserId
		{
			// Only LoadXmlConfig fills this, as there is no single-value loader for it; the same
			// holds for LastSalesId and LastSalesName.
			get{ return _LastUserId;}
			set{WriteXmlConfig(m_LastUserId,value);}
		}
		public static string LastSalesId
		{
			get { return _LastSalesId; }
			set { WriteXmlConfig(m_LastSalesId, value); }
		}
		//保存当前机器上收银用户最后的名字
		public static string LastSalesName
		{
			get{ return _LastSalesName;}
			set{WriteXmlConfig(m_LastSalesName,value);}
		}
		//保存当前机器上收银用户最后的打印机
		public static string BillPrinterName
		{
			get{ return _BillPrinterName;}
			set{WriteXmlConfig(m_BillPrinterName,value);}
		}
        //保存当前机器上收银用户最后的打印机
        public static string RetailPrinterName
        {
            get { return _RetailPrinterName; }
            set { WriteXmlConfig(m_RetailPrinterName, value); }
        }
        //保存当前机器上收银用户最后的打印模板
        public static string PrintTemplate
        {
            get { return _PrintTemplate; }
            set { WriteXmlConfig(m_PrintTemplate, value); }
        }
        #endregion
		
		#region Access 零售业务库链接
		//零售业务库文件名
		public static string AccessRetailFileName
		{
			
			get
			{
				if(!_accessRetailFileName.EndsWith(".mdb"))
					_accessRetailFileName=_accessRetailFileName+".mdb";				

				return _accessRetailFileName;
			}
			set{WriteXmlConfig(m_AccessRetailFileName,value);}
		}
		#endregion
		#region 链接字符串集合
		/// <summary>
		/// 返回数据库访问字符串
		/// </summary>
		public static string OleDbConString
		{
			get
			{
				// The upper-cased name is compared with the default file name. Only that name is
				// placed under MainExePath; any other name is passed to the provider as given, so
				// it must be a path that resolves on its own.
				if (AccessFileName.ToUpper() == "CYVALIX60POS.MDB")
				{
					return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MainExePath + AccessFileName + ";Persist Security Info=False;Jet OLEDB:Database Password=" + AccessPassword;
				}
				return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+ AccessFileName + ";Persist Security Info=False;Jet OLEDB:Database Password=" + AccessPassword; 
			}
		}

		/// <summary>
		/// 返回数据库访问字符串
		/// </summary>
		public static string OleDbRetailConString
		{
			get
			{
				// Uses the same rule as OleDbConString, checked against the retail default file
				// name.
				if (AccessRetailFileName.ToUpper() == "CYVALIX60POSRETAIL.MDB")
				{					
					return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + MainExePath + AccessRetailFileName + ";Persist Security Info=False;Jet OLEDB:Database Password=" + AccessPassword;
				}
				return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + AccessRetailFileName + ";Persist Security Info=False;Jet OLEDB:Database Password=" + AccessPassword;
			}
		}
		/// <summary>
		/// 返回数据库访问字符串
		/// </summary>
		public static string OleDbStockConString
		{
			// A fixed file name under MainExePath, using the same AccessPassword as the other
			// connection strings.
			get{ return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+MainExePath+"CyvaLix60PosStock.mdb;Persist Security Info=False;Jet OLEDB:Database Password="+AccessPassword;}
		}
		/// <summary>
		/// 返回数据库访问字符串
		/// </summary>
		public static string OleDbPriceConString
		{
			get{ return "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="+MainExePath+"CyvaLix60StylePrice.mdb;Persist Security Info=False;Jet OLEDB:Database Password="+AccessPassword;}
		}
		#endregion

		#region 映像框装载配置
		/// <summary>
		/// 映像框装载 固定配置
		/// </summary>
		public static bool LoadPicBoxConfig()
		{
			//装载文档
			_doc.Load(_mainExePath+_xmlFileName);
				
			// The load above is outside the try, so a missing or malformed file throws to the
			// caller. A bad number or a malformed record is logged and returns false, and fields
			// already set keep their values.
			try
			{
				//遍历所有元素(记录)
				foreach(XmlElement node in _doc.DocumentElement.SelectNodes("*"))
				{
					if(node[_varName].InnerText.Trim()==m_picX)
						_picx=int.Parse(node[_varValue].InnerText.Trim());				
					else if(node[_varName].InnerText.Trim()==m_picY)
						_picy=int.Parse(node[_varValue].InnerText.Trim());
					else if(node[_varName].InnerText.Trim()==m_picWidth)
						_picWidth=int.Parse(node[_varValue].InnerText.Trim());
					else if(node[_varName].InnerText.Trim()==m_picHeight)
						_picHeight=int.Parse(node[_varValue].InnerText.Trim());
				}
				//返回处理是否成功
				return true;
			}
			catch(Exception ex)
			{
				ClientLogManager.WriteError(ex);
				return  false;
			}
		}
		#endregion
	}
}
