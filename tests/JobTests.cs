/*
 * Each fact writes one settings file with the Files helpers and calls a settings class's public
 * load, single-field load or setter. It then asserts on the class's static values, on the
 * rewritten file or on new event-log entries. The classes keep static state and read fixed file
 * names, so every test writes its own file first. Tests that point a class at a second folder
 * restore the program folder in finally, so later tests still find their files.
 */
using System.IO;
using System.Linq;
using System.Xml;
using Xunit;
using static pos.ClientConfig.Tests.Files;

namespace pos.ClientConfig.Tests
{
    /// <summary>One test for each job of shared/JOBS.md, through the library's public calls.</summary>
    public class JobTests
    {
        [Fact]
        public void Job01_ReadsTheUpdateServerAndWebServiceAddresses()
        {
            // The address is written with spaces on both sides and no trailing slash. Loading
            // trims it and appends one slash, which gives the address asserted below.
            Write("AUConfig.xml", Items("ConfigServerURL", " http://localhost:8080/pos "));

            Assert.True(AUAppConfig.LoadXmlConfig());
            // Without a call to SetMainExePath, the class reads from the program folder, ending in
            // a backslash.
            Assert.Equal(ProgramFolder, AUAppConfig.MainExePath);
            Assert.Equal("http://localhost:8080/pos/", AUAppConfig.ConfigServerURL);
            // The web service file name is appended directly, so it relies on the slash that
            // loading added.
            Assert.Equal("http://localhost:8080/pos/TDefStorePWS.asmx", AUAppConfig.ConfigServerURL + WSFileName.TDefStoreName);
        }

        [Fact]
        public void Job02_ChangesTheUpdateServerAddress()
        {
            string path = Write("AUConfig.xml", Items("ConfigServerURL", "http://localhost/old/"));
            Assert.True(AUAppConfig.LoadXmlConfig());

            // The setter trims the value and writes it into the file's ConfigServerURL item
            // without adding a slash.
            AUAppConfig.ConfigServerURL = "  http://localhost/new  ";

            Assert.Equal("http://localhost/new", Read(path).Single().Element("ItemValue").Value);
            // After writing, the file is left read-only; Files.Write clears that attribute before
            // a later test overwrites it.
            Assert.True(File.GetAttributes(path).HasFlag(FileAttributes.ReadOnly));
            // The in-memory address keeps the old value until the next load, which then adds the
            // slash to the new one.
            Assert.Equal("http://localhost/old/", AUAppConfig.ConfigServerURL);
            Assert.True(AUAppConfig.LoadXmlConfig());
            Assert.Equal("http://localhost/new/", AUAppConfig.ConfigServerURL);
        }

        [Fact]
        public void Job03_ReadsTheUpdatePackageDetails()
        {
            // This file uses varName and varValue records. The record UserId is read into User,
            // and Updata is read into UpData.
            Write("UpdataInfo.xml", Records("UserId", "upd", "Password", "secret", "URL", "http://localhost/update/",
                "BAK", "Backup", "Updata", "Update"));

            Assert.True(XmlUpdateConfig.LoadXmlConfig());
            Assert.Equal(new[] { "upd", "secret", "http://localhost/update/", "Backup", "Update" },
                new[] { XmlUpdateConfig.User, XmlUpdateConfig.Password, XmlUpdateConfig.URL, XmlUpdateConfig.BAK, XmlUpdateConfig.UpData });
        }

        [Fact]
        public void Job04_ReadsTheApplicationSettings()
        {
            // Reading from a second folder shows that SetMainExePath changes where the file is
            // found. The finally block sets it back.
            string folder = OtherFolder();
            XmlAppConfig.SetMainExePath(folder);
            try
            {
                Write("AppConfig.xml", Records("StoreId", "S01", "ServerURL", "http://localhost/ws", "ShowSerialForm", "True",
                    "PcOnlineNow", "True", "MyDSN", "dsn1", "BillPrinterName", "bill1", "RetailPrinterName", "retail1",
                    "PrintTemplate", "t1", "picX", "10", "picY", "20", "picWidth", "30", "picHeight", "40"), folder);
                Assert.True(XmlAppConfig.LoadXmlConfig());
                Assert.Equal(folder, XmlAppConfig.MainExePath);
                // ServerURL gains a trailing slash, the two flags parse from True, and the four
                // picture box numbers parse as ints.
                Assert.Equal(new object[] { "S01", "http://localhost/ws/", true, true, "dsn1", "bill1", "retail1", "t1", 10, 20, 30, 40 },
                    AppSettings());

                // Every value differs from the first file, so each single loader below is seen to
                // read its own record. ServerURL already ends in a slash here and is kept as
                // written.
                Write("AppConfig.xml", Records("StoreId", "S02", "ServerURL", "http://localhost/ws2/", "ShowSerialForm", "False",
                    "PcOnlineNow", "False", "MyDSN", "dsn2", "BillPrinterName", "bill2", "RetailPrinterName", "retail2",
                    "PrintTemplate", "t2", "picX", "11", "picY", "21", "picWidth", "31", "picHeight", "41"), folder);
                // Each single loader reads the file again and sets only its own field.
                // LoadPicBoxConfig reads all four picture box numbers at once and reports whether
                // it succeeded.
                XmlAppConfig.LoadStoreId();
                XmlAppConfig.LoadServerURL();
                XmlAppConfig.LoadShowSerial();
                XmlAppConfig.LoadPcOnline();
                XmlAppConfig.LoadMyDSN();
                XmlAppConfig.LoadBillPrinterName();
                XmlAppConfig.LoadRetailPrinterName();
                XmlAppConfig.LoadPrintTemplate();
                Assert.True(XmlAppConfig.LoadPicBoxConfig());
                Assert.Equal(new object[] { "S02", "http://localhost/ws2/", false, false, "dsn2", "bill2", "retail2", "t2", 11, 21, 31, 41 },
                    AppSettings());
            }
            finally
            {
                XmlAppConfig.SetMainExePath(ProgramFolder);
            }
        }

        /// <summary>
        /// Gathers the twelve settings in the order the expected arrays list them.
        /// </summary>
        private static object[] AppSettings()
        {
            return new object[] { XmlAppConfig.StoreId, XmlAppConfig.ServerURL, XmlAppConfig.ShowSerialForm, XmlAppConfig.PcOnlineNow,
                XmlAppConfig.MyDSN, XmlAppConfig.BillPrinterName, XmlAppConfig.RetailPrinterName, XmlAppConfig.PrintTemplate,
                XmlAppConfig.MyPicX, XmlAppConfig.MyPicY, XmlAppConfig.MyPicWidth, XmlAppConfig.MyPicHeight };
        }

        [Fact]
        public void Job05_ChangesAnApplicationSetting()
        {
            string path = Write("AppConfig.xml", Records("StoreId", "S01"));
            Assert.True(XmlAppConfig.LoadXmlConfig());

            XmlAppConfig.StoreId = "S02";
            // ModXmlConfig takes a record name, here the class's LastUserId name, and a value. The
            // file has no such record, so one is appended after StoreId.
            XmlAppConfig.ModXmlConfig(XmlAppConfig.m_LastUserId, "u7");

            var records = Read(path);
            Assert.Equal(2, records.Count);
            // The StoreId setter rewrote the existing record in place rather than adding one.
            Assert.Equal("S02", records[0].Element("varValue").Value);
            Assert.Equal("pos", records[1].Name.LocalName);
            // The appended record holds a Remark element after its name and value.
            Assert.Equal(new[] { "varName", "varValue", "Remark" }, records[1].Elements().Select(e => e.Name.LocalName));
            // The setter only writes the file; StoreId shows S02 after the reload below, together
            // with the appended LastUserId.
            Assert.Equal("S01", XmlAppConfig.StoreId);
            Assert.True(XmlAppConfig.LoadXmlConfig());
            Assert.Equal("S02", XmlAppConfig.StoreId);
            Assert.Equal("u7", XmlAppConfig.LastUserId);
        }

        [Fact]
        public void Job06_BuildsTheAccessConnectionStrings()
        {
            // AccessFileName is written without an extension and AccessRetailFileName with one.
            // Loading adds .mdb only where it is missing, which gives the two names asserted
            // below.
            Write("AppConfig.xml", Records("AccessFileName", "Cyvalix60Pos", "AccessRetailFileName", "Cyvalix60PosRetail.mdb"));
            Assert.True(XmlAppConfig.LoadXmlConfig());
            // The expected strings share the provider, the program folder and the password suffix,
            // so only the database file name differs between them.
            string provider = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + ProgramFolder;
            string rest = ";Persist Security Info=False;Jet OLEDB:Database Password=" + XmlAppConfig.AccessPassword;

            Assert.Equal("Cyvalix60Pos.mdb", XmlAppConfig.AccessFileName);
            Assert.Equal("Cyvalix60PosRetail.mdb", XmlAppConfig.AccessRetailFileName);
            Assert.Equal(provider + "Cyvalix60Pos.mdb" + rest, XmlAppConfig.OleDbConString);
            Assert.Equal(provider + "Cyvalix60PosRetail.mdb" + rest, XmlAppConfig.OleDbRetailConString);
            // The stock and price database names come from no record written here, yet both appear
            // in connection strings built on the same folder.
            Assert.Equal(provider + "CyvaLix60PosStock.mdb" + rest, XmlAppConfig.OleDbStockConString);
            Assert.Equal(provider + "CyvaLix60StylePrice.mdb" + rest, XmlAppConfig.OleDbPriceConString);
        }

        [Fact]
        public void Job07_ReadsThePosSettings()
        {
            string folder = OtherFolder();
            XmlPosConfig.SetMainExePath(folder);
            try
            {
                // DiscountCount is written with the current culture's ToString so that the double
                // parses back under the same culture.
                Write("PosConfig.xml", Records("POSNo", "p07", "ListDayCount", "5", "StylePicDirName", "Pics",
                    "UserCustomerView", "True", "PosUcg", "3", "Password", "pw", "DiscountCount", 0.5.ToString()), folder);
                Assert.True(XmlPosConfig.LoadXmlConfig());
                Assert.Equal(folder, XmlPosConfig.MainExePath);
                // Loading upper-cases POSNo, stores ListDayCount negated (5 becomes -5) and
                // appends a backslash to StylePicDirName.
                Assert.Equal("P07", XmlPosConfig.POSNo);
                Assert.Equal(-5, XmlPosConfig.ListDayCount);
                Assert.Equal("Pics\\", XmlPosConfig.StylePicDirName);
                Assert.Equal(new object[] { true, 3, "pw", 0.5 },
                    new object[] { XmlPosConfig.UserCustomerView, XmlPosConfig.PosUcg, XmlPosConfig.PassWord, XmlPosConfig.DiscountCount });

                Write("PosConfig.xml", Records("UserCustomerView", "False", "PosUcg", "4", "Password", "pw2",
                    "DiscountCount", 0.25.ToString()), folder);
                // The four single loaders re-read only the fields whose values changed in the
                // second file.
                XmlPosConfig.loadCustomerView();
                XmlPosConfig.LoadPosUcg();
                XmlPosConfig.LoadPassword();
                XmlPosConfig.LoadDiscountCount();
                Assert.Equal(new object[] { false, 4, "pw2", 0.25 },
                    new object[] { XmlPosConfig.UserCustomerView, XmlPosConfig.PosUcg, XmlPosConfig.PassWord, XmlPosConfig.DiscountCount });
            }
            finally
            {
                XmlPosConfig.SetMainExePath(ProgramFolder);
            }
        }

        [Fact]
        public void Job08_ChangesAPosSetting()
        {
            string path = Write("PosConfig.xml", Records("POSNo", "p01"));
            Assert.True(XmlPosConfig.LoadXmlConfig());

            XmlPosConfig.POSNo = "p02";
            // Setting -10 writes 10 to the file, the reverse of the negation on load, so the
            // reload gives -10 again.
            XmlPosConfig.ListDayCount = -10;

            var records = Read(path);
            // POSNo is written as given, lower case included. ListDayCount had no record, so one
            // is appended after POSNo.
            Assert.Equal(new[] { "POSNo=p02", "ListDayCount=10" },
                records.Select(r => r.Element("varName").Value + "=" + r.Element("varValue").Value));
            Assert.Equal("P01", XmlPosConfig.POSNo);
            Assert.True(XmlPosConfig.LoadXmlConfig());
            Assert.Equal("P02", XmlPosConfig.POSNo);
            Assert.Equal(-10, XmlPosConfig.ListDayCount);
        }

        [Fact]
        public void Job09_ReadsTheCustomerDisplaySettings()
        {
            string folder = OtherFolder();
            XmlClientDisplayConfig.SetMainExePath(folder);
            try
            {
                // Display settings stay strings, numbers included, so each is compared as written.
                Write("ClientDisplayConfig.xml", Records("Port", "COM3", "Rate", "9600", "ByteSize", "8", "OpenCash", "27"), folder);
                Assert.True(XmlClientDisplayConfig.LoadXmlConfig());
                Assert.Equal(folder, XmlClientDisplayConfig.MainExePath);
                Assert.Equal(new[] { "COM3", "9600", "8", "27" },
                    new[] { XmlClientDisplayConfig.Port, XmlClientDisplayConfig.Rate, XmlClientDisplayConfig.BytSize, XmlClientDisplayConfig.OpenCash });

                // The second file holds only Port and Rate, and only those two fields are re-read.
                Write("ClientDisplayConfig.xml", Records("Port", "COM4", "Rate", "4800"), folder);
                XmlClientDisplayConfig.LoadPort();
                XmlClientDisplayConfig.LoadRate();
                Assert.Equal(new[] { "COM4", "4800" }, new[] { XmlClientDisplayConfig.Port, XmlClientDisplayConfig.Rate });
            }
            finally
            {
                XmlClientDisplayConfig.SetMainExePath(ProgramFolder);
            }
        }

        [Fact]
        public void Job10_ChangesACustomerDisplaySetting()
        {
            string path = Write("ClientDisplayConfig.xml", Records("Port", "COM1"));
            Assert.True(XmlClientDisplayConfig.LoadXmlConfig());

            XmlClientDisplayConfig.Port = "COM2";
            // PayLight had no record, so its setter appends one after Port, as the file read below
            // shows.
            XmlClientDisplayConfig.PayLight = "2";

            Assert.Equal(new[] { "Port=COM2", "PayLight=2" },
                Read(path).Select(r => r.Element("varName").Value + "=" + r.Element("varValue").Value));
            Assert.Equal("COM1", XmlClientDisplayConfig.Port);
            Assert.True(XmlClientDisplayConfig.LoadXmlConfig());
            Assert.Equal(new[] { "COM2", "2" }, new[] { XmlClientDisplayConfig.Port, XmlClientDisplayConfig.PayLight });
        }

        [Fact]
        public void Job11_ReadsTheRetailShortcutKeys()
        {
            // IsApplySC is a boolean item, and every other item is a key whose value is parsed to
            // an int. The item for ProcessHangUp is spelled ProcessHuangUp in the file, and its
            // description comes from that item.
            Write("RetailShortCutList.xml", Items("IsApplySC", "True", "FootInfo", "1", "NewBill", "2", "ChangeSales", "3",
                "HangUpBill", "4", "PayBill", "5", "ChangeStatus", "6", "ChangeQuantity", "7", "ChangeAmount", "8",
                "TotalChgAmount", "9", "ProcessHuangUp", "10", "MultiInput", "11", "RemarkInput", "12", "DeleteKey", "13"));

            Assert.True(SCListConfig.LoadXmlConfig());
            Assert.True(SCListConfig.IsApplySC);
            var keys = new[] { SCListConfig.FootInfo, SCListConfig.NewBill, SCListConfig.ChangeSales, SCListConfig.HangUpBill,
                SCListConfig.PayBill, SCListConfig.ChangeStatus, SCListConfig.ChangeQuantity, SCListConfig.ChangeAmount,
                SCListConfig.TotalChgAmount, SCListConfig.ProcessHangUp, SCListConfig.MultiInput, SCListConfig.RemarkInput,
                SCListConfig.DeleteKey };
            // The thirteen keys were written the values 1 to 13 in this order.
            Assert.Equal(Enumerable.Range(1, 13), keys.Select(k => k.Value));
            Assert.Equal("ProcessHuangUp key", SCListConfig.ProcessHangUp.Description);

            var doc = new XmlDocument();
            doc.LoadXml("<Item><ItemName>PayBill</ItemName><ItemValue> 66 </ItemValue><ItemDescription>pay</ItemDescription></Item>");
            // ReadValue parses a single Item element. It returns the name, the value parsed from
            // the text (" 66 " gives 66) and the description as written.
            var read = SCListConfig.ReadValue(doc.DocumentElement, SCListConfig.m_PayBill);
            Assert.Equal(new object[] { "PayBill", 66, "pay" }, new object[] { read.Name, read.Value, read.Description });

            // Item names are trimmed before matching, so " NewBill\n" still sets NewBill.
            Write("RetailShortCutList.xml", Items(" NewBill\n", "14"));
            Assert.True(SCListConfig.LoadXmlConfig());
            Assert.Equal(14, SCListConfig.NewBill.Value);
        }

        [Fact]
        public void Job12_ChangesAShortcutKey()
        {
            string path = Write("RetailShortCutList.xml", Items("NewBill", "5", "PayBill", "6"));
            Assert.True(SCListConfig.LoadXmlConfig());

            // SetValue finds the item by the struct's name, taken from the NewBill name constant,
            // and rewrites only its ItemValue; PayBill's item stays 6.
            SCListConfig.SetValue(new SCListStruct(SCListConfig.m_NewBill) { Value = 9 });

            Assert.Equal(new[] { "9", "6" }, Read(path).Select(i => i.Element("ItemValue").Value));
            // The loaded key keeps 5 until the file is loaded again.
            Assert.Equal(5, SCListConfig.NewBill.Value);
            Assert.True(SCListConfig.LoadXmlConfig());
            Assert.Equal(9, SCListConfig.NewBill.Value);
        }

        [Fact]
        public void Job13_WritesToTheEventLog()
        {
            // NewEntries counts the log's entries before the action and returns only those added
            // after it, so entries from earlier runs are left out.
            var entries = NewEntries(() =>
            {
                ClientLogManager.WriteInfo("till opened");
                ClientLogManager.WriteWarning("paper low");
                ClientLogManager.WriteError("printer offline");
            });

            Assert.Equal(new[] { "Information: till opened", "Warning: paper low", "Error: printer offline" },
                entries.Select(e => e.EntryType + ": " + e.Message));
            // All three entries carry the library's event source name.
            Assert.All(entries, e => Assert.Equal("JalroRen", e.Source));
        }
    }
}
