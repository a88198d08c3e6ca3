/*
 * Holds the relative paths of the .asmx web services the client calls, one string constant per
 * service, with no logic. A private constructor keeps the class from being instantiated. Most
 * paths sit at the root; others sit under the OnLineSOS, QueryData, Views or Functions subfolder.
 * All use forward slashes and none starts with one, so a base address needs a trailing "/" before
 * a path is appended. Constants are compiled into the code that uses them, so a changed path takes
 * effect there only after that code is rebuilt.
 */
namespace pos.ClientConfig
{
	/// <summary>
	/// WSFileName 的摘要说明。
	/// </summary>
	public class WSFileName
	{
		/// <summary>
		/// The constant's name writes traffic in lower case, while the path uses TDefTrafficPWS.
		/// </summary>
		public const string	TDeftraffic = "TDefTrafficPWS.asmx";
		public const string TAccStockName = "TAccStockPWS.asmx";
		public const string TAccStylePriceName = "TAccStylePricePWS.asmx";
		public const string TAccPriceName = "TAccPricePWS.asmx";
		public const string TBusRetailName = "TBusRetailPWS.asmx";
		public const string TDefDescribName = "TDefDescribPWS.asmx";
		public const string TDefEmpName = "TDefEmpPWS.asmx";
		public const string TDefPayWayName = "TDefPayWayPWS.asmx";
		public const string TDefPosDisName = "TDefPosDisPWS.asmx";
		public const string TDefSkuName = "TDefSkuPWS.asmx";
		public const string TDefStoreName = "TDefStorePWS.asmx";
		public const string TDefVipName = "TDefVipPWS.asmx";
		public const string TSysUserName = "TSysUserPWS.asmx";
		/// <summary>
		/// Holds the same path as TSysTransPWSName further down; both constants reach one service.
		/// </summary>
		public const string TSysTransName = "TSysTransPWS.asmx";
        public const string TBusPandPWSName = "TBusPandPWS.asmx";
		public const string TDefSizePWSName = "TDefSizePWS.asmx";
		public const string TDefAttribPWSName = "TDefAttribPWS.asmx";
		public const string TRptRptColPWSName = "TRptRptColPWS.asmx";
		public const string TDefPosDisNewPWS = "TDefPosDisNewPWS.asmx";
		public const string TBusServicePWSName = "TBusServicePWS.asmx";
		public const string TBusServiceListPWSName = "TBusServiceListPWS.asmx";
		public const string TDefTicketPWSName = "TDefTicketPWS.asmx";
		public const string TBusTicketPWSName = "TBusTicketPWS.asmx";

        /// <summary>
        /// Unlike its neighbours, this file name has no PWS before the extension.
        /// </summary>
        public const string TBusPurchasePWSName = "TBusPurchase.asmx";
        public const string TBusPriceADJPWSName = "TBusPriceADJPWS.asmx";
        public const string TDefCountMinChgWSName = "TDefCountMinChgPWS.asmx";
		
		//在线POS中用到的所有类
		// Entries in this group sit in the OnLineSOS subfolder, except TBusFakePWSName, which is
		// at the root.
        public const string TDefWeatherName = "OnLineSOS/TDefWeatherPWS.asmx";
		public const string TDefTemperaName = "OnLineSOS/TDefTemperaPWS.asmx";
		public const string TDefDateWeaName = "OnLineSOS/TDefDateWeaPWS.asmx";
		public const string TDefStoreMTargetName = "OnLineSOS/TDefStoreMTargetPWS.asmx";
		public const string TDefStoreDTargetName = "OnLineSOS/TDefStoreDTargetPWS.asmx";
		public const string TBusTranName = "OnLineSOS/TBusTranPWS.asmx";
		public const string TBusInterName = "OnLineSOS/TBusInterPWS.asmx";
		public const string TBusBeSpeakPWSName="OnLineSOS/TBusBeSpeakPWS.asmx";
		public const string TSysParmName="OnLineSOS/TSysParmPWS.asmx";
		public const string TDefMsgName="OnLineSOS/TDefMsgPWS.asmx";
		public const string TBusAdjPWSName = "OnLineSOS/TBusAdjPWS.asmx";
		public const string TBusSalePWSName = "OnLineSOS/TBusSalePWS.asmx";
		public const string TBusFakePWSName="TBusFakeRetailPWS.asmx";
        public const string TBusSalretPWSName = "OnLineSOS/TBusSalretPWS.asmx";

        //查询方式
        // Query services live under the QueryData subfolder.
        public const string StoreStockQueryPWSName = "QueryData/StoreStockQueryPWS.asmx";
        public const string SalesRecordQueryPWSName = "QueryData/SalesRecordQueryPWS.asmx";
        public const string StockSalesQueryPWSName = "QueryData/StockSalesQueryPWS.asmx";
        public const string TargetQueryPWSName = "QueryData/TargetQueryPWS.asmx";
        public const string BussinessBillQueryName = "QueryData/BussinessBillQueryPWS.asmx";
        public const string BusinessDailyQueryName = "QueryData/BusinessDailyQueryPWS.asmx";
        public const string PayWayQueryName = "QueryData/PayWayQueryPWS.asmx";
        public const string CommonQueryPWSName = "QueryData/CommonQueryPWS.asmx";
        public const string UnachieveBillQueryPWSName = "QueryData/UnachieveBillQueryPWS.asmx";
        
		/// <summary>
		/// The constant's name says PassFlos, while the path names TDefPassFlowPWS.
		/// </summary>
		public const string TDefPassFlosPWSName = "TDefPassFlowPWS.asmx";
		public const string TDefBuyerWSName = "TDefBuyerPWS.asmx";

		//----------*******--------------视图类WebService路径----------********------
        // Views entries live under the Views subfolder.
		public const string VDefTranTypeName="Views/VDefTranTypePWS.asmx";
        /// <summary>
        /// Like VDefTranTypeName just above, this path sits under the Views subfolder.
        /// </summary>
        public const string VDefPandTypeName = "Views/VDefPandTypePWS.asmx";
        public const string VDefAdjTypeName = "Views/VDefAdjTypePWS.asmx";

		//--------------------**********-----------------函数WebService路径---------------*********-----------------
		public const string FGetStoreByUserName="Functions/FGetStoreByUserPWS.asmx";

		//--------------------**********-----------------函数WebService路径---------------*********-----------------
		public const string VDefSexPWSName="Functions/VDefSexPWS.asmx";

		/// <summary>
		/// This entry sits at the root even though it has the V prefix shared by the Views entries;
		/// VDefSexPWSName above sits under Functions instead.
		/// </summary>
		public const string VAccVipPWSName="VAccVipPWS.asmx";

		public const string TBusBoxPWSName="TBusBoxPWS.asmx";

		public const string TAccVipPWSName="TAccVipPWS.asmx";

		/// <summary>
		/// Holds the same path as TSysTransName, so either constant can be used.
		/// </summary>
		public const string TSysTransPWSName="TSysTransPWS.asmx";

		public const string TBusRetailMsnName="TBusRetailMsnPWS.asmx";
		public const string TDefDBVipScaleName="TDefDBVipScalePWS.asmx";

        public const string SalerAttendWSName = "SalerAttendPWS.asmx";

        public const string TdefCityWSName = "TdefCityPWS.asmx";
        public const string TDefDZTicketDtWSName = "TDefDZTicketDtPWS.asmx";


        /// <summary>
        /// This path sits under the OnLineSOS subfolder although it is declared apart from that
        /// group.
        /// </summary>
        public const string TBusOtherFeeName = "OnLineSOS/TBusOtherFeePWS.asmx";
        public const string DayReportWSName = "DayReportPWS.asmx";
        /// <summary>
        /// The constant's name does not match its target, which is VDefServiceStatePWS under Views.
        /// </summary>
        public const string RepairTYpeWSName = "Views/VDefServiceStatePWS.asmx";

		private WSFileName()
		{
		}
	}
}
