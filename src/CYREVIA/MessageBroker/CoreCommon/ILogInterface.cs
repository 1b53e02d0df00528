namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Nível de detalhamento que uma mensagem tem para ser registrada em log.
    /// </summary>
    public enum LogLevel
    {
        Normal = 1,
        Detailed = 2,
        Verbose = 3
    }

    /// <summary>
    /// Tipo de exausão da entrada no log, sendo que erros podem surgir em cores para cima do restante do log.
    /// </summary>
    public enum LogType
    {
        Information,
        Error
    }
    public interface ILogInterface
    {
        /// <summary>
        /// Message and arguments are combined like String.Format; returns whether the entry was
        /// written.
        /// </summary>
        bool WriteLine(LogLevel pLogLevel, LogType pLogType, string pMessage, params object[] pArgs);

    }
}
