/*
 * Records liveness for a named database by appending 8-byte timestamps to a daily file. Beat
 * writes the current time, while Start and Stop write DateTime.MinValue and DateTime.MaxValue as
 * markers. All three return false instead of throwing when the write fails.
 */
using System;
using System.IO;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public class HeartBeat
    {
        readonly string gDatabaseName = string.Empty;
        public HeartBeat(string pDatabaseName)
        {
            gDatabaseName = pDatabaseName;
        }
        public bool Beat()
        {
            return WriteBeat(DateTime.Now);
        }
        public bool Start()
        {
            return WriteBeat(DateTime.MinValue);
        }
        public bool Stop()
        {
            return WriteBeat(DateTime.MaxValue);
        }
        /// <summary>
        /// The path is the application base folder without its trailing separator, then
        /// Databases\Heartbeat\&lt;database&gt;\&lt;yyyy-MM-dd&gt;.heartbeats, so database Orders
        /// writes under &lt;base&gt;\Databases\Heartbeat\Orders. The file name always uses today's
        /// date, even for the Start and Stop markers.
        /// </summary>
        bool WriteBeat(DateTime pBeatTime)
        {
            try
            {
                String lFilename = string.Format(@"{0}\Databases\Heartbeat\{1}\{2}.heartbeats"
                  , Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory), gDatabaseName, DateTime.Now.ToString("yyyy-MM-dd"));

                var lHbFile = new FileInfo(lFilename);
                if (lHbFile.Directory != null)
                    if (!lHbFile.Directory.Exists)
                        lHbFile.Directory.Create();

                // Append mode adds one 8-byte DateTime.ToBinary record per call, and
                // FileShare.Read lets other processes read the file while it is open.
                using (var lFs = new FileStream(lFilename, FileMode.Append, FileAccess.Write, FileShare.Read, 8096))
                    lFs.Write(BitConverter.GetBytes(pBeatTime.ToBinary()), 0, 8);

                return true;
            }
            catch
            {
            }

            return false;
        }
    }
}
