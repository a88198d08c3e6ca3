/*
 * Reads and writes the customer display settings file in the program directory, caching each value
 * as a string field. LoadXmlConfig fills every field in one pass, and each single-value loader
 * re-reads the file for one name. Each setter writes a record through WriteXmlConfig, which edits
 * the shared XmlDocument and saves it. Setters do not touch the cached fields, so a written value
 * appears in a getter only after a later load, and a load has to come before the first write.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;

namespace pos.ClientConfig
{
	/// <summary>
	/// Static holder for the customer display settings in ClientDisplayConfig.xml. It uses the same
	/// varName and varValue record layout and the same write-then-reload behaviour as the
	/// application config. All values are kept as trimmed strings with no parsing, so a
	/// bad value surfaces only where a caller converts it.
	/// </summary>
	public class XmlClientDisplayConfig
	{
		//固定配置文件的名字
		private const string _xmlFileName="ClientDisplayConfig.xml";

		//定义节点的名字
		private const string _varName="varName";
		private const string _varValue="varValue";
		
		//元素描述
		private const string _varDescription="varDescription";

		/// <summary>
		/// Record names, compared ordinally and case-sensitively with the trimmed varName text.
		/// </summary>
		public const string m_port="Port";
		public const string m_byteSize="ByteSize";
		public const string m_dataSize="DataSize";
		public const string m_stopbyte="Stopbyte";
		public const string m_rate="Rate";
		public const string m_priceLight="PriceLight";
		public const string m_amountLight="AmountLight";
		public const string m_changeLight="ChangeLight";
		public const string m_payLight="PayLight";
		public const string m_openCash="OpenCash";

		//主程序目录
		private static string _mainExePath;
		//xml对象
		private static XmlDocument _doc;
		
		//固定节点对应的变量
		private static string _port;
		private static string _byteSize;
		private static string _dataSize;
		private static string _stopbyte;
		private static string _rate;
		private static string _priceLight;
		private static string _amountLight;
		private static string _changeLight;
		private static string _payLight;
		private static string _openCash;
		
		/// <summary>
		/// 构造函数
		/// </summary>
		static XmlClientDisplayConfig()
		{
			_mainExePath=string.Empty;
			_doc=new XmlDocument();
			_port=string.Empty;
			_byteSize=string.Empty;
			_dataSize=string.Empty;
			_stopbyte=string.Empty;
			_rate=string.Empty;
			_priceLight=string.Empty;
			_amountLight=string.Empty;
			_changeLight=string.Empty;
			_payLight=string.Empty;
			_openCash=string.Empty;


			//获得应用程序启动时的路径
			string tmp= System.Windows.Forms.Application.StartupPath;

			// The trailing separator lets paths be built by concatenation. SetMainExePath does not
			// add one, so its argument must already end with a backslash.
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
			_mainExePath=path;
		}
		
		/// <summary>
		/// 装载现有的配置信息
		/// </summary>
		/// <returns>成功为true</returns>
		public static bool LoadXmlConfig()
		{
			// Failures are logged and return false, and fields set before the failing record keep
			// their new values. Since values are stored unparsed, only a missing file, bad XML or
			// a record without varName or varValue can fail here. With duplicate names the later
			// record wins.
			try
			{
				//装载文档
				_doc.Load(_mainExePath+_xmlFileName);

				//遍历所有元素(记录)
				foreach(XmlElement node in _doc.DocumentElement.SelectNodes("*"))
				{
					if(node[_varName].InnerText.Trim()==m_byteSize)
						_byteSize=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_port)
						_port=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_dataSize)
						_dataSize=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_stopbyte)
						_stopbyte=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_rate)
						_rate=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_priceLight)
						_priceLight=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_amountLight)
						_amountLight=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_changeLight)
						_changeLight=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_payLight)
						_payLight=node[_varValue].InnerText.Trim();
					else if(node[_varName].InnerText.Trim()==m_openCash)
						_openCash=node[_varValue].InnerText.Trim();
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
		
		public static void LoadDataSize()
		{
			// Each of these assigns the result even when empty, so a missing record clears the
			// field. File errors propagate because there is no try. OpenCash has no single loader
			// and is filled only by LoadXmlConfig.
			_dataSize=LoadOneElement(m_dataSize);
		}
		public static void LoadPort()
		{
			_port=LoadOneElement(m_port);
		}
		public static void LoadByteSize()
		{
			_byteSize=LoadOneElement(m_byteSize);
		}
		public static void LoadStopbyte()
		{
			_stopbyte=LoadOneElement(m_stopbyte);
		}
		public static void LoadRate()
		{
			_rate=LoadOneElement(m_rate);
		}
		public static void LoadPayLight()
		{
			_payLight=LoadOneElement(m_payLight);
		}
		public static void LoadChangeLight()
		{
			_changeLight=LoadOneElement(m_changeLight);
		}
		public static void LoadAmountLight()
		{
			_amountLight=LoadOneElement(m_amountLight);
		}
		public static void LoadPriceLight()
		{
			_priceLight=LoadOneElement(m_priceLight);
		}

		/// <summary>
		/// 保存符合规定的节点配置的xml文档
		/// </summary>
		private static void WriteXmlConfig(string elementName,string elementValue)
		{
			// This edits the document from the last load, so a load must come first. Only the
			// first matching record changes, and the value is stored untrimmed.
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
			// The attribute assignments replace the whole set and leave the file Normal
			// afterwards; they throw if the file is missing.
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
			// A record is appended only when none matched, so the reload at the start of this
			// method drops no edit; WriteXmlConfig then saves the new record.
			nodeVarName.InnerText = elementName;

			nodeNewDB.AppendChild(nodeVarName); 

			//增加子元素varValue						
			XmlElement nodeVarValue = _doc.CreateElement(_varValue);
			nodeVarValue.InnerText = elementValue;
			nodeNewDB.AppendChild(nodeVarValue); 

			//增加子元素Remark
			XmlElement nodeRemark= _doc.CreateElement("Remark");
			nodeRemark.InnerText=@"";
			nodeNewDB.AppendChild(nodeRemark); 


			//把新节点放入到原文档中
			_doc.DocumentElement.AppendChild(nodeNewDB); 
		}
		private static string LoadOneElement(string xname)
		{
			//装载文档
			_doc.Load( _mainExePath+_xmlFileName);

			//遍历所有元素(记录)
			foreach(XmlElement node in _doc.DocumentElement.SelectNodes("*"))
			{
				// The file is reloaded on each call and the first match is returned; a blank value
				// and a missing record both give string.Empty.
				if(node[_varName].InnerText.Trim()==xname)
					return node[_varValue].InnerText.Trim();
			}
			return string.Empty;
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

		public static string DataSize
		{
			get{ return _dataSize;}
			// ToString on a string returns the same text, and a null value throws before anything
			// is written.
			set{WriteXmlConfig(m_dataSize,value.ToString());}
		}
		
		public static string BytSize
		{
			get{ return _byteSize;}
			set{WriteXmlConfig(m_byteSize,value.ToString());}
		}
		
		public static string StopByte
		{
			get{ return _stopbyte;}
			set{WriteXmlConfig(m_stopbyte,value.ToString());}
		}
		
		public static string Rate
		{
			get{ return _rate;}
			set{WriteXmlConfig(m_rate,value.ToString());}
		}
		
		public static string ChangeLight
		{
			get{ return _changeLight;}
			set{WriteXmlConfig(m_changeLight,value.ToString());}
		}

		public static string PriceLight
		{
			get{ return _priceLight;}
			set{WriteXmlConfig(m_priceLight,value.ToString());}
		}
		public static string AmountLight
		{
			get{ return _amountLight;}
			set{WriteXmlConfig(m_amountLight,value.ToString());}
		}
		public static string PayLight
		{
			get{ return _payLight;}
			set{WriteXmlConfig(m_payLight,value.ToString());}
		}
		public static string Port
		{
			get{ return _port;}
			set{WriteXmlConfig(m_port,value.ToString());}
		}
		public static string OpenCash
		{
			get{ return _openCash;}
			set{WriteXmlConfig(m_openCash,value.ToString());}
		}


		#endregion

	}
}
