/*
 * Maps one row of the REASONS table, keyed by RE_ID, onto an object and writes it back. The
 * one-argument constructor loads the row through QUERYCONSTRUCTOR and ReflectRow. The
 * seven-argument constructor goes through Build, which sets the properties and forwards the same
 * values to BuildRow. Add takes a new RE_ID from Max.NextValue before inserting, replacing any id
 * the object held, and Update rewrites every other column of the row whose RE_ID matches. Both
 * wrap failures in a plain Exception, with the cause as inner exception.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.DataBase;
using System;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [ClassDetails("Motivos")]

    public sealed class Motive : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Single-row lookup by RE_ID. The &gt;&gt;RE_ID marker is filled from the Fields entry of
        /// the same name added in the constructor.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"SELECT RE_ID, RT_ID, RE_DESC, RE_SHORTDESC, RE_STATUS, RE_REGDATE, RE_REGUSER FROM REASONS WHERE RE_ID = >>RE_ID";

        private decimal _RE_ID;
        private decimal _RT_ID;
        private string _RE_DESC;
        private string _RE_SHORTDESC;
        private string _RE_STATUS;
        private DateTime _RE_REGDATE;
        private string _RE_REGUSER;

        public void Build(decimal pRe_id, decimal pRt_id, string pRe_desc, string pRe_shortdesc
                        , string pRe_status, DateTime pRe_regdate, string pRe_reguser)
        {
            RE_ID = pRe_id;
            RT_ID = pRt_id;
            RE_DESC = pRe_desc;
            RE_SHORTDESC = pRe_shortdesc;
            RE_STATUS = pRe_status;
            RE_REGDATE = pRe_regdate;
            RE_REGUSER = pRe_reguser;

            // BuildRow receives exactly the values just assigned to the properties, in the column
            // order of QUERYCONSTRUCTOR.
            this.BuildRow(Row, pRe_id, pRt_id, pRe_desc, pRe_shortdesc, pRe_status, pRe_regdate, pRe_reguser);
        }

        public Motive(decimal pRe_id, decimal pRt_id, string pRe_desc, string pRe_shortdesc
                        , string pRe_status, DateTime pRe_regdate, string pRe_reguser)
        {
            this.Build(pRe_id, pRt_id, pRe_desc, pRe_shortdesc, pRe_status, pRe_regdate, pRe_reguser);
        }

        public Motive(decimal pRe_id)
        {
            SelectCommand lSelectCommand = new SelectCommand(QUERYCONSTRUCTOR);
            lSelectCommand.Fields.Add("RE_ID", pRe_id, ItemType.Decimal);

            // The result goes to ReflectRow without a null check, so what happens when no REASONS
            // row has this id depends on those two calls.
            System.Data.DataRow lRow = lSelectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(lRow);
        }

        /// <summary>
        /// Leaves every field at its default, for callers that fill the properties before calling
        /// Add.
        /// </summary>
        public Motive()
        { }

        /// <summary>
        /// Every column except RE_ID is overwritten from the properties. That includes RE_REGDATE
        /// and RE_REGUSER, which take whatever the object holds at call time.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand uCommand = new UpdateCommand("REASONS");
                uCommand.Fields.Add("RT_ID", RT_ID, ItemType.String);
                uCommand.Fields.Add("RE_DESC", RE_DESC, ItemType.String);
                uCommand.Fields.Add("RE_SHORTDESC", RE_SHORTDESC, ItemType.String);
                uCommand.Fields.Add("RE_STATUS", RE_STATUS, ItemType.String);
                uCommand.Fields.Add("RE_REGDATE", RE_REGDATE, ItemType.Date);
                uCommand.Fields.Add("RE_REGUSER", RE_REGUSER, ItemType.String);
                uCommand.Condition = " WHERE RE_ID = <<RE_ID";
                uCommand.Conditions.Add("RE_ID", RE_ID, ItemType.Decimal);
                uCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception loEx)
            {
                // The cause is kept as inner exception. Unlike AppsXDeviceTypesXValidatorActions,
                // the wrapper here is a plain Exception, not CYREVIAException.
                throw new Exception("Erro ao atualizar Motivo", loEx);
            }
        }

        public void Add()
        {
            try
            {
                // The id is drawn from REASONS.RE_ID before the insert, replacing any RE_ID
                // already on the object. The new id stays on the object afterwards, even if the
                // insert below throws.
                RE_ID = CYREVIA.Mercury.Library.DataBase.Max.NextValue("REASONS", "RE_ID");
                InsertCommand iCommand = new InsertCommand("REASONS");
                iCommand.Fields.Add("RE_ID", RE_ID, ItemType.Decimal);
                // UT_ID is written as the constant 1 and has no property; it is the one insert
                // field passed without an ItemType.
                iCommand.Fields.Add("UT_ID", 1);
                iCommand.Fields.Add("RT_ID", RT_ID, ItemType.Decimal);
                iCommand.Fields.Add("RE_DESC", RE_DESC, ItemType.String);
                iCommand.Fields.Add("RE_SHORTDESC", RE_SHORTDESC, ItemType.String);
                iCommand.Fields.Add("RE_STATUS", RE_STATUS, ItemType.String);
                iCommand.Fields.Add("RE_REGDATE", RE_REGDATE, ItemType.Date);
                iCommand.Fields.Add("RE_REGUSER", RE_REGUSER, ItemType.String);
                iCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception loEx)
            {
                throw new Exception("Erro ao inserir Motivo", loEx);
            }
        }

        #region Propriedades

        /// <summary>
        /// Reason Id
        /// </summary>
        [PrimaryKey]
        [Attributes.ReadOnly]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Hidden(false, false, true)]
        public decimal RE_ID
        {
            // RE_ID is the only key: the constructor, Update's condition and Add's NextValue call
            // all use this column.
            get
            {
                return this._RE_ID;
            }
            set
            {
                this._RE_ID = value;
            }
        }
        /// <summary>
        /// Reason Description
        /// </summary>
        [PropertyDetails("Descrição", VarType.String, 30)]
        [UniLine]
        [Required]
        public string RE_DESC
        {
            // Neither [Required] nor the length in PropertyDetails is checked by this class; Add
            // and Update send the value as it is.
            get
            {
                return this._RE_DESC;
            }
            set
            {
                this._RE_DESC = value;
            }
        }

        /// <summary>
        /// Reason Short Description
        /// </summary>
        [Required]
        [UniLine]
        [PropertyDetails("Descrição Curta", VarType.String, 15)]
        public string RE_SHORTDESC
        {
            get
            {
                return this._RE_SHORTDESC;
            }
            set
            {
                this._RE_SHORTDESC = value;
            }
        }

        /// <summary>
        /// Reason Type
        /// </summary>
        [PropertyDetails("Tipo de Motivo", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ReasonTypesCollection", "RT_DESC", "RT_ID")]
        [Required]
        public decimal RT_ID
        {
            get
            {
                return this._RT_ID;
            }
            set
            {
                this._RT_ID = value;
            }
        }

        /// <summary>
        /// Working status
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string RE_STATUS
        {
            get
            {
                return this._RE_STATUS;
            }
            set
            {
                this._RE_STATUS = value;
            }
        }

        /// <summary>
        /// Register Date
        /// </summary>
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [Hidden(false, true,true)]
        public DateTime RE_REGDATE
        {
            // On an object made by the empty constructor, this is DateTime.MinValue until it is
            // set.
            get
            {
                return this._RE_REGDATE;
            }
            set
            {
                this._RE_REGDATE = value;
            }
        }
        /// <summary>
        /// Register User
        /// </summary>
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        public string RE_REGUSER
        {
            get
            {
                return this._RE_REGUSER;
            }
            set
            {
                this._RE_REGUSER = value;
            }
        }
        #endregion
    }
}
