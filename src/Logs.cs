using System;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;

namespace SolnoLin
{
    /// <summary>
    /// Static helpers that append timestamped entries to error and debug log files in the
    /// application base directory; every failure is swallowed so logging can never throw into the
    /// caller.
    /// </summary>
    public class Logs
    {
        /// <summary>
        /// To Write only a Message
        /// </summary>
        /// <param name="errorMsg">Message text</param>
        /// <param name="errorLogType">ErrorLogType Enum (Service or UI)</param>
        public static void WriteErrorLog(string errorMsg, ErrorLogType errorLogType)
        {
            try
            {
                // The log type only picks the file name: Service goes to the service log, any
                // other value to the UI log.
                string path;
                if (errorLogType == ErrorLogType.Service)
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.SERVICE_ERROR_LOG_FILENAME);
                else
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.UI_ERROR_LOG_FILENAME);

                // The read-only flag is cleared only on a file that already exists and only for a
                // non-empty message; with no file, AppendAllText creates it.
                if (errorMsg != string.Empty && File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.IsReadOnly == true)
                    {
                        fileInfo.IsReadOnly = false;
                    }
                }
                //Write the log file
                File.AppendAllText(path, UpdateTimestamp(errorMsg));
            }
            catch (System.Exception)
            {
                // Any logging error, such as a locked file or a null message, ends here and is
                // dropped on purpose so the caller keeps running.
            }
        }

        /// <summary>
        /// To Write Exception Message and StackTrace
        /// </summary>
        /// <param name="excep">Exception</param>
        /// <param name="errorLogType">ErrorLogType Enum (Service or UI)</param>
        public static void WriteErrorLog(Exception excep, ErrorLogType errorLogType)
        {
            try
            {
                string path;
                if (errorLogType == ErrorLogType.Service)
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.SERVICE_ERROR_LOG_FILENAME);
                else
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.UI_ERROR_LOG_FILENAME);

                // A null exception throws here and ends up in the swallowing catch below, so
                // nothing gets logged.
                if (excep.Message != string.Empty && File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.IsReadOnly == true)
                    {
                        fileInfo.IsReadOnly = false;
                    }
                }
                File.AppendAllText(path, UpdateTimestamp(excep));

            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// To Write Message, Exception Message and StackTrace
        /// </summary>
        /// <param name="errorMsg">Message Text</param>
        /// <param name="excep">Exception</param>
        /// <param name="errorLogType">ErrorLogType Enum (Service or UI)</param>
        public static void WriteErrorLog(string errorMsg, Exception excep, ErrorLogType errorLogType)
        {
            try
            {
                string path;
                if (errorLogType == ErrorLogType.Service)
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.SERVICE_ERROR_LOG_FILENAME);
                else
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.UI_ERROR_LOG_FILENAME);

                // The flag is cleared when either text is non-empty; a null excep still fails
                // later when its Message is read.
                if ((errorMsg != string.Empty || excep.Message != string.Empty) && File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.IsReadOnly == true)
                    {
                        fileInfo.IsReadOnly = false;
                    }
                }
                File.AppendAllText(path, UpdateTimestamp(errorMsg, excep));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// To Add Timestamp to error log.
        /// </summary>
        /// <param name="message">User Define Message</param>
        /// <returns>Updated Message string</returns>
        private static string UpdateTimestamp(string message)
        {
            // Every entry starts on a new line, for example "DateTime : <local time> Error :
            // <message> ", so entries never run together in the file.
            message = string.Format(Environment.NewLine + "DateTime : {0} Error : {1} ", DateTime.Now.ToString(), message);
            return message;
        }

        /// <summary>
        /// To Add Timestamp, Exception Message and StackTrace to error log.
        /// </summary>
        /// <param name="ex">Exception</param>
        /// <returns>Updated Message string</returns>
        private static string UpdateTimestamp(Exception ex)
        {
            return string.Format(Environment.NewLine + "DateTime : {0} Error : {1} " + Environment.NewLine + "Stack Trace : {2}", DateTime.Now.ToString(), ex.Message, ex.StackTrace);
        }

        /// <summary>
        /// To Add Timestamp, User Define Message, Exception Message and StackTrace to error log.
        /// </summary>
        /// <param name="message">User Define Message</param>
        /// <param name="ex">Exception</param>
        /// <returns>Updated Message string</returns>
        private static string UpdateTimestamp(string message, Exception ex)
        {
            // The caller's text and the exception message are joined with ", " in the Error field,
            // with the stack trace on the next line.
            return string.Format(Environment.NewLine + "DateTime : {0} Error : {1} " + Environment.NewLine + "Stack Trace : {2}", DateTime.Now.ToString(), message + ", " + ex.Message, ex.StackTrace);
        }
        /// <summary>
        /// To Write only Debug Message
        /// </summary>
        /// <param name="debugMsg">Message text</param>
        /// <param name="debugLogType">DebugLogType Enum (Service or UI)</param>
        public static void WriteDebugLog(string debugMsg, DebugLogType debugLogType)
        {
            // Uses the same "Error :" layout as the error log, since it shares
            // UpdateTimestamp(string).
            try
            {
                string path;
                if (debugLogType == DebugLogType.Service)
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.SERVICE_DEBUG_LOG_FILENAME);
                else
                    path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Constants.UI_DEBUG_LOG_FILENAME);

                if (debugMsg != string.Empty && File.Exists(path))
                {
                    FileInfo fileInfo = new FileInfo(path);
                    if (fileInfo.IsReadOnly == true)
                    {
                        fileInfo.IsReadOnly = false;
                    }
                }
                //Write the log file
                File.AppendAllText(path, UpdateTimestamp(debugMsg));
            }
            catch (System.Exception)
            {
            }
        }
    }
}
