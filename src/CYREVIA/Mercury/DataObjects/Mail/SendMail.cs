/*
 * Queues a notification email about a newly created terminal by inserting one row, with status not
 * sent, into the send-mails table; this code does not deliver the mail. It builds its own database
 * from a type code and a connection string, opens a transaction, and commits or rolls back
 * depending on the insert's result.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.Mail;

namespace CYREVIA.Mercury.DataObjects.Mail
{
    public static class SendMail
    {
        /// <summary>
        /// Cria Mensagem para envio de mail terminal
        /// </summary>
        public static OperationResult SendTerminalMail(int pConnInfoDataBaseType, string pConnInfoConnectionString, string pEmailFrom, string pEmailTo, int pPosId,
            string pPath)
        {
            string mMessageBody;
            string mMessageSubject;
            DataBase Db;
            Transaction mTransaction;

            DataFieldCollection mDataFields = new DataFieldCollection();
            OperationResult mObjOperationResult = new OperationResult();
            try
            {
                // The int is cast to DataBaseType, and the cast accepts a value that has no
                // matching member.
                Db = new DataBase((DataBaseType)pConnInfoDataBaseType, pConnInfoConnectionString);
                mTransaction = new Transaction(Db);

                //Monta o Fields para Inserir na Send mails
                mDataFields = new DataFieldCollection();
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_FROM, pEmailFrom);
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_TO, pEmailTo);
                // The delivery date and the registration date are both set to the current local
                // time.
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_DELIVERYDATE, DateTime.Now);
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_STATUS, TableDefinitions.SendMailsTd.SmaStatus_NotSent);
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_REGDATE, DateTime.Now);
                // The registering user is the fixed value "SYSTEM" and the format type is 1.
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_REGUSER, "SYSTEM");
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_FORMATTYPE, 1);

                //Cria a mensagem para mandar para o Mail
                mMessageBody = String.Format("Foi criado um novo terminal, com POS_ID = {0}, para ativá-lo acesse o NetSales: {1} .", pPosId, pPath);
                mMessageSubject = "[Ativação] Criação novo terminal";

                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_BODY, mMessageBody);
                mDataFields.Add(TableDefinitions.SendMailsTd._SMA_SUBJECT, mMessageSubject);

                // The insert's result is attached as a child, and the IsValid check below decides
                // between commit and rollback.
                mObjOperationResult.ChildOperationResults.Add(SendMailsDo.Insert(mDataFields, mTransaction));

                if (mObjOperationResult.IsValid)
                    mTransaction.Commit();
                else
                    mTransaction.Rollback();

            }
            catch (Exception ex)
            {

                // The exception is kept in the result instead of being thrown to the caller.
                mObjOperationResult.OperationException = new SerializableException(ex);
            }

            return mObjOperationResult;
        }
    }

}
