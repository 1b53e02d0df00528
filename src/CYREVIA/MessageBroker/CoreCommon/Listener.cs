using System.Net.Sockets;
using System.Xml;

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Outcome of accepting a connection; Acked means the connection was held back while acceptance
    /// rules are checked again.
    /// </summary>
    public enum ConnectResult
    {
        /// <summary>
        /// Conexão realizada com sucesso.
        /// </summary>
        Success,
        /// <summary>
        /// Objeto ainda não inicializado pelo EndAccept, ou falha de conexão de rede.
        /// </summary>
        Failure,
        /// <summary>
        /// Conexão pausada para reanalisar regras de aceitação.
        /// </summary>
        Acked
    }

    public delegate void FileUpdatedHandler();
    public delegate void OnLoadHandler(XmlDocument document);
    public delegate void NewMonitorMessagesHandler(string pMessage);

    /// <summary>
    /// Stopping is the state between a stop request and the listener actually ending.
    /// </summary>
    public enum ListenerStatus
    {
        Stopped,
        Running,
        Stopping
    }
}
