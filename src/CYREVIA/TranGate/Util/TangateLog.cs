using CYREVIA.Mercury.TranGate;
using System;
using System.IO;

namespace CYREVIA.TranGate.Util
{
    public static class TangateLog
    {
        private static readonly object _locker = new object();

        /// <summary>
        /// Salva registros e log dos eventos da TranGate.
        /// Somente os logs são salvos em Arquivo.
        /// </summary>
        /// <param name="pBkId">Identificador usado no nome do arquivo de log.</param>
        /// <param name="pCedCNPJ">CNPJ do cedente usado no nome do arquivo de log.</param>
        /// <param name="pNN">Nosso número usado no nome do arquivo de log.</param>
        /// <param name="pLog">Texto a ser registrado.</param>
        public static void Save(decimal pBkId, string pCedCNPJ, string pNN, string pLog)
        {
            // Logging runs only when this setting is exactly "1"; any other value, including
            // missing, returns before touching the file system.
            var _logStatus = SettingsTrangateLog.GetSetting("TRANGATE_LOG_STATUS");

            //Verifica se está habilitado o log
            if (_logStatus != "1")
                return;

            string _logFilename;
            try
            {
                // The combined path and name setting is a composite format: {0} id, {1} CNPJ, {2}
                // nosso número, {3} the day as yyyy-MM-dd, so one file per key per day. A setting
                // with an invalid placeholder throws here and the entry is dropped.
                _logFilename = string.Format(SettingsTrangateLog.GetSetting("TRANGATE_LOG_PATH") + SettingsTrangateLog.GetSetting("TRANGATE_LOG_FILENAME"), pBkId, pCedCNPJ, pNN, DateTime.Now.ToString("yyyy-MM-dd"));

                //Salva o arquivo
                if (!string.IsNullOrEmpty(_logFilename))
                {
                    // One lock shared by both overloads serializes appends within this process, so
                    // concurrent calls writing to the same file don't collide.
                    lock (_locker)
                    {
                        // The hh format is a 12-hour clock with no AM/PM marker, so morning and
                        // afternoon lines share the same time text.
                        File.AppendAllText(_logFilename, string.Format("{0} - {1}{2}", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss:fff"), pLog, System.Environment.NewLine));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        public static void Save(decimal pOrderId, string pLog)
        {
            var _logStatus = SettingsTrangateLog.GetSetting("TRANGATE_LOG_STATUS");

            //Verifica se está habilitado o log
            if (_logStatus != "1")
                return;

            string _logFilename;
            try
            {
                // With only an order id, the CNPJ and nosso número slots are filled with 0, so
                // these entries go to a separate file from the per-slip overload.
                _logFilename = string.Format(SettingsTrangateLog.GetSetting("TRANGATE_LOG_PATH") + SettingsTrangateLog.GetSetting("TRANGATE_LOG_FILENAME"), pOrderId, 0, 0, DateTime.Now.ToString("yyyy-MM-dd"));

                //Salva o arquivo
                if (!string.IsNullOrEmpty(_logFilename))
                {
                    lock (_locker)
                    {
                        File.AppendAllText(_logFilename, string.Format("{0} - {1}{2}", DateTime.Now.ToString("dd/MM/yyyy hh:mm:ss:fff"), pLog, System.Environment.NewLine));
                    }
                }
            }
            catch (Exception)
            {
            }
        }
    }
}
