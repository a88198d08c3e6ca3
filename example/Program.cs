/*
 * Loads each of the six settings files in turn and prints a notice through Report when a load
 * returns false, then prints a few of the loaded values. It then sets the POS number and reloads
 * that file so the new value shows. Last, it writes one informational event-log entry.
 */
using System;
using pos.ClientConfig;

namespace pos.ClientConfig.Example
{
    /// <summary>
    /// Uses the library as the point-of-sale client does: loads the six settings files from the
    /// program folder, prints what they hold, changes one setting and writes one log entry.
    /// </summary>
    internal class Program
    {
        private static void Main()
        {
            Report("AUConfig.xml", AUAppConfig.LoadXmlConfig());
            Console.WriteLine("update server:      " + AUAppConfig.ConfigServerURL);
            // The store web service address is the update server address followed by the service
            // file name. Loading already ends the server address with one slash, so nothing is
            // inserted between the two.
            Console.WriteLine("store web service:  " + AUAppConfig.ConfigServerURL + WSFileName.TDefStoreName);

            Report("UpdataInfo.xml", XmlUpdateConfig.LoadXmlConfig());
            Console.WriteLine("update package URL: " + XmlUpdateConfig.URL);

            Report("AppConfig.xml", XmlAppConfig.LoadXmlConfig());
            Console.WriteLine("store id:           " + XmlAppConfig.StoreId);
            Console.WriteLine("Access connection:  " + XmlAppConfig.OleDbConString);

            Report("PosConfig.xml", XmlPosConfig.LoadXmlConfig());
            Console.WriteLine("POS number:         " + XmlPosConfig.POSNo);

            Report("ClientDisplayConfig.xml", XmlClientDisplayConfig.LoadXmlConfig());
            Console.WriteLine("display port:       " + XmlClientDisplayConfig.Port);

            Report("RetailShortCutList.xml", SCListConfig.LoadXmlConfig());
            Console.WriteLine("shortcuts applied:  " + SCListConfig.IsApplySC);
            Console.WriteLine("new bill key:       " + SCListConfig.NewBill.Value + " (" + SCListConfig.NewBill.Description + ")");

            // The setter only writes the file and leaves the loaded value as it was, so the file
            // is loaded again before printing. The reload upper-cases the number, so this prints
            // P01.
            XmlPosConfig.POSNo = "p01";
            XmlPosConfig.LoadXmlConfig();
            Console.WriteLine("POS number changed: " + XmlPosConfig.POSNo);

            ClientLogManager.WriteInfo("pos.ClientConfig example ran");
            Console.WriteLine("event log entry written");
        }

        /// <summary>
        /// Only a failed load is reported. A failed load leaves the values held before it in place,
        /// so Main carries on with them.
        /// </summary>
        private static void Report(string fileName, bool loaded)
        {
            if (!loaded) Console.WriteLine(fileName + " could not be loaded");
        }
    }
}
