using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

// The settings classes are static and share their files, so the tests run one after another.
[assembly: CollectionBehavior(CollectionBehavior.CollectionPerAssembly)]

namespace pos.ClientConfig.Tests
{
    /// <summary>
    /// Writes the settings files that the tests load, reads back what the library wrote, and
    /// reads the entries that it wrote to the event log.
    /// </summary>
    internal static class Files
    {
        /// <summary>The program folder, ending in a backslash as the classes build it.</summary>
        public static readonly string ProgramFolder = Application.StartupPath + "\\";

        /// <summary>A second folder, for the classes' SetMainExePath.</summary>
        public static string OtherFolder()
        {
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "other"));
            return ProgramFolder + "other\\";
        }

        public static string Write(string fileName, object content, string folder = null)
        {
            string path = (folder ?? ProgramFolder) + fileName;
            if (File.Exists(path)) File.SetAttributes(path, FileAttributes.Normal);
            File.WriteAllText(path, content.ToString());
            return path;
        }

        /// <summary>Records of varName and varValue, from name, value pairs.</summary>
        public static XElement Records(params string[] pairs)
        {
            return new XElement("Config", Pairs(pairs).Select(p =>
                new XElement("pos", new XElement("varName", p.Key), new XElement("varValue", p.Value))));
        }

        /// <summary>Items of ItemName, ItemValue and ItemDescription, from name, value pairs.</summary>
        public static XElement Items(params string[] pairs)
        {
            return new XElement("Config", Pairs(pairs).Select(p => new XElement("Item",
                new XElement("ItemName", p.Key), new XElement("ItemValue", p.Value),
                new XElement("ItemDescription", p.Key + " key"))));
        }

        public static List<XElement> Read(string path)
        {
            return XElement.Load(path).Elements().ToList();
        }

        /// <summary>The entries that the action writes to the library's event log.</summary>
        public static List<EventLogEntry> NewEntries(Action action)
        {
            int before = Entries().Count;
            action();
            return Entries().Skip(before).ToList();
        }

        private static List<EventLogEntry> Entries()
        {
            if (!EventLog.Exists("JalroRen")) return new List<EventLogEntry>();
            return new EventLog("JalroRen").Entries.Cast<EventLogEntry>().ToList();
        }

        private static IEnumerable<KeyValuePair<string, string>> Pairs(string[] pairs)
        {
            for (int i = 0; i < pairs.Length; i += 2)
                yield return new KeyValuePair<string, string>(pairs[i], pairs[i + 1]);
        }
    }
}
