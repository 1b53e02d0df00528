/*
 * Maps one row of VALIDATORACTIONS, keyed by VA_ID, onto an object and writes it back, and it also
 * exposes the SELECT that lists ids with descriptions. Objects come from one of three routes: a
 * database lookup by id, Build with all five values, or a two-value constructor that fills only
 * the id and description. Add draws a fresh VA_ID from Max.NextValue and inserts every column.
 * Update rewrites the other four columns of the row matching VA_ID.
 */
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using System;
using System.ComponentModel;


namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [ClassDetails("Ações de Validador ")]
    public sealed class ValidatorActions : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// This public query text is identical to the private QUERY_Populate_Combo below, and the
        /// SelectType enum holds a member with the matching name.
        /// </summary>
        public const string CONST_Populate_Combo = "SELECT VA_ID, VA_DESC FROM VALIDATORACTIONS";

        private const string QUERY_Populate_Combo = "SELECT VA_ID, VA_DESC FROM VALIDATORACTIONS";

        /// <summary>
        /// Single-row lookup by id. The &gt;&gt;VA_ID marker pairs with the Fields entry of the
        /// same name added in the constructor.
        /// </summary>
        private const string QUERYVALIDATORACATIONS = @"SELECT VA_ID,VA_DESC,VA_STATUS,VA_REGDATE,VA_REGUSER FROM VALIDATORACTIONS WHERE VA_ID = >>VA_ID";

        private decimal _VA_ID;
        private string _VA_DESC;
        private string _VA_STATUS;

        private DateTime _VA_REGDATE;
        private string _VA_REGUSER;

        #region Public Constructors
        //Constructors
        public ValidatorActions(decimal pVA_ID)
        {
            CYREVIA.Framework.DataBase.SelectCommand lSelectCommand = new CYREVIA.Framework.DataBase.SelectCommand(QUERYVALIDATORACATIONS);
            lSelectCommand.Fields.Add("VA_ID", pVA_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
            System.Data.DataRow lRow = lSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // The row reaches ReflectRow unchecked, so the outcome for an id with no row depends
            // on ReturnDataRow and ReflectRow.
            this.ReflectRow(lRow);
        }

        public ValidatorActions(decimal pVA_ID, string pVA_DESC, string pVA_STATUS
                                        , DateTime pVA_REGDATE, string pVA_REGUSER)
        {
            this.Build(pVA_ID, pVA_DESC, pVA_STATUS, pVA_REGDATE, pVA_REGUSER);
        }

        public ValidatorActions()
        { }

        /// <summary>
        /// Sets only the id and description fields directly, skipping Build and BuildRow. Status,
        /// date and user stay at their defaults (null, DateTime.MinValue, null), and Update on such
        /// an object would pass those defaults as column values.
        /// </summary>
        public ValidatorActions(decimal pVA_ID, string pVA_DESC)
        {
            _VA_ID = pVA_ID;
            _VA_DESC = pVA_DESC;
        }

        //Build
        public void Build(decimal pVA_ID, string pVA_DESC, string pVA_STATUS, DateTime pVA_REGDATE, string pVA_REGUSER)
        {
            this.VA_ID = pVA_ID;
            this.VA_DESC = pVA_DESC;
            this.VA_STATUS = pVA_STATUS;
            this.VA_REGDATE = pVA_REGDATE;
            this.VA_REGUSER = pVA_REGUSER;

            // BuildRow gets the arguments in the column order of QUERYVALIDATORACATIONS.
            this.BuildRow(Row, pVA_ID, pVA_DESC, pVA_STATUS, pVA_REGDATE, pVA_REGUSER);
        }

        //Add
        public void Add()
        {
            try
            {
                // The new id replaces any VA_ID already set and stays on the object even if the
                // insert below fails.
                VA_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("VALIDATORACTIONS", "VA_ID");
                CYREVIA.Framework.DataBase.InsertCommand iCommand = new CYREVIA.Framework.DataBase.InsertCommand("VALIDATORACTIONS");
                iCommand.Fields.Add("VA_ID", this.VA_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                iCommand.Fields.Add("VA_DESC", this.VA_DESC, CYREVIA.Framework.DataBase.ItemType.String);
                iCommand.Fields.Add("VA_STATUS", this.VA_STATUS, CYREVIA.Framework.DataBase.ItemType.String);
                iCommand.Fields.Add("VA_REGDATE", this.VA_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
                iCommand.Fields.Add("VA_REGUSER", this.VA_REGUSER, CYREVIA.Framework.DataBase.ItemType.String);
                iCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Failures are wrapped in a plain Exception here, while Update wraps them in a
                // CYREVIAException.
                throw (new Exception("Erro ao inserir ação de validador", ex));
            }
        }
        //Edit
        public void Update()
        {
            try
            {
                // VA_ID is only the condition, never a set column, so an id changed on the object
                // selects a different row. VA_REGDATE and VA_REGUSER are overwritten from the
                // object.
                CYREVIA.Framework.DataBase.UpdateCommand uCommand = new CYREVIA.Framework.DataBase.UpdateCommand("VALIDATORACTIONS");
                uCommand.Fields.Add("VA_DESC", this.VA_DESC, CYREVIA.Framework.DataBase.ItemType.String);
                uCommand.Fields.Add("VA_STATUS", this.VA_STATUS, CYREVIA.Framework.DataBase.ItemType.String);
                uCommand.Fields.Add("VA_REGDATE", this.VA_REGDATE, CYREVIA.Framework.DataBase.ItemType.Date);
                uCommand.Fields.Add("VA_REGUSER", this.VA_REGUSER, CYREVIA.Framework.DataBase.ItemType.String);
                uCommand.Condition = "WHERE VA_ID = >>VA_ID";
                uCommand.Conditions.Add("VA_ID", VA_ID, CYREVIA.Framework.DataBase.ItemType.Decimal);
                uCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The original exception is kept as inner exception.
                throw (new Framework.Exceptions.CYREVIAException("Erro ao atualizar ação de validador", ex));
            }
        }


        #endregion
        #region Public Enums

        /// <summary>
        /// A single-member enum whose only member, Populate_Combo, matches the names of the two
        /// combo query constants.
        /// </summary>
        public enum SelectType
        {
            Populate_Combo
        }
        #endregion

        #region Properties

        /// <summary>
        /// Validator Action Id
        /// </summary>
        [Attributes.ReadOnly]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        [PrimaryKey]
        public decimal VA_ID
        {
            // VA_ID is the only key. It is used by the lookup constructor, by Update's condition
            // and as the NextValue column in Add.
            get
            {
                return this._VA_ID;
            }
            set
            {
                this._VA_ID = value;
            }
        }

        /// <summary>
        /// Validator Action Description
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string VA_DESC
        {
            get
            {
                return this._VA_DESC;
            }
            set
            {
                this._VA_DESC = value;
            }
        }

        /// <summary>
        /// Working status
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC","CODE")]
        public string VA_STATUS
        {
            get
            {
                return this._VA_STATUS;
            }
            set
            {
                this._VA_STATUS = value;
            }
        }

        /// <summary>
        /// Register Date
        /// </summary>
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [Hidden(false, true, true)]
        public DateTime VA_REGDATE
        {
            // This is DateTime.MinValue until set when the object came from the empty or the
            // two-value constructor.
            get
            {
                return this._VA_REGDATE;
            }
            set
            {
                this._VA_REGDATE = value;
            }
        }

        /// <summary>
        /// Register User
        /// </summary>
        [PropertyDetails("Usuário", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string VA_REGUSER
        {
            get
            {
                return this._VA_REGUSER;
            }
            set
            {
                this._VA_REGUSER = value;
            }
        }
        #endregion
    }
}
