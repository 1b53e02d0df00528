using System;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    #region class ReturnFilesMt
    /// <summary>
    /// A bank return file (RETURNFILESMT): the status codes written to RFM_STATUSFILE and the check
    /// for inconsistent lines already recorded for the file.
    /// </summary>
    [Serializable]
    public sealed class ReturnFilesMt
    {
        /// <summary>
        /// Stored as single characters in RFM_STATUSFILE, with the same codes as the lines'
        /// ReturnFilesDtStatus.
        /// </summary>
        public enum ReturnFilesMtStatus
        {
            [Description("Processado corretamente")]
            Sucessful = 'A',
            [Description("Processado com inconsistência")]
            ProcessedWithInconsistency = 'P',
            [Description("Aguardando")]
            Waiting = 'W',
            [Description("Processado com erro")]
            Error = 'E'
        }

        private const string QUERYHASINCONSISTENCY = "SELECT COUNT(1) FROM RETURNFILESDT WHERE RFM_FILENAME = >>RFM_FILENAME AND RFM_SEQNBR = >>RFM_SEQNBR AND RFD_STATUS = 'P'";

        /// <summary>
        /// True when any line of the file is recorded as processed with inconsistency.
        /// </summary>
        public bool HasInconsistency(string pFileName, decimal pSeqNbr)
        {
            SelectCommand command = new SelectCommand(QUERYHASINCONSISTENCY);
            command.Fields.Add("RFM_FILENAME", pFileName);
            command.Fields.Add("RFM_SEQNBR", pSeqNbr);
            return Convert.ToDecimal(command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase())) > 0;
        }
    }
    #endregion
}
