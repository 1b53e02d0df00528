/*
 * Maps one row of USERTYPESXAPPLICATIONS, which pairs a user type with an issuer and an
 * application, and writes those rows. The select queries join ISS_ID and APP_ID into one decimal
 * of three issuer digits followed by five application digits, and APP_ID holds that combined code
 * until Add, Update or Delete splits it through PadLeftAppID into ISS_ID and APP_ID. Add with a
 * list of codes brings the stored links of UT_ID in line with that list inside one transaction,
 * deleting links not listed and inserting new ones.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Interface;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using System.Data;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable, ClassDetails("Aplicação")]
    public sealed class UsertypesxApplications : Base.Object
    {
        #region FIELDS
        /// <summary>
        /// Zero-pads ISS_ID to 3 and APP_ID to 5 characters and casts the joined text to a decimal;
        /// for ISS_ID 12 and APP_ID 345 the text is "01200345" and the result 1200345, so the
        /// issuer's leading zeros are lost.
        /// </summary>
        public const string CONST_UserTypeXApplication_Oracle = 
                        "SELECT UT_ID,ISS_ID,CAST(LPAD(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || LPAD(CAST(APP_ID AS VARCHAR2(20)),5,'00000')AS DECIMAL) AS APP_ID " +
                        "FROM USERTYPESXAPPLICATIONS WHERE UT_ID = >>UT_ID";

        /// <summary>
        /// SQL Server form of the same code, padding with REPLICATE and LEN instead of LPAD.
        /// </summary>
        public const string CONST_UserTypeXApplication_SQL =
                        "SELECT UT_ID,ISS_ID,CAST(REPLICATE('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + REPLICATE('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) AS DECIMAL) AS APP_ID " +
                        "FROM USERTYPESXAPPLICATIONS WHERE UT_ID = >>UT_ID";

        private const string QUERY_UserTypeXApplication_Oracle =
                        "SELECT UT_ID,ISS_ID,CAST(LPAD(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || LPAD(CAST(APP_ID AS VARCHAR2(20)),5,'00000')AS DECIMAL) AS APP_ID " +
                        "FROM USERTYPESXAPPLICATIONS WHERE UT_ID = >>UT_ID";

        private const string QUERY_UserTypeXApplication_SQL =
                        "SELECT UT_ID,ISS_ID,CAST(REPLICATE('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + REPLICATE('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) AS DECIMAL) AS APP_ID " +
                        "FROM USERTYPESXAPPLICATIONS WHERE UT_ID = >>UT_ID";
        
        /// <summary>
        /// Matches on all three key columns, so callers must bind the split ISS_ID and APP_ID, not
        /// the combined code.
        /// </summary>
        private const string QUERY_DELETE = "DELETE FROM USERTYPESXAPPLICATIONS WHERE UT_ID = >>UT_ID AND APP_ID = >>APP_ID AND ISS_ID = >>ISS_ID";
        /// <summary>
        /// Holds the row read by the four-argument constructor, which also assigns it to Row.
        /// </summary>
        private DataRow gRow;
        
        private decimal _UT_ID;
        private decimal _ISS_ID;
        private decimal _APP_ID;

        #endregion
        #region PROPERTYS
        [Hidden(true,true,true),DefaultValue("PARENT"), PropertyDetails("Id", VarType.Decimal, -1), PrimaryKey, Attributes.ReadOnly]
        public decimal UT_ID
        {
            get
            {
                return this._UT_ID;
            }
            set
            {
                this._UT_ID = value;
            }
        }

        [PropertyDetails("Emissor", VarType.Decimal, -1), PrimaryKey,Hidden(true,true,true)]
        public decimal ISS_ID
        {
            get
            {
                return this._ISS_ID;
            }
            set
            {
                this._ISS_ID = value;
            }
        }

        /// <summary>
        /// Values come from ApplicationXIssCollection's APP_ID_ORIG, which Add and Update treat as
        /// the combined issuer-and-application code.
        /// </summary>
        [PropertyDetails("Aplicação", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.ApplicationXIssCollection", "APP_NAMES", "APP_ID_ORIG", true, "Selecione")]
        public decimal APP_ID
        {
            get
            {
                return this._APP_ID;
            }
            set
            {
                this._APP_ID = value;
            }
        }
        #endregion
        #region SELECTTYPE
        /// <summary>
        /// Select Overload
        /// </summary>
        
        public enum SelectType
        {
            /// <summary>
            /// Each member names one query variant; the four-argument constructor picks between the
            /// same two queries from DataBaseType.
            /// </summary>
            UserTypeXApplication_Oracle,
            UserTypeXApplication_SQL
        }

        #endregion
        #region CONSTRUCTORS
        public UsertypesxApplications(decimal pUT_ID, decimal pISS_ID, decimal pAPP_ID, String pReading)
        {
            CYREVIA.Framework.DataBase.DataBase ld_db = DataBase.Instance.CreateDatabase();

            // Oracle gets the LPAD form and every other DataBaseType gets the REPLICATE form.
            SelectCommand lCommand = 
                (ld_db.DataBaseType == DataBaseType.Oracle ?
                new SelectCommand(QUERY_UserTypeXApplication_Oracle) :
                new SelectCommand(QUERY_UserTypeXApplication_SQL));

            // Only UT_ID is bound, so the query matches every link of that user type.
            lCommand.Fields.Add("UT_ID", pUT_ID);           

            // gRow and Row hold the same DataRow; Update later reads the combined APP_ID from Row
            // to find the stored link.
            this.gRow = lCommand.ReturnDataRow(ld_db);
            ReflectRow(gRow);
            this.Row = gRow;
        }

        public UsertypesxApplications(decimal pUT_ID, decimal pISS_ID, decimal pAPP_ID)
        {
            Build(pUT_ID, pISS_ID, pAPP_ID);
        }

        public UsertypesxApplications()
        { }
        #endregion
        #region METHODS

        public void Build(decimal pUT_ID, decimal pISS_ID, decimal pAPP_ID)
        {
            this._UT_ID = pUT_ID;
            this._ISS_ID = pISS_ID;
            this._APP_ID = pAPP_ID;
            this.BuildRow(this.Row, pUT_ID, pISS_ID, pAPP_ID);
        }

        /// <summary>
        /// Insert
        /// </summary>
        public void Add()
        {
            try
            {
                // PadLeftAppID's string is read as 3 issuer digits followed by 5 application
                // digits, so "01200345" gives ISS_ID 12 and APP_ID 345; from here on the fields
                // hold those parts, not the combined code.
                Decimal lAPP_ID = Convert.ToDecimal(PadLeftAppID(this._APP_ID.ToString()).Substring(3, 5));
                this._ISS_ID = Convert.ToDecimal(PadLeftAppID(this._APP_ID.ToString()).Substring(0, 3));
                this._APP_ID = lAPP_ID;
                InsertCommand lCommand = new InsertCommand("USERTYPESXAPPLICATIONS");
                lCommand.Fields.Add("UT_ID", this._UT_ID, ItemType.Decimal);
                lCommand.Fields.Add("ISS_ID", this._ISS_ID, ItemType.Decimal);
                lCommand.Fields.Add("APP_ID", this._APP_ID, ItemType.Decimal);
                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Failures are rethrown with this message and the original exception as
                // InnerException.
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Insert
        /// </summary>
        public void Add(params string[] pValues)
        {
            Decimal lAPP_ID, lISS_ID;
            
            // Every delete and insert below runs in this transaction, so they are committed or
            // rolled back together.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            List<string> lValues = new List<string>(pValues);
            // The user type's current links; each is matched against pValues by the exact text of
            // APP_ID_ORIG.ToString().
            IObject[] objects = ApplicationXIss.List(this.UT_ID);
            try
            {
                for (int i = objects.Length - 1; i >= 0; i--)
                {
                    ApplicationXIss a = (ApplicationXIss)objects[i];

                    // A link that is both stored and requested is kept, and its code leaves
                    // lValues so it is not inserted again; List.Remove takes out one copy only, so
                    // a code given twice still reaches the insert loop once.
                    if (lValues.Contains(a.APP_ID_ORIG.ToString()))
                        lValues.Remove(a.APP_ID_ORIG.ToString());
                    else
                    {
                        //DELETE BANCO
                        SqlQuery lSqlQuery = new SqlQuery(lTransaction, QUERY_DELETE);
                        // The unrequested link is deleted by its split parts, using the same
                        // 3-then-5 split as Add.
                        lAPP_ID = Convert.ToDecimal(PadLeftAppID(a.APP_ID_ORIG.ToString()).Substring(3, 5));
                        lISS_ID = Convert.ToDecimal(PadLeftAppID(a.APP_ID_ORIG.ToString()).Substring(0, 3));
                        lSqlQuery.AddParameter("UT_ID", this.UT_ID);
                        lSqlQuery.AddParameter("APP_ID", lAPP_ID);
                        lSqlQuery.AddParameter("ISS_ID", lISS_ID);
                        lSqlQuery.ExecuteNonQuery();
                        //DELETE BANCO

                        //REMOVE ITEM DA LISTA
                        lValues.Remove(a.APP_ID_ORIG.ToString());
                    }
                }

                //INSERT NA TABELA
                foreach (string value in lValues)
                {
                    // Codes still in lValues have no stored link; each is split the same way and
                    // inserted.
                    lAPP_ID = Convert.ToDecimal(PadLeftAppID(value.ToString()).Substring(3, 5));
                    lISS_ID = Convert.ToDecimal(PadLeftAppID(value.ToString()).Substring(0, 3));
                    InsertCommand lCommand = new InsertCommand("USERTYPESXAPPLICATIONS");
                    lCommand.Fields.Add("UT_ID", this.UT_ID, ItemType.Decimal);
                    lCommand.Fields.Add("ISS_ID", lISS_ID, ItemType.Decimal);
                    lCommand.Fields.Add("APP_ID", lAPP_ID, ItemType.Decimal);
                    lCommand.Execute(lTransaction);
                }
                //INSERT NA TABELA

                lTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback is tried only while the connection is neither Broken nor Closed; in
                // every case the error is rethrown wrapped.
                if (lTransaction.InternalTransaction.Connection.State != ConnectionState.Broken &&
                    lTransaction.InternalTransaction.Connection.State != ConnectionState.Closed)
                {
                    lTransaction.Rollback();
                }
                throw new Exception("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Update
        /// </summary>
        public void Update()
        {
            try
            {
                // As in Add, the new combined code is split and both fields are overwritten with
                // the parts before the update is built.
                Decimal lAPP_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                this._ISS_ID = Convert.ToDecimal(PadLeftAppID(this._APP_ID.ToString()).Substring(0, 3));
                this._APP_ID = lAPP_ID;
                UpdateCommand lCommand = new UpdateCommand("USERTYPESXAPPLICATIONS");
                lCommand.Fields.Add("ISS_ID", this._ISS_ID);
                lCommand.Fields.Add("APP_ID", this._APP_ID);
                // The condition matches the link as loaded (Row keeps its combined APP_ID), so
                // only that row of the user type gets the new ISS_ID and APP_ID.
                lCommand.Condition = "WHERE UT_ID = <<UT_ID AND ISS_ID = <<ISS_ID_WHERE AND APP_ID = <<APP_ID_WHERE";
                lCommand.Conditions.Add("UT_ID", this._UT_ID);
                // Both WHERE keys come from the same split of the loaded code, so a stored 1200345
                // gives ISS_ID_WHERE 12 and APP_ID_WHERE 345.
                lCommand.Conditions.Add("ISS_ID_WHERE", Convert.ToDecimal(PadLeftAppID(this.Row["APP_ID"].ToString()).Substring(0, 3)));
                lCommand.Conditions.Add("APP_ID_WHERE", Convert.ToDecimal(PadLeftAppID(this.Row["APP_ID"].ToString()).Substring(3, 5)));
                lCommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao inserir", ex);
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        public void Delete()
        {
            try
            {
                // After the split, the ISS_ID and APP_ID properties return the parts that
                // QUERY_DELETE needs.
                Decimal lAPP_ID = Convert.ToDecimal(PadLeftAppID(_APP_ID.ToString()).Substring(3, 5));
                this._ISS_ID = Convert.ToDecimal(PadLeftAppID(this._APP_ID.ToString()).Substring(0, 3));
                this._APP_ID = lAPP_ID;

                SqlQuery lSQLQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), QUERY_DELETE);
                lSQLQuery.AddParameter("UT_ID",UT_ID);
                lSQLQuery.AddParameter("APP_ID", APP_ID);
                lSQLQuery.AddParameter("ISS_ID", ISS_ID);
                lSQLQuery.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao deletar", ex);
            }
        }
        #endregion
    }
}
