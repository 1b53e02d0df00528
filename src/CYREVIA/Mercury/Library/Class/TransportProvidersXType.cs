/*
 * Maps a TRANSPORTPROVIDERSXTYPE row, which pairs a provider TP_ID with a type TPT_ID; both
 * properties are marked as primary key, so the pair identifies the row. The single constructor
 * takes every column. Add inserts the values as given, with no id drawn from Max.NextValue, while
 * Update changes only the status and registration fields of the matching pair. The Transaction
 * overloads create, commit and roll back their own transaction only when passed null, and leave a
 * supplied one to the caller. Failures are rethrown wrapped with the original as the inner
 * exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class TransportProvidersXType : Base.Object
    {
        #region QUERYS

        #endregion

        #region VARIABLES

        /// <summary>
        /// Together with _TPT_ID this forms the composite key; neither value is generated by this
        /// class.
        /// </summary>
        private decimal _TP_ID;
        private decimal _TPT_ID;
        private string _TPXT_STATUS;
        private DateTime _TPXT_REGDATE;
        private string _TPXT_REGUSER;

        #endregion

        #region PROPERTIES

        [PrimaryKey()]
        [Required()]
        [PropertyDetails("Identificação", VarType.Decimal, -1)]
        [ReadOnly(true, true)]
        [Hidden(true,false,true)]
        public decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        [PrimaryKey()]
        [Required()]
        [PropertyDetails("Identificação", VarType.Decimal, -1)]
        [ReadOnly(true, true)]
        [Hidden(true, false, true)]
        public decimal TPT_ID
        {
            get { return _TPT_ID; }
            set { _TPT_ID = value; }
        }

        [Required()]
        [PropertyDetails("Status", VarType.String, 10, InterfaceType.ComboBox, typeof(Collections.BaseStatusCollection), "DESC", "CODE")]
        public string TPXT_STATUS
        {
            get { return _TPXT_STATUS; }
            set { _TPXT_STATUS = value; }
        }


        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, 10, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime TPXT_REGDATE
        {
            get { return _TPXT_REGDATE; }
            set { _TPXT_REGDATE = value; }
        }

        [Hidden(false, true, true)]
        [PropertyDetails("Usuário Registro", VarType.String, 15)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public string TPXT_REGUSER
        {
            get { return _TPXT_REGUSER; }
            set { _TPXT_REGUSER = value; }
        }
        #endregion

        #region CONSTRUTOR

        /// <summary>
        /// Every value must be supplied here, since this class has no way to load an existing row;
        /// Update relies on the keys given to this constructor.
        /// </summary>
        public TransportProvidersXType(decimal pTP_ID, decimal pTPT_ID, string pTPXT_STATUS, DateTime pTPXT_REGDATE, string pTPXT_REGUSER)
        {
            TP_ID = pTP_ID;
            TPT_ID = pTPT_ID;
            TPXT_STATUS = pTPXT_STATUS;
            TPXT_REGDATE = pTPXT_REGDATE;
            TPXT_REGUSER = pTPXT_REGUSER;
        }
        #endregion

        #region METODOS

        /// <summary>
        /// Inserts the pair as given; no check for an existing pair is made before the insert.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand xInsert = new InsertCommand("TRANSPORTPROVIDERSXTYPE");

                xInsert.Fields.Add("TP_ID",      TP_ID);
                xInsert.Fields.Add("TPT_ID",     TPT_ID);
                xInsert.Fields.Add("TPXT_STATUS", TPXT_STATUS);
                // TPXT_REGDATE and TPXT_REGUSER are written as set on the object, so an unset date
                // goes out as DateTime.MinValue.
                xInsert.Fields.Add("TPXT_REGDATE", TPXT_REGDATE);
                xInsert.Fields.Add("TPXT_REGUSER", TPXT_REGUSER);

                xInsert.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir TRANSPORTPROVIDERSXTYPE", ex);
            }
        }

        /// <summary>
        /// Example: Add(null) opens a transaction, inserts, commits, and rolls back if the insert
        /// throws. Add(tx) inserts on tx and leaves commit or rollback to the caller.
        /// </summary>
        public void Add(Transaction pTransaction)
        {
            bool LocalTransaction = (pTransaction != null);

            if (!LocalTransaction)
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());

            try
            {
                InsertCommand xInsert = new InsertCommand("TRANSPORTPROVIDERSXTYPE");

                xInsert.Fields.Add("TP_ID", TP_ID);
                xInsert.Fields.Add("TPT_ID", TPT_ID);
                xInsert.Fields.Add("TPXT_STATUS", TPXT_STATUS);
                xInsert.Fields.Add("TPXT_REGDATE", TPXT_REGDATE);
                xInsert.Fields.Add("TPXT_REGUSER", TPXT_REGUSER);

                xInsert.Execute(pTransaction);

                if (!LocalTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!LocalTransaction)
                    pTransaction.Rollback();

                throw new Exception("Erro ao inserir TRANSPORTPROVIDERSXTYPE", ex);
            }
        }

        /// <summary>
        /// Both keys are used only in the WHERE condition, so this cannot move a link to another
        /// provider or type; changing either key means inserting a new row.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand xUpdate = new UpdateCommand("TRANSPORTPROVIDERSXTYPE");

                xUpdate.Fields.Add("TPXT_STATUS", TPXT_STATUS);
                xUpdate.Fields.Add("TPXT_REGDATE", TPXT_REGDATE);
                xUpdate.Fields.Add("TPXT_REGUSER", TPXT_REGUSER);
                // Both markers are bound by the two Conditions entries below, one for each key
                // column.
                xUpdate.Condition = "WHERE TP_ID = <<TP_ID AND TPT_ID = <<TPT_ID";
                xUpdate.Conditions.Add("TP_ID", TP_ID);
                xUpdate.Conditions.Add("TPT_ID", TPT_ID);

                xUpdate.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());

            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir TRANSPORTPROVIDERSXTYPE", ex);
            }
        }

        /// <summary>
        /// Follows the same transaction ownership rule as Add(Transaction).
        /// </summary>
        public void Update(Transaction pTransaction)
        {
            bool LocalTransaction = (pTransaction != null);

            if (!LocalTransaction)
                pTransaction = new Transaction(Mercury.Library.DataBase.Instance.CreateDatabase());

            try
            {
                UpdateCommand xUpdate = new UpdateCommand("TRANSPORTPROVIDERSXTYPE");

                xUpdate.Fields.Add("TPXT_STATUS", TPXT_STATUS);
                xUpdate.Fields.Add("TPXT_REGDATE", TPXT_REGDATE);
                xUpdate.Fields.Add("TPXT_REGUSER", TPXT_REGUSER);
                xUpdate.Condition = "WHERE TP_ID = <<TP_ID AND TPT_ID = <<TPT_ID";
                xUpdate.Conditions.Add("TP_ID", TP_ID);
                xUpdate.Conditions.Add("TPT_ID", TPT_ID);

                xUpdate.Execute(pTransaction);

                if (!LocalTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // A supplied transaction is not rolled back here, only one created because
                // pTransaction was null.
                if (!LocalTransaction)
                    pTransaction.Rollback();

                throw new Exception("Erro ao inserir TRANSPORTPROVIDERSXTYPE", ex);
            }
        }
        #endregion
    }
}
