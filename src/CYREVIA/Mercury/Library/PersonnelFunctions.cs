/*
 * Maps a personnel function from PERSONNELFUNCTIONS: its type (PRST_ID), description, status and
 * registration data. It can also carry assignment data from PERSONNELXPRSFCTS, namely start and
 * end dates and a sequence number, when filled from the personnel-specific lists. Loading by id
 * runs a parameterised select and passes the row to the inherited ReflectRow. Build sets the
 * properties and mirrors the values into Row. Add takes the next PF_ID and inserts, Update
 * rewrites every non-key column by PF_ID, and AddToPersonnel writes a link row inside a
 * caller-supplied transaction. Each write and list method wraps any failure in a new Exception
 * that keeps the original as its inner exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Data;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;
using System.ComponentModel;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library
{
    [Serializable]
    [ClassDetails("Cargo do Operador")]
    public sealed class PersonnelFunctions : CYREVIA.Mercury.Library.Base.Object
    {
        #region SQL BlockStrings
        /// <summary>
        /// The &gt;&gt;PF_ID marker is bound by the Fields.Add call in the id constructor. The
        /// column order here is the same order Build passes to BuildRow.
        /// </summary>
        private const string QUERYSELECTPERSONNELFUNCTIONS = "SELECT PF_ID,PRST_ID,PF_DESC,PF_STATUS,PF_REGDATE,PF_REGUSER FROM PERSONNELFUNCTIONS WHERE PF_ID = >>PF_ID";
        #endregion

        #region Attributes

        private decimal _PF_ID;
        private decimal _PRST_ID;
        private string _PF_DESC;
        private string _PF_STATUS;
        private DateTime _PF_REGDATE;
        private string _PF_REGUSER;
        /// <summary>
        /// The three _PRSPF_ fields are not columns of PERSONNELFUNCTIONS. They are filled only by
        /// the four- and eight-argument constructors from the PERSONNELXPRSFCTS join, and Add and
        /// Update never write them.
        /// </summary>
        private DateTime _PRSPF_DTSTART;
        private DateTime _PRSPF_DTEND;
        private decimal _PRSPF_SEQNBR;
        #endregion

        #region Load & Build

        /// <summary>
        /// Runs the select on a fresh database object from DataBase.Instance.CreateDatabase and
        /// hands the returned row to ReflectRow to fill this instance.
        /// </summary>
        public PersonnelFunctions(decimal pPf_id)
        {
            SelectCommand coSelect = new SelectCommand(QUERYSELECTPERSONNELFUNCTIONS);
            coSelect.Fields.Add("PF_ID", pPf_id, CYREVIA.Framework.DataBase.ItemType.Decimal);
            DataRow drSelect = coSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(drSelect);
        }

        /// <summary>
        /// Instancia um objeto da coleção.
        /// </summary>
        public PersonnelFunctions(decimal pPf_id, decimal pPrst_id, string pPf_desc, string pPf_status, DateTime pPf_regdate, string pPf_reguser)
        {
            // Delegates to Build, so this constructor also fills Row, unlike the two-, four- and
            // eight-argument constructors.
            Build(pPf_id, pPrst_id, pPf_desc, pPf_status, pPf_regdate, pPf_reguser);
        }

        /// <summary>
        /// Sets only id and description, the same two columns List() selects; the other properties
        /// keep their defaults, with PRST_ID at 0 and the strings null.
        /// </summary>
        public PersonnelFunctions(decimal pPF_ID, string pPF_DESC)
        {
            this.PF_ID = pPF_ID;
            this.PF_DESC = pPF_DESC;
        }

        /// <summary>
        /// Construtor padrão sem parametros.
        /// </summary>
        public PersonnelFunctions()
        {

        }

        /// <summary>
        /// Shape matches the four columns of List(decimal). A date arriving as DBNull is stored as
        /// DateTime.MinValue, so an assignment with no end date reads back with PRSPF_DTEND equal
        /// to MinValue.
        /// </summary>
        public PersonnelFunctions(decimal pPF_ID, string pPF_DESC, object pPRSPF_DTSTART, object pPRSPF_DTEND)
        {
            this.PF_ID = pPF_ID;
            this.PF_DESC = pPF_DESC;
            if (pPRSPF_DTSTART != System.DBNull.Value)
            { this.PRSPF_DTSTART = Convert.ToDateTime(pPRSPF_DTSTART); }
            else
            { this.PRSPF_DTSTART = DateTime.MinValue; }

            if (pPRSPF_DTEND != System.DBNull.Value)
            { this.PRSPF_DTEND = Convert.ToDateTime(pPRSPF_DTEND); }
            else
            { this.PRSPF_DTEND = DateTime.MinValue; }
        }

        /// <summary>
        /// Shape matches the eight columns of ListAll. The link row's status, registration user and
        /// registration date land in the PF_ fields. On such an instance PF_STATUS, PF_REGUSER and
        /// PF_REGDATE therefore describe the assignment, not the function.
        /// </summary>
        public PersonnelFunctions(decimal pPF_ID, string pPF_DESC, object pPRSPF_DTSTART, object pPRSPF_DTEND, string pPRSPF_STATUS, object pPRSPF_REGDATE, string pPRSPF_REGUSER, decimal pPRSPF_SEQNBR)
        {
            this.PF_ID = pPF_ID;
            this.PF_DESC = pPF_DESC;
            _PF_STATUS = pPRSPF_STATUS;
            _PF_REGUSER = pPRSPF_REGUSER;
            _PRSPF_SEQNBR = pPRSPF_SEQNBR;
            if (pPRSPF_DTSTART != System.DBNull.Value)
            { this.PRSPF_DTSTART = Convert.ToDateTime(pPRSPF_DTSTART); }
            else
            { this.PRSPF_DTSTART = DateTime.MinValue; }

            if (pPRSPF_DTEND != System.DBNull.Value)
            { this.PRSPF_DTEND = Convert.ToDateTime(pPRSPF_DTEND); }
            else
            { this.PRSPF_DTEND = DateTime.MinValue; }
            // Same DBNull rule as the dates above: a missing PRSPF_REGDATE becomes
            // DateTime.MinValue in PF_REGDATE.
            if (pPRSPF_REGDATE != System.DBNull.Value)
            { _PF_REGDATE = Convert.ToDateTime(pPRSPF_REGDATE); }
            else
            { _PF_REGDATE = DateTime.MinValue; }
        }

        /// <summary>
        /// Preenche os atributos de uma instancia e a sua linha de dados.
        /// </summary>
        public void Build(decimal pPf_id, decimal pPrst_id, string pPf_desc, string pPf_status, DateTime pPf_regdate, string pPf_reguser)
        {
            // Sets the properties first, then passes the same six values to BuildRow in the column
            // order of QUERYSELECTPERSONNELFUNCTIONS, so Row and the properties hold the same
            // data.
            this.PF_ID = pPf_id;
            this.PRST_ID = pPrst_id;
            this.PF_DESC = pPf_desc;
            this.PF_STATUS = pPf_status;
            this.PF_REGDATE = pPf_regdate;
            this.PF_REGUSER = pPf_reguser;
            BuildRow(Row, new object[] {
				pPf_id,
				pPrst_id,
				pPf_desc,
				pPf_status,
				pPf_regdate,
				pPf_reguser});
        }

        #endregion

        #region Add -- Update
        public void Add()
        {
            try
            {
                // PF_ID is replaced by Max.NextValue for PERSONNELFUNCTIONS before the insert,
                // discarding any id already set. After a successful Add the caller can read the
                // new id from PF_ID.
                this._PF_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("PERSONNELFUNCTIONS", "PF_ID");
                InsertCommand coInsert = new InsertCommand("PERSONNELFUNCTIONS");
                coInsert.Fields.Add("PF_ID", PF_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coInsert.Fields.Add("PRST_ID", PRST_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coInsert.Fields.Add("PF_DESC", PF_DESC);
                coInsert.Fields.Add("PF_STATUS", PF_STATUS);
                coInsert.Fields.Add("PF_REGDATE", PF_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
                coInsert.Fields.Add("PF_REGUSER", PF_REGUSER);
                // Runs on its own database object from CreateDatabase rather than on a shared
                // transaction, so this insert cannot be rolled back together with other work.
                coInsert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception exception)
            {
                // The original exception is kept as the inner exception, so the database error
                // stays reachable through InnerException.
                throw new Exception("Erro ao inserir uma função de operador", exception);
            }
        }

        public void Update()
        {
            try
            {
                // Every non-key column is written from the current properties, so any property
                // left unset overwrites the stored value with its default.
                UpdateCommand coUpdate = new UpdateCommand("PERSONNELFUNCTIONS");
                coUpdate.Fields.Add("PRST_ID", PRST_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coUpdate.Fields.Add("PF_DESC", PF_DESC);
                coUpdate.Fields.Add("PF_STATUS", PF_STATUS);
                coUpdate.Fields.Add("PF_REGDATE", PF_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
                coUpdate.Fields.Add("PF_REGUSER", PF_REGUSER);
                // The <<PF_ID marker in the condition is bound by the Conditions.Add call that
                // follows, which limits the update to this function's row.
                coUpdate.Condition = "WHERE PF_ID = <<PF_ID";
                coUpdate.Conditions.Add("PF_ID", PF_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception exception)
            {
                throw new Exception("Erro ao inserir uma função de operador", exception);
            }
        }

        /// <summary>
        /// Inserts one PERSONNELXPRSFCTS row linking a personnel record to a function on the
        /// caller's transaction, so commit or rollback is up to the caller. The int arguments are
        /// sent as Decimal items. PRSPF_REGDATE is always the current DateTime.Now, and no
        /// PRSPF_DTEND is written.
        /// </summary>
        public static void AddToPersonnel(int pPRS_ID, int pPF_ID, int pPRSPF_SEQNBR, DateTime pPRSPF_DTSTART, string pPRSPF_STATUS, string pPRSPF_REGUSER, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            try
            {
                InsertCommand coInsert = new InsertCommand("PERSONNELXPRSFCTS");
                coInsert.Fields.Add("PRS_ID", pPRS_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coInsert.Fields.Add("PF_ID", pPF_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coInsert.Fields.Add("PRSPF_SEQNBR", pPRSPF_SEQNBR, CYREVIA.Framework.DataBase.ItemType.Decimal);
                coInsert.Fields.Add("PRSPF_DTSTART", pPRSPF_DTSTART, CYREVIA.Framework.DataBase.ItemType.Date);
                coInsert.Fields.Add("PRSPF_STATUS", pPRSPF_STATUS, CYREVIA.Framework.DataBase.ItemType.String);
                coInsert.Fields.Add("PRSPF_REGUSER", pPRSPF_REGUSER, CYREVIA.Framework.DataBase.ItemType.String);
                coInsert.Fields.Add("PRSPF_REGDATE", DateTime.Now, CYREVIA.Framework.DataBase.ItemType.Date);
                coInsert.Execute(pTransaction);
            }
            catch (Exception exception)
            {
                throw new Exception("Erro ao inserir uma função de operador", exception);
            }
        }

        #endregion

        #region Métodos Estáticos
        public static IObject[] List()
        {
            try
            {
                // Returns only active functions (PF_STATUS 'A'), sorted by description. Only PF_ID
                // and PF_DESC are selected, the shape of the two-argument constructor.
                return Base.Object.List(typeof(PersonnelFunctions), new object[] { @"SELECT PF_ID, PF_DESC FROM PERSONNELFUNCTIONS WHERE PF_STATUS = 'A' ORDER BY PF_DESC" });

            }
            catch (Exception exception)
            {
                throw new Exception("Erro ao retornar a lista de Funções", exception);
            }
        }

        public static IObject[] List(decimal pPRS_ID)
        {
            try
            {
                // pPRS_ID is concatenated into the SQL text; for example, 12 yields "WHERE PRS_ID
                // = 12 AND ...". Only assignments with PRSPF_STATUS 'A' are kept, and the four
                // columns match the four-argument constructor.
                return Base.Object.List(typeof(PersonnelFunctions), new object[] { "SELECT PERSONNELFUNCTIONS.PF_ID,PERSONNELFUNCTIONS.PF_DESC,PERSONNELXPRSFCTS.PRSPF_DTSTART,PERSONNELXPRSFCTS.PRSPF_DTEND FROM PERSONNELXPRSFCTS JOIN PERSONNELFUNCTIONS ON PERSONNELXPRSFCTS.PF_ID =  PERSONNELFUNCTIONS.PF_ID WHERE PRS_ID = " + pPRS_ID + " AND PERSONNELXPRSFCTS.PRSPF_STATUS = 'A' " });
            }
            catch (Exception exception)
            {
                throw new Exception("Erro ao retornar a lista de Funções a partir de um personnel", exception);
            }
        }

        public static IObject[] ListAll(decimal pPRS_ID)
        {
            try
            {
                // Unlike List(decimal), this keeps assignments of any status and sorts them by
                // PRSPF_SEQNBR. Its eight columns match the eight-argument constructor.
                return Base.Object.List(typeof(PersonnelFunctions), new object[] { "SELECT PERSONNELFUNCTIONS.PF_ID,PERSONNELFUNCTIONS.PF_DESC,PERSONNELXPRSFCTS.PRSPF_DTSTART,PERSONNELXPRSFCTS.PRSPF_DTEND, PERSONNELXPRSFCTS.PRSPF_STATUS, PERSONNELXPRSFCTS.PRSPF_REGDATE, PERSONNELXPRSFCTS.PRSPF_REGUSER, PERSONNELXPRSFCTS.PRSPF_SEQNBR FROM PERSONNELXPRSFCTS JOIN PERSONNELFUNCTIONS ON PERSONNELXPRSFCTS.PF_ID =  PERSONNELFUNCTIONS.PF_ID WHERE PRS_ID = " + pPRS_ID + " ORDER BY PERSONNELXPRSFCTS.PRSPF_SEQNBR" });
            }
            catch (Exception exception)
            {
                throw new Exception("Erro ao retornar a lista de Funções a partir de um personnel", exception);
            }
        }

        #endregion
        #region Properties

        /// <summary>
        /// Propriedades de PERSONNELXPRSFCTS
        /// </summary>
        public DateTime PRSPF_DTSTART
        {
            get
            {
                return _PRSPF_DTSTART;
            }
            set
            {
                _PRSPF_DTSTART = value;
            }
        }
        /// <summary>
        /// Holds DateTime.MinValue when the link row had no end date, and also on instances not
        /// built from a personnel list.
        /// </summary>
        public DateTime PRSPF_DTEND
        {
            get
            {
                return _PRSPF_DTEND;
            }
            set
            {
                _PRSPF_DTEND = value;
            }
        }
        /// <summary>
        /// Campo Chave do objeto. Entrada do Tipo numérico que identificará a função do operador
        /// </summary>
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [Attributes.ReadOnly]
        public decimal PF_ID
        {
            get
            {
                return this._PF_ID;
            }
            set
            {
                this._PF_ID = value;
            }
        }

        /// <summary>
        /// Tipo de cargo da função do operador.
        /// </summary>
        [Required]
        [PropertyDetails("Tipo de Cargo", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.PersonnelTypesCollection", "PRST_DESC", "PRST_ID")]
        public decimal PRST_ID
        {
            get
            {
                return this._PRST_ID;
            }
            set
            {
                this._PRST_ID = value;
            }
        }

        /// <summary>
        /// Descrição da função
        /// </summary>
        [Required]
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string PF_DESC
        {
            get
            {
                return this._PF_DESC;
            }
            set
            {
                this._PF_DESC = value;
            }
        }

        /// <summary>
        /// Flag de Ativo/Inativo da função
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string PF_STATUS
        {
            get
            {
                return this._PF_STATUS;
            }
            set
            {
                this._PF_STATUS = value;
            }
        }

        /// <summary>
        /// Data de Registro
        /// </summary>
        [DefaultValue("REGDATE")]
        [Hidden(true, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        public DateTime PF_REGDATE
        {
            get
            {
                return this._PF_REGDATE;
            }
            set
            {
                this._PF_REGDATE = value;
            }
        }

        /// <summary>
        /// Usuário de Registro
        /// </summary>
        [Hidden(true, true, true)]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        public string PF_REGUSER
        {
            get
            {
                return this._PF_REGUSER;
            }
            set
            {
                this._PF_REGUSER = value;
            }
        }
        /// <summary>
        /// Only the eight-argument constructor sets this; ListAll returns rows in ascending order
        /// of this value.
        /// </summary>
        public decimal PRSPF_SEQNBR
        {
            get
            {
                return _PRSPF_SEQNBR;
            }
            set
            {
                _PRSPF_SEQNBR = value;
            }
        }
        #endregion
    }
}
