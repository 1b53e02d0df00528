/*
 * Maps one row of the REGION table, with its description, status and registration date and user,
 * to an object. The key constructor selects the row by REG_ID, stores it in Row and passes it to
 * ReflectRow. The five-value constructor and Build set the properties and copy them into Row, and
 * the empty constructor sets nothing. Add takes REG_ID from Max.NextValue before inserting, and
 * Update rewrites the four other columns for the current REG_ID. Both wrap any failure in a
 * CYREVIAException that keeps the original as its inner exception.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

using System.ComponentModel;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable]
    [ClassDetails("Regiões")]
    public sealed class Region : Base.Object
    {
        /**
        * MRCTABL19 Region - Função de Região
        */

        private const string QUERYREGION = "SELECT REG_ID,REG_DESC,REG_STATUS,REG_REGDATE,REG_REGUSER FROM REGION WHERE reg_id = >>REG_ID";

        #region "PrivateVariables"

        private decimal _REG_ID;
        private string _REG_DESC;
        private string _REG_STATUS;
        private DateTime _REG_REGDATE;
        private string _REG_REGUSER;
        #endregion

        #region "Construtores"

        /** 
	 * Construtor
	 */

        public Region(decimal pReg_id)
        {
            // The >>REG_ID token in QUERYREGION is filled by the field added under the name
            // REG_ID.
            SelectCommand selectCommand = new SelectCommand(QUERYREGION);

            selectCommand.Fields.Add("REG_ID", pReg_id, ItemType.Decimal);
            // Row is assigned before ReflectRow runs, so the base Row holds the loaded data as
            // well.
            Row = selectCommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            ReflectRow(Row);
        }


        public Region(decimal pReg_id, string pReg_desc, string pReg_status, DateTime pReg_regdate, string pReg_reguser)
        {
            Build(pReg_id, pReg_desc, pReg_status, pReg_regdate, pReg_reguser);
        }

        /// <summary>
        /// Leaves every field at its default: REG_ID 0, strings null and dates DateTime.MinValue.
        /// Add assigns the key later.
        /// </summary>
        public Region()
        {
        }

        #endregion

        /** 
	 * Método build. Utilizado para reflexão
	 */

        public void Build(decimal pReg_id, string pReg_desc, string pReg_status, DateTime pReg_regdate, string pReg_reguser)
        {
            REG_ID = pReg_id;
            REG_DESC = pReg_desc;
            REG_STATUS = pReg_status;
            REG_REGDATE = pReg_regdate;
            REG_REGUSER = pReg_reguser;

            // The row receives the same five values in the column order of QUERYREGION.
            BuildRow(Row, new object[] { pReg_id, pReg_desc, pReg_status, pReg_regdate, pReg_reguser });
        }

        /** 
	        * Método Add. Insere um novo registro no banco de dados
	        */

        public void Add()
        {
            try
            {
                // Any REG_ID already set is replaced by the value from Max.NextValue, and the
                // object keeps it, so a later Update on the same instance targets the inserted
                // row.
                REG_ID = Library.DataBase.Max.NextValue("REGION", "REG_ID");

                InsertCommand insert = new InsertCommand("REGION");

                insert.Fields.Add("REG_ID", REG_ID, ItemType.Decimal);
                insert.Fields.Add("REG_DESC", REG_DESC, ItemType.String);
                insert.Fields.Add("REG_STATUS", REG_STATUS, ItemType.String);
                insert.Fields.Add("REG_REGDATE", REG_REGDATE, ItemType.Date);
                insert.Fields.Add("REG_REGUSER", REG_REGUSER, ItemType.String);

                insert.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Failures from key generation, command building or execution all end up here with
                // the original kept as the inner exception.
                throw new CYREVIAException("Erro ao inserir um registro para Função Region", ex);
            }
        }

        /** 
         * Método Update. Atualiza os registros da tabela region
         */

        public void Update()
        {
            try
            {
                UpdateCommand update = new UpdateCommand("REGION");

                // REG_ID is not among the written fields, so the key never changes. All four other
                // columns are written from their current values, so any unset property overwrites
                // the stored value with its default.
                update.Fields.Add("REG_DESC", REG_DESC, ItemType.String);
                update.Fields.Add("REG_STATUS", REG_STATUS, ItemType.String);
                update.Fields.Add("REG_REGDATE", REG_REGDATE, ItemType.Date);
                update.Fields.Add("REG_REGUSER", REG_REGUSER, ItemType.String);
                // The <<REG_ID token in the condition is filled from Conditions with the current
                // key.
                update.Condition = " WHERE REG_ID = <<REG_ID";
                update.Conditions.Add("REG_ID", REG_ID, ItemType.Decimal);

                update.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new CYREVIAException("Erro ao atualizar uma Função de Região", ex);
            }

        }


        /** 
         * Propriedade region.reg_id
         */

        [PropertyDetails("Id", VarType.Decimal, -1), Attributes.ReadOnly, PrimaryKey(), Hidden(false, false, true)]
        public decimal REG_ID
        {
            // Set by Add or by a constructor; the attributes mark it as primary key and read-only.
            get { return _REG_ID; }
            set { _REG_ID = value; }
        }



        /** 
         * Propriedade region.reg_desc
         * 
         */

        [UniLine, Required(), PropertyDetails("Descrição", VarType.String, 30)]
        public string REG_DESC
        {
            // Required, and its PropertyDetails attribute gives it a length of 30.
            get { return _REG_DESC; }
            set { _REG_DESC = value; }
        }



        /** 
         * Propriedade region.reg_status
         * 
         */

        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string REG_STATUS
        {
            get { return _REG_STATUS; }
            set { _REG_STATUS = value; }
        }



        /** 
         * Propriedade region.reg_regdate
         * 
         */

        [Hidden(false, true, true), DefaultValue("REGDATE"), PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date)]
        public DateTime REG_REGDATE
        {
            get { return _REG_REGDATE; }
            set { _REG_REGDATE = value; }
        }



        /** 
         * Propriedade region.reg_reguser
         * 
         */

        [PropertyDetails("Usuário Registro", VarType.String, 20), DefaultValue("REGUSER"), Hidden(false, true, true)]
        public string REG_REGUSER
        {
            get { return _REG_REGUSER; }
            set { _REG_REGUSER = value; }
        }


    }
}
