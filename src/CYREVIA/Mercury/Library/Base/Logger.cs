/*
 * Appends timestamped lines to a text file whose folder, name and on/off switch are system
 * parameters, re-read on every access. LogInfo(string) writes through Info to FileName, and
 * LogInfoAdmin(string) writes through InfoAdmin to the daily FileNamePerDay. The stream, writer
 * and stack-trace objects are static fields shared by all calls, so the writing methods are
 * synchronized and each ends in Dispose. Write failures go to the Exception overloads, which read
 * the stack trace and also call Dispose.
 */
using System;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Base
{
    public class Logger
    {
        /// <summary>
        /// Backs both FileName and FileNamePerDay, so setting either property overrides the name
        /// for both.
        /// </summary>
        private static string _FileName;
        private static DirectoryInfo gDirectoryInfo;
        private static FileStream gFileStream;
        private static StreamWriter gStreamWriter;
        private static StackTrace gStackTrace;
        private static MethodBase gMethodBase;

        /// <summary>
        /// Logging runs only when this parameter is exactly the string "1"; any other value, null
        /// included, turns it off.
        /// </summary>
        public static string Enabled
        {
            get
            {
                return CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("ENABLEDLOGDEBUG","VTWEB");
            }
        }

        public static string FileName
        {
            get
            {
                // A null or empty _FileName falls back to the FILENAMELOGDEBUG parameter plus
                // .log, so a parameter value of app gives app.log. A name set through the setter
                // is used as is, with no extension added.
                return _FileName == string.Empty || _FileName == null ? CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("FILENAMELOGDEBUG", "VTWEB") + ".log" : _FileName;
                
            }
            set { _FileName = value; }
        }

        public static string FolderName
        {
            get
            {
                return CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("PATHLOGDEBUG", "VTWEB");
            }
        }


        public static string FileNamePerDay
        {
            get
            {
                // Same fallback, but the current date in day-month-year form is added before .txt,
                // so each day starts a new file. A set _FileName drops the date part.
                return _FileName == string.Empty || _FileName == null ? CYREVIA.Mercury.Library.Class.Settings.ReturnSPValue("FILENAMELOGDEBUG", "VTWEB") + System.DateTime.Now.ToString("dd-MM-yyyy")  + ".txt" : _FileName;

            }
            set { _FileName = value; }
        }

        /// <summary>
        /// Synchronized on a static method locks on the Logger type, which serializes use of the
        /// shared stream fields across the synchronized methods.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void InfoAdmin(string info)
        {
            if (Enabled != "1") return;

            string _Output = string.Empty;
            // The file path is FullName joined to the file name with no separator added, so the
            // folder parameter needs its own trailing separator.
            gDirectoryInfo = new DirectoryInfo(FolderName);
            
            if (File.Exists(gDirectoryInfo.FullName + FileNamePerDay))
            {
                try
                {
                    // The file exists, so it is opened for append. The writer is left open here
                    // because Dispose in the finally block closes it, which flushes the line.
                    gFileStream = new FileStream(gDirectoryInfo.FullName + FileNamePerDay, FileMode.Append, FileAccess.Write);
                    gStreamWriter = new StreamWriter(gFileStream);

                    string id = System.DateTime.Now.ToString() + " " + info.ToString();

                    gStreamWriter.WriteLine(id);
                }
                catch (ConfigurationErrorsException ex) { LogInfoAdmin((Exception)ex); }
                catch (DirectoryNotFoundException ex) { LogInfoAdmin((Exception)ex); }
                catch (FileNotFoundException ex) { LogInfoAdmin((Exception)ex); }
                catch (PathTooLongException ex) { LogInfoAdmin((Exception)ex); }
                catch (ArgumentException ex) { LogInfoAdmin((Exception)ex); }
                catch (System.Security.SecurityException ex) { LogInfoAdmin((Exception)ex); }
                catch (Exception ex) { LogInfoAdmin(ex); }
                finally { Dispose(); }
            }
            else
            {
                try
                {
                    // The file is missing. CreateDirectory also creates any missing parent folders
                    // and does nothing if the folder already exists; File.Create then makes the
                    // file.
                    gDirectoryInfo = Directory.CreateDirectory(gDirectoryInfo.FullName);
                    gFileStream = File.Create(gDirectoryInfo.FullName + FileNamePerDay);
                    gStreamWriter = new StreamWriter(gFileStream);
                    
                    string id = System.DateTime.Now.ToString() + " " +  info.ToString();

                    gStreamWriter.WriteLine(id);
                    // Closed explicitly on this path; the finally Dispose closes them again, which
                    // closed streams allow.
                    gStreamWriter.Close();
                    gFileStream.Close();
                }
                catch (FileNotFoundException ex) { LogInfoAdmin((Exception)ex); }
                catch (DirectoryNotFoundException ex) { LogInfoAdmin((Exception)ex); }
                catch (Exception ex) { LogInfoAdmin(ex); }
                finally { Dispose(); }
            }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        private static void Info(string info)
        {
            // Same flow as InfoAdmin, but writing to FileName and sending failures to
            // LogInfo(Exception).
            if (Enabled != "1") return;

            string _Output = string.Empty;
            gDirectoryInfo = new DirectoryInfo(FolderName);
            
            if (File.Exists(gDirectoryInfo.FullName + FileName))
            {
                try
                {
                    gFileStream = new FileStream(gDirectoryInfo.FullName + FileName, FileMode.Append, FileAccess.Write);
                    gStreamWriter = new StreamWriter(gFileStream);

                    string id = System.DateTime.Now.ToString() + " " + info.ToString();

                    gStreamWriter.WriteLine(id);
                }
                catch (ConfigurationErrorsException ex) { LogInfo((Exception)ex); }
                catch (DirectoryNotFoundException ex) { LogInfo((Exception)ex); }
                catch (FileNotFoundException ex) { LogInfo((Exception)ex); }
                catch (PathTooLongException ex) { LogInfo((Exception)ex); }
                catch (ArgumentException ex) { LogInfo((Exception)ex); }
                catch (System.Security.SecurityException ex) { LogInfo((Exception)ex); }
                catch (Exception ex) { LogInfo(ex); }
                finally { Dispose(); }
            }
            else
            {
                try
                {
                    gDirectoryInfo = Directory.CreateDirectory(gDirectoryInfo.FullName);
                    gFileStream = File.Create(gDirectoryInfo.FullName + FileName);
                    gStreamWriter = new StreamWriter(gFileStream);

                    string id = System.DateTime.Now.ToString() + " " + info.ToString();

                    gStreamWriter.WriteLine(id);
                    gStreamWriter.Close();
                    gFileStream.Close();
                }
                catch (FileNotFoundException ex) { LogInfo((Exception)ex); }
                catch (DirectoryNotFoundException ex) { LogInfo((Exception)ex); }
                catch (Exception ex) { LogInfo(ex); }
                finally { Dispose(); }
            }
        }

      
        /// <summary>
        /// Closes and nulls every shared field so that the next call starts fresh. It may run twice
        /// in one call, from a failure handler and from a finally block, so each field is checked
        /// for null first.
        /// </summary>
        private static void Dispose()
        {
            if (gDirectoryInfo != null) { gDirectoryInfo = null; }

            if (gStreamWriter != null)
            {
                gStreamWriter.Close();
                gStreamWriter.Dispose();
                gStreamWriter = null;
            }

            if (gFileStream != null)
            {
                gFileStream.Dispose();
                gFileStream = null;
            }

            if (gStackTrace != null) { gStackTrace = null; }

            if (gMethodBase != null) { gMethodBase = null; }
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void LogInfoAdmin(Exception ex)
        {
            try
            {
                // Reads file, line and method from the last frame of the exception's trace. An
                // exception that was never thrown has no frames, so GetFrame returns null and the
                // resulting exception is swallowed.
                gStackTrace = new StackTrace(ex, true);
                string filename = gStackTrace.GetFrame(gStackTrace.FrameCount - 1).GetFileName();
                int linenumber = gStackTrace.GetFrame(gStackTrace.FrameCount - 1).GetFileLineNumber();
                gMethodBase = gStackTrace.GetFrame(gStackTrace.FrameCount - 1).GetMethod();
                string methodname = gMethodBase.Name;
            }
            catch (Exception)
            {
            }
            finally { Dispose(); }
        }

        /// <summary>
        /// Not synchronized itself; the lock is taken inside InfoAdmin. If the write throws, one
        /// more attempt writes the error text, and a failure there reaches the caller.
        /// </summary>
        public static void LogInfoAdmin(string message)
        {
            try
            {
                InfoAdmin("Log: " + message);
            }
            catch (Exception ex) { InfoAdmin("Error: " + ex.Message); }
        }

        /// <summary>
        /// Reached from Info's failure handlers while Info already holds the type lock, which the
        /// same thread can re-enter.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static void LogInfo(Exception ex)
        {
            try
            {
                gStackTrace = new StackTrace(ex, true);
                string filename = gStackTrace.GetFrame(gStackTrace.FrameCount - 1).GetFileName();
                int linenumber = gStackTrace.GetFrame(gStackTrace.FrameCount - 1).GetFileLineNumber();
                gMethodBase = gStackTrace.GetFrame(gStackTrace.FrameCount - 1).GetMethod();
                string methodname = gMethodBase.Name;
            }
            catch(Exception)
            {
            }
            finally { Dispose(); }
        }

        /// <summary>
        /// Adds the "Log: " prefix before Info adds the timestamp; if that throws, one "Error: "
        /// line is attempted instead.
        /// </summary>
        public static void LogInfo(string message)
        {
            try
            {
                Info("Log: " + message);
            }
            catch (Exception ex) { Info("Error: " + ex.Message); }
        }
    }
}
