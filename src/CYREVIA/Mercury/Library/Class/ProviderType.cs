/*
 * Represents a row of PROVIDERTYPES and saves it back. An instance is filled in one of three ways:
 * from the database by code through the inherited ReflectRow; from all five column values through
 * Build, which also hands them with the inherited Row to BuildRow; or from just code and
 * description. The static List overloads return the active types overall or those linked to one
 * provider. Insert and Update each work inside a caller's transaction when one is passed, and
 * otherwise open, commit or roll back a transaction of their own; the parameterless overloads
 * always take that second path.
 */
using System;
using System.ComponentModel;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Collections;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [ClassDetails("Tipo de Provedores ")]
    public sealed class ProviderType : CYREVIA.Mercury.Library.Base.Object
    {
        private const string QUERYCONSTRUCTOR = "SELECT PRVT_CODE,PRVT_DESC,PRVT_STATUS,PRVT_REGDATE,PRVT_REGUSER FROM PROVIDERTYPES WHERE PRVT_CODE = >>PRVT_CODE";

        private string _PRVT_CODE;
        private string _PRVT_DESC;
        private string _PRVT_STATUS;
        private System.DateTime _PRVT_REGDATE;
        private string _PRVT_REGUSER;

        #region // CONTRUCTORS

        public ProviderType(string pPrvt_code)
        {
            // The code is bound to the >>PRVT_CODE marker of QUERYCONSTRUCTOR by name.
            SelectCommand xSelectComm = new SelectCommand(QUERYCONSTRUCTOR);
            xSelectComm.Fields.Add("PRVT_CODE", pPrvt_code);

            System.Data.DataRow dr = xSelectComm.ReturnDataRow(DataBase.Instance.CreateDatabase());

            this.ReflectRow(dr);
        }
        public ProviderType(string pPrvt_code, string pPrvt_desc, string pPrvt_status, System.DateTime pPrvt_regdate, string pPrvt_reguser)
        {
            this.Build(pPrvt_code, pPrvt_desc, pPrvt_status, pPrvt_regdate, pPrvt_reguser);
        }

        /// <summary>
        /// Sets only code and description, so PRVT_STATUS and PRVT_REGUSER stay null and
        /// PRVT_REGDATE stays default(DateTime); Insert or Update would write them as they are.
        /// </summary>
        public ProviderType(string pPrvt_code, string pPrvt_desc)
        {
            _PRVT_CODE = pPrvt_code;
            _PRVT_DESC = pPrvt_desc;
        }

        #endregion
        #region // METHODS

        public static IObject[] List()
        {
            try
            {
                // Only types with status 'A' are returned, sorted by description, and only the
                // code and description columns are selected.
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(ProviderType), "SELECT PRVT_CODE, PRVT_DESC FROM PROVIDERTYPES WHERE PRVT_STATUS = 'A' ORDER BY PRVT_DESC");
            }
            catch (System.Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de tipos de providers", ex);
            }
        }
        
		public static IObject[] List(decimal pPRV_ID)
        {
            try
            {
                // Lists the types linked to provider pPRV_ID whose link row is active; the query
                // is passed as two text pieces, the select and the join with its filter.
                return CYREVIA.Mercury.Library.Base.Object.List(typeof(ProviderType), "SELECT PROVIDERSXPROVIDERTYPES.PRVT_CODE, PROVIDERTYPES.PRVT_DESC FROM PROVIDERTYPES ", "INNER JOIN PROVIDERSXPROVIDERTYPES ON PROVIDERSXPROVIDERTYPES.PRVT_CODE = PROVIDERTYPES.PRVT_CODE WHERE PRV_ID = " + pPRV_ID + " AND PRVPRVT_STATUS = 'A'");
            }
            catch (System.Exception ex)
            {
                throw new System.Exception("Erro ao retornar a lista de tipos de providers", ex);
            }
        }

        public void Build(string pPrvt_code, string pPrvt_desc, string pPrvt_status, System.DateTime pPrvt_regdate, string pPrvt_reguser)
        {
            this.PRVT_CODE = pPrvt_code;
            this.PRVT_DESC = pPrvt_desc;
            this.PRVT_STATUS = pPrvt_status;
            this.PRVT_REGDATE = pPrvt_regdate;
            this.PRVT_REGUSER = pPrvt_reguser;

            // The values are passed in the same order as the columns of QUERYCONSTRUCTOR.
            BuildRow(this.Row, new object[] { pPrvt_code, pPrvt_desc, pPrvt_status, pPrvt_regdate, pPrvt_reguser });
        }

        /// <summary>
        /// Runs in a transaction of its own, which is committed on success.
        /// </summary>
        public void Insert()
        {
            this.Insert(null);
        }
        /// <summary>
        /// Like Insert(), opens and finishes its own transaction.
        /// </summary>
        public void Update()
        {
            this.Update(null);
        }
        
        public void Insert(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // The flag is false exactly when this method created the transaction, so only then
            // does it commit or roll back; a caller's transaction is left for the caller to
            // finish.
            bool vIsLocalTransaction = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
                    vIsLocalTransaction = false;
                }

                InsertCommand xInsertComm = new InsertCommand("PROVIDERTYPES");

                xInsertComm.Fields.Add("PRVT_CODE", this.PRVT_CODE);
                xInsertComm.Fields.Add("PRVT_DESC", this.PRVT_DESC);
                xInsertComm.Fields.Add("PRVT_STATUS", this.PRVT_STATUS);
                xInsertComm.Fields.Add("PRVT_REGDATE", this.PRVT_REGDATE);
                xInsertComm.Fields.Add("PRVT_REGUSER", this.PRVT_REGUSER);

                // On any failure the error is wrapped in a new System.Exception, and a caller's
                // transaction is not rolled back here.
                xInsertComm.Execute(pTransaction);

                if (!vIsLocalTransaction) pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!vIsLocalTransaction) pTransaction.Rollback();
                throw new System.Exception("Erro ao atualizar", ex);
            }
        }
        public void Update(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            bool vIsLocalTransaction = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());
                    vIsLocalTransaction = false;
                }

                // PRVT_CODE is used only as the WHERE key and is not among the updated fields, so
                // an update never changes a type's code.
                UpdateCommand xUpdateComm = new UpdateCommand("PROVIDERTYPES");

                xUpdateComm.Fields.Add("PRVT_DESC", this.PRVT_DESC);
                xUpdateComm.Fields.Add("PRVT_STATUS", this.PRVT_STATUS);
                xUpdateComm.Fields.Add("PRVT_REGDATE", this.PRVT_REGDATE);
                xUpdateComm.Fields.Add("PRVT_REGUSER", this.PRVT_REGUSER);

                xUpdateComm.Condition = "WHERE PRVT_CODE = <<PRVT_CODE";
                // The condition name must match the <<PRVT_CODE marker set just above.
                xUpdateComm.Conditions.Add("PRVT_CODE", PRVT_CODE);

                xUpdateComm.Execute(pTransaction);

                if (!vIsLocalTransaction) pTransaction.Commit();
            }
            catch (Exception ex)
            {
                if (!vIsLocalTransaction) pTransaction.Rollback();
                throw new System.Exception("Erro ao inserir", ex);
            }
        }
        
        #endregion
        #region // PROPRIEDADES

        /// <summary>
        /// Key used by the single-row constructor and as the WHERE condition of Update.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.ReadOnly]
        [PrimaryKey]
        [PropertyDetails("Id", VarType.String, 15)]
        [Hidden()]
        public string PRVT_CODE
        {
            get { return _PRVT_CODE; }
            set { _PRVT_CODE = value; }
        }
        [PropertyDetails("Descrição", VarType.String, 50)]
        public string PRVT_DESC
        {
            get { return _PRVT_DESC; }
            set { _PRVT_DESC = value; }
        }
        /// <summary>
        /// List() only returns types whose status is 'A'.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string PRVT_STATUS
        {
            get { return _PRVT_STATUS; }
            set { _PRVT_STATUS = value; }
        }
        [PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date)]
        [DefaultValue("REGDATE")]
        [Hidden(false, true)]
        public System.DateTime PRVT_REGDATE
        {
            get { return _PRVT_REGDATE; }
            set { _PRVT_REGDATE = value; }
        }
        [PropertyDetails("Usuário", VarType.String, 20)]
        [Hidden(false, true)]
        [DefaultValue("REGUSER")]
        public string PRVT_REGUSER
        {
            get { return _PRVT_REGUSER; }
            set { _PRVT_REGUSER = value; }
        }
        #endregion
    }
}
