/*
 * Writes messages of a chosen severity to the Windows event log under one fixed source and log
 * name. Each public method formats its text and hands it to WriteMessage, which registers the
 * source when it is missing and swallows every failure, so logging never throws to the caller.
 */
using System;
using System.Diagnostics;

namespace pos.ClientConfig
{
    public class ClientLogManager
    {
        //日志管理类，创建日志源，写日志
        private static string m_source = "JalroRen";
        /// <summary>
        /// Holds the same value as m_source; CreateEventSource registers the source into a log of
        /// this name.
        /// </summary>
        private static string m_logname = "JalroRen";
        public ClientLogManager()
        {
        }
        /// <summary>
        /// 写日志
        /// </summary>
        /// <param name="message">日志内容</param>
        /// <param name="type">日志类型</param>
        public static void WriteMessage(string message,EventLogEntryType type)//写日志
        {
            try
            {
                // If checking for or registering the source throws, for example without the needed
                // rights, the message is dropped.
                if (!EventLog.SourceExists(m_source)) EventLog.CreateEventSource(m_source, m_logname);
            }
            catch (Exception se)
            {
                //此处直接出错时，只有不写日志了
                return;
            }
            try
            {
                // Both Source and Log are set so WriteEntry targets the registered pair; any
                // failure while writing is ignored.
                using (EventLog elog = new EventLog())
                {
                    elog.Source = m_source;
                    elog.Log = m_logname;
                    elog.WriteEntry(message, type);
                }
            }
            catch (Exception es)
            {
            }
        }
        /// <summary>
        /// 记录错误日志
        /// </summary>
        /// <param name="Message"></param>
        public static void WriteError(string Message)//写错误日志
        {
            WriteMessage(Message, EventLogEntryType.Error);
        }
        public static void WriteError(Exception e)//写错误日志
        {
            // Message, source and stack trace are joined by newlines, with a tab before the trace.
            WriteMessage(e.Message+"\n"+e.Source+"\n\t"+e.StackTrace, EventLogEntryType.Error);
        }
        public static void WriteSQLError(System.Data.SqlClient.SqlException e)
        {
            // Class is the error's severity level. After the last label, each entry of Errors is
            // appended with no separator between entries.
            string result = e.Message+"\n返回的错误的严重级别："+e.Class.ToString()+"\n错误类型(与 master.dbo.sysmessages 表中的项对应)："+e.Number+
                "\n数据库服务器："+e.Server+"\n存储过程或语句："+e.Procedure+"\nSQL出错行号："+e.LineNumber+
                "\n出错来源程序："+e.Source+"\n堆栈跟踪：\n"+e.StackTrace+"\n\n其他信息：";
            for (int i = 0; i < e.Errors.Count; i++)
            {
                result+=e.Errors[i].ToString();
            }
            WriteMessage(result, EventLogEntryType.Error);
        }
        /// <summary>
        /// 记录操作日志
        /// </summary>
        /// <param name="Message"></param>
        public static void WriteInfo(string Message)//写信息
        {
            WriteMessage(Message, EventLogEntryType.Information);
        }
        /// <summary>
        /// 记录警告日志
        /// </summary>
        /// <param name="message"></param>
        public static void WriteWarning(string message)
        {
            WriteMessage(message, EventLogEntryType.Warning);
        }

    }
}
