/*
 * Maps one row of LINEINTEGTIMELIMITS onto a serializable object that can be loaded by id, filled
 * in memory, inserted or updated. Loading runs a parameterised select and hands the row to the
 * base class. Build fills both the properties and the base Row. Add and Update read only the
 * properties, so values set through the setters after Build are what reach the database. Each
 * database call asks CreateDatabase for its own database object, and any failure in Add or Update
 * comes back wrapped in a generic exception.
 */
using System;
using System.Data;
using System.ComponentModel;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Framework.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Integration time-limit definition keyed by LIT_ID.
    /// </summary>
    [Serializable(), CYREVIA.Mercury.Library.Attributes.ClassDetails("Intg.Limites de Tempos")]
    public sealed class LineIntegTimeLimits : Base.Object
    {
        /// <summary>
        /// No status filter: inactive definitions load as well.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT LIT_ID,LIT_DESC,LIT_BINID,LIT_STATUS,LIT_REGDATE,LIT_REGUSER FROM LINEINTEGTIMELIMITS WHERE lit_id = >>LIT_ID";

        /// <summary>
        /// Backing fields for the six columns, declared in the same order as the select list and
        /// the Build array.
        /// </summary>
        private decimal _LIT_ID;
        private string _LIT_DESC;
        private decimal _LIT_BINID;
        private string _LIT_STATUS;
        private DateTime _LIT_REGDATE;
        private string _LIT_REGUSER;

        /// <summary>
        /// Loads by id and maps the row onto the properties through ReflectRow in the base class.
        /// </summary>
        public LineIntegTimeLimits(decimal pLit_id)
        {
            // The field added next is named LIT_ID to match the >>LIT_ID placeholder in the query
            // text.
            SelectCommand lSelect = new SelectCommand(QUERYCONSTRUCTOR);
            lSelect.Fields.Add("LIT_ID", pLit_id, ItemType.Numeric);
            // The database object is created just for this select and is not kept on the instance.
            DataRow lRow = lSelect.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }

        /// <summary>
        /// Runs no query: the values are only copied into memory, and nothing is saved until Add or
        /// Update is called.
        /// </summary>
        public LineIntegTimeLimits(decimal pLit_id, string pLit_desc, decimal pLit_binid,
                                       string pLit_status, DateTime pLit_regdate, string pLit_reguser)
        {
            Build(pLit_id, pLit_desc, pLit_binid, pLit_status, pLit_regdate, pLit_reguser);
        }

        /// <summary>
        /// Leaves ids at zero, strings null and dates at DateTime.MinValue until the properties are
        /// set.
        /// </summary>
        public LineIntegTimeLimits()
        {
        }

        /// <summary>
        /// The array order must follow the base Row's column order, the same as the select list.
        /// </summary>
        public void Build(decimal pLit_id, string pLit_desc, decimal pLit_binid,
                                       string pLit_status, DateTime pLit_regdate, string pLit_reguser)
        {
            // The properties are what Add and Update send, so this step must run as well as
            // BuildRow.
            this.LIT_ID = pLit_id;
            this.LIT_DESC = pLit_desc;
            this.LIT_BINID = pLit_binid;
            this.LIT_STATUS = pLit_status;
            this.LIT_REGDATE = pLit_regdate;
            this.LIT_REGUSER = pLit_reguser;

            // The row is built from the parameters, which hold the same values just given to the
            // properties.
            BuildRow(this.Row, new object[] { pLit_id, pLit_desc, pLit_binid, pLit_status, pLit_regdate, pLit_reguser });
        }

        /// <summary>
        /// Takes the next id as max plus one before the insert; two Adds at once can get the same
        /// id, and the insert would then fail on the key.
        /// </summary>
        public void Add()
        {
            // The id lookup is inside the try, so a failure there comes back wrapped just like a
            // failed insert.
            try
            {
                // Whatever LIT_ID was set by the caller is overwritten here.
                LIT_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("LINEINTEGTIMELIMITS", "LIT_ID");
                InsertCommand lInsert = new InsertCommand("LINEINTEGTIMELIMITS");
                // The object keeps the id it was inserted with, so a later Update on the same
                // instance targets the new row.
                lInsert.Fields.Add("LIT_ID", LIT_ID, ItemType.Numeric);
                lInsert.Fields.Add("LIT_DESC", LIT_DESC, ItemType.String);
                lInsert.Fields.Add("LIT_BINID", LIT_BINID, ItemType.Numeric);
                lInsert.Fields.Add("LIT_STATUS", LIT_STATUS, ItemType.String);
                // A date never set goes out as DateTime.MinValue, not as null.
                lInsert.Fields.Add("LIT_REGDATE", LIT_REGDATE, ItemType.Date);
                lInsert.Fields.Add("LIT_REGUSER", LIT_REGUSER, ItemType.String);
                lInsert.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception lException)
            {
                // The inner exception holds the real database error.
                throw new Exception("Erro ao atualizar", lException);
            }
        }

        /// <summary>
        /// Overwrites every column, so unset properties are written as null or default values.
        /// </summary>
        public void Update()
        {
            try
            {
                // LIT_ID is not among the written columns; it only picks the row through the
                // condition below.
                UpdateCommand lUpdate = new UpdateCommand("LINEINTEGTIMELIMITS");
                lUpdate.Fields.Add("LIT_DESC", LIT_DESC, ItemType.String);
                lUpdate.Fields.Add("LIT_BINID", LIT_BINID, ItemType.Numeric);
                lUpdate.Fields.Add("LIT_STATUS", LIT_STATUS, ItemType.String);
                lUpdate.Fields.Add("LIT_REGDATE", LIT_REGDATE, ItemType.Date);
                lUpdate.Fields.Add("LIT_REGUSER", LIT_REGUSER, ItemType.String);
                // The <<LIT_ID placeholder is filled by the condition entry of the same name on
                // the next line.
                lUpdate.Condition = " WHERE LIT_ID = <<LIT_ID";
                lUpdate.Conditions.Add("LIT_ID", LIT_ID, ItemType.Numeric);
                lUpdate.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception lException)
            {
                // The error text says insert although this is an update; the inner exception holds
                // the real cause.
                throw new Exception("Erro ao inserir", lException);
            }
        }


        /// <summary>
        /// The setter is public despite the ReadOnly attribute, because Build and Add assign it.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PrimaryKey(), CYREVIA.Mercury.Library.Attributes.PropertyDetails("Id", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1), CYREVIA.Mercury.Library.Attributes.ReadOnly(), CYREVIA.Mercury.Library.Attributes.Hidden(false, false, true)]
        public decimal LIT_ID
        {
            get { return this._LIT_ID; }
            set { this._LIT_ID = value; }
        }

        /// <summary>
        /// Add and Update do not check this attribute or the length of 30 themselves.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.Required()]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Descrição", CYREVIA.Mercury.Library.Attributes.VarType.String, 30)]
        public string LIT_DESC
        {
            get { return this._LIT_DESC; }
            set { this._LIT_DESC = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Bin", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.Bit)]
        public decimal LIT_BINID
        {
            get { return this._LIT_BINID; }
            set { this._LIT_BINID = value; }
        }

        /// <summary>
        /// One character long, with its choices listed by BaseStatusCollection.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", CYREVIA.Mercury.Library.Attributes.VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LIT_STATUS
        {
            get { return this._LIT_STATUS; }
            set { this._LIT_STATUS = value; }
        }

        /// <summary>
        /// Add and Update write this value as it stands; neither method sets the date itself.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date), CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true), System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime LIT_REGDATE
        {
            get { return this._LIT_REGDATE; }
            set { this._LIT_REGDATE = value; }
        }

        /// <summary>
        /// As with LIT_REGDATE, the user is written only from what the caller set.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true), System.ComponentModel.DefaultValue("REGUSER"), CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário", CYREVIA.Mercury.Library.Attributes.VarType.String, 20)]
        public string LIT_REGUSER
        {
            get { return this._LIT_REGUSER; }
            set { this._LIT_REGUSER = value; }
        }
    }
}
