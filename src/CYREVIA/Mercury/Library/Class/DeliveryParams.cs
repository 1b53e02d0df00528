/*
 * Maps one row of the DELIVERYPARAMS table onto an object with one property per column. Each row
 * is a named decimal value kept under a delivery type id (DLT_ID) and a parameter id (DLP_ID). An
 * instance can be loaded from the database by DLT_ID, built from explicit values through Build, or
 * left empty. Add inserts the current property values as a new row, and Update rewrites the row
 * matched by both ids; each call opens its own database through DataBase.Instance. Build also
 * passes the same values to the base class's BuildRow together with its Row.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Deliveryparams 
    /// </summary>
    [ClassDetails("Descrição para Deliveryparams ")]
    [Serializable]
    public sealed class DeliveryParams : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// The &gt;&gt;DLT_ID marker pairs with the DLT_ID entry that the loading constructor adds
        /// to the command's Fields. The filter is on DLT_ID alone, so a delivery type with several
        /// parameters matches more than one row.
        /// </summary>
        private const string QUERYCONSTRUCTOR = "SELECT DLT_ID,DLP_ID,DLP_NAME,DLP_VALUE,DLP_REGDATE,DLP_REGUSER FROM DELIVERYPARAMS WHERE DLT_ID = >>DLT_ID";

        /// <summary>
        /// These backing stores are read and written only through the column properties below;
        /// Build also goes through those properties.
        /// </summary>
        private decimal _DLT_ID;
        private decimal _DLP_ID;
        private string _DLP_NAME;
        private decimal _DLP_VALUE;
        private DateTime _DLP_REGDATE;
        private string _DLP_REGUSER;

        /// <summary>
        /// Builds the select, binds dlt_id, reads a single DataRow from a newly created database
        /// and hands it to the base class's ReflectRow. No DLP_ID is passed, so this constructor
        /// cannot ask for one particular parameter of a type.
        /// </summary>
        public DeliveryParams(decimal dlt_id)
        {
            SelectCommand gComando = new SelectCommand(QUERYCONSTRUCTOR);
            gComando.Fields.Add("DLT_ID", dlt_id);
            DataRow row = gComando.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(row);
        }

        /// <summary>
        /// Leaves every field at its default: 0 for the decimals, null for the strings and
        /// DateTime.MinValue for the date. An untouched instance passed to Add would insert exactly
        /// these values.
        /// </summary>
        public DeliveryParams()
        {
        }

        public DeliveryParams(decimal dlt_id, decimal dlp_id, string dlp_name, decimal dlp_value, DateTime dlp_regdate, string dlp_reguser)
        {
            this.Build(dlt_id, dlp_id, dlp_name, dlp_value, dlp_regdate, dlp_reguser);
        }

        #region Métodos Construtor da classe
        /// <summary>
        /// Assigns each property, then sends the same six values to BuildRow with the base Row.
        /// They go in the column order of QUERYCONSTRUCTOR (DLT_ID, DLP_ID, DLP_NAME, DLP_VALUE,
        /// DLP_REGDATE, DLP_REGUSER), so put a new column at the same position in both lists.
        /// </summary>
        public void Build(decimal dlt_id, decimal dlp_id, string dlp_name, decimal dlp_value, DateTime dlp_regdate, string dlp_reguser)
        {
            DLT_ID = dlt_id;
            DLP_ID = dlp_id;
            DLP_NAME = dlp_name;
            DLP_VALUE = dlp_value;
            DLP_REGDATE = dlp_regdate;
            DLP_REGUSER = dlp_reguser;

            object[] buildArr = {
					dlt_id,
					dlp_id,
					dlp_name,
					dlp_value,
					dlp_regdate,
					dlp_reguser
								};
            this.BuildRow(this.Row, buildArr);
        }
        #endregion

        #region Métodos envolvendo Crud

        /// <summary>
        /// Adiciona os dados da tabela na base.
        /// </summary>
        public void Add()
        {
            // Every column is sent, key pair included, straight from the current properties, so an
            // unset key is inserted as 0. The insert runs on a database created here, outside any
            // transaction the caller holds.
            try
            {
                InsertCommand gComando = new InsertCommand("DELIVERYPARAMS");
                gComando.Fields.Add("DLT_ID", this.DLT_ID);
                gComando.Fields.Add("DLP_ID", this.DLP_ID);
                gComando.Fields.Add("DLP_NAME", this.DLP_NAME);
                gComando.Fields.Add("DLP_VALUE", this.DLP_VALUE);
                gComando.Fields.Add("DLP_REGDATE", this.DLP_REGDATE);
                gComando.Fields.Add("DLP_REGUSER", this.DLP_REGUSER);
                gComando.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure, whether from building the command or from the database, is rethrown
                // as a plain System.Exception, with the original kept as InnerException.
                throw new Exception("Erro ao atualizar", ex);
            }
        }
        ///<summary>
        ///		Atualiza os dados da tabela na base.
        ///</summary>
        public void Update()
        {
            // DLT_ID is not in Fields and serves only in the condition, so an update cannot move a
            // parameter to another delivery type.
            try
            {
                UpdateCommand gComando = new UpdateCommand("DELIVERYPARAMS");
                // DLP_ID is among the updated fields, and with DLT_ID it also selects the row.
                gComando.Fields.Add("DLP_ID", this.DLP_ID);
                gComando.Fields.Add("DLP_NAME", this.DLP_NAME);
                gComando.Fields.Add("DLP_VALUE", this.DLP_VALUE);
                gComando.Fields.Add("DLP_REGDATE", this.DLP_REGDATE);
                gComando.Fields.Add("DLP_REGUSER", this.DLP_REGUSER);

                // The condition uses the << placeholder form, as the other classes do.
                gComando.Condition = "WHERE DLT_ID = <<DLT_ID AND DLP_ID = <<DLP_ID";
                // Only this parameter row of the delivery type gets the name and value.
                gComando.Conditions.Add("DLT_ID", this.DLT_ID);
                gComando.Conditions.Add("DLP_ID", this.DLP_ID);
                gComando.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir", ex);
            }
        }
        #endregion

        #region [ Properties DeliveryParams ]
        /// <summary>
        /// The Attributes. prefix picks the library's ReadOnly attribute rather than
        /// System.ComponentModel.ReadOnlyAttribute, which is also in scope through the usings.
        /// </summary>
        [Hidden(false, false, true)]
        [Attributes.ReadOnly]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [PrimaryKey]
        public decimal DLT_ID
        {
            get
            {
                return this._DLT_ID;
            }
            set
            {
                this._DLT_ID = value;
            }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal DLP_ID
        {
            get
            {
                return this._DLP_ID;
            }
            set
            {
                this._DLP_ID = value;
            }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 35)]
        public string DLP_NAME
        {
            get
            {
                return this._DLP_NAME;
            }
            set
            {
                this._DLP_NAME = value;
            }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal DLP_VALUE
        {
            get
            {
                return this._DLP_VALUE;
            }
            set
            {
                this._DLP_VALUE = value;
            }
        }
        /// <summary>
        /// The "REGDATE" default is attribute metadata only; nothing in this class fills
        /// DLP_REGDATE, so Add and Update store whatever the property holds.
        /// </summary>
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime DLP_REGDATE
        {
            get
            {
                return this._DLP_REGDATE;
            }
            set
            {
                this._DLP_REGDATE = value;
            }
        }
        [PropertyDetails("Usuário", VarType.String, 15)]
        [DefaultValue("REGUSER")]
        [Hidden(false, true, true)]
        public string DLP_REGUSER
        {
            get
            {
                return this._DLP_REGUSER;
            }
            set
            {
                this._DLP_REGUSER = value;
            }
        }
        #endregion    //Fim das Properties 

    }
}
