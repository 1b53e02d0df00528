/*
 * Holds one link row for USERSXTRANSPPROVSTORE and inserts it through Add. Add either joins the
 * caller's Transaction or, when given null, opens its own and commits it after the insert. A
 * caller-supplied transaction is left uncommitted. When the insert fails, the transaction is
 * rolled back and the error is rethrown as CYREVIAException with the original as inner exception.
 */
using System;
using CYREVIA.Framework;
using CYREVIA.Mercury.Globalization;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{

    public class UsersXTranspProvStore
    {
        #region :: Properties ::

        public decimal USR_ID { get; set; }
        public decimal TPS_ID { get; set; }
        public DateTime UTTP_REGDATE { get; set; }
        public string UTTP_REGUSER { get; set; }

        public decimal ISS_ID { get; set; }
        public decimal CD_ID { get; set; }
        public decimal CRD_SNR { get; set; }

        #endregion

        #region :: Methods ::
        public void Add(Transaction pTransaction)
        {
            // Starts true for a caller-owned transaction and becomes false once Add creates its
            // own, so Add commits only in that case.
            var TransactionInternalControl = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new Transaction(DataBase.Instance.CreateDatabase()); 
                    TransactionInternalControl = false;
                }
 
                InsertCommand insert = new InsertCommand("USERSXTRANSPPROVSTORE");

                // Every property is written, including unset ones: UTTP_REGDATE defaults to
                // DateTime.MinValue and UTTP_REGUSER to null.
                insert.Fields.Add("USR_ID", USR_ID);
                insert.Fields.Add("TPS_ID", TPS_ID);
                insert.Fields.Add("UTTP_REGDATE", UTTP_REGDATE);
                insert.Fields.Add("UTTP_REGUSER", UTTP_REGUSER);

                insert.Fields.Add("CD_ID", CD_ID);
                insert.Fields.Add("ISS_ID", ISS_ID);
                insert.Fields.Add("CRD_SNR", CRD_SNR);
               
                insert.Execute(pTransaction);
                if (TransactionInternalControl == false)
                {
                    pTransaction.Commit();
                }
             
            }
            catch (Exception ex)
            {
                // Rolling back a caller-supplied transaction also discards the caller's earlier
                // work in it.
                pTransaction.Rollback();
                throw new CYREVIAException("Erro ao Inserir", ex);
            }
        }
        #endregion
    }

}
