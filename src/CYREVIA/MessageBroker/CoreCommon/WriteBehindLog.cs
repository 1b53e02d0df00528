using System;

using Timer = System.Timers.Timer;
using ElapsedEventArgs = System.Timers.ElapsedEventArgs;
using ElapsedEventHandler = System.Timers.ElapsedEventHandler;

using Queue = System.Collections.Queue;
using System.Diagnostics;
using System.IO;

using System.Threading;
using System.Xml;
using System.Runtime.InteropServices;

/* Classe responsavel por gravar na tela as informacoes de toda a comunicacao realizada.
 * Operara da seguinte forma:
 * 1-) Cada mensagem recebida sera colocada em uma queue;
 * 2-) A cada periodo de tempo DELAY (em milisegundos) o timer ira descarga a gueue em arquivo fisico no disco!!!
 */

namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// Classe responsável pelo registro de logs do realtime, é uma classe independente do SDK que trabalha para aumentar o throughput da aplicação.
    /// O registro de entradas no log é extremamente rápido, entretanto para diminuir a pressão no seu throughput a classe não faz flush imediato no disco,
    /// mas apenas coloca os eventos em uma fila spooled, realizando gravação em cada intervalo de tempo.
    /// Para certificar-se de que nenhum log seja perdido durante o fechar o aplicativo ou na unloadArguments da mesma é necessário chamar o método <see cref="CYREVIA.MessageBroker.CoreCommon.WriteBehindLog.Close"/>
    /// </summary>
    public sealed class WriteBehindLog : IDisposable
    {
        #region P / Invoke Wrappers

        [DllImport("kernel32.dll")]
        static extern uint GetCurrentThreadId();

        #endregion

        /// <summary>
        /// String XML para cada estrutura do log no arquivo.
        /// </summary>
        private const string logFormatExpression = "<log date=\"{0}\" thread=\"{1}\">{2}</log>";

        public static string BuildLogName(string pRoot, string pComponent, string pType)
        {
            // Builds one file per hour inside a per-day folder, e.g.
            // root\logs\comp\2020-01-31\type\2020-01-31 13.log.
            return String.Format("{0}\\logs\\{1}\\{2}\\{3}\\{4}.log", pRoot, pComponent, DateTime.Now.ToString("yyyy-MM-dd"), pType, DateTime.Now.ToString("yyyy-MM-dd HH"));
        }

        /// <summary>
        /// Construtor do objeto gerenciador de log.
        /// </summary>
        /// <param name="pFileName">Nome do arquivo de log.</param>
        /// <param name="pFlushInterval">Frequência (em milisegundos) de gravação das entradas do log no arquivo.</param>
        public WriteBehindLog(string pFileName, int pFlushInterval)
        {
            OscarFlag = false;
            var lDirectoryInfo = new DirectoryInfo(Path.GetDirectoryName(pFileName));
            if (!lDirectoryInfo.Exists)
                lDirectoryInfo.Create();

            // A synchronized queue lets many threads log while the timer thread drains it.
            PendingEntries = Queue.Synchronized(new Queue(1000));

            // Helper to escape data to be written
            EscapeHelper = new XmlEscapeHelper();

            // Physical file to write
            PhysicalFile = new StreamWriter(pFileName, true);

            // First entry
            WriteLine("Arquivo de log aberto.");

            LogDate = DateTime.Now.Date;
            LogHour = DateTime.Now;

            // Flush in intervals
            FlushTimer = new Timer(pFlushInterval);
            // Timer callbacks run on pool threads and can overlap each other and manual Flush
            // calls; Flush takes them one at a time.
            FlushTimer.Elapsed += (sender, e) => Flush();
            FlushTimer.Start();
        }

        /// <summary>
        /// Tempo padrão de gravação em arquivo físco do log.
        /// </summary>
        public const int DEFAULT_DELAY = 10000;
        /// <summary>
        /// Tamanho do arquivo para criar o novo log.
        /// </summary>
        public const int DEFAULT_SIZE = 10240;

        #region Properties (Get + Set)

        private Queue PendingEntries { get; set; }
        private Timer FlushTimer { get; set; }
        private XmlEscapeHelper EscapeHelper { get; set; }
        private StreamWriter PhysicalFile { get; set; }
        private bool OscarFlag { get; set; }

        public DateTime LogDate { get; set; }
        public DateTime LogHour { get; set; }
        public int CurrentSize { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Grava uma entrada por linha para o arquivo de log.
        /// </summary>
        /// <param name="pMessage">Mensagem a ser escrita no arquivo de log.</param>
        public void WriteLine(string pMessage)
        {
            // Once closing has begun, new entries are dropped.
            if (OscarFlag)
                return;

            string lMessageEscaped = EscapeHelper.Escape(pMessage);

            Trace.WriteLine(String.Format("[Thread: {0}][{1}] {2}", GetCurrentThreadId(), DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.ffff"), EscapeHelper.Escape(pMessage)), "Realtime trace");

            PendingEntries.Enqueue(String.Format(logFormatExpression, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss.ffff"), GetCurrentThreadId(), lMessageEscaped));

            // Counts escaped characters, not bytes, and leaves out the XML wrapper.
            CurrentSize = CurrentSize + lMessageEscaped.Length;
        }

        /// <summary>
        /// Envia ao arquivo de log pulo de linha.
        /// </summary>
        public void LineFeed()
        {
            if (OscarFlag)
                return;

            PendingEntries.Enqueue("\n");
        }

        /// <summary>
        /// Força a gravação do log que estão na fila spool para o arquivo físico.
        /// Pode ser usado em pontos críticos como onde você antevê um crash ou situações de gargalo da aplicação.
        /// </summary>
        public void Flush()
        {
            lock (PhysicalFile)
            {
                // If the queue is found empty at Dequeue, the
                // InvalidOperationException ends the loop.
                while (!PendingEntries.Count.Equals(0))
                {
                    try
                    {
                        if (!WritePhysicalFile(PendingEntries.Dequeue().ToString()))
                            Trace.WriteLine("FALHA AO GRAVAR LOG");
                    }
                    catch (InvalidOperationException)
                    {
                        break;
                    }
                }

                PhysicalFile.Flush();
            }
        }

        private bool WritePhysicalFile(string pString)
        {
            try
            {
                PhysicalFile.WriteLine(pString);
                return true;
            }
            catch
            {

                return false;
            }
        }

        /// <summary>
        /// Fecha o log.
        /// </summary>
        private void Close()
        {
            try
            {
                // Blocks new entries before the final drain.
                OscarFlag = true;

                if (FlushTimer != null)
                    FlushTimer.Stop();

                Flush();

                OscarFlag = true;
                // OscarFlag is already set, so this entry is dropped and never written.
                WriteLine("LOG_CLOSED");
                Flush();

                if (PhysicalFile == null) return;
                PhysicalFile.Close();
                PhysicalFile.Dispose();
            }
            catch (Exception)
            {
                if (PhysicalFile == null) return;
                PhysicalFile.Close();
                PhysicalFile.Dispose();
            }
        }

        public void Dispose()
        {
            // OscarFlag makes repeated Dispose calls do nothing.
            if (!OscarFlag)
                Close();
        }

        #endregion

        #region Escape Helper Classes/Structs

        internal sealed class XmlEscapeHelper
        {
            /// <summary>
            /// One shared element performs escaping, so Escape serializes access to it.
            /// </summary>
            private readonly XmlElement gVirtualElement;

            public XmlEscapeHelper()
            {
                var document = new XmlDocument();
                gVirtualElement = document.CreateElement("temp");
            }

            public string Escape(string pRawString)
            {
                if (string.IsNullOrEmpty(pRawString))
                    return pRawString;

                // Setting InnerText and reading InnerXml returns the text with XML special
                // characters escaped.
                lock (gVirtualElement)
                {
                    gVirtualElement.InnerText = pRawString;
                    return gVirtualElement.InnerXml;
                }
            }
        }
        #endregion
    }
}
