/*
 * Maps one LINEINTEGRATIONDT row, a dated value kept per LI_ID, onto properties and writes it back
 * through the framework's command objects. An instance is filled in one of two ways: the lookup
 * constructor reads the row for an id and calendar day, and Build copies given values and also
 * fills the base Row. Add and Update write the row and then copy LID_INTEGVALUE into
 * LINEINTEGRATION.LI_INTEG_VALUE for the same LI_ID, so that column follows the last value written
 * here. Delete does not remove rows: it sets their status to 'I' and marks the linked
 * LINEINTEGRATIONDTXAPPS rows the same way.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Data;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable(), CYREVIA.Mercury.Library.Attributes.ClassDetails("Descrição para Lineintegrationdt ")]
    public sealed class LineIntegrationdt : CYREVIA.Mercury.Library.Base.Object
    {
        public enum SelectType
        {
            LineIntegration_By_LI_ID = 0,
        }

        /// <summary>
        /// Returns the active ('A') rows of one LI_ID with their time-group description. The left
        /// outer join keeps rows whose LITG_ID is null or has no match in LINEINTEGTIMEGROUPS, and
        /// gives them a null LITG_DESC.
        /// </summary>
        public const string CONST_LineIntegration_By_LI_ID = @"SELECT 
                                                                    LIDT.LI_ID,
                                                                    LIDT.LID_DATE,
                                                                    LIDT.LID_INTEGVALUE,
                                                                    LIDT.LITG_ID,
                                                                    LITG.LITG_DESC

                                                                FROM 
                                                                                        LINEINTEGRATIONDT LIDT
                                                                     LEFT OUTER JOIN    LINEINTEGTIMEGROUPS LITG ON LIDT.LITG_ID = LITG.LITG_ID  

                                                                WHERE 
                                                                        LIDT.LID_STATUS = 'A'
                                                                    AND LIDT.LI_ID = >>LI_ID";


        /// <summary>
        /// Selects the same active rows for one LI_ID as the public query, but without the join, so
        /// there is no LITG_DESC column.
        /// </summary>
        private const string QUERY_LineIntegration_By_LI_ID =
                                                        @"SELECT LI_ID,LID_DATE,LID_INTEGVALUE,
                                                                    LITG_ID
                                                                FROM LINEINTEGRATIONDT WHERE LID_STATUS = 'A'
                                                                    AND LI_ID = >>LI_ID";


        /// <summary>
        /// Oracle form of the lookup used by the id-and-date constructor. It reads every column and
        /// has no status filter, so inactive rows are found too. LID_DATE is compared as
        /// 'dd/MM/yyyy' text, which drops the time part and matches any row on the same calendar
        /// day.
        /// </summary>
        private const string QUERYCONSTRUCTOR = @"
                                                SELECT
                                                    LI_ID,
                                                    LID_DATE,
                                                    LID_INTEGVALUE,
                                                    LID_STATUS,
                                                    LID_REGDATE,
                                                    LID_REGUSER,
                                                    LITG_ID,
                                                    LIP_ID
                                                FROM
                                                    LINEINTEGRATIONDT
                                                WHERE
                                                    LI_ID = >>LI_ID
                                                AND TO_CHAR(LID_DATE,'dd/MM/yyyy') = >>LID_DATE";

        /// <summary>
        /// SQL Server form of the same lookup. CONVERT style 103 gives the same dd/mm/yyyy text as
        /// Oracle's TO_CHAR, so both databases compare by day.
        /// </summary>
        private const string QUERYCONSTRUCTORSQL = @"
                                                SELECT
                                                    LI_ID,
                                                    LID_DATE,
                                                    LID_INTEGVALUE,
                                                    LID_STATUS,
                                                    LID_REGDATE,
                                                    LID_REGUSER,
                                                    LITG_ID,
                                                    LIP_ID
                                                FROM
                                                    LINEINTEGRATIONDT
                                                WHERE
                                                    LI_ID = >>LI_ID
                                                AND CONVERT(VARCHAR,LID_DATE,103)  = >>LID_DATE";

        /// <summary>
        /// Backing fields for the properties below. The decimal ids start at 0, which Add and
        /// Update treat as "no value" for LI_ID and LITG_ID.
        /// </summary>
        private decimal _LI_ID;
        private DateTime _LID_DATE;
        private decimal _LID_INTEGVALUE;
        private string _LID_STATUS;
        private DateTime _LID_REGDATE;
        private string _LID_REGUSER;
        private decimal _LITG_ID;
        private decimal _LIP_ID;

        /// <summary>
        /// Loads the row for pLi_id on the calendar day of pLid_Date. Only the first returned row
        /// is read. When no row is found, the instance keeps its defaults: zero ids and value,
        /// DateTime.MinValue dates and null strings.
        /// </summary>
        public LineIntegrationdt(decimal pLi_id, DateTime pLid_Date)
        {
            SelectCommand lSelect;

            if(DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                lSelect = new SelectCommand(QUERYCONSTRUCTOR);
            else
                lSelect = new SelectCommand(QUERYCONSTRUCTORSQL);

            lSelect.Fields.Add("LI_ID", pLi_id, ItemType.Numeric);
            // The date is sent as day/month/year text with no time part, to match the text each
            // query builds from LID_DATE. For example, 14:30 on day 5 of month 3 becomes '05/03/'
            // plus the four-digit year, so a stored row at any hour of that day matches.
            lSelect.Fields.Add("LID_DATE",pLid_Date.Date.ToString("dd/MM/yyyy"));

            DataTable lTable = lSelect.ReturnData(DataBase.Instance.CreateDatabase());

            if (lTable.Rows.Count > 0)
            {
                this.LI_ID = Convert.ToDecimal(lTable.Rows[0]["LI_ID"]);
                this.LID_DATE = Convert.ToDateTime(lTable.Rows[0]["LID_DATE"]);
                this.LID_INTEGVALUE = Convert.ToDecimal(lTable.Rows[0]["LID_INTEGVALUE"]);
                this.LID_STATUS = lTable.Rows[0]["LID_STATUS"].ToString();
                this.LID_REGDATE = Convert.ToDateTime(lTable.Rows[0]["LID_REGDATE"]);
                this.LID_REGUSER = lTable.Rows[0]["LID_REGUSER"].ToString();

                // Convert.ToDecimal throws on DBNull, so a null is handled separately: the cell is
                // set to 0 and the property keeps its default of 0. LIP_ID below follows the same
                // pattern.
                if (lTable.Rows[0]["LITG_ID"] == DBNull.Value)
                {
                    lTable.Rows[0]["LITG_ID"] = 0;
                }
                else
                {
                    this.LITG_ID = Convert.ToDecimal(lTable.Rows[0]["LITG_ID"]);
                }

                if (lTable.Rows[0]["LIP_ID"] == DBNull.Value)
                {
                    lTable.Rows[0]["LIP_ID"] = 0;
                }
                else
                {
                    this.LIP_ID = Convert.ToDecimal(lTable.Rows[0]["LIP_ID"]);
                }
            }

        }

        /// <summary>
        /// Leaves every property at its default, so Build or the setters have to supply values
        /// before Add, Update or Delete write anything meaningful.
        /// </summary>
        public LineIntegrationdt()
        {
        }

        public LineIntegrationdt(decimal pLi_id, DateTime pLid_date, decimal pLid_integvalue,
                                     string pLid_status, DateTime pLid_regdate, string pLid_reguser,
                                    decimal pLitg_id, object pLip_id)
        {
            Build(pLi_id, pLid_date, pLid_integvalue, pLid_status, pLid_regdate, pLid_reguser, pLitg_id, pLip_id);
        }

        /// <summary>
        /// Copies the values into the properties, then into the base Row through BuildRow. pLip_id
        /// is typed object so it can carry DBNull. In that case the property becomes 0; otherwise
        /// the value goes through Convert.ToDecimal.
        /// </summary>
        public void Build(decimal pLi_id, DateTime pLid_date, decimal pLid_integvalue, string pLid_status,
                            DateTime pLid_regdate, string pLid_reguser,
                          decimal pLitg_id, object pLip_id)
        {
            this.LI_ID = pLi_id;
            this.LID_DATE = pLid_date;
            this.LID_INTEGVALUE = pLid_integvalue;
            this.LID_STATUS = pLid_status;
            this.LID_REGDATE = pLid_regdate;
            this.LID_REGUSER = pLid_reguser;
            this.LITG_ID = pLitg_id;
            this.LIP_ID = pLip_id == DBNull.Value ? 0 : Convert.ToDecimal(pLip_id);

            // The array follows the parameter order, which is also the column order of
            // QUERYCONSTRUCTOR. pLip_id is passed unchanged here, even when it is DBNull.
            BuildRow(this.Row, new object[] { pLi_id,
                                              pLid_date,
                                              pLid_integvalue,
                                              pLid_status,
                                              pLid_regdate,
                                              pLid_reguser,
                                              pLitg_id,
                                              pLip_id});
        }


        /// <summary>
        /// Inserts this instance as a new LINEINTEGRATIONDT row, then writes LID_INTEGVALUE into
        /// LINEINTEGRATION for the same LI_ID. A failure in either step is rethrown as an Exception
        /// with the message 'Erro ao atualizar', wrapping the original.
        /// </summary>
        public void Add()
        {
            try
            {
                InsertCommand lInsert = new InsertCommand("LINEINTEGRATIONDT");
                lInsert.Fields.Add("LID_DATE", this.LID_DATE, ItemType.Date);
                lInsert.Fields.Add("LID_INTEGVALUE", this.LID_INTEGVALUE, ItemType.Numeric);
                lInsert.Fields.Add("LID_STATUS", this.LID_STATUS, ItemType.String);
                lInsert.Fields.Add("LID_REGDATE", this.LID_REGDATE, ItemType.Date);
                lInsert.Fields.Add("LID_REGUSER", this.LID_REGUSER, ItemType.String);
                lInsert.Fields.Add("LIP_ID", this.LIP_ID, ItemType.Numeric);
                // LI_ID and LITG_ID are added to the insert only when they are positive, so a zero
                // id leaves that column out of the statement.
                if (this.LI_ID > 0) lInsert.Fields.Add("LI_ID", this.LI_ID, ItemType.Numeric);
                if (this.LITG_ID > 0) lInsert.Fields.Add("LITG_ID", this.LITG_ID, ItemType.Numeric);
                lInsert.Execute(DataBase.Instance.CreateDatabase());

                // The LINEINTEGRATION row is updated after the insert, so its LI_INTEG_VALUE
                // equals the value just stored.
                UpdateCommand lUpdate = new UpdateCommand("LINEINTEGRATION");
                lUpdate.Fields.Add("LI_INTEG_VALUE", this.LID_INTEGVALUE, ItemType.Numeric);
                lUpdate.Condition = "WHERE LI_ID = <<LI_ID";
                lUpdate.Conditions.Add("LI_ID", this.LI_ID, ItemType.Numeric);
                lUpdate.Execute(DataBase.Instance.CreateDatabase());

            }
            catch (Exception lException)
            {
                throw new Exception("Erro ao atualizar", lException);
            }

        }

        /// <summary>
        /// Rewrites the row matched by LI_ID and LID_DATE, then copies LID_INTEGVALUE to
        /// LINEINTEGRATION as Add does. Unlike the lookup constructor, the date is passed as a Date
        /// value rather than as day text.
        /// </summary>
        public void Update()
        {
            try
            {

                UpdateCommand lUpdate = new UpdateCommand("LINEINTEGRATIONDT");
                lUpdate.Fields.Add("LID_INTEGVALUE", this.LID_INTEGVALUE, ItemType.Numeric);
                lUpdate.Fields.Add("LID_STATUS", this.LID_STATUS, ItemType.String);
                lUpdate.Fields.Add("LID_REGDATE", this.LID_REGDATE, ItemType.Date);
                lUpdate.Fields.Add("LID_REGUSER", this.LID_REGUSER, ItemType.String);
                // A zero LITG_ID is left out, so the stored time group is kept rather than
                // overwritten. LIP_ID is always written, including 0.
                if (this.LITG_ID > 0) lUpdate.Fields.Add("LITG_ID", this.LITG_ID, ItemType.Numeric);
                lUpdate.Fields.Add("LIP_ID", this.LIP_ID, ItemType.Numeric);
                lUpdate.Condition = "WHERE LI_ID = <<LI_ID AND LID_DATE = >>LID_DATE";
                lUpdate.Conditions.Add("LI_ID", (this.LI_ID.ToString() == "") ? (decimal?)null : this.LI_ID, ItemType.Numeric);
                lUpdate.Conditions.Add("LID_DATE", this.LID_DATE, ItemType.Date);
                lUpdate.Execute(DataBase.Instance.CreateDatabase());

                lUpdate = new UpdateCommand("LINEINTEGRATION");
                lUpdate.Fields.Add("LI_INTEG_VALUE", this.LID_INTEGVALUE, ItemType.Numeric);
                lUpdate.Condition = "WHERE LI_ID = <<LI_ID";
                lUpdate.Conditions.Add("LI_ID", this.LI_ID, ItemType.Numeric);
                lUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception lException)
            {
                throw new Exception("Erro ao Atualizar", lException);
            }
        }


        /// <summary>
        /// Deactivates every LINEINTEGRATIONDT row of this LI_ID, whatever its date: it sets status
        /// 'I' and stamps the current time and LID_REGUSER, then does the same to the
        /// LINEINTEGRATIONDTXAPPS rows. Failures are rethrown wrapped with the message 'Erro ao
        /// Excluir'.
        /// </summary>
        public void Delete()
        {
            try
            {

                UpdateCommand lUpdate = new UpdateCommand("LINEINTEGRATIONDT");
                lUpdate.Fields.Add("LID_STATUS", "I", ItemType.String);
                // The deactivation time comes from DateTime.Now, not from the instance's
                // LID_REGDATE. The user comes from the instance's LID_REGUSER.
                lUpdate.Fields.Add("LID_REGDATE", DateTime.Now, ItemType.Date);
                lUpdate.Fields.Add("LID_REGUSER", this.LID_REGUSER, ItemType.String);
                lUpdate.Condition = "WHERE LI_ID = <<LI_ID";
                lUpdate.Conditions.Add("LI_ID", (this.LI_ID.ToString() == "") ? (decimal?)null : this.LI_ID, ItemType.Numeric);
                lUpdate.Execute(DataBase.Instance.CreateDatabase());

                //EXCUI AS APPLICATIONS DA LINEINTEGRATIONDT
                lUpdate = new UpdateCommand("LINEINTEGRATIONDTXAPPS");   
                lUpdate.Fields.Add("LIDAPP_STATUS", "I", ItemType.String);
                lUpdate.Fields.Add("LIDAPP_REGDATE", DateTime.Now, ItemType.Date);
                lUpdate.Fields.Add("LIDAPP_REGUSER", this.LID_REGUSER, ItemType.String);
                lUpdate.Condition = "WHERE LI_ID = <<LI_ID";
                lUpdate.Conditions.Add("LI_ID", (this.LI_ID.ToString() == "") ? (decimal?)null : this.LI_ID, ItemType.Numeric);
                lUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception lException)
            {
                throw new Exception("Erro ao Excluir", lException);
            }
        }


        /// <summary>
        /// Deactivates only the LINEINTEGRATIONDT row of pLI_ID on pLID_DATE, which is passed as
        /// text tagged ItemType.Date. It then marks the LINEINTEGRATIONDTXAPPS rows inactive the
        /// same way the other Delete does.
        /// </summary>
        public void Delete(decimal pLI_ID, string pLID_DATE)
        {
            try
            {

                UpdateCommand lUpdate = new UpdateCommand("LINEINTEGRATIONDT");
                lUpdate.Fields.Add("LID_STATUS", "I", ItemType.String);
                lUpdate.Fields.Add("LID_REGDATE", DateTime.Now, ItemType.Date);
                lUpdate.Fields.Add("LID_REGUSER", this.LID_REGUSER, ItemType.String);
                lUpdate.Condition = "WHERE LI_ID = <<LI_ID AND LID_DATE = <<LID_DATE";
                lUpdate.Conditions.Add("LI_ID", pLI_ID, ItemType.Numeric);
                lUpdate.Conditions.Add("LID_DATE", pLID_DATE, ItemType.Date);
                lUpdate.Execute(DataBase.Instance.CreateDatabase());

                //EXCUI AS APPLICATIONS DA LINEINTEGRATIONDT
                lUpdate = new UpdateCommand("LINEINTEGRATIONDTXAPPS");
                lUpdate.Fields.Add("LIDAPP_STATUS", "I", ItemType.String);
                lUpdate.Fields.Add("LIDAPP_REGDATE", DateTime.Now, ItemType.Date);
                lUpdate.Fields.Add("LIDAPP_REGUSER", this.LID_REGUSER, ItemType.String);
                lUpdate.Condition = "WHERE LI_ID = <<LI_ID";
                lUpdate.Conditions.Add("LI_ID", (this.LI_ID.ToString() == "") ? (decimal?)null : this.LI_ID, ItemType.Numeric);
                lUpdate.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception lException)
            {
                throw new Exception("Erro ao Excluir", lException);
            }
        }

        /// <summary>
        /// Primary key, and the column that Update and the parameterless Delete match on. The
        /// setter is public and is used by Build and the lookup constructor.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PrimaryKey(), CYREVIA.Mercury.Library.Attributes.ReadOnly(), CYREVIA.Mercury.Library.Attributes.PropertyDetails("Id", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1), CYREVIA.Mercury.Library.Attributes.Hidden(false, false, true)]
        public decimal LI_ID
        {
            get { return this._LI_ID; }
            set { this._LI_ID = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1)]
        public DateTime LID_DATE
        {
            get { return this._LID_DATE; }
            set { this._LID_DATE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal LID_INTEGVALUE
        {
            get { return this._LID_INTEGVALUE; }
            set { this._LID_INTEGVALUE = value; }
        }

        /// <summary>
        /// The id queries return only rows with 'A', and Delete writes 'I'. The attribute points
        /// the combo box at BaseStatusCollection.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status", CYREVIA.Mercury.Library.Attributes.VarType.String, 1, CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LID_STATUS
        {
            get { return this._LID_STATUS; }
            set { this._LID_STATUS = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro", CYREVIA.Mercury.Library.Attributes.VarType.DateTime, -1, CYREVIA.Mercury.Library.Attributes.InterfaceType.Date), CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true), System.ComponentModel.DefaultValue("REGDATE")]
        public DateTime LID_REGDATE
        {
            get { return this._LID_REGDATE; }
            set { this._LID_REGDATE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário", CYREVIA.Mercury.Library.Attributes.VarType.String, 20), CYREVIA.Mercury.Library.Attributes.Hidden(false, true, true), System.ComponentModel.DefaultValue("REGUSER")]
        public string LID_REGUSER
        {
            get { return this._LID_REGUSER; }
            set { this._LID_REGUSER = value; }
        }

        /// <summary>
        /// Time-group id joined to LINEINTEGTIMEGROUPS. A value of 0 means no group, since Add and
        /// Update skip it when it is not positive.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal LITG_ID
        {
            get { return this._LITG_ID; }
            set { this._LITG_ID = value; }
        }

        /// <summary>
        /// Becomes 0 when the source value is null. Add and Update always write it.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("DESCRICAODOCAMPO", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal LIP_ID
        {
            get { return this._LIP_ID; }
            set { this._LIP_ID = value; }
        }
    }
}
