/*
 * Maps one row of the FORMS table to an object with id, description, status, registration date and
 * registration user. The id constructor selects that row and reflects it onto the properties; the
 * five-argument constructor and Build set the properties and the base Row from values already in
 * hand. Add takes a new FRM_ID from Max.NextValue and inserts the row. Update rewrites the four
 * non-key columns of the row matching the current FRM_ID. Both wrap failures with the inner
 * exception kept. The property attributes give labels, sizes, required flags, the key and the
 * status combo box source.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;
using System;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [ClassDetails("Formulários")]
    public sealed class Forms : Mercury.Library.Base.Object
    {
        /// <summary>
        /// <code>FRM_ID, FRM_DESC, FRM_STATUS, FRM_REGDATE, FRM_REGUSER</code>
        /// Ex.: SELECT FRM_ID,FRM_DESC,FRM_STATUS,FRM_REGDATE,FRM_REGUSER<br />
        /// FORMS
        /// <b>where</b> FRM_ID = >>FRM_ID
        /// </summary>
        private const string gConstructorQuery = "SELECT FRM_ID,FRM_DESC,FRM_STATUS,FRM_REGDATE,FRM_REGUSER FROM FORMS WHERE FRM_ID = >>FRM_ID"; 
        #region Variáveis de classe
        private decimal _FRM_ID;
        private string _FRM_DESC;
        private string _FRM_STATUS;
        private DateTime _FRM_REGDATE;
        private string _FRM_REGUSER;
        #endregion
        #region Construtores
        /// <summary>
        /// Ex.: SELECT FRM_ID,FRM_DESC,FRM_STATUS,FRM_REGDATE,FRM_REGUSER<br />
        /// FORMS
        /// <b>where</b> FRM_ID = 000 
        /// </summary>
        public Forms(decimal pFRM_ID)
        {
            SelectCommand gConstructor = new SelectCommand(gConstructorQuery);
            // The id is bound as Numeric to the >>FRM_ID marker in gConstructorQuery.
            gConstructor.Fields.Add("FRM_ID", pFRM_ID, ItemType.Numeric);
            DataRow dr = gConstructor.ReturnDataRow(Mercury.Library.DataBase.Instance.CreateDatabase());
            ReflectRow(dr);
        }
        public Forms(decimal pFrm_id, string pFrm_desc, string pFrm_status, DateTime pFrm_regdate, string pFrm_reguser)
        {
            Build(pFrm_id, pFrm_desc, pFrm_status, pFrm_regdate, pFrm_reguser);
        }
        public Forms() { }

        /// <summary>
        /// Classe responsável para o cadastro de formulários no projeto VTWeb
        /// </summary>
        public void Build(decimal pFrm_id, string pFrm_desc, string pFrm_status, DateTime pFrm_regdate, string pFrm_reguser)
        {
            FRM_ID = pFrm_id;
            FRM_DESC = pFrm_desc;
            FRM_STATUS = pFrm_status;
            FRM_REGDATE = pFrm_regdate;
            FRM_REGUSER = pFrm_reguser;
            // Row values follow gConstructorQuery's column order: FRM_ID, FRM_DESC, FRM_STATUS,
            // FRM_REGDATE, FRM_REGUSER.
            BuildRow(Row, new object[] { pFrm_id, pFrm_desc, pFrm_status, pFrm_regdate, pFrm_reguser });
        }

        /// <summary>Add a new record on the database</summary>
        public void Add()
        {
            try
            {
                // Any FRM_ID set before Add is replaced by the next value. The object keeps the
                // new id, so a later Update targets the inserted row.
                FRM_ID = Mercury.Library.DataBase.Max.NextValue("FORMS", "FRM_ID");
                InsertCommand gAdd_1 = new InsertCommand("FORMS");
                gAdd_1.Fields.Add("FRM_ID", FRM_ID);
                gAdd_1.Fields.Add("FRM_DESC", FRM_DESC);
                gAdd_1.Fields.Add("FRM_STATUS", FRM_STATUS);
                gAdd_1.Fields.Add("FRM_REGDATE", FRM_REGDATE);
                gAdd_1.Fields.Add("FRM_REGUSER", FRM_REGUSER);
                gAdd_1.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir um Formulário", ex);
            }
        }

        /// <summary>Update a record on the database</summary>
        public void Update()
        {
            try
            {
                UpdateCommand gUpdate_1 = new UpdateCommand("FORMS");
                gUpdate_1.Fields.Add("FRM_DESC", FRM_DESC);
                gUpdate_1.Fields.Add("FRM_STATUS", FRM_STATUS);
                gUpdate_1.Fields.Add("FRM_REGDATE", FRM_REGDATE);
                gUpdate_1.Fields.Add("FRM_REGUSER", FRM_REGUSER);
                // FRM_ID is used only in the condition and is never changed by Update. An id with
                // no matching row means the update matches nothing.
                gUpdate_1.Condition = "FRM_ID = <<FRM_ID";
                gUpdate_1.Conditions.Add("FRM_ID", FRM_ID);
                gUpdate_1.Execute(Mercury.Library.DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao atualizar um Formulário", ex);
            }
        }
        #endregion
        #region Propriedades

        /// <summary>
        /// The key column, marked PrimaryKey and ReadOnly; its value comes from Add or from the
        /// loaded row.
        /// </summary>
        [ReadOnly]
        [ReadOnly]
        [PropertyDetails("Id", VarType.Decimal, 0)]
        [Attributes.PrimaryKey]
		[CYREVIA.Mercury.Library.Attributes.Hidden(false,false,true)]

        public decimal FRM_ID
        {
            get { return this._FRM_ID; }
            set { this._FRM_ID = value; }
        }

        [Required]
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string FRM_DESC
        {
            get { return this._FRM_DESC; }
            set { this._FRM_DESC = value; }
        }

        /// <summary>
        /// A one-character status whose combo box is filled from BaseStatusCollection through its
        /// DESC and CODE members.
        /// </summary>
        [Required]
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox,
        "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string FRM_STATUS
        {
            get { return this._FRM_STATUS; }
            set { this._FRM_STATUS = value; }
        }

        /// <summary>
        /// DefaultValue holds the marker text REGDATE, not a date; FRM_REGUSER below uses REGUSER
        /// the same way.
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
		[Attributes.Hidden(false,true,true)]
        public DateTime FRM_REGDATE
        {
            get { return this._FRM_REGDATE; }
            set { this._FRM_REGDATE = value; }
        }

        [PropertyDetails("Usuário Registro", VarType.String, 20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
		[CYREVIA.Mercury.Library.Attributes.Hidden(false,true,true)]
        public string FRM_REGUSER
        {
            get { return this._FRM_REGUSER; }
            set { this._FRM_REGUSER = value; }
        }
        #endregion
    }
}
