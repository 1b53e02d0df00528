/*
 * Maps one row of the POS_SERVICE table to an object. The one-argument constructor loads a row by
 * PS_ID through a parameterized select and passes it to the inherited ReflectRow. The
 * four-argument constructor calls Build, which sets the properties in memory and mirrors them into
 * the inherited Row. Add inserts all four columns, and Update writes the three non-key columns to
 * the row whose PS_ID matches. Both ask DataBase.Instance.CreateDatabase for a database on each
 * call and wrap any failure in a new Exception that keeps the original as its inner exception.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using System.ComponentModel;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Base;
    using CYREVIA.Mercury.Library.DataBase;
    using System.Data;
    using ItemType = CYREVIA.Framework.DataBase.ItemType;
    using DataBase = CYREVIA.Mercury.Library.DataBase;

    /// <summary>
    /// Classe Pos_Service.
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Pos_service ")]
    public sealed class Pos_Service : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Define a constante com o comando SQL para criação do objeto.
        /// </summary>
        private const string QUERYSELECTPOS_SERVICE = "SELECT PS_ID,PRS_ID,PS_REGDATE,PS_REGUSER FROM POS_SERVICE WHERE PS_ID = >>PS_ID";

        /// <summary>
        /// Propriedade PS_ID.
        /// </summary>
        private decimal _PS_ID;

        /// <summary>
        /// Propriedade PRS_ID.
        /// </summary>
        private decimal _PRS_ID;

        /// <summary>
        /// Propriedade PS_REGDATE.
        /// </summary>
        private DateTime _PS_REGDATE;

        /// <summary>
        /// Propriedade PS_REGUSER.
        /// </summary>
        private string _PS_REGUSER;

        /// <summary>
        /// Inicializa uma nova instância da classe <typeparamref name="Pos_Service"/>.
        /// </summary>
        /// <param name="ps_id">PS_ID.</param>
        public Pos_Service(decimal ps_id)
        {
            // The >>PS_ID marker in this query carries the same name as the field added on the
            // next line, which supplies the value for the lookup.
            SelectCommand cmd = new SelectCommand(QUERYSELECTPOS_SERVICE);
            cmd.Fields.Add("PS_ID", ps_id, ItemType.Number);
            DataRow dr = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            ReflectRow(dr);
        }

        /// <summary>
        /// Inicializa uma nova instância da classe <typeparamref name="Pos_Service"/>.
        /// </summary>
        /// <param name="ps_id">PS_ID.</param>
        /// <param name="prs_id">PRS_ID.</param>
        /// <param name="ps_regdate">PS_REGDATE.</param>
        /// <param name="ps_reguser">PS_REGUSER.</param>
        public Pos_Service(decimal ps_id, decimal prs_id, DateTime ps_regdate, string ps_reguser)
        {
            Build(ps_id, prs_id, ps_regdate, ps_reguser);
        }

        /// <summary>
        /// Inicializa o objeto.
        /// </summary>
        /// <param name="ps_id">PS_ID.</param>
        /// <param name="prs_id">PRS_ID.</param>
        /// <param name="ps_regdate">PS_REGDATE.</param>
        /// <param name="ps_reguser">PS_REGUSER.</param>
        public void Build(decimal ps_id, decimal prs_id, DateTime ps_regdate, string ps_reguser)
        {
            PS_ID = ps_id;
            PRS_ID = prs_id;
            PS_REGDATE = ps_regdate;
            PS_REGUSER = ps_reguser;

            // The array order PS_ID, PRS_ID, PS_REGDATE, PS_REGUSER is the same as the column
            // order in the select constant, so Row lines up with a row loaded from the table.
            BuildRow(this.Row, new object[] { ps_id, prs_id, ps_regdate, ps_reguser });
        }

        /// <summary>
        /// Executa inclusão.
        /// </summary>
        public void Add()
        {
            try
            {
                // Every column is sent, including PS_ID, so the caller must set the key before
                // calling Add.
                InsertCommand cmd = new InsertCommand("POS_SERVICE");
                cmd.Fields.Add("PS_ID", PS_ID, ItemType.Number);
                cmd.Fields.Add("PRS_ID", PRS_ID, ItemType.Number);
                cmd.Fields.Add("PS_REGDATE", PS_REGDATE, ItemType.Date);
                cmd.Fields.Add("PS_REGUSER", PS_REGUSER);
                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Callers see only this outer message, so the database error has to be read from
                // InnerException.
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Executa alteração.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand cmd = new UpdateCommand("POS_SERVICE");
                // PS_ID is left out of the SET fields because it is the match key in Conditions,
                // so Update never changes the key.
                cmd.Fields.Add("PRS_ID", PRS_ID, ItemType.Number);
                cmd.Fields.Add("PS_REGDATE", PS_REGDATE, ItemType.Date);
                cmd.Fields.Add("PS_REGUSER", PS_REGUSER);
                cmd.Condition = String.Empty;
                // Only the row whose PS_ID equals the current property is changed. On an instance
                // whose PS_ID was never set, the decimal default 0 is sent, so the update targets
                // PS_ID 0.
                cmd.Conditions.Add("PS_ID", PS_ID, ItemType.Number);
                
                cmd.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Propriedade PS_ID.
        /// </summary>
        [PrimaryKey]
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Attributes.ReadOnly(true)]
        [Hidden(false, false, true)]
        public decimal PS_ID
        {
            // Build assigns through this setter, and Add and Update read it. Changing PS_ID after
            // loading makes Update write to a different row.
            get
            {
                return this._PS_ID;
            }

            set
            {
                this._PS_ID = value;
            }
        }

        /// <summary>
        /// Propriedade PRS_ID.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO", VarType.Decimal, -1)]
        public decimal PRS_ID
        {
            // Build sets this value, Add inserts it and Update writes it as a non-key column.
            get
            {
                return this._PRS_ID;
            }

            set
            {
                this._PRS_ID = value;
            }
        }

        /// <summary>
        /// Propriedade PS_REGDATE.
        /// </summary>
        [Hidden(false, true, true)]
        [DefaultValue("REGDATE")]
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        public DateTime PS_REGDATE
        {
            // If this is never assigned it holds DateTime.MinValue, and Add or Update send that as
            // a Date value.
            get
            {
                return this._PS_REGDATE;
            }

            set
            {
                this._PS_REGDATE = value;
            }
        }

        /// <summary>
        /// Propriedade PS_REGUSER.
        /// </summary>
        [Hidden(false, true, true)]
        [PropertyDetails("Usuário", VarType.String, 20)]
        [DefaultValue("REGUSER")]
        public string PS_REGUSER
        {
            // The setter accepts any length, including null. The 20 given in PropertyDetails is
            // not checked here, and Add and Update pass the string on unchanged.
            get
            {
                return this._PS_REGUSER;
            }

            set
            {
                this._PS_REGUSER = value;
            }
        }
    }
}
