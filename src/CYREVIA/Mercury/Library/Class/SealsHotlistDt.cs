/*
 * Each instance stands for one row of SEALSHOTLISTDT: a single seal number (SEL_NUMBER) of a roll
 * (SEL_ID) listed under a hotlist entry SHLMT_ID, the table Seals.isValid reads to return
 * SELO_HOTLIST. An instance is loaded by SHLMT_ID or filled through Build. Insert and Update take
 * an optional transaction: when the caller passes one, the caller commits it; with null, a local
 * transaction is created and committed here. On failure the transaction in use is rolled back
 * either way, and the error is rethrown wrapped around the original.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Tabela generica
    /// </summary>
    [Serializable]
    [ClassDetails("Detalhes da HotList ")]
    public sealed class SealsHotlistDt : Base.Object
    {
        /// <summary>
        /// Filters on SHLMT_ID alone, so when an entry has several detail rows, the constructor
        /// receives only the single row ReturnDataRow gives back. The columns are in the order of
        /// the parameters of Build.
        /// </summary>
        const string QUERYSEALSHOTLISTDT =
            "SELECT SHLMT_ID,SEL_ID,SEL_NUMBER,SHLDT_DATETIME,SHLDT_DETECTDATE,SHLDT_STATUS," +
            "SHLDT_REGDATE,SHLDT_REGUSER " +
            "FROM SEALSHOTLISTDT " +
            "WHERE shlmt_id = >>SHLMT_ID";

        #region Atributos
        private decimal _SHLMT_ID;
        private decimal _SEL_ID;
        private decimal _SEL_NUMBER;
        private DateTime _SHLDT_DATETIME;
        private DateTime _SHLDT_DETECTDATE;
        private string _SHLDT_STATUS;
        private DateTime _SHLDT_REGDATE;
        private string _SHLDT_REGUSER;
        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="pShlmt_id">Campo a ser Filtrado</param>
        public SealsHotlistDt(decimal pShlmt_id)
        {
            var vSelectCommand = new SelectCommand(QUERYSEALSHOTLISTDT);
            vSelectCommand.Fields.Add("SHLMT_ID", pShlmt_id);
            ReflectRow(vSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Only the detection date is typed object, so it is the one column that may arrive as
        /// DBNull.
        /// </summary>
        public SealsHotlistDt(decimal shlmt_id,
            decimal sel_id,
            decimal sel_number,
            DateTime shldt_datetime,
            object shldt_detectdate,
            string shldt_status,
            DateTime shldt_regdate,
            string shldt_reguser)
        {
            Build(shlmt_id, sel_id, sel_number, shldt_datetime, shldt_detectdate,
                    shldt_status, shldt_regdate, shldt_reguser);
        }

        public void Build(decimal shlmt_id,
            decimal sel_id,
            decimal sel_number,
            DateTime shldt_datetime,
            object shldt_detectdate,
            string shldt_status,
            DateTime shldt_regdate,
            string shldt_reguser)
        {
            SHLMT_ID = shlmt_id;
            SEL_ID = sel_id;
            SEL_NUMBER = sel_number;
            SHLDT_DATETIME = shldt_datetime;
            // A DBNull detection date leaves SHLDT_DETECTDATE at DateTime.MinValue, and Insert and
            // Update then write that value.
            if (shldt_detectdate != DBNull.Value)
            {
                SHLDT_DETECTDATE = (DateTime)shldt_detectdate;
            }
            SHLDT_STATUS = shldt_status;
            SHLDT_REGDATE = shldt_regdate;
            SHLDT_REGUSER = shldt_reguser;
            // BuildRow receives the raw arguments, DBNull included.
            this.BuildRow(this.Row, new object[]{shlmt_id, sel_id, sel_number, shldt_datetime,
                    shldt_detectdate, shldt_status, shldt_regdate, shldt_reguser});
        }

        /// <summary>
        /// Passing null makes Insert open and commit its own transaction, so the row is stored at
        /// once.
        /// </summary>
        public void Insert()
        {
            Insert(null);
        }

        public void Update()
        {
            Update(null);
        }

        public void Insert(Framework.DataBase.Transaction pTransaction)
        {
            // true means the caller owns the transaction and must commit it; it becomes false only
            // when the transaction is created below.
            bool vUseTransaction = true;

            try
            {
                //Caso não esteja sendo utilizada a transacao
                if (pTransaction == null)
                {
                    pTransaction = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
                    vUseTransaction = false;
                }

                InsertCommand vInsert = new InsertCommand("SEALSHOTLISTDT");

                vInsert.Fields.Add("SHLMT_ID", SHLMT_ID);
                vInsert.Fields.Add("SEL_ID", SEL_ID);
                vInsert.Fields.Add("SEL_NUMBER", SEL_NUMBER);
                vInsert.Fields.Add("SHLDT_DATETIME", SHLDT_DATETIME, ItemType.Date);
                vInsert.Fields.Add("SHLDT_DETECTDATE", SHLDT_DETECTDATE, ItemType.Date);
                vInsert.Fields.Add("SHLDT_STATUS", SHLDT_STATUS, ItemType.String);
                vInsert.Fields.Add("SHLDT_REGDATE", SHLDT_REGDATE, ItemType.Date);
                vInsert.Fields.Add("SHLDT_REGUSER", SHLDT_REGUSER);

                // Inside a caller's transaction, the row is not committed until the caller
                // commits.
                vInsert.Execute(pTransaction);

                //Caso não esteja sendo utilizada a transacao
                if (!vUseTransaction)
                {
                    pTransaction.Commit();
                }
            }
            catch (Exception vEx)
            {
                // Rolls back even a caller-owned transaction, which undoes the caller's earlier
                // work in it too before the wrapped exception reaches the caller.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir", vEx);
            }
        }

        public void Update(Framework.DataBase.Transaction pTransaction)
        {
            bool vUseTransaction = true;

            try
            {
                //Caso não esteja sendo utilizada a transacao
                if (pTransaction == null)
                {
                    pTransaction = new Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
                    vUseTransaction = false;
                }

                // SEL_ID and SEL_NUMBER are written with the same values the WHERE clause matches
                // on, so this method never changes them, and it never changes SHLMT_ID. Only the
                // dates, status and user change.
                UpdateCommand vUpdate = new UpdateCommand("SEALSHOTLISTDT");

                vUpdate.Fields.Add("SEL_ID", SEL_ID);
                vUpdate.Fields.Add("SEL_NUMBER", SEL_NUMBER);
                vUpdate.Fields.Add("SHLDT_DATETIME", SHLDT_DATETIME, ItemType.Date);
                vUpdate.Fields.Add("SHLDT_DETECTDATE", SHLDT_DETECTDATE, ItemType.Date);
                vUpdate.Fields.Add("SHLDT_STATUS", SHLDT_STATUS, ItemType.String);
                vUpdate.Fields.Add("SHLDT_REGDATE", SHLDT_REGDATE, ItemType.Date);
                vUpdate.Fields.Add("SHLDT_REGUSER", SHLDT_REGUSER);
                // Updates only the detail row of this SHLMT_ID with this seal (SEL_ID and SEL_NUMBER).
                vUpdate.Condition = " WHERE SHLMT_ID = <<SHLMT_ID AND SEL_ID = <<SEL_ID AND SEL_NUMBER = <<SEL_NUMBER";
                vUpdate.Conditions.Add("SHLMT_ID", SHLMT_ID);
                vUpdate.Conditions.Add("SEL_ID", SEL_ID);
                vUpdate.Conditions.Add("SEL_NUMBER", SEL_NUMBER);

                // Runs inside whichever transaction was chosen above. It is committed here only
                // when it was created locally.
                vUpdate.Execute(pTransaction);

                //Caso não esteja sendo utilizada a transacao
                if (!vUseTransaction)
                {
                    pTransaction.Commit();
                }
            }
            catch (Exception vEx)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao atualizar", vEx);
            }

        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Marked as the primary key, yet Update identifies a row by SHLMT_ID together with SEL_ID
        /// and SEL_NUMBER.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal)]
        [Hidden(false, false, true)]
        [PrimaryKey]
        [ReadOnly]
        public decimal SHLMT_ID
        {
            get { return _SHLMT_ID; }
            set { _SHLMT_ID = value; }
        }

        [PropertyDetails("Rolo", VarType.Decimal)]
        public decimal SEL_ID
        {
            get { return _SEL_ID; }
            set { _SEL_ID = value; }
        }

        [PropertyDetails("Número", VarType.Decimal)]
        public decimal SEL_NUMBER
        {
            get { return _SEL_NUMBER; }
            set { _SEL_NUMBER = value; }
        }

        [PropertyDetails("Data Inserção", VarType.DateTime)]
        public DateTime SHLDT_DATETIME
        {
            get { return _SHLDT_DATETIME; }
            set { _SHLDT_DATETIME = value; }
        }

        [PropertyDetails("Data Detecção", VarType.DateTime)]
        public DateTime SHLDT_DETECTDATE
        {
            get { return _SHLDT_DETECTDATE; }
            set { _SHLDT_DETECTDATE = value; }
        }

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox,
            "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string SHLDT_STATUS
        {
            get { return _SHLDT_STATUS; }
            set { _SHLDT_STATUS = value; }
        }

        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime SHLDT_REGDATE
        {
            get { return _SHLDT_REGDATE; }
            set { _SHLDT_REGDATE = value; }
        }

        [PropertyDetails("Usuário", VarType.String, 20)]
        [Hidden(false, true, true)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public string SHLDT_REGUSER
        {
            get { return _SHLDT_REGUSER; }
            set { _SHLDT_REGUSER = value; }
        }
        #endregion
    }
}
