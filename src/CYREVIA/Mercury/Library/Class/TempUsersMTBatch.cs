/*
 * Manages batch rows in TEMPUSERSMTBATCH and their link rows in TEMPUSERSMTBATCHXTEMPUSERMT. A
 * batch is loaded by id through the constructor, created by Add with status "B", and moved to
 * status "W" by Close. AddTempUserMt attaches a certificate to a batch id, optionally inside a
 * caller's transaction. CanInsert lets a provider start a batch only while none of its batches has
 * status "B" or "W", so closing a batch does not free the provider. The other calls each get a new
 * database object from Instance.CreateDatabase.
 */
using System;
using System.Data;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class TempUsersMTBatch : Base.Object
    {
        #region PRIVATE VARIABLES

        private decimal _TUMB_ID;
        private decimal _PRV_ID;
        private string _TUMB_DESC;
        private string _TUMB_STATUS;
        private DateTime _TUMB_REGDATE;
        private string _TUMB_REGUSER;

        #endregion

        #region QUERYS
        /// <summary>
        /// The &gt;&gt;TUMB_ID marker is filled from the field of the same name added in the id
        /// constructor; TUMB_ID itself is not among the selected columns.
        /// </summary>
        public static string QUERYTEMPUSERSMTBATCH = @"SELECT TUMB_DESC, TUMB_STATUS, TUMB_REGDATE, TUMB_REGUSER, PRV_ID 
                                              FROM TEMPUSERSMTBATCH 
                                              WHERE TUMB_ID= >>TUMB_ID";

        /// <summary>
        /// Counts the provider's batches whose status is "B" (set by Add) or "W" (set by Close);
        /// CanInsert treats any nonzero count as a block.
        /// </summary>
        public static string QUERYBOOLTEMPUSERSMTBATCH = @"SELECT COUNT(*) 
                                              FROM TEMPUSERSMTBATCH 
                                              WHERE TUMB_STATUS IN ('W','B') AND PRV_ID = >>PRV_ID";
        #endregion

        #region PUBLIC PROPERTIES
        /// <summary>
        /// Identificação do Lote de Criação de Passageiros
        /// =SERIAL
        /// </summary>
        public decimal TUMB_ID
        {
            get { return _TUMB_ID; }
            set { _TUMB_ID = value; }
        }
        /// <summary>
        /// Transportadora
        /// =DECIMAL
        /// </summary>
        public decimal PRV_ID
        {
            get { return _PRV_ID; }
            set { _PRV_ID = value; }
        }
        /// <summary>
        /// Descrição
        /// =STRING
        /// </summary>
        public string TUMB_DESC
        {
            get { return _TUMB_DESC; }
            set { _TUMB_DESC = value; }
        }
        /// <summary>
        /// Status
        /// =STRING
        /// </summary>
        public string TUMB_STATUS
        {
            get { return _TUMB_STATUS; }
            set { _TUMB_STATUS = value; }
        }
        /// <summary>
        /// Data de Registro do Lote
        /// =DATETIME
        /// </summary>
        public DateTime TUMB_REGDATE
        {
            get { return _TUMB_REGDATE; }
            set { _TUMB_REGDATE = value; }
        }
        /// <summary>
        /// Usuário que Registrou o Lote
        /// =STRING
        /// </summary>
        public string TUMB_REGUSER
        {
            get { return _TUMB_REGUSER; }
            set { _TUMB_REGUSER = value; }
        }
        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// CONSTRUTOR
        /// </summary>
        public TempUsersMTBatch(decimal pTumb_Id)
        {
            SelectCommand xSelect = new SelectCommand(QUERYTEMPUSERSMTBATCH);
            xSelect.Fields.Add("TUMB_ID", pTumb_Id, ItemType.Integer);

            DataRow xResult = xSelect.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());

            ReflectRow(xResult);

        }


        /// <summary>
        /// VAZIO
        /// </summary>
        public TempUsersMTBatch()
        {
        }
        #endregion

        #region ADD

        /// <summary>
        /// Creates a batch in status "B", stamped with the current time and pRegUser. The id is
        /// drawn from Max.NextValue before the insert and kept in _TUMB_ID, so TUMB_ID can be read
        /// afterwards. PRV_ID, TUMB_DESC and the other properties of this object are not set from
        /// the arguments.
        /// </summary>
        public void Add(string pRegUser, decimal pPrv_Id,string pTumb_Desc)
        {
            //Alterado para que o TUMB_ID nao seja incrementado pelo SQL
            this._TUMB_ID = Mercury.Library.DataBase.Max.NextValue("TEMPUSERSMTBATCH", "TUMB_ID");


            InsertCommand xInsert = new InsertCommand("TEMPUSERSMTBATCH");
            xInsert.Fields.Add("TUMB_ID",           this._TUMB_ID);
            xInsert.Fields.Add("PRV_ID",            pPrv_Id);
            xInsert.Fields.Add("TUMB_DESC",         pTumb_Desc);
            // "B" is the opening status; Close later changes it to "W", and CanInsert counts both.
            xInsert.Fields.Add("TUMB_STATUS",       "B");
            xInsert.Fields.Add("TUMB_REGDATE",      DateTime.Now);
            xInsert.Fields.Add("TUMB_REGUSER",      pRegUser);

            xInsert.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());


        }

        /// <summary>
        /// Links certificate pTum_Certificate to batch pTumb_Id; both come from the arguments, not
        /// from this object, and neither is checked. With a null ltransaction a new one is created
        /// and committed here; with a caller's transaction the insert is left uncommitted for the
        /// caller.
        /// </summary>
        public void AddTempUserMt(decimal pTum_Certificate, decimal pTumb_Id,Transaction ltransaction)
        {
            bool flagTransaction = true;
            if (ltransaction == null)
            {
                ltransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());
                flagTransaction = false;
            }

            try
            {

                InsertCommand xInsert = new InsertCommand("TEMPUSERSMTBATCHXTEMPUSERMT");
                xInsert.Fields.Add("TUMB_ID", pTumb_Id);
                xInsert.Fields.Add("TUM_CERTIFICATE", pTum_Certificate);

                xInsert.Execute(ltransaction);

                // Only a transaction created in this method is committed here.
                if (!flagTransaction)
                {
                    ltransaction.Commit();
                }

            }
            catch (Exception ex)
            {
                // The rollback runs on whichever transaction is in use, including one passed by
                // the caller, before the exception is rethrown.
                ltransaction.Rollback();
                throw ex;   
            }
        }

        #endregion

        #region CLOSE


        /// <summary>
        /// Sets batch pTumb_Id to status "W" and overwrites TUMB_REGDATE and TUMB_REGUSER with the
        /// current time and pRegUser, so the stamp written by Add is replaced. The fields of this
        /// object are not changed.
        /// </summary>
        public void Close(string pRegUser, decimal pTumb_Id)
        {
            UpdateCommand xUpdate = new UpdateCommand("TEMPUSERSMTBATCH");
            xUpdate.Fields.Add("TUMB_STATUS",   "W");
            xUpdate.Fields.Add("TUMB_REGDATE",   DateTime.Now);
            xUpdate.Fields.Add("TUMB_REGUSER",  pRegUser);
            // The <<TUMB_ID marker in the condition is bound by the Conditions entry on the next
            // line, separately from the SET fields.
            xUpdate.Condition = " WHERE TUMB_ID = <<TUMB_ID";
            xUpdate.Conditions.Add("TUMB_ID", pTumb_Id);
            xUpdate.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());

            
        }
        #endregion

        #region CHECKS

        /// <summary>
        /// Verifica se uma transportadora pode inserir um lote.
        /// </summary>
        public bool CanInsert(decimal PRV_ID)
        {
            // Example: a provider with one batch in "B" and two in "W" gives a count of 3, so the
            // result is false. Only a provider with no batches, or whose batches all have other
            // statuses, gets true.
            SelectCommand _select = new SelectCommand(QUERYBOOLTEMPUSERSMTBATCH);
            _select.Fields.Add("PRV_ID", PRV_ID);

            object _temp = _select.ReturnScalar(Mercury.Library.DataBase.Instance.CreateDatabase());

            // Convert.ToDecimal turns a null scalar into 0, which counts as allowed.
            decimal _count = Convert.ToDecimal(_temp);

            if (_count == 0) return true;
            else return false;
        }




        #endregion

    }
}
