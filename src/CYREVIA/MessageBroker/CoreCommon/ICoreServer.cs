using System;
using System.Collections;


namespace CYREVIA.MessageBroker.CoreCommon
{
    public delegate object InterProcessCall(object parameter);

    public interface ICoreServer
    {
		/// <summary>
		/// Central point for loading native libraries for the modules the core serves.
		/// </summary>
		IntPtr CentralLoadLibrary(string pFilename);
		bool WriteLog(LogLevel pLogLevel, LogType pLogType, string pMessage, params object[] pArgs);
		void IncrementBytesOut(int pBytes);

        /// <summary>
        /// Propriedade Responsavel por abrigar uma tabela Hash de objetos para serem utilizados internamente entre o motor/Xp*
        /// </summary>
        Hashtable SharedData { get; set; }
    }
}
