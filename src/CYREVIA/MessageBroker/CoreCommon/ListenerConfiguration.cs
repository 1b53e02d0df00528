/*
 * Holds one listener's settings as mutable properties with no validation or behavior of its own,
 * so checks on ranges or combinations fall to the code that reads it.
 */
namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Unset properties keep the language defaults of null strings, zero numbers and false flags,
    /// so readers must decide whether zero means unset.
    /// </summary>
    public sealed class ListenerConfiguration
    {
        public string Mode { get; set; }
        public string Label { get; set; }
        public int Port { get; set; }
        public long InBytes { get; set; }
        public long OutBytes { get; set; }
        public long Connections { get; set; }
        public string Interface { get; set; }
        public bool TraceInput { get; set; }
        public bool TraceOutput { get; set; }
        public string TraceDirectory { get; set; }
        /// <summary>
        /// Timeouts, buffer sizes and TTL are plain ints with no unit or range check here.
        /// </summary>
        public int SocketSendTimeout { get; set; }
        public int SocketReceiveTimeout { get; set; }
        public int SocketSendBufferSize { get; set; }
        public int SocketReceiveBufferSize { get; set; }
        public bool SocketNoDelay { get; set; }
        public bool SocketDontFragment { get; set; }
        public int SocketTtl { get; set; }
        public string HandlerFilename { get; set; }
        /// <summary>
        /// Priority and affinity are kept as raw strings, and nothing here parses or restricts
        /// their values.
        /// </summary>
        public string HandlerPriority { get; set; }
        public string HandlerClass { get; set; }
        public string ProcessorAffinity { get; set; }
    }
}
