/*
 * Cancels user exports in two phases. For each input user, CancelExportUser reads that user's
 * export rows, fills the user object's id lists, deletes the history and export rows and resets
 * the user's fields, all on one transaction per user that is committed or rolled back as a unit.
 * The users whose result stayed valid are then handed to CancelUserExportBatch, which deletes the
 * collected batch ids in a separate transaction. Each step returns an OperationResult, child
 * results are nested under the caller's, and exceptions are caught and stored on the result rather
 * than rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.GarvaRo;
using CYREVIA.Mercury.WindowsService.MeldaNex.DataObjects;


namespace CYREVIA.Mercury.DataObjects.GarvaRo.DataObjectsBr
{
    /// <summary>
    /// Entry point for the cancellation; it holds no state, so one instance can be reused across
    /// calls.
    /// </summary>
    public class UserExportBrCancel
    {
        /// <summary>
        /// Runs the per-user phase and then the batch phase, adding both results as children in
        /// that order. The batch phase only sees the users returned by the first phase, so a user
        /// that failed is not part of the batch deletion. Since each phase commits its own
        /// transactions, a failure in the batch phase does not undo cancellations already committed
        /// for single users.
        /// </summary>
        public OperationResult ProcessUsersExport(List<UserExportBrCancelTD> oLstBrCancel, ConnectionInfo pConnectionInfo)
        {
            OperationResult lReturn = new OperationResult();
            List<UserExportBrCancelTD> oList = new List<UserExportBrCancelTD>();

            try
            {
                lReturn.ChildOperationResults.Add(ProcessUserExport(oLstBrCancel, pConnectionInfo));
                // Index 0 is the result added just above; its ReturnObject is the list of valid
                // users, or null when ProcessUserExport caught an exception before assigning it.
                oList = ((List<UserExportBrCancelTD>)lReturn.ChildOperationResults[0].ReturnObject);
                lReturn.ChildOperationResults.Add(ProcessUserExportbatch(oList, pConnectionInfo));
            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }
            return lReturn;
        }

        /// <summary>
        /// Cancels users one at a time. Each CancelExportUser owns its own database object and
        /// transaction, so one user's failure rolls back only that user and the loop goes on with
        /// the next one.
        /// </summary>
        protected OperationResult ProcessUserExport(List<UserExportBrCancelTD> oLstBrCancel, ConnectionInfo pConnectionInfo)
        {
            OperationResult lReturn = new OperationResult();


            try
            {
                List<UserExportBrCancelTD> olist = new List<UserExportBrCancelTD>();
                foreach (UserExportBrCancelTD oUserCnc in oLstBrCancel)
                {
                    // Log level 0 is passed for every user.
                    CancelExportUser oExportUs = new CancelExportUser(oUserCnc, pConnectionInfo, 0);
                    // Each user's result is added as a child of lReturn, with the collected list
                    // put on it below.
                    OperationResult oUserResult = oExportUs.ProcessUser();
                    lReturn.ChildOperationResults.Add(oUserResult);
                    // ProcessUser always returns the user object as ReturnObject, even when
                    // nothing was found; a user whose cancellation was rolled back is left out.
                    if (oUserResult.IsValid)
                    {
                        olist.Add((UserExportBrCancelTD)oUserResult.ReturnObject);
                    }
                }
                // Assigned only after the loop completes; an empty input list gives an empty list
                // here.
                lReturn.ReturnObject = olist;
            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }
            return lReturn;
        }
        /// <summary>
        /// Thin wrapper: the batch object's result replaces lReturn, so on success the returned
        /// ReturnObject is the same list that was passed in.
        /// </summary>
        protected OperationResult ProcessUserExportbatch(List<UserExportBrCancelTD> oLstBrCancel, ConnectionInfo pConnectionInfo)
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                CancelUserExportBatch oExportUsBt = new CancelUserExportBatch(oLstBrCancel, pConnectionInfo, 0);
                {
                    lReturn = oExportUsBt.ProcessUserExportBatch();
                }
            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }
    }
    /// <summary>
    /// Carries one user through the cancellation. USR_ID is the input, and the two id lists are
    /// filled by CancelExportUser.getUserExporInfo with one entry per export row read, so
    /// USRE_ID[i] and USREB_ID[i] come from the same row.
    /// </summary>
    public class UserExportBrCancelTD
    {


        /// <summary>
        /// Backing fields stay null until first read; the getters create the lists, so callers
        /// never see null, and having no setter they add to the returned list directly.
        /// </summary>
        protected List<int> _USREB_ID = null;
        protected List<int> _USRE_ID = null;
        public int USR_ID { get; set; }

        /// <summary>
        /// Identificação da Exportação do Usuário
        /// </summary>            
        public List<int> USREB_ID
        {
            get
            {
                if (_USREB_ID == null)
                {
                    _USREB_ID = new List<int>();
                }
                return _USREB_ID;

            }
        }

        /// <summary>
        /// Identificação da Exportação do Usuário
        /// </summary>            
        public List<int> USRE_ID
        {
            get
            {
                if (_USRE_ID == null)
                {
                    _USRE_ID = new List<int>();
                }
                return _USRE_ID;

            }
        }


    }
}
namespace CYREVIA.Mercury.DataObjects.GarvaRo.DataObjectsBr
{
    /// <summary>
    /// Performs the cancellation for a single user. Every query goes through the lTransaction
    /// property, which creates one Transaction on first use, so the read, both deletes and the user
    /// update share it and ProcessUser's Commit or Rollback covers all of them.
    /// </summary>
    internal class CancelExportUser
    {
        protected UserExportBrCancelTD _UserExportBrCancelTD;
        protected DataBase _lDataBase;
        protected ConnectionInfo _ConnectionInfo;
        protected Transaction _lTransaction;
        protected int _LogLevel;

        protected Transaction lTransaction
        {
            get
            {
                if (this._lTransaction == null)
                {
                    this._lTransaction = new Transaction(_lDataBase);
                }
                return this._lTransaction;
            }
        }

        protected UserExportBrCancelTD UserExportBrCancelTD
        {
            get
            {
                return this._UserExportBrCancelTD;
            }
        }
        protected DataBase lDataBase
        {
            get
            {
                return this._lDataBase;
            }
        }
        protected int LogLevel
        {
            get
            {
                return this._LogLevel;
            }
        }
        /// <summary>
        /// A new database object is created per instance from the connection info; the transaction
        /// is not opened here but on first access to lTransaction.
        /// </summary>
        public CancelExportUser(UserExportBrCancelTD pUserExportBrCancelTD, ConnectionInfo pConnectionInfo, int pLogLevel)
        {
            this._UserExportBrCancelTD = pUserExportBrCancelTD;
            this._lDataBase = Instance.CreateDatabase(pConnectionInfo);
            this._LogLevel = pLogLevel;
        }


        /// <summary>
        /// Reads this user's export rows inside the shared transaction, before it is committed or
        /// rolled back.
        /// </summary>
        protected OperationResult getDataTableUserExport()
        {
            OperationResult lReturn = new OperationResult();

            try
            {

                lReturn.Trace(this.LogLevel, "Inicio Leitura do usuário na UserExporte", "UserExport");
                string lQuerySql;

                // The query text is filled by plain string replacement: >>USREB_ID becomes the
                // literal text USREB_ID and >>USR_ID the user's numeric id, for example 42.
                lQuerySql = QueryDictionaries.UserExportQd.qUserExportByUserId;
                lQuerySql = lQuerySql.Replace(">>USREB_ID", "USREB_ID");
                lQuerySql = lQuerySql.Replace(">>USR_ID", this.UserExportBrCancelTD.USR_ID.ToString());

                SqlQuery lCommand = new SqlQuery(this.lTransaction, lQuerySql);
                System.Data.DataTable lResult = lCommand.ExecuteDataTable();
                // The DataTable is handed back through ReturnObject and cast back by
                // getUserExporInfo.
                lReturn.ReturnObject = lResult;

                lReturn.Trace(this.LogLevel, "Término Leitura do usuário na UserExport.", "UserExport");
            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }

        protected OperationResult deleteUserExportHist()
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                lReturn.Trace(this.LogLevel, "Inicio do Deletar UserExportHist" + this.UserExportBrCancelTD.USR_ID, "UserExport");
                // The USRE_ID values gathered by getUserExporInfo are joined with commas, for
                // example [7, 9] gives "7,9", and substituted for the >>USREB_ID placeholder.
                // ProcessUser calls this only after at least one row was read, so the list is not
                // empty here.
                string[] lBMV_ID = new string[this.UserExportBrCancelTD.USRE_ID.Count];
                for (int i = 0; i < this.UserExportBrCancelTD.USRE_ID.Count; i++)
                {
                    lBMV_ID[i] = this.UserExportBrCancelTD.USRE_ID[i].ToString();
                }
                string lQuerySql = QueryDictionaries.UserExportHistQd.qDeleteUserExportHist;
                lQuerySql = lQuerySql.Replace(">>USREB_ID", string.Join(",", lBMV_ID));

                SqlQuery lCommand = new SqlQuery(this.lTransaction, lQuerySql);
                lCommand.ExecuteNonQuery();
                lReturn.Trace(this.LogLevel, "Terminar Deletar UserExportHist.", "UserExport");
            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }


        protected OperationResult deleteUserExport()
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                lReturn.Trace(this.LogLevel, "Inicio do Deletar UserExport." + this.UserExportBrCancelTD.USR_ID, "UserExport");
                string lQuerySql;
                lQuerySql = QueryDictionaries.UserExportQd.qDeleteUserExport;

                // As in getDataTableUserExport, >>USREB_ID becomes the literal text USREB_ID and
                // the rows are selected by the user's id.
                lQuerySql = lQuerySql.Replace(">>USREB_ID", "USREB_ID");
                lQuerySql = lQuerySql.Replace(">>USR_ID", this.UserExportBrCancelTD.USR_ID.ToString());


                SqlQuery lCommand = new SqlQuery(this.lTransaction, lQuerySql);
                lCommand.ExecuteNonQuery();
                lReturn.Trace(this.LogLevel, "Terminar Deletar UserExport.", "UserExport");

            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }

        protected OperationResult InicializaUsuario()
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                lReturn.Trace("Atualizar registro na tabela Users...");
                // The collection pairs the user's id with the _USR_REGDATE, _USR_REGUSER and
                // _USR_EXPORTDATE fields set to null and is passed to UserDo.Update on the shared
                // transaction.
                DataFieldCollection lFilter = new DataFieldCollection();
                lFilter.Add(TableDefinitions.UserTd._USR_ID, this.UserExportBrCancelTD.USR_ID.ToString());
                lFilter.Add(TableDefinitions.UserTd._USR_REGDATE, null);
                lFilter.Add(TableDefinitions.UserTd._USR_REGUSER, null);
                lFilter.Add(TableDefinitions.UserTd._USR_EXPORTDATE, null);

                // Adding the update's result as a child lets ProcessUser see a failed update
                // through IsValid and roll back the two deletes.
                lReturn.ChildOperationResults.Add(UserDo.Update(lTransaction, lFilter));

                lReturn.Trace("Fim de exportação do usuário USR_ID = " + this.UserExportBrCancelTD.USR_ID.ToString() + ".");

            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }

        protected OperationResult getUserExporInfo()
        {
            OperationResult lReturn = new OperationResult();
            // ReturnObject starts as false and becomes true once a row is read, so it tells
            // ProcessUser whether there is anything to cancel; it stays false when no rows come
            // back or the read throws.
            lReturn.ReturnObject = false;

            try
            {
                lReturn.Trace(this.LogLevel, "Início para obter o USRE_ID do usuário", "UserExport");

                //Obtem o Registro da linha  UserExport  -  DataTable
                DataTable dtDataUserExport = (DataTable)getDataTableUserExport().ReturnObject;

                // Ids are appended to the user object's lists, not replaced, so calling this twice
                // on the same object would list each id twice.
                foreach (DataRow drUserExport in dtDataUserExport.Rows)
                {
                    this.UserExportBrCancelTD.USRE_ID.Add(Convert.ToInt32(drUserExport["USRE_ID"]));
                    this.UserExportBrCancelTD.USREB_ID.Add(Convert.ToInt32(drUserExport["USREB_ID"]));
                    lReturn.ReturnObject = true;
                }

                lReturn.Trace(this.LogLevel, "Término para obter o USRE_ID do usuário", "UserExport");

            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }
            return lReturn;
        }

        /// <summary>
        /// Cancels one user: reads the export rows, then deletes history, deletes export rows and
        /// resets the user, in that order, on one transaction. Each step's result is added as a
        /// child and lReturn.IsValid is checked before the next step; a failed step throws, so the
        /// catch rolls back every earlier step of this user.
        /// </summary>
        public OperationResult ProcessUser()
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                lReturn.Trace(this.LogLevel, "Inicio do Processo de Exportação do usuário" + this.UserExportBrCancelTD.USR_ID, "UserExport");
                // Set before any step, so the caller gets the user object with its filled id lists
                // whatever the outcome.
                lReturn.ReturnObject = this.UserExportBrCancelTD;
                // obter os dados para inicializar o usuário 
                lReturn.ChildOperationResults.Add(getUserExporInfo());
                // Index 0 is getUserExporInfo's result because it is the first child added.
                if ((bool)lReturn.ChildOperationResults[0].ReturnObject == true)
                {

                    // History rows are deleted before the export rows, and both within the single
                    // transaction.
                    lReturn.ChildOperationResults.Add(deleteUserExportHist());

                    if (!lReturn.IsValid)
                    {
                        throw new Exception("Deletar o Historico de exportações");
                    }
                    lReturn.ChildOperationResults.Add(deleteUserExport());
                    if (!lReturn.IsValid)
                    {
                        throw new Exception("Deletar o UserExport");
                    }

                    lReturn.ChildOperationResults.Add(InicializaUsuario());
                    if (!lReturn.IsValid)
                    {
                        throw new Exception("Inicialização do Usuário");
                    }

                    // Commit happens only after all three steps succeeded.
                    this.lTransaction.Commit();
                }
                else
                {
                    // Nothing was found, so the transaction, which already ran the read, is rolled
                    // back and the method returns early without the closing trace.
                    lTransaction.Rollback();
                    return lReturn;
                }

                lReturn.Trace(this.LogLevel, "Término do Processo de Exportação do usuário" + this.UserExportBrCancelTD.USR_ID, "UserExport");
            }
            catch (Exception oException)
            {
                lTransaction.Rollback();
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }

    }
}
namespace CYREVIA.Mercury.DataObjects.GarvaRo.DataObjectsBr
{
    /// <summary>
    /// Deletes the batch ids collected from all cancelled users in one statement, on its own
    /// database object and lazily created transaction, separate from the per-user transactions.
    /// </summary>
    internal class CancelUserExportBatch
    {
        protected List<UserExportBrCancelTD> _UserExportBrCancelTD;
        protected DataBase _lDataBase;
        protected ConnectionInfo _ConnectionInfo;
        protected Transaction _lTransaction;
        protected int _LogLevel;

        protected Transaction lTransaction
        {
            get
            {
                if (this._lTransaction == null)
                {
                    this._lTransaction = new Transaction(_lDataBase);
                }
                return this._lTransaction;
            }
        }

        protected List<UserExportBrCancelTD> UserExportBrCancelTD
        {
            get
            {
                return this._UserExportBrCancelTD;
            }
        }
        protected DataBase lDataBase
        {
            get
            {
                return this._lDataBase;
            }
        }
        protected int LogLevel
        {
            get
            {
                return this._LogLevel;
            }
        }
        public CancelUserExportBatch(List<UserExportBrCancelTD> pUserExportBrCancelTD, ConnectionInfo pConnectionInfo, int pLogLevel)
        {
            this._UserExportBrCancelTD = pUserExportBrCancelTD;
            this._lDataBase = Instance.CreateDatabase(pConnectionInfo);
            this._LogLevel = pLogLevel;
        }


        protected OperationResult deleteUserExportBatch()
        {
            OperationResult lReturn = new OperationResult();
            try
            {
                lReturn.Trace(this.LogLevel, "Inicio do Deletar UserExportBatch.", "UserExport");
                string lQuerySql;
                //Delete UserExportBatch                                
                lQuerySql = QueryDictionaries.GarvaRo.UserExportBatchQd.qDeleteUserExportBatch;

                string RENCApps = "";
                // Every user's USREB_ID entries are concatenated in list order, each followed by a
                // comma, and duplicates are kept: users with [3, 3] and [5] give "3,3,5,".
                foreach (UserExportBrCancelTD oUserExpt in this.UserExportBrCancelTD)
                {
                    foreach (int users in oUserExpt.USREB_ID)
                    {
                        RENCApps += users.ToString() + ",";
                    }
                }
                // Cuts off the trailing comma. If no user has any batch id there is nothing to
                // delete and the method returns a valid result.
                if (RENCApps.Length == 0)
                {
                    return lReturn;
                }
                RENCApps = RENCApps.Substring(0, RENCApps.Length - 1);
                // After the trim the example gives "3,3,5", which is substituted for the
                // >>USREB_ID placeholder.
                lQuerySql = lQuerySql.Replace(">>USREB_ID", RENCApps);


                SqlQuery lCommand = new SqlQuery(this.lTransaction, lQuerySql);
                lCommand.ExecuteNonQuery();
                lReturn.Trace(this.LogLevel, "Terminar Deletar UserExportBatch.", "UserExport");

            }
            catch (Exception oException)
            {
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }

            return lReturn;
        }





        /// <summary>
        /// Runs the batch deletion and commits it; ReturnObject is set to the input list only after
        /// the delete succeeded.
        /// </summary>
        public OperationResult ProcessUserExportBatch()
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                lReturn.Trace(this.LogLevel, "Inicio do Processo de Exportação do usuário bacth", "UserExport");

                lReturn.ChildOperationResults.Add(deleteUserExportBatch());
                if (!lReturn.IsValid)
                {
                    throw new Exception("Deletar o UserExport");
                }
                lReturn.ReturnObject = this.UserExportBrCancelTD;

                // When there were no ids no query ran, but Commit is still called; the
                // lTransaction property creates the transaction at this point if needed.
                this.lTransaction.Commit();

                lReturn.Trace(this.LogLevel, "Término do Processo de Exportação do usuário batch", "UserExport");
            }
            catch (Exception oException)
            {
                lTransaction.Rollback();
                lReturn.Trace("Excessão: " + oException.Message + ".");
                lReturn.OperationException = new SerializableException(oException);
            }
            return lReturn;
        }

    }
}
