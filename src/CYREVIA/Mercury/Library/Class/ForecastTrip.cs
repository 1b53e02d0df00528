/*
 * Holds one FORECASTTRIP row and writes it to the database. Add takes the next FCTP_ID from
 * Max.NextValue, stores it on the object and inserts every field. Update writes every field except
 * FCTP_ID to the row whose FCTP_ID matches the object's. Delete removes the row with a given id
 * inside a transaction. Each method gets its database from Instance.CreateDatabase and rethrows
 * any failure as a new Exception whose InnerException is the original. The SQL constants take the
 * id through a {0} slot filled by String.Format.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;
using System;
using CYREVIA.Mercury.Library.DataBase;
using Instance = CYREVIA.Mercury.Library.DataBase.Instance;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe responsável por armazenar os dados da entidade
    /// </summary>
    public sealed class ForecastTrip : CYREVIA.Mercury.Library.Base.Object
    {
        #region Consultas

        /// <summary>
        /// Returns one trip by id together with the line's short description. The inner join drops
        /// a trip whose LD_ID has no LINEDETAILS row. {0} is replaced with the id text.
        /// </summary>
        public const string CONST_Get_ForeCastTrip_By_FCTP_ID = @"SELECT 
	                                                                fore.FCTP_ID,
	                                                                fore.LD_ID,
	                                                                fore.LDR_ID,
	                                                                fore.FCTP_DATE,
	                                                                fore.FCTP_STARTTIME,
	                                                                fore.FCTP_ENDTIME ,
	                                                                fore.FCTP_TRIPQTY,
	                                                                fore.FCTP_STATUS,
	                                                                fore.FCTP_REGDATE,
	                                                                fore.FCTP_REGUSER,
                                                                    line.LD_DESCSHORT
                                                                FROM
	                                                                FORECASTTRIP fore
                                                                        INNER JOIN LINEDETAILS line
			                                                                ON fore.LD_ID = line.LD_ID
                                                                WHERE 
	                                                                fore.FCTP_ID = {0}
                                                                ORDER BY fore.FCTP_ID";

        /// <summary>
        /// Used by Delete, with {0} receiving pFCTP_ID as text.
        /// </summary>
        public const string QUERYDELETEFORECASTTRIP = "DELETE FROM FORECASTTRIP WHERE FCTP_ID = {0}";
        #endregion

        #region Propriedades

        /// <summary>
        /// Ids and the trip quantity are decimal and are sent as Number items. The date and time
        /// fields are sent as Date items in Add and Update.
        /// </summary>
        private decimal _FCTP_ID;
        private decimal _TP_ID;
        private decimal _LD_ID;
        private decimal _LDR_ID;
        private DateTime _FCTP_DATE;
        private DateTime _FCTP_STARTTIME;
        private DateTime _FCTP_ENDTIME;
        private decimal _FCTP_TRIPQTY;
        private string _FCTP_STATUS;
        private DateTime _FCTP_REGDATE;
        private string _FCTP_REGUSER;

        public decimal FCTP_ID
        {
            get { return _FCTP_ID; }
            set { _FCTP_ID = value; }
        }

        public decimal TP_ID
        {
            get { return _TP_ID; }
            set { _TP_ID = value; }
        }

        public decimal LD_ID
        {
            get { return _LD_ID; }
            set { _LD_ID = value; }
        }

        public decimal LDR_ID
        {
            get { return _LDR_ID; }
            set { _LDR_ID = value; }
        }

        public DateTime FCTP_DATE
        {
            get { return _FCTP_DATE; }
            set { _FCTP_DATE = value; }
        }

        public DateTime FCTP_STARTTIME
        {
            get { return _FCTP_STARTTIME; }
            set { _FCTP_STARTTIME = value; }
        }

        public DateTime FCTP_ENDTIME
        {
            get { return _FCTP_ENDTIME; }
            set { _FCTP_ENDTIME = value; }
        }

        public decimal FCTP_TRIPQTY
        {
            get { return _FCTP_TRIPQTY; }
            set { _FCTP_TRIPQTY = value; }
        }

        public string FCTP_STATUS
        {
            get { return _FCTP_STATUS; }
            set { _FCTP_STATUS = value; }
        }

        public DateTime FCTP_REGDATE
        {
            get { return _FCTP_REGDATE; }
            set { _FCTP_REGDATE = value; }
        }

        public string FCTP_REGUSER
        {
            get { return _FCTP_REGUSER; }
            set { _FCTP_REGUSER = value; }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Insere um registro
        /// </summary>
        public  void Add()
        {
            try
            {
                // Overwrites any id already set, so after Add the object carries its new key. This
                // must run before the field list reads FCTP_ID.
                FCTP_ID = Max.NextValue("FORECASTTRIP", "FCTP_ID");

                // Each field name must match a FORECASTTRIP column and is paired with the ItemType
                // used to write its value.
                InsertCommand insert = new InsertCommand("FORECASTTRIP");

                insert.Fields.Add("FCTP_ID", this.FCTP_ID, ItemType.Number);
                insert.Fields.Add("TP_ID", this.TP_ID, ItemType.Number);
                insert.Fields.Add("LD_ID", this.LD_ID, ItemType.Number);
                insert.Fields.Add("LDR_ID", this.LDR_ID, ItemType.Number);
                insert.Fields.Add("FCTP_DATE", this.FCTP_DATE, ItemType.Date);
                insert.Fields.Add("FCTP_STARTTIME", this.FCTP_STARTTIME, ItemType.Date);
                insert.Fields.Add("FCTP_ENDTIME", this.FCTP_ENDTIME, ItemType.Date);
                insert.Fields.Add("FCTP_TRIPQTY", this.FCTP_TRIPQTY, ItemType.Number);
                insert.Fields.Add("FCTP_STATUS", this.FCTP_STATUS, ItemType.String);
                insert.Fields.Add("FCTP_REGDATE", this.FCTP_REGDATE, ItemType.Date);
                insert.Fields.Add("FCTP_REGUSER", this.FCTP_REGUSER, ItemType.String);

                insert.Execute(Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                // Also wraps failures from the id lookup and the database creation, because both
                // run inside the try.
                throw new Exception("Erro ao inserir um registro", ex);
            }
        }

        /// <summary>
        /// Atualiza um registro
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand update = new UpdateCommand("FORECASTTRIP");

                // FCTP_ID is left out of the written fields, so Update never changes the key and
                // uses it only to find the row.
                update.Fields.Add("TP_ID", this.TP_ID, ItemType.Number);
                update.Fields.Add("LD_ID", this.LD_ID, ItemType.Number);
                update.Fields.Add("LDR_ID", this.LDR_ID, ItemType.Number);
                update.Fields.Add("FCTP_DATE", this.FCTP_DATE, ItemType.Date);
                update.Fields.Add("FCTP_STARTTIME", this.FCTP_STARTTIME, ItemType.Date);
                update.Fields.Add("FCTP_ENDTIME", this.FCTP_ENDTIME, ItemType.Date);
                update.Fields.Add("FCTP_TRIPQTY", this.FCTP_TRIPQTY, ItemType.Number);
                update.Fields.Add("FCTP_STATUS", this.FCTP_STATUS, ItemType.String);                
                update.Fields.Add("FCTP_REGDATE", this.FCTP_REGDATE, ItemType.Date);
                update.Fields.Add("FCTP_REGUSER", this.FCTP_REGUSER, ItemType.String);

                // The <<FCTP_ID token pairs with the FCTP_ID condition added on the next line, so
                // the two names must stay the same.
                update.Condition = "WHERE FCTP_ID = <<FCTP_ID";
                update.Conditions.Add("FCTP_ID", this.FCTP_ID, ItemType.Number);

                update.Execute(Instance.CreateDatabase());
            }
            catch(Exception ex)
            {
                throw new Exception("Erro ao atualizar o registro", ex);
            }
        }

        /// <summary>
        /// Deletes by the id passed in, not by this object's FCTP_ID, so it can be called on any
        /// instance.
        /// </summary>
        public void Delete(decimal pFCTP_ID)
        {
            // Created before the try so that the catch block can roll it back.
            var transaction = new Transaction(Instance.CreateDatabase());

            try
            {
                // The id is written into the SQL text by String.Format. For example, an id of 42
                // gives DELETE FROM FORECASTTRIP WHERE FCTP_ID = 42.
                var query = new SqlQuery(transaction, String.Format(QUERYDELETEFORECASTTRIP, pFCTP_ID.ToString())); 
                query.ExecuteNonQuery();

                // Reached only if the statement ran without throwing.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls the delete back before rethrowing, keeping the original exception as
                // InnerException.
                transaction.Rollback();
                throw new Exception("Erro ao excluir o registro", ex);
            }
        }
        #endregion // Métodos
    }
}
