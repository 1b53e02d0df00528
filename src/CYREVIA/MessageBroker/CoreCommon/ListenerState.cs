/*
 * Holds one TCP listener together with its configuration, handler type, service and traffic
 * counters, and gives each instance an id from a static counter. It writes hex traces of incoming
 * and outgoing packets to Debug output under the category AllPacketTrace. Tracing for each
 * direction happens only when the configuration enables it.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;

namespace CYREVIA.MessageBroker.CoreCommon
{
    public sealed class ListenerState
    {
        private static int InternalUniqueID;

        /// <summary>
        /// Plain public fields; nothing in this class updates them.
        /// </summary>
        public long Connections,
                    MessagesIn,
                    MessagesOut,
                    BytesIn,
                    BytesOut;
        public TcpListener Listener { get; set; }
        public ListenerConfiguration Configuration { get; set; }
        public Type ProcessorClass { get; set; }
        public BaseSupportService Service { get; set; }
        public int StateId { get; set; }

        public ListenerState(TcpListener pListener, ListenerConfiguration pConfig)
        {
            Listener = pListener;
            Configuration = pConfig;
            StateId = NextId();
        }

        /// <summary>
        /// The first instance gets 1, and each later one gets the next integer.
        /// </summary>
        private static int NextId()
        {
            InternalUniqueID ++;

            return InternalUniqueID;
        }

        /// <summary>
        /// Produces a line such as "[IN ][date][000005][hex]" for a 5-byte packet. Debug.WriteLine
        /// calls are compiled only in builds that define DEBUG.
        /// </summary>
        public void LogIncomingMessage(byte[] pData)
        {
            if (Configuration.TraceInput)
                Debug.WriteLine(string.Format("[IN ][{0}][{1:000000}][{2}]", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.ffff"), pData.Length, HexConverter.HexString(pData)), "AllPacketTrace");
        }

        public void LogOutGoingMessage(byte[] pData)
        {
            if (Configuration.TraceOutput)
                Debug.WriteLine(string.Format("[OUT][{0}][{1:000000}][{2}]", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.ffff"), pData.Length, HexConverter.HexString(pData)), "AllPacketTrace");
        }
    }
}
