/*
 * Appends timestamped lines to DebugLogger2r.txt in the folder of the executing assembly. On the
 * first call it also reports that folder once, both to the console and as a screen message.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

namespace pelverio
{
    public static class DebugLogger_2r
    {
        public static void LogWrite(string logMessage)
        {
            m_exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            if (!has_logged_path)
            {
                Debug.Log("[DebugLogger_2r] path: " + m_exePath);
                has_logged_path = true;
                GameMaster.GM.getScreenMessagesUIManager().addScreenMessage_Custom(m_exePath);
            }

            // Any failure while opening or writing the file is swallowed, so logging never throws
            // back to the caller.
            try
            {
                using (StreamWriter w = File.AppendText(m_exePath + "\\" + "DebugLogger2r.txt"))
                {
                    Log(logMessage, w);
                }
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        private static void Log(string logMessage, TextWriter txtWriter)
        {
            try
            {
                // Each entry starts with a newline, followed by a 12-hour hh:mm:ss time with no
                // AM/PM marker.
                txtWriter.Write("\n(" + DateTime.Now.ToString("hh:mm:ss") + ") " + logMessage);
            }
            catch (Exception)
            {
                // Do nothing
            }
        }

        static string m_exePath = string.Empty;

        private static bool has_logged_path = false;
    }
}
