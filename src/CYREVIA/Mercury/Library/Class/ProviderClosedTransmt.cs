/*
 * Maps one row of the PROVIDERCLOSEDTRANSMT table to an object that can be loaded by id, filled in
 * memory, inserted or updated. Loading runs the select query with the id bound to its marker and
 * passes the resulting row to ReflectRow. Build sets every property and then BuildRow mirrors the
 * same values into the base class row. Add draws a new id from the PCTM_ID sequence before
 * inserting, and Update writes the stored columns back to the row whose id matches PCTM_ID. Both
 * persist calls open a database through lib.DataBase.Instance and wrap failures in
 * CYREVIAException.
 */
using System;
using System.Data;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.DataBase;
using lib = CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using libdb = CYREVIA.Mercury.Library.DataBase;
using libbase = CYREVIA.Mercury.Library.Base;

using CYREVIA.Mercury.Library.Class;


namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Each instance stands for one table row, identified by PCTM_ID.
    /// </summary>
    [ClassDetails("Descrição para Providerclosedtransmt ")]
    [Serializable()]
    public sealed class ProviderClosedTransmt : libbase.Object
    {
        #region Attributes

        /// <summary>
        /// Backing fields, one per column of the select query; the properties below read and write
        /// them with no checks.
        /// </summary>
        private decimal _PCTM_ID;
        private DateTime _PCTM_INITVIG;
        private DateTime _PCTM_ENDVIG;
        private decimal _SP_ID;
        private DateTime _PCTM_REGDATE;
        private string _PCTM_REGUSER;
        private string _PCTM_STATUS;
        private decimal _PRV_ID;

        #endregion

        /// <summary>
        /// The &gt;&gt;PCTM_ID marker is bound to the value added under the name PCTM_ID in the id
        /// constructor. The column order here is the same order Build passes to BuildRow.
        /// </summary>
        public static string QUERYPROVIDERCLOSEDTRANSMT = "SELECT PCTM_ID," +
                                                                "PCTM_INITVIG," +
                                                                "PCTM_ENDVIG," +
                                                                "SP_ID," +
                                                                "PCTM_REGDATE," +
                                                                "PCTM_REGUSER," +
                                                                "PCTM_STATUS, " +
                                                                "PRV_ID" +
                                                       " FROM PROVIDERCLOSEDTRANSMT " +
                                                      "WHERE pctm_id = >>PCTM_ID ";

        #region Constructors

        /// <summary>
        /// Loads the stored row for this id through a freshly created database and hands it to
        /// ReflectRow to fill the object.
        /// </summary>
        public ProviderClosedTransmt(decimal PCTM_ID)
        {
            SelectCommand cmd = new SelectCommand(QUERYPROVIDERCLOSEDTRANSMT);
            cmd.Fields.Add("PCTM_ID", PCTM_ID, ItemType.Integer);

           	DataRow dr = cmd.ReturnDataRow(libdb.Instance.CreateDatabase());

            ReflectRow(dr);
        }

        /// <summary>
        /// Empty object, to be filled through the properties or Build before Add.
        /// </summary>
        public ProviderClosedTransmt()
        {
        }

        /// <summary>
        /// Same as calling Build on an empty object.
        /// </summary>
        public ProviderClosedTransmt(decimal PCTM_ID, DateTime PCTM_INITVIG, DateTime PCTM_ENDVIG, decimal SP_ID, DateTime PCTM_REGDATE, String PCTM_REGUSER, String PCTM_STATUS, decimal PRV_ID)
        {
            Build(PCTM_ID, PCTM_INITVIG, PCTM_ENDVIG, SP_ID, PCTM_REGDATE, PCTM_REGUSER, PCTM_STATUS, PRV_ID);
        }

        public void Build(decimal PCTM_ID, DateTime PCTM_INITVIG, DateTime PCTM_ENDVIG, decimal SP_ID, DateTime PCTM_REGDATE, String PCTM_REGUSER, String PCTM_STATUS, decimal PRV_ID)
        {
            this.PCTM_ID = PCTM_ID;
            this.PCTM_INITVIG = PCTM_INITVIG;
            this.PCTM_ENDVIG = PCTM_ENDVIG;
            this.SP_ID = SP_ID;
            this.PCTM_REGDATE = PCTM_REGDATE;
            this.PCTM_REGUSER = PCTM_REGUSER;
            this.PCTM_STATUS = PCTM_STATUS;
            this.PRV_ID = PRV_ID;

            // BuildRow receives the values in the same order as the select columns. Placing a new
            // column at the same position in both keeps them aligned.
            BuildRow(this.Row, new object[] { PCTM_ID, PCTM_INITVIG, PCTM_ENDVIG, SP_ID, PCTM_REGDATE, PCTM_REGUSER, PCTM_STATUS, PRV_ID });

        }
        #endregion

        #region public methods

        public void Add()
        {
            // The id is drawn outside the try block, so a sequence failure reaches the caller
            // unwrapped. It is written to the field directly, and Add replaces any id set earlier.
            this._PCTM_ID = Sequence.NextValue("PCTM_ID");

            try
            {
                InsertCommand cmd = new InsertCommand("PROVIDERCLOSEDTRANSMT");
                // Each field gets the column name, the current property value and the ItemType the
                // command uses for it; the decimal id columns go as Integer.
                cmd.Fields.Add("PCTM_ID", PCTM_ID, ItemType.Integer);
                cmd.Fields.Add("PCTM_INITVIG", PCTM_INITVIG, ItemType.Date);
                cmd.Fields.Add("PCTM_ENDVIG", PCTM_ENDVIG, ItemType.Date);
                cmd.Fields.Add("SP_ID", SP_ID, ItemType.Integer);
                cmd.Fields.Add("PCTM_REGDATE", PCTM_REGDATE, ItemType.Date);
                cmd.Fields.Add("PCTM_REGUSER", PCTM_REGUSER, ItemType.String);
                cmd.Fields.Add("PCTM_STATUS", PCTM_STATUS, ItemType.String);
                cmd.Fields.Add("PRV_ID", PRV_ID, ItemType.Integer);
                // Any failure while building or running the insert is rethrown as
                // CYREVIAException, with the original error kept as the inner exception.
                cmd.Execute(lib.DataBase.Instance.CreateDatabase());

            }
            catch (Exception exp)
            {
                throw new CYREVIAException("Erro ao inserir", exp);
            }
        }

        public void Update()
        {
            try
            {
                // PCTM_ID only selects the row and is not written. PRV_ID is not among the updated
                // columns, so it keeps its stored value.
                UpdateCommand cmd = new UpdateCommand("PROVIDERCLOSEDTRANSMT");
                cmd.Fields.Add("PCTM_INITVIG", PCTM_INITVIG, ItemType.Date);
                cmd.Fields.Add("PCTM_ENDVIG", PCTM_ENDVIG, ItemType.Date);
                cmd.Fields.Add("SP_ID", SP_ID, ItemType.Integer);
                cmd.Fields.Add("PCTM_REGDATE", PCTM_REGDATE, ItemType.Date);
                cmd.Fields.Add("PCTM_REGUSER", PCTM_REGUSER, ItemType.String);
                cmd.Fields.Add("PCTM_STATUS", PCTM_STATUS, ItemType.String);
                cmd.Conditions.Add("PCTM_ID", PCTM_ID, ItemType.Integer);
				// The <<PCTM_ID marker pairs with the condition added just above under the same
				// name.
				cmd.Condition = "WHERE PCTM_ID = <<PCTM_ID";
                cmd.Execute(lib.DataBase.Instance.CreateDatabase());

            }
            catch (Exception exp)
            {
                throw new CYREVIAException("Erro ao atualizar", exp);
            }
        }
        #endregion

        #region Properties


        /// <summary>
        /// Marked as primary key and read-only; Add overwrites whatever value was set here before
        /// the insert.
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        [Hidden(false, false, true)]
        [ReadOnly]
        public decimal PCTM_ID
        {
            get { return this._PCTM_ID; }
            set
            {
                this._PCTM_ID = value;
            }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime PCTM_INITVIG
        {
            get { return this._PCTM_INITVIG; }
            set
            {
                this._PCTM_INITVIG = value;
            }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.DateTime, -1)]
        public DateTime PCTM_ENDVIG
        {
            get { return this._PCTM_ENDVIG; }
            set
            {
                this._PCTM_ENDVIG = value;
            }
        }

        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal SP_ID
        {
            get { return this._SP_ID; }
            set
            {
                this._SP_ID = value;
            }
        }

		[PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
		public decimal PRV_ID
        {
            get { return this._PRV_ID; }
            set
            {
                this._PRV_ID = value;
            }
        }

		/// <summary>
		/// The DefaultValue attribute carries the marker REGDATE rather than a date; the
		/// registration user below carries REGUSER the same way.
		/// </summary>
		[PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
		[System.ComponentModel.DefaultValue("REGDATE")]
		[Hidden(false, true, true)]
        public DateTime PCTM_REGDATE
        {
            get { return this._PCTM_REGDATE; }
            set
            {
                this._PCTM_REGDATE = value;
            }
        }

		[PropertyDetails("Usuário", VarType.String, 20)]
		[System.ComponentModel.DefaultValue("REGUSER")]
		[Hidden(false, true, true)]
        public string PCTM_REGUSER
        {
            get { return this._PCTM_REGUSER; }
            set
            {
                this._PCTM_REGUSER = value;
            }
        }

		/// <summary>
		/// The status attribute names BaseStatusCollection and its DESC and CODE columns for the
		/// combo box, with a length of one character.
		/// </summary>
		[PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
		public string PCTM_STATUS
        {
            get { return this._PCTM_STATUS; }
            set
            {
                this._PCTM_STATUS = value;
            }
        }
        #endregion

    }
}
