/*
 * Maps one row of the REMOTEPRINTERS table to an object whose properties mirror its six columns,
 * with attributes giving each property's label, type, length and input control. An instance is
 * filled by loading a row by id, by Build, or by setting properties, and is then written with Add,
 * Update or Delete. Each write method runs inside the transaction it is given; when none is given,
 * it opens one on a database from DataBase.Instance.CreateDatabase() and commits it. On any error
 * the method rolls back the transaction it used and rethrows the error wrapped in a new Exception.
 * List returns only active printers, with their id and short description.
 */
namespace CYREVIA.Mercury.Library.Class
{
    using System;
    using CYREVIA.Framework.DataBase;
    using CYREVIA.Mercury.Library.Attributes;
    using CYREVIA.Mercury.Library.Base;
    using CYREVIA.Mercury.Library.Collections;
    using System.ComponentModel;
    using ItemType = CYREVIA.Framework.DataBase.ItemType;

    /// <summary>
    /// Class for Mercury.RemotePrinters.
    /// </summary>
    [ClassDetails("Impressoras Remotas")]
    [Serializable]
    public sealed class RemotePrinters : CYREVIA.Mercury.Library.Base.Object
    {
        #region Constants

        /// <summary>
        /// Lookup for a single printer by key; the &gt;&gt;RP_ID marker is bound to the field the
        /// id constructor adds under the name RP_ID.
        /// </summary>
        const string QUERYREMOTEPRINTERS = "SELECT RP_ID,RP_DESCSHORT,RP_DESCLONG,RP_STATUS,RP_REGDATE,RP_REGUSER FROM REMOTEPRINTERS WHERE RP_ID = >>RP_ID";
        /// <summary>
        /// Returns every printer with all columns, newest registration first; unlike List it also
        /// keeps rows whose status is not 'A'.
        /// </summary>
        public const string CONST_Get_Printers = "select * from remoteprinters order by rp_regdate desc";

        #endregion Constants

        #region Objects

        /// <summary>
        /// Backing fields, one per REMOTEPRINTERS column of the same name.
        /// </summary>
        private decimal _RP_ID;
        private string _RP_DESCSHORT;
        private string _RP_DESCLONG;
        private string _RP_STATUS;
        private DateTime _RP_REGDATE;
        private string _RP_REGUSER;

        #endregion Objects

        #region Properties

        /// <summary>
        /// Id Property
        /// </summary>
        [PropertyDetails("Id", VarType.Decimal, -1)]
        [Required]
        [PrimaryKey()]
        public decimal RP_ID
        {
            get { return _RP_ID; }
            set { _RP_ID = value; }
        }

        /// <summary>
        /// Descrição Básica Property
        /// </summary>
        [PropertyDetails("Descrição Básica", VarType.String, 30), Required]
        public string RP_DESCSHORT
        {
            get { return _RP_DESCSHORT; }
            set { _RP_DESCSHORT = value; }
        }

        /// <summary>
        /// Descrição Longa Property
        /// </summary>
        [PropertyDetails("Descrição Longa", VarType.String, 50), Required]
        public string RP_DESCLONG
        {
            get { return _RP_DESCLONG; }
            set { _RP_DESCLONG = value; }
        }

        /// <summary>
        /// Status Property
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE"), Required]
        public string RP_STATUS
        {
            // Holds a one-character status code. The attribute ties its input to a combo box over
            // BaseStatusCollection, using the DESC and CODE members, and List only returns rows
            // whose status is 'A'.
            get { return _RP_STATUS; }
            set { _RP_STATUS = value; }
        }

        /// <summary>
        /// Data Registro Property
        /// </summary>
        [PropertyDetails("Data Registro", VarType.DateTime, 0, InterfaceType.Date), Hidden(false, true, true)]
        [Required, DefaultValue("REGDATE")]
        public DateTime RP_REGDATE
        {
            // Update overwrites this with DateTime.Now before writing, while Add stores whatever
            // value the property holds.
            get { return _RP_REGDATE; }
            set { _RP_REGDATE = value; }
        }

        /// <summary>
        /// Usuário Registro Property
        /// </summary>
        [PropertyDetails("Usuário Registro", VarType.String, 20), Required]
        [DefaultValue("REGUSER"), Hidden(false, true, true)]
        public string RP_REGUSER
        {
            get { return _RP_REGUSER; }
            set { _RP_REGUSER = value; }
        }


        #endregion Properties

        #region ContructorsDestructors
        /// <summary>
        /// Loads one printer by key. It binds the id into QUERYREMOTEPRINTERS, fetches a single
        /// DataRow on a database from CreateDatabase, and hands that row to the base class's
        /// ReflectRow to fill the properties.
        /// </summary>
        public RemotePrinters(decimal pRP_ID)
            {
                SelectCommand select = new SelectCommand(QUERYREMOTEPRINTERS);
                select.Fields.Add("RP_ID", pRP_ID, ItemType.Number);
                ReflectRow(select.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            }

        /// <summary>
        /// Fills every column at once through Build, so the base Row is populated as well as the
        /// properties.
        /// </summary>
        public RemotePrinters(decimal pRp_id, string pRp_descshort, string pRp_desclong, string pRp_status, System.DateTime pRp_regdate, string pRp_reguser)
        {
            Build(pRp_id, pRp_descshort, pRp_desclong, pRp_status, pRp_regdate, pRp_reguser);
        }

        /// <summary>
        /// Sets only the id and short description, the two columns List selects; the other
        /// properties keep their defaults.
        /// </summary>
        public RemotePrinters(decimal pRp_id, string pRp_descshort)
        {
            RP_ID = pRp_id;
            RP_DESCSHORT = pRp_descshort;
        }


        /// <summary>
        /// Empty instance, to be filled through the property setters before calling Add or Update.
        /// </summary>
        public RemotePrinters()
        { }

        #endregion ContructorsDestructors

        #region Methods

        /// <summary>
        /// Assigns the six properties and passes the same values to the base class's BuildRow for
        /// Row, in the column order of QUERYREMOTEPRINTERS: id, short and long description, status,
        /// date, user.
        /// </summary>
        public void Build(decimal pRp_id, string pRp_descshort, string pRp_desclong, string pRp_status, System.DateTime pRp_regdate, string pRp_reguser)
        {
            RP_ID = pRp_id;
            RP_DESCSHORT = pRp_descshort;
            RP_DESCLONG = pRp_desclong;
            RP_STATUS = pRp_status;
            RP_REGDATE = pRp_regdate;
            RP_REGUSER = pRp_reguser;
            BuildRow(Row, new object[] { pRp_id, pRp_descshort, pRp_desclong, pRp_status, pRp_regdate, pRp_reguser });
        }

        /// <summary>
        /// Adds a new RemotePrinters.
        /// </summary>
        /// <param name="pTransaction">A transaction.</param>
        public void Add(Transaction pTransaction)
        {
            // Stays true when the caller supplies a transaction, which is then left for the caller
            // to commit. It is set to false below when the method creates its own transaction,
            // which it then commits.
            bool localTransaction = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    localTransaction = false;
                }

                // Derives the next key from the current maximum inside the same transaction. MAX
                // over an empty table yields NULL, which the next line maps to 1; a highest id of
                // 7 gives 8.
                SqlQuery query = new SqlQuery(pTransaction, @"SELECT MAX(RP_ID)+1 
                                                        FROM REMOTEPRINTERS");
                System.Data.DataRow drReturned = query.ExecuteDataRow();
                // Any RP_ID set before Add is overwritten by this derived value, so the caller can
                // read the new key from the property afterwards.
                RP_ID = Convert.IsDBNull(drReturned.ItemArray[0]) ? 1 : Decimal.Parse(drReturned.ItemArray[0].ToString());
                InsertCommand insert = new InsertCommand("REMOTEPRINTERS");

                insert.Fields.Add("RP_ID", RP_ID, ItemType.Number);
                insert.Fields.Add("RP_DESCSHORT", RP_DESCSHORT, ItemType.String);
                insert.Fields.Add("RP_DESCLONG", RP_DESCLONG, ItemType.String);
                insert.Fields.Add("RP_STATUS", RP_STATUS, ItemType.String);
                insert.Fields.Add("RP_REGDATE", RP_REGDATE, ItemType.Date);
                insert.Fields.Add("RP_REGUSER", RP_REGUSER, ItemType.String);
                insert.Execute(pTransaction);

                // Commits only a transaction this method opened; a caller's transaction stays open
                // so further writes can join it.
                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back even a caller-supplied transaction, so earlier work done in it is
                // undone too, then wraps the original error as the inner exception.
                pTransaction.Rollback();
                throw new Exception
                    ("Erro ao inserir um Impressão Remota", ex);
            }
        }

        /// <summary>
        /// Runs Add in a transaction of its own, committed on success.
        /// </summary>
        public void Add()
        {
            Add(null);
        }

        /// <summary>
        /// Updates a RemotePrinters.
        /// </summary>
        /// <param name="pTransaction">A transaction.</param>
        public void Update(Transaction pTransaction)
        {
            bool localTransaction = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    localTransaction = false;
                }

                // Stamps the registration date with the local current time on every update.
                RP_REGDATE = DateTime.Now;


                // Convert.ToInt32 rounds the decimal to the nearest whole number, with ties going
                // to even, and throws OverflowException outside the Int32 range. The result is
                // stored back as a decimal, so 12.0 stays 12.
                RP_ID = Convert.ToInt32(RP_ID);
                UpdateCommand update = new UpdateCommand("REMOTEPRINTERS");

                update.Fields.Add("RP_DESCSHORT", RP_DESCSHORT, ItemType.String);
                update.Fields.Add("RP_DESCLONG", RP_DESCLONG, ItemType.String);
                update.Fields.Add("RP_STATUS", RP_STATUS, ItemType.String);
                update.Fields.Add("RP_REGDATE", RP_REGDATE, ItemType.Date);
                update.Fields.Add("RP_REGUSER", RP_REGUSER, ItemType.String);
                // RP_ID is matched in the condition rather than set as a field, so the key itself
                // never changes; the >>RP_ID marker is bound to the condition added next.
                update.Condition = " WHERE RP_ID = >>RP_ID";
                update.Conditions.Add("RP_ID", RP_ID, ItemType.Number);
                update.Execute(pTransaction);

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception
                (
                    "Erro ao atualizar uma Impessão Remota",
                    ex
                );
            }
        }

        /// <summary>
        /// Runs Update in a transaction of its own, committed on success.
        /// </summary>
        public void Update()
        {
            Update(null);
        }

        /// <summary>
        /// Deletes a RemotePrinters.
        /// </summary>
        /// <param name="pTransaction">A transaction.</param>
        public void Delete(Transaction pTransaction)
        {
            bool localTransaction = true;

            try
            {
                if (pTransaction == null)
                {
                    pTransaction = new Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    localTransaction = false;
                }

                // Deletes the row whose key equals the current RP_ID; the >>RP_ID marker is bound
                // by the AddParameter call that follows.
                SqlQuery query = new SqlQuery(pTransaction, @"
                                                      DELETE 
                                                        FROM REMOTEPRINTERS
                                                       WHERE RP_ID = >>RP_ID
					                                  ");
                query.AddParameter("RP_ID", RP_ID);
                query.ExecuteNonQuery();

                if (!localTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                throw new Exception("Erro ao deletar uma Impessão Remota", ex);
            }
        }

        /// <summary>
        /// Picks all RemotePrinters.
        /// </summary>
        /// <returns>RemotePrinters array.</returns>
        public static CYREVIA.Mercury.Library.Interface.IObject[] List()
        {
            // Goes through the base class's generic List with a query that keeps only status 'A'
            // rows and selects just id and short description. This query therefore supplies no
            // values for the other properties of the returned objects.
            return CYREVIA.Mercury.Library.Base.Object.List(typeof(RemotePrinters), new object[] { @"SELECT RP_ID, RP_DESCSHORT FROM REMOTEPRINTERS WHERE RP_STATUS = 'A'" });
        }
        #endregion Methods
    }
}
