/*
 * Maps one row of the REASONS table to an object whose attributes describe how auto-built forms
 * show each field. A reason is loaded by id through QUERYCONSTRUCTOR and copied in by ReflectRow,
 * built from values through Build, or created empty for a form to fill. Add assigns the next RE_ID
 * and inserts all columns, while Update rewrites every column except RE_ID, matching on it. Both
 * calls get their database from DataBase.Instance.CreateDatabase and rethrow failures as a new
 * Exception carrying the original as the inner exception.
 */
using System;
using System.Data;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    #region // Razão

    /// <summary>
    /// Reason record keyed by RE_ID, grouped by user type and reason type.
    /// </summary>
    [Serializable]
    [ClassDetails("Razão")]
    public sealed class Reason : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// The &gt;&gt;RE_ID placeholder is paired with the field named RE_ID that the id
        /// constructor adds before running the query.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT RE_ID, UT_ID, RT_ID, RE_DESC, RE_STATUS, RE_REGDATE, RE_REGUSER FROM REASONS WHERE RE_ID = >>RE_ID";

        #region // Campos privados

        /// <summary>
        /// The key and both foreign ids are decimal, matching the ItemType.Decimal used for them in
        /// every command below.
        /// </summary>
        private decimal _RE_ID;
        private decimal _RT_ID;
        private string _RE_DESC;
        private string _RE_STATUS;
        private System.DateTime _RE_REGDATE;
        private string _RE_REGUSER;
        private decimal _UT_ID;

        #endregion

        #region // Construtores

        /// <summary>
        /// Value order must match QUERYCONSTRUCTOR's columns: RE_ID, UT_ID, RT_ID, then the rest.
        /// </summary>
        public void Build(decimal pRe_id, decimal pUt_id, decimal pRt_id, string pRe_desc, string pRe_status, System.DateTime pRe_regdate, string pRe_reguser)
        {
            this.RE_ID = pRe_id;
            this.UT_ID = pUt_id;
            this.RT_ID = pRt_id;
            this.RE_DESC = pRe_desc;
            this.RE_STATUS = pRe_status;
            this.RE_REGDATE = pRe_regdate;
            this.RE_REGUSER = pRe_reguser;

            // The row gets the same values just set on the properties, so the properties and the
            // backing Row hold the same data after Build.
            this.BuildRow(this.Row, new object[] { pRe_id, pUt_id, pRt_id, pRe_desc, pRe_status, pRe_regdate, pRe_reguser });
        }

        /// <summary>
        /// Builds a full reason from values without touching the database.
        /// </summary>
        public Reason(decimal pRe_id, decimal pUt_id, decimal pRt_id, string pRe_desc, string pRe_status, System.DateTime pRe_regdate, string pRe_reguser)
        {
            this.Build(pRe_id, pUt_id, pRt_id, pRe_desc, pRe_status, pRe_regdate, pRe_reguser);
        }

        /// <summary>
        /// Reads the reason with the given id and copies the returned row into the properties.
        /// </summary>
        public Reason(decimal pRe_id)
        {
            #region // CAMPOS

            SelectCommand xSelectComm = new SelectCommand(QUERYCONSTRUCTOR);

            // The id is passed typed as Decimal to match the decimal key column.
            xSelectComm.Fields.Add("RE_ID", pRe_id, ItemType.Decimal);

            DataRow dr = xSelectComm.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(dr);

            #endregion
        }

        /// <summary>
        /// Empty reason for forms to fill before Add.
        /// </summary>
        public Reason()
        {
        }

        #endregion

        #region // Metodos de instancia

        /// <summary>
        /// Matches on RE_ID and writes the user type and reason type with the other fields.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand xUpdateComm = new UpdateCommand("REASONS");

                xUpdateComm.Fields.Add("UT_ID", this.UT_ID, ItemType.Decimal);
                xUpdateComm.Fields.Add("RT_ID", this.RT_ID, ItemType.Decimal);
                xUpdateComm.Fields.Add("RE_DESC", this.RE_DESC, ItemType.String);
                xUpdateComm.Fields.Add("RE_STATUS", this.RE_STATUS, ItemType.String);
                xUpdateComm.Fields.Add("RE_REGDATE", this.RE_REGDATE, ItemType.Date);
                xUpdateComm.Fields.Add("RE_REGUSER", this.RE_REGUSER, ItemType.String);

                // The <<RE_ID marker is filled from the Conditions entry below rather than from
                // Fields, so RE_ID is used only to find the row and is never written.
                xUpdateComm.Condition = " WHERE RE_ID = <<RE_ID";

                xUpdateComm.Conditions.Add("RE_ID", this.RE_ID, ItemType.Decimal);

                // Runs without a transaction, so the write is not grouped with other changes.
                xUpdateComm.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // The message is fixed, so the actual cause is only found in the inner exception.
                throw new Exception("Erro ao atualizar uma Razão", ex);
            }
        }

        /// <summary>
        /// Assigns a new id as max plus one, then inserts; two concurrent adds can read the same
        /// max and collide on the key.
        /// </summary>
        public void Add()
        {
            try
            {
                // The id is set on the object before the insert, so it keeps the new value even if
                // the insert fails.
                this.RE_ID = DataBase.Max.NextValue("REASONS", "RE_ID");

                // All seven columns are inserted, including the RE_ID assigned just above.
                InsertCommand xInsertComm = new InsertCommand("REASONS");

                xInsertComm.Fields.Add("RE_ID", this.RE_ID, ItemType.Decimal);
                xInsertComm.Fields.Add("UT_ID", this.UT_ID, ItemType.Decimal);
                xInsertComm.Fields.Add("RT_ID", this.RT_ID, ItemType.Decimal);
                xInsertComm.Fields.Add("RE_DESC", this.RE_DESC, ItemType.String);
                xInsertComm.Fields.Add("RE_STATUS", this.RE_STATUS, ItemType.String);
                xInsertComm.Fields.Add("RE_REGDATE", this.RE_REGDATE, ItemType.Date);
                xInsertComm.Fields.Add("RE_REGUSER", this.RE_REGUSER, ItemType.String);

                xInsertComm.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // As in Update, the original exception is kept as the inner exception.
                throw new Exception("Erro ao inserir uma Razão", ex);
            }
        }

        #endregion

        #region // Propriedades

        /// <summary>
        /// The key is hidden and read-only on forms because Add assigns it, not the user.
        /// </summary>
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden()]
        [CYREVIA.Mercury.Library.Attributes.ReadOnly]
        public decimal RE_ID
        {
            get { return _RE_ID; }
            set { _RE_ID = value; }
        }

        /// <summary>
        /// Required on forms and picked from a combo box filled by UserTypeCollection, showing
        /// UT_DESC and storing UT_ID.
        /// </summary>
        [Required]
        [PropertyDetails("Tipo Usuário", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.UserTypeCollection", "UT_DESC", "UT_ID")]
        public decimal UT_ID
        {
            get { return _UT_ID; }
            set { _UT_ID = value; }
        }


        /// <summary>
        /// Picked the same way from ReasonTypesCollection, showing RT_DESC and storing RT_ID.
        /// </summary>
        [Required]
        [PropertyDetails("Tipo de Razão", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ReasonTypesCollection", "RT_DESC", "RT_ID")]
        public decimal RT_ID
        {
            get { return _RT_ID; }
            set { _RT_ID = value; }
        }

        /// <summary>
        /// UniLine gives the description a single line on the form, limited to 30 characters.
        /// </summary>
        [UniLine()]
        [Required]
        [PropertyDetails("Descrição", VarType.String, 30)]
        public string RE_DESC
        {
            get { return _RE_DESC; }
            set { _RE_DESC = value; }
        }

        /// <summary>
        /// A one-character status picked from BaseStatusCollection, showing DESC and storing CODE.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]        
        public string RE_STATUS
        {
            get { return _RE_STATUS; }
            set { _RE_STATUS = value; }
        }

        /// <summary>
        /// Hidden(false, true) together with the REGDATE default lets forms fill the registration
        /// date without user input.
        /// </summary>
        [Hidden(false, true)]
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        public System.DateTime RE_REGDATE
        {
            get { return _RE_REGDATE; }
            set { _RE_REGDATE = value; }
        }
        /// <summary>
        /// Filled from the REGUSER default and hidden the same way as the registration date.
        /// </summary>
        [Hidden(false, true)]        
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        public string RE_REGUSER
        {
            get { return _RE_REGUSER; }
            set { _RE_REGUSER = value; }
        }
        #endregion
    }
    #endregion
}
