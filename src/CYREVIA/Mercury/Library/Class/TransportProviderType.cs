/*
 * Maps TRANSPORTPROVIDERTYPE rows to an object whose properties carry attributes for key,
 * required, label, length and input control. An instance is filled from the database by id or from
 * constructor arguments. It is then written back with Add, which first draws a new TPT_ID from
 * Max.NextValue, or with Update, which matches on the current TPT_ID. The overloads that take a
 * Transaction share one pattern: a null argument makes the method create, commit and roll back its
 * own transaction, while a passed transaction is left for the caller to finish. Failures are
 * rethrown wrapped in an Exception that holds the original as its inner exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.IO;
using System.Data;
using System.Data.OleDb;

using CYREVIA.Mercury.Library.Attributes;


namespace CYREVIA.Mercury.Library.Class
{
    [ClassDetails("Tipos de Empresas")]
    public sealed class TransportProviderType : Base.Object
    {
       #region QUERYS
        /// <summary>
        /// Returns every column of every type, ordered by description for display lists.
        /// </summary>
        public const string QUERY_PopulateCombo = @"SELECT * 
                                                    FROM TRANSPORTPROVIDERTYPE 
                                                    ORDER BY TPT_DESC";

        /// <summary>
        /// The &gt;&gt;TPT_ID marker is bound from the field of the same name added by the id
        /// constructor.
        /// </summary>
        private const string QUERYSELECTTRANSPORTPROVIDERTRYPE = "SELECT TPT_ID, TPT_DESC, TPT_STATUS, TPT_REGDATE, TPT_REGUSER FROM TRANSPORTPROVIDERTYPE WHERE TPT_ID = >>TPT_ID";        
        #endregion

        #region VARIABLES

        private decimal _TPT_ID;
        private string _TPT_DESC;
        private string _TPT_STATUS;
        private DateTime _TPT_REGDATE;
        private string _TPT_REGUSER;


        #endregion

        #region PROPERTIES

        /// <summary>
        /// TPT_ID
        /// </summary>
        [PrimaryKey()]
        [Required]
        [PropertyDetails("Identificação", VarType.Decimal, -1)]
        [ReadOnly(true, true)]
        [Hidden(true, true, true)]
        public decimal TPT_ID
        {
            get { return _TPT_ID; }
            set { _TPT_ID = value; }
        }

        /// <summary>
        /// TPT_DESC
        /// </summary>
        [Required()]
        [PropertyDetails("Descrição", VarType.String, 30)]
        [UniLine()]
        public string TPT_DESC
        {
            get { return _TPT_DESC; }
            set { _TPT_DESC = value; }
        }

        /// <summary>
        /// TPT_STATUS
        /// </summary>
        [Required()]
        [PropertyDetails("Status", VarType.String, 10, InterfaceType.ComboBox, typeof(Collections.BaseStatusCollection), "DESC", "CODE")]
        public string TPT_STATUS
        {
            get { return _TPT_STATUS; }
            set { _TPT_STATUS = value; }
        }

        /// <summary>
        /// TPT_REGDATE
        /// </summary>
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, 10, InterfaceType.Date)]
        public DateTime TPT_REGDATE
        {
            get { return _TPT_REGDATE; }
            set { _TPT_REGDATE = value; }
        }

        /// <summary>
        /// TPT_REGUSER
        /// </summary>
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        [PropertyDetails("Usuário Registro", VarType.String, 15)]
        public string TPT_REGUSER
        {
            get { return _TPT_REGUSER; }
            set { _TPT_REGUSER = value; }
        }
        #endregion

        #region CONSTRUTORES

        /// <summary>
        /// When ReturnDataRow gives null, ReflectRow is skipped and the object keeps its defaults:
        /// TPT_ID 0, null strings and DateTime.MinValue for TPT_REGDATE.
        /// </summary>
        public TransportProviderType(decimal pTPT_ID)
        {
            SelectCommand _select = new SelectCommand(QUERYSELECTTRANSPORTPROVIDERTRYPE);
            _select.Fields.Add("TPT_ID", pTPT_ID);

            DataRow _data = _select.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());

            if (_data != null)
                ReflectRow(_data);
        }

        public TransportProviderType() { }

        /// <summary>
        /// Fills the object without touching the database; a TPT_ID given here is replaced by Add
        /// but is used as the key by Update.
        /// </summary>
        public TransportProviderType(decimal pTPT_ID, string pTPT_DESC, string pTPT_STATUS, DateTime pTPT_REGDATE, string pTPT_REGUSER)
        {
            TPT_ID = pTPT_ID;
            TPT_DESC = pTPT_DESC;
            TPT_STATUS = pTPT_STATUS;
            TPT_REGDATE = pTPT_REGDATE;
            TPT_REGUSER = pTPT_REGUSER;
        }
        #endregion

        #region METODOS

        /// <summary>
        /// Inserts this object as a new row with a freshly drawn TPT_ID, overwriting any id already
        /// set. TPT_REGDATE and TPT_REGUSER are written as they stand on the object, so an unset
        /// date goes out as DateTime.MinValue.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand xInsert = new InsertCommand("TRANSPORTPROVIDERTYPE");

                //Alterado para que o TPT_ID nao seja incrementado pelo SQL                
                this.TPT_ID    = Mercury.Library.DataBase.Max.NextValue("TRANSPORTPROVIDERTYPE", "TPT_ID");; 

                // TPT_ID already holds the new id from Max.NextValue, so if the insert fails the
                // object still keeps the changed id.
                xInsert.Fields.Add("TPT_ID",      TPT_ID);
                xInsert.Fields.Add("TPT_DESC",    TPT_DESC);
                xInsert.Fields.Add("TPT_STATUS",  TPT_STATUS);
                xInsert.Fields.Add("TPT_REGDATE", TPT_REGDATE);
                xInsert.Fields.Add("TPT_REGUSER", TPT_REGUSER);

                xInsert.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir TRANSPORTPROVIDERTYPE",ex);
            }
        }

        /// <summary>
        /// LocalTransaction is true when the caller supplies the transaction. Example: Add(null)
        /// creates a transaction, commits it after the insert and rolls it back on failure. Add(tx)
        /// runs the id lookup and the insert on tx and leaves commit or rollback to the caller.
        /// </summary>
        public void Add(Transaction pTransaction)
        {
            bool LocalTransaction = (pTransaction != null);            
            
            if (!LocalTransaction)
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());

            try
            {
                InsertCommand xInsert = new InsertCommand("TRANSPORTPROVIDERTYPE");

                //Alterado para que o TPT_ID nao seja incrementado pelo SQL                
                this.TPT_ID = Mercury.Library.DataBase.Max.NextValue("TRANSPORTPROVIDERTYPE", "TPT_ID", pTransaction);;

                // The id was drawn through pTransaction, so the lookup and the insert run in the
                // same transaction.
                xInsert.Fields.Add("TPT_ID", TPT_ID);
                xInsert.Fields.Add("TPT_DESC", TPT_DESC);
                xInsert.Fields.Add("TPT_STATUS", TPT_STATUS);
                xInsert.Fields.Add("TPT_REGDATE", TPT_REGDATE);
                xInsert.Fields.Add("TPT_REGUSER", TPT_REGUSER);

                xInsert.Execute(pTransaction);

                if (!LocalTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // A caller's transaction is not rolled back here; the caller gets the wrapped
                // exception and decides.
                if (!LocalTransaction)
                    pTransaction.Rollback();

                throw new Exception("Erro ao inserir TRANSPORTPROVIDERTYPE", ex);
            }
        }

        /// <summary>
        /// Writes description, status and registration fields to the row whose TPT_ID equals this
        /// object's TPT_ID. The id is used only in the condition, so it must already be set, for
        /// example by the id constructor or by Add.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand xUpdate = new UpdateCommand("TRANSPORTPROVIDERTYPE");

                xUpdate.Fields.Add("TPT_DESC", TPT_DESC);
                xUpdate.Fields.Add("TPT_STATUS", TPT_STATUS);
                xUpdate.Fields.Add("TPT_REGDATE", TPT_REGDATE);
                xUpdate.Fields.Add("TPT_REGUSER", TPT_REGUSER);
                // The condition marker uses << where the select queries use >>; it is bound by the
                // Conditions entry below rather than by Fields.
                xUpdate.Condition = "WHERE TPT_ID = <<TPT_ID";
                xUpdate.Conditions.Add("TPT_ID", TPT_ID);

                xUpdate.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir TRANSPORTPROVIDERTYPE", ex);
            }
        }

        /// <summary>
        /// Follows the same ownership rule as Add(Transaction): only a transaction created here
        /// because pTransaction was null is committed or rolled back here.
        /// </summary>
        public void Update(Transaction pTransaction)
        {
            bool LocalTransaction = (pTransaction != null);

            if (!LocalTransaction)
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());

            try
            {
                UpdateCommand xUpdate = new UpdateCommand("TRANSPORTPROVIDERTYPE");

                xUpdate.Fields.Add("TPT_DESC", TPT_DESC);
                xUpdate.Fields.Add("TPT_STATUS", TPT_STATUS);
                xUpdate.Fields.Add("TPT_REGDATE", TPT_REGDATE);
                xUpdate.Fields.Add("TPT_REGUSER", TPT_REGUSER);
                xUpdate.Condition = "WHERE TPT_ID = <<TPT_ID";
                xUpdate.Conditions.Add("TPT_ID", TPT_ID);

                xUpdate.Execute(pTransaction);

                if (!LocalTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!LocalTransaction)
                    pTransaction.Rollback();

                throw new Exception("Erro ao inserir TRANSPORTPROVIDERTYPE", ex);
            }
        }
        #endregion
        
    }
}
