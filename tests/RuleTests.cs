/*
 * Checks the edge cases behind the settings classes and the log writer. It covers what a failed or
 * partial load leaves in the static fields, how names and values are matched and parsed, what the
 * setters write or leave alone, and how exceptions become event-log messages. Like the job tests,
 * each fact first writes the files it needs through the Files helpers.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Xunit;
using static pos.ClientConfig.Tests.Files;

namespace pos.ClientConfig.Tests
{
    /// <summary>The rules and error paths that the settings and logging jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void AUAppConfig_AddsOneSlashAndKeepsTheAddressWhenALoadFails()
        {
            string path = Write("AUConfig.xml", Items("ConfigServerURL", "http://localhost/au/"));
            Assert.True(AUAppConfig.LoadXmlConfig());
            Assert.Equal("http://localhost/au/", AUAppConfig.ConfigServerURL);

            // An unclosed element makes the load fail, and so does a deleted file; neither failure
            // clears the address loaded before.
            Write("AUConfig.xml", "<AUConfig><Item>");
            Assert.False(AUAppConfig.LoadXmlConfig());
            File.Delete(path);
            Assert.False(AUAppConfig.LoadXmlConfig());
            Assert.Equal("http://localhost/au/", AUAppConfig.ConfigServerURL);
        }

        [Fact]
        public void AUAppConfig_SetterAddsNoMissingItem()
        {
            // The file has no ConfigServerURL item, and the setter appends none, unlike
            // ModXmlConfig, which appends a record.
            string path = Write("AUConfig.xml", Items("Other", "x"));
            Assert.True(AUAppConfig.LoadXmlConfig());

            AUAppConfig.ConfigServerURL = "http://localhost/new";

            Assert.Equal(new[] { "Other" }, Read(path).Select(i => i.Element("ItemName").Value));
        }

        [Fact]
        public void FailedLoads_AreLoggedAsErrors()
        {
            // Each of these five loads is fed the same unclosed XML; each must return false and
            // write exactly one error entry.
            var loads = new (string File, Func<bool> Load)[]
            {
                ("UpdataInfo.xml", XmlUpdateConfig.LoadXmlConfig), ("AppConfig.xml", XmlAppConfig.LoadXmlConfig),
                ("PosConfig.xml", XmlPosConfig.LoadXmlConfig), ("ClientDisplayConfig.xml", XmlClientDisplayConfig.LoadXmlConfig),
                ("RetailShortCutList.xml", SCListConfig.LoadXmlConfig),
            };
            foreach (var load in loads)
            {
                Write(load.File, "<Config><pos>");
                bool loaded = true;
                var entries = NewEntries(() => loaded = load.Load());
                Assert.False(loaded, load.File);
                Assert.Equal(EventLogEntryType.Error, entries.Single().EntryType);
            }
        }

        [Fact]
        public void XmlUpdateConfig_SkipsUnknownNamesAndStopsAtARecordWithoutValue()
        {
            // The unknown name Other is skipped. The second file then puts a URL record with no
            // varValue between UserId and BAK.
            Write("UpdataInfo.xml", Records("Other", "x", "UserId", "u1", "BAK", "b1"));
            Assert.True(XmlUpdateConfig.LoadXmlConfig());
            Assert.Equal("u1", XmlUpdateConfig.User);

            var records = Records("UserId", "u2", "BAK", "b2");
            records.Elements().First().AddAfterSelf(new XElement("pos", new XElement("varName", "URL")));
            Write("UpdataInfo.xml", records);
            // The load stops at that record: User was already set to u2, but BAK keeps b1 from the
            // earlier load.
            Assert.False(XmlUpdateConfig.LoadXmlConfig());
            Assert.Equal("u2", XmlUpdateConfig.User);
            Assert.Equal("b1", XmlUpdateConfig.BAK);
        }

        [Fact]
        public void XmlAppConfig_BadValueEndsTheLoadAfterTheFieldsBeforeIt()
        {
            Write("AppConfig.xml", Records("StoreId", "A1", "MyDSN", "d1"));
            Assert.True(XmlAppConfig.LoadXmlConfig());

            // "yes" does not parse as a boolean, so StoreId before it becomes A2, MyDSN after it
            // keeps d1, and the load returns false.
            Write("AppConfig.xml", Records("StoreId", "A2", "ShowSerialForm", "yes", "MyDSN", "d2"));
            Assert.False(XmlAppConfig.LoadXmlConfig());
            Assert.Equal("A2", XmlAppConfig.StoreId);
            Assert.Equal("d1", XmlAppConfig.MyDSN);
        }

        [Fact]
        public void XmlAppConfig_SingleLoadersOnAMissingRecord()
        {
            Write("AppConfig.xml", Records("StoreId", "A1", "BillPrinterName", "bp", "ShowSerialForm", "True"));
            Assert.True(XmlAppConfig.LoadXmlConfig());

            Write("AppConfig.xml", Records("Other", "x"));
            // With no matching record, LoadStoreId sets an empty string, while LoadBillPrinterName
            // and LoadShowSerial keep the earlier values.
            XmlAppConfig.LoadStoreId();
            XmlAppConfig.LoadBillPrinterName();
            XmlAppConfig.LoadShowSerial();
            Assert.Equal("", XmlAppConfig.StoreId);
            Assert.Equal("bp", XmlAppConfig.BillPrinterName);
            Assert.True(XmlAppConfig.ShowSerialForm);
        }

        [Fact]
        public void XmlAppConfig_PicBoxLoadThrowsOnAMissingFileAndFailsOnABadNumber()
        {
            // picX is set to 5 before "bad" fails picY, so the load returns false after setting
            // the fields before it.
            string path = Write("AppConfig.xml", Records("picX", "5", "picY", "bad"));
            Assert.False(XmlAppConfig.LoadPicBoxConfig());
            Assert.Equal(5, XmlAppConfig.MyPicX);

            File.Delete(path);
            // A missing file throws an IOException instead of returning false.
            Assert.ThrowsAny<IOException>(() => XmlAppConfig.LoadPicBoxConfig());
        }

        [Fact]
        public void XmlAppConfig_OtherDatabaseNamesAreUsedAsWritten()
        {
            // With these names the connection string has no program folder before the file name:
            // shop still gains .mdb, and data/retail.mdb is used as written.
            Write("AppConfig.xml", Records("AccessFileName", "shop", "AccessRetailFileName", "data/retail.mdb"));
            Assert.True(XmlAppConfig.LoadXmlConfig());

            Assert.StartsWith("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=shop.mdb;", XmlAppConfig.OleDbConString);
            Assert.StartsWith("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=data/retail.mdb;", XmlAppConfig.OleDbRetailConString);
        }

        [Fact]
        public void XmlPosConfig_NamesMatchCaseSensitivelyUpToPOSNo()
        {
            Write("PosConfig.xml", Records("POSNo", "p1", "PandStoreCharge", "False"));
            Assert.True(XmlPosConfig.LoadXmlConfig());

            // The lower-case posno is not matched, so POSNo stays P1. The lower-case
            // pandstorecharge is matched and sets PandStoreCharge to True.
            Write("PosConfig.xml", Records("posno", "p2", "pandstorecharge", "True"));
            Assert.True(XmlPosConfig.LoadXmlConfig());
            Assert.Equal("P1", XmlPosConfig.POSNo);
            Assert.True(XmlPosConfig.PandStoreCharge);
        }

        [Fact]
        public void XmlPosConfig_WrappedOptionsFallBackAndUnwrappedOnesEndTheLoad()
        {
            Write("PosConfig.xml", Records("VailePos", "True", "DevHandle", "42"));
            Assert.True(XmlPosConfig.LoadXmlConfig());

            // VailePos and DevHandle fall back when a value does not parse: ValiePos becomes
            // false, DevHandle keeps 42, and the load still succeeds.
            Write("PosConfig.xml", Records("VailePos", "maybe", "DevHandle", "x"));
            Assert.True(XmlPosConfig.LoadXmlConfig());
            Assert.False(XmlPosConfig.ValiePos);
            Assert.Equal(42, XmlPosConfig.DevHandle);

            // PriceSelection has no such fallback, so "one" makes the whole load return false.
            Write("PosConfig.xml", Records("PriceSelection", "one"));
            Assert.False(XmlPosConfig.LoadXmlConfig());
        }

        [Fact]
        public void XmlPosConfig_KeepsSpacesOfRetailPrefixNoAndValuesOfMissingRecords()
        {
            Write("PosConfig.xml", Records("RetailPrefixNo", " AB ", "PosUcg", "3", "Password", "pw"));
            Assert.True(XmlPosConfig.LoadXmlConfig());
            // RetailPrefixNo is stored untrimmed, spaces included.
            Assert.Equal(" AB ", XmlPosConfig.RetailPrefixNo);

            Write("PosConfig.xml", Records("Other", "x"));
            // With no matching record, LoadPosUcg keeps 3, while LoadPassword clears the password
            // to an empty string.
            XmlPosConfig.LoadPosUcg();
            XmlPosConfig.LoadPassword();
            Assert.Equal(3, XmlPosConfig.PosUcg);
            Assert.Equal("", XmlPosConfig.PassWord);
        }

        [Fact]
        public void XmlClientDisplayConfig_KeepsRawStringsAndClearsMissingValues()
        {
            Write("ClientDisplayConfig.xml", Records("Rate", " fast ", "Port", "COM1"));
            Assert.True(XmlClientDisplayConfig.LoadXmlConfig());
            // Rate is trimmed but not parsed, so " fast " becomes "fast".
            Assert.Equal("fast", XmlClientDisplayConfig.Rate);

            Write("ClientDisplayConfig.xml", Records("Other", "x"));
            XmlClientDisplayConfig.LoadPort();
            Assert.Equal("", XmlClientDisplayConfig.Port);
        }

        [Fact]
        public void SCListConfig_IgnoresNameCaseAndReadsABadNumberAsZero()
        {
            // "paybill" matches PayBill regardless of case, and "two" reads as 0 while the load
            // still succeeds.
            Write("RetailShortCutList.xml", Items("paybill", "4", "NewBill", "two"));

            Assert.True(SCListConfig.LoadXmlConfig());
            Assert.Equal(4, SCListConfig.PayBill.Value);
            Assert.Equal(0, SCListConfig.NewBill.Value);
        }

        [Fact]
        public void SCListConfig_MissingDescriptionOrBadIsApplySCEndsTheLoad()
        {
            // An item without ItemDescription makes the load fail, and so does an IsApplySC value
            // that is not a boolean.
            var items = Items("NewBill", "1");
            items.Descendants("ItemDescription").Remove();
            Write("RetailShortCutList.xml", items);
            Assert.False(SCListConfig.LoadXmlConfig());

            Write("RetailShortCutList.xml", Items("IsApplySC", "yes"));
            Assert.False(SCListConfig.LoadXmlConfig());
        }

        [Fact]
        public void SCListConfig_SetValueWritesOnlyTheValueOfTheExactName()
        {
            // SetValue matches the exact name, so the lower-case newbill item keeps 1. It writes
            // only ItemValue, so PayBill keeps its description despite the struct's new one.
            string path = Write("RetailShortCutList.xml", Items("newbill", "1", "PayBill", "2"));
            Assert.True(SCListConfig.LoadXmlConfig());

            SCListConfig.SetValue(new SCListStruct(SCListConfig.m_NewBill) { Value = 7 });
            SCListConfig.SetValue(new SCListStruct(SCListConfig.m_PayBill) { Value = 8, Description = "changed" });

            Assert.Equal(new[] { "newbill=1 (newbill key)", "PayBill=8 (PayBill key)" }, Read(path).Select(i =>
                i.Element("ItemName").Value + "=" + i.Element("ItemValue").Value + " (" + i.Element("ItemDescription").Value + ")"));
        }

        [Fact]
        public void ClientLogManager_WritesAnExceptionOnSeparateLines()
        {
            Exception error;
            // Throwing gives the exception a stack trace and a source for the log text.
            try { throw new InvalidOperationException("drawer jammed"); }
            catch (Exception e) { error = e; }

            // The message holds the exception message, then its source, then the stack trace,
            // which starts with a tab and names this test method.
            var lines = NewEntries(() => ClientLogManager.WriteError(error)).Single().Message.Split('\n');

            Assert.Equal("drawer jammed", lines[0]);
            Assert.Equal(error.Source, lines[1]);
            Assert.StartsWith("\t", lines[2]);
            Assert.Contains(nameof(ClientLogManager_WritesAnExceptionOnSeparateLines), lines[2]);
        }

        [Fact]
        public void ClientLogManager_WritesOneEntryWithTheSqlDetailsAndEveryError()
        {
            SqlException error = null;
            // A connection to port 1 of the local machine with a two-second timeout is used to get
            // a real SqlException; the assertion checks that one was caught.
            try { new SqlConnection("Server=localhost,1;Connect Timeout=2").Open(); }
            catch (SqlException e) { error = e; }
            Assert.NotNull(error);

            // One entry holds all the details. It starts with the message, has a labelled line
            // with the error's severity class, and ends with a labelled line joining every
            // SqlError.
            var entry = NewEntries(() => ClientLogManager.WriteSQLError(error)).Single();

            Assert.StartsWith(error.Message + "\n", entry.Message);
            Assert.Contains("\n返回的错误的严重级别：" + error.Class + "\n", entry.Message);
            Assert.EndsWith("\n其他信息：" + string.Concat(error.Errors.Cast<SqlError>()), entry.Message.TrimEnd());
        }
    }
}
