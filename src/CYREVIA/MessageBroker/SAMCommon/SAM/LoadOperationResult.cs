/*
 * A plain data holder for one purse operation done through the SAM: the serie it ran under, the
 * time it ran and the signature returned. SAMDebitCore adds one to a result list for each load or
 * debit.
 */
using CYREVIA.MessageBroker.CoreCommon;
using CYREVIA.MessageBroker.MercuryStructs;
using System;

namespace CYREVIA.MessageBroker.SAMCommon.SAM
{
    public class LoadOperationResult
    {
        private ushort serie;

        public ushort Serie
        {
            get    {   return serie; }
            set { serie = value; }
        }

        private DateTime datedeal;

        public DateTime DateProcess
        {
            get { return datedeal; }
            set { datedeal = value; }
        }

        private TransactionSignature transdata;

        public TransactionSignature TransactionSignature
        {
            get { return transdata; }
            set { transdata = value; }
        }
    }
}
