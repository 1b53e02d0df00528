/*
 * Maps one row of the DELIVERYTYPES table onto an object with one property per column. Each row is
 * a delivery type with a description, a registration date and user, and a DLT_CHARGECARD string.
 * An instance is loaded from the database by DLT_ID, built from explicit values through Build, or
 * starts empty. Add inserts all five columns and Update rewrites the row with the same DLT_ID,
 * both on a database created through DataBase.Instance. Failures in either are rethrown as
 * CYREVIAException with the cause kept inside.
 */
using System;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.DataBase;




using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Base;
using System.Data;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    [ClassDetails("Descrição para Deliverytypes ")]
    [Serializable]
    public sealed class DeliveryTypes : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// DLT_ID is the only key of this table, so this lookup targets a single row. The column
        /// order here is also the order Build uses for its array.
        /// </summary>
        private const string gConstructorQuery = "SELECT DLT_ID,DLT_DESC,DLT_REGDATE,DLT_REGUSER,DLT_CHARGECARD FROM DELIVERYTYPES WHERE DLT_ID = >>DLT_ID";

        private decimal _DLT_ID;
        private string _DLT_DESC;
        private DateTime _DLT_REGDATE;

        private string _DLT_CHARGECARD;
        private string _DLT_REGUSER;



        /// <summary>
        /// Binds pDlt_id to the &gt;&gt;DLT_ID marker, reads the matching row from a new database
        /// and passes it to the base class's ReflectRow.
        /// </summary>
        public DeliveryTypes(decimal pDlt_id)
        {
            SelectCommand gComando = new SelectCommand(gConstructorQuery);
            gComando.Fields.Add("DLT_ID", pDlt_id);
            DataRow row = gComando.ReturnDataRow(DataBase.Instance.CreateDatabase());
            this.ReflectRow(row);
        }

        public DeliveryTypes()
        {
        }

        public DeliveryTypes(decimal pDlt_id, string pDlt_desc, DateTime pDlt_regdate, string pDlt_reguser, string pDlt_chargecard)
        {
            this.Build(pDlt_id, pDlt_desc, pDlt_regdate, pDlt_reguser, pDlt_chargecard);
        }

        #region Métodos Construtor da classe
        /// <summary>
        /// The property assignments set DLT_CHARGECARD before DLT_REGUSER. The array passed to
        /// BuildRow, however, keeps the query's column order (id, description, date, user, charge
        /// card), and that array order is the one to keep in step with gConstructorQuery.
        /// </summary>
        public void Build(decimal pDlt_id, string pDlt_desc, DateTime pDlt_regdate, string pDlt_reguser, string pDlt_chargecard)
        {
            DLT_ID = pDlt_id;
            DLT_DESC = pDlt_desc;
            DLT_REGDATE = pDlt_regdate;
            DLT_CHARGECARD = pDlt_chargecard;
            DLT_REGUSER = pDlt_reguser;

            object[] buildArr = {
					pDlt_id,
					pDlt_desc,
					pDlt_regdate,
					pDlt_reguser,
                    pDlt_chargecard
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
            try
            {
                // The id is taken from DLT_ID as it stands, so an instance made with the empty
                // constructor and no id set goes in with DLT_ID 0.
                InsertCommand gComando = new InsertCommand("DELIVERYTYPES");
                gComando.Fields.Add("DLT_ID", this.DLT_ID);
                gComando.Fields.Add("DLT_DESC", this.DLT_DESC);
                gComando.Fields.Add("DLT_REGDATE", this.DLT_REGDATE);
                gComando.Fields.Add("DLT_REGUSER", this.DLT_REGUSER);
                gComando.Fields.Add("DLT_CHARGECARD", this.DLT_CHARGECARD);
                gComando.Execute(DataBase.Instance.CreateDatabase());

            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao inserir", ex);
            }
        }
        ///<summary>
        ///		Atualiza os dados da tabela na base.
        ///</summary>
        public void Update()
        {
            try
            {
                UpdateCommand gComando = new UpdateCommand("DELIVERYTYPES");
                // Only DLT_DESC, DLT_REGDATE and DLT_CHARGECARD are written. DLT_REGUSER is not
                // among them, so the stored registering user keeps its value, and DLT_ID serves
                // only to find the row.
                gComando.Fields.Add("DLT_DESC", this.DLT_DESC);
                gComando.Fields.Add("DLT_REGDATE", this.DLT_REGDATE);
                gComando.Fields.Add("DLT_CHARGECARD", this.DLT_CHARGECARD);

                gComando.Condition = "WHERE DLT_ID = <<DLT_ID";
                gComando.Conditions.Add("DLT_ID", this.DLT_ID);
                gComando.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }
        #endregion

        #region [ Properties DeliveryTypes ]
        [PrimaryKey]
        [Attributes.ReadOnly]
        [Hidden(false, false, true)]
        [PropertyDetails("Id", VarType.Decimal, -1)]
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
        [PropertyDetails("Descrição", VarType.String, 255)]
        public string DLT_DESC
        {
            get
            {
                return this._DLT_DESC;
            }
            set
            {
                this._DLT_DESC = value;
            }
        }
        /// <summary>
        /// Both Add and Update send DLT_REGDATE, so an update also replaces the stored registration
        /// date with the property's current value.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true, true)]
        public DateTime DLT_REGDATE
        {
            get
            {
                return this._DLT_REGDATE;
            }
            set
            {
                this._DLT_REGDATE = value;
            }
        }
        [PropertyDetails("DESCRICAODOCAMPO", VarType.String, 2)]
        public string DLT_CHARGECARD
        {
            get
            {
                return this._DLT_CHARGECARD;
            }
            set
            {
                this._DLT_CHARGECARD = value;
            }
        }
        /// <summary>
        /// Unlike the other properties, DLT_REGUSER carries no PropertyDetails, DefaultValue or
        /// Hidden attribute, yet Build, Add and the loading query still include it.
        /// </summary>
        public string DLT_REGUSER
        {
            get
            {
                return this._DLT_REGUSER;
            }
            set
            {
                this._DLT_REGUSER = value;
            }
        }

        #endregion    //Fim das Properties 

    }
}
