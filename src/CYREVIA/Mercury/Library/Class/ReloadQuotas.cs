/*
 * Represents one RELOADQUOTAS row and moves it between the database and the object's properties. A
 * row is loaded by id through QUERYRELOADQUOTAS and handed to ReflectRow, or supplied by the
 * caller through Build, which sets the properties and fills Row with the same values. Add draws a
 * new RQ_ID from a sequence and inserts; Update rewrites every other column of the row matching
 * RQ_ID. RQ_MAXAMOUNT is multiplied by 100 on every write and divided by 100 on read, so the
 * database holds one hundred times the property value.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.Library.Attributes;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Descrição para Cotas de Carregamento
    /// </summary>
    [Serializable, ClassDetails("Descrição para Cotas de Carregamento")]
    public sealed class ReloadQuotas : Base.Object
    {
        #region CONST
        /// <summary>
        /// Returns id and description only for rows whose RQ_STATUS is 'A'; rows with any other
        /// status are left out.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT RQ_ID, RQ_DESC 
                                                    FROM RELOADQUOTAS 
                                                    WHERE RQ_STATUS = 'A'";
        
        #endregion
        #region CONST(SQL)

        /// <summary>
        /// RQ_MAXAMOUNT is divided by 100 here so the property gets the unscaled value that Add and
        /// Update multiply back, e.g. a stored 1250 reads as 12.50. The &gt;&gt;RQ_ID marker takes
        /// the value added under the name RQ_ID.
        /// </summary>
        private const string QUERYRELOADQUOTAS = @"SELECT RQ_ID, RQ_DESC, RQ_MAXRELOADS, RQ_MAXAMOUNT / 100 AS RQ_MAXAMOUNT, RQ_STATUS, RQ_REGDATE, RQ_REGUSER
                                                   FROM RELOADQUOTAS
                                                   WHERE RQ_ID = >>RQ_ID";
        #endregion

        #region Fields
        /// <summary>
        /// Backing fields, one per RELOADQUOTAS column, read and written through the properties
        /// below.
        /// </summary>
        private decimal _RQ_ID;
        private string _RQ_DESC;
        private decimal _RQ_MAXRELOADS;
        private decimal _RQ_MAXAMOUNT;
        private string _RQ_STATUS;
        private DateTime _RQ_REGDATE;
        private string _RQ_REGUSER;
        #endregion

        #region Construtors
        /// <summary>
        /// Loads the row for the given id and hands it to ReflectRow to fill the properties.
        /// </summary>
        public ReloadQuotas(decimal pRq_id)
        {
            SelectCommand lCommand = new SelectCommand(ReloadQuotas.QUERYRELOADQUOTAS);
            lCommand.Fields.Add("RQ_ID", pRq_id, ItemType.Number);

            ReflectRow(lCommand.ReturnDataRow(DataBase.Instance.CreateDatabase()));
        }

        /// <summary>
        /// Builds from caller-supplied values without reading the database; the amount is taken as
        /// the unscaled value.
        /// </summary>
        public ReloadQuotas(decimal pRq_id, string pRq_desc, decimal pRq_maxreloads, decimal pRq_maxamount, string pRq_status, DateTime pRq_regdate, string pRq_reguser)
        {
            Build(pRq_id, pRq_desc, pRq_maxreloads, pRq_maxamount, pRq_status, pRq_regdate, pRq_reguser);
        }

        public ReloadQuotas()
        {
        }

        /// <summary>
        /// Sets only the two columns that CONST_PopulateCombo selects, leaving Row unfilled.
        /// </summary>
        public ReloadQuotas(decimal pRQ_ID, string pRQ_DESC)
        {
            RQ_ID = pRQ_ID;
            RQ_DESC = pRQ_DESC;
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sets every property, then passes the same values to BuildRow in the column order of
        /// QUERYRELOADQUOTAS, so adding or moving a column means changing both the assignments and
        /// this array at the same position.
        /// </summary>
        public void Build(decimal pRq_id, string pRq_desc, decimal pRq_maxreloads, decimal pRq_maxamount, string pRq_status, DateTime pRq_regdate, string pRq_reguser)
        {
            RQ_ID = pRq_id;
            RQ_DESC = pRq_desc;
            RQ_MAXRELOADS = pRq_maxreloads;
            RQ_MAXAMOUNT = pRq_maxamount;
            RQ_STATUS = pRq_status;
            RQ_REGDATE = pRq_regdate;
            RQ_REGUSER = pRq_reguser;

            BuildRow(Row, new object[] 
                                { 
                                    pRq_id,
                                    pRq_desc,
                                    pRq_maxreloads,
                                    pRq_maxamount,
                                    pRq_status,
                                    pRq_regdate,
                                    pRq_reguser
                                });
        }

        public void Add()
        {
            // The id is drawn before the try block, so it replaces any id set earlier and stays on
            // the object even if the insert below fails.
            RQ_ID = DataBase.Sequence.NextValue("RQ_ID");

            try
            {
                InsertCommand lCommand = new InsertCommand("ReloadQuotas");
                lCommand.Fields.Add("RQ_ID", RQ_ID, ItemType.Number);
                lCommand.Fields.Add("RQ_DESC", RQ_DESC, ItemType.String);
                lCommand.Fields.Add("RQ_MAXRELOADS", RQ_MAXRELOADS, ItemType.Number);
                // Scaled by 100 before storing: 12.50 becomes 1250, undone by the division in
                // QUERYRELOADQUOTAS.
                lCommand.Fields.Add("RQ_MAXAMOUNT", RQ_MAXAMOUNT * 100, ItemType.Number);
                lCommand.Fields.Add("RQ_STATUS", RQ_STATUS, ItemType.String);
                lCommand.Fields.Add("RQ_REGDATE", RQ_REGDATE, ItemType.Date);
                lCommand.Fields.Add("RQ_REGUSER", RQ_REGUSER, ItemType.String);

                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure is rewrapped with a fixed message, with the original exception kept
                // as InnerException.
                throw (new Exception("Erro ao INSERIR UMA QUOTA", ex));
            }
        }

        /// <summary>
        /// Writes every column except RQ_ID to the row whose id matches the current RQ_ID; the id
        /// itself is never changed here.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand lCommand = new UpdateCommand("ReloadQuotas");
                lCommand.Fields.Add("RQ_DESC", RQ_DESC, ItemType.String);
                lCommand.Fields.Add("RQ_MAXRELOADS", RQ_MAXRELOADS, ItemType.Number);
                // Same scaling as Add, so a value read through QUERYRELOADQUOTAS round-trips
                // unchanged.
                lCommand.Fields.Add("RQ_MAXAMOUNT", RQ_MAXAMOUNT * 100, ItemType.Number);
                lCommand.Fields.Add("RQ_STATUS", RQ_STATUS, ItemType.String);
                lCommand.Fields.Add("RQ_REGDATE", RQ_REGDATE, ItemType.Date);
                lCommand.Fields.Add("RQ_REGUSER", RQ_REGUSER, ItemType.String);
                // The <<RQ_ID marker is bound to the value added through Conditions on the next
                // line, kept apart from the updated Fields.
                lCommand.Condition = " WHERE RQ_ID = <<RQ_ID";
                lCommand.Conditions.Add("RQ_ID", RQ_ID, ItemType.Number);

                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw (new Exception("Erro ao ATUALIZAR UMA QUOTA", ex));
            }
        }
        
        /// <summary>
        /// Turns a value into text: decimal 0 or -1 and empty strings give "NULL", other decimals
        /// and strings give their ToString text, and any other type gives an empty string. For
        /// example 5m gives "5", 0m gives "NULL", and an int 0 gives "" because only an exact
        /// System.Decimal matches. A null argument throws NullReferenceException at GetType.
        /// </summary>
        public string MethodIsNull(object pValue)
        {
            String lRetorno = String.Empty;
            if ( pValue.GetType() == Type.GetType("System.Decimal")  )
            {
                if (((decimal)pValue) == 0 || ((decimal)pValue) == -1)
                {
                    lRetorno = "NULL";
                }
                else
                {
                    lRetorno = pValue.ToString();
                }
            }
            else if ( pValue.GetType() == Type.GetType("System.String") )
            {
                if (((string)pValue) == "" || ((string)pValue) == string.Empty)
                {
                    lRetorno = "NULL";
                }
                else
                {
                    lRetorno = pValue.ToString();
                }
            }

            return lRetorno;
        }
        
        #endregion

        #region Properties
        /// <summary>
        /// Primary key, marked read-only and hidden; Add replaces it with a sequence value.
        /// </summary>
        [Hidden(false, false, true), ReadOnly, PrimaryKey,
        PropertyDetails("Id", VarType.Decimal, -1)]
        public decimal RQ_ID
        {
            get { return _RQ_ID; }
            set { _RQ_ID = value; }
        }

        [PropertyDetails("Descrição", VarType.String, 30)]
        public string RQ_DESC
        {
            get { return _RQ_DESC; }
            set { _RQ_DESC = value; }
        }

        [PropertyDetails("Qtd Máx", VarType.Decimal, -1)]
        public decimal RQ_MAXRELOADS
        {
            get { return _RQ_MAXRELOADS; }
            set { _RQ_MAXRELOADS = value; }
        }

        /// <summary>
        /// Holds the unscaled amount; the database copy is 100 times larger.
        /// </summary>
        [PropertyDetails("Valor Máx.", VarType.Currency, -1)]
        public decimal RQ_MAXAMOUNT
        {
            get { return _RQ_MAXAMOUNT; }
            set { _RQ_MAXAMOUNT = value; }
        }

        /// <summary>
        /// One-character status offered through a combo box built from BaseStatusCollection;
        /// CONST_PopulateCombo lists only quotas whose status is 'A'.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1,
          InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string RQ_STATUS
        {
            get { return _RQ_STATUS; }
            set { _RQ_STATUS = value; }
        }

        [Hidden(false, true, true),
        PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date),
        System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime RQ_REGDATE
        {
            get { return _RQ_REGDATE; }
            set { _RQ_REGDATE = value; }
        }

        [Hidden(false, true, true),
        PropertyDetails("Usuário", VarType.String, 20),
        System.ComponentModel.DefaultValue("REGUSER")]
        public string RQ_REGUSER
        {
            get { return _RQ_REGUSER; }
            set { _RQ_REGUSER = value; }
        }
        #endregion
    }
}
