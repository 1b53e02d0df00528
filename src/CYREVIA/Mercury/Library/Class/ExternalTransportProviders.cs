/*
 * Maps one row of EXTERNALTRANSPORTPROVIDERS, keyed by the pair ETP_ISSID and ETP_TPID, onto six
 * properties whose attributes carry display labels, sizes and key, required and hidden flags. An
 * instance is filled in one of two ways: the key constructor runs a single-row select and hands
 * the row to ReflectRow, and the six-value constructor simply stores its arguments. Add inserts
 * the current values as a new row. Update rewrites description, status and user on the row that
 * matches the current key. Both have an overload taking a CYREVIA Transaction, and every command
 * without one opens its own connection through DataBase.Instance.CreateDatabase.
 */
using System;
using System.Data;
using System.ComponentModel;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Attributes;

namespace CYREVIA.Mercury.Library.Class
{
    [ClassDetails("Empresas Externas")]
    public sealed class ExternalTransportProviders : Base.Object
    {
        /// <summary>
        /// Reads every row, whatever its ETP_STATUS, ordered by issuer and then provider code; no
        /// parameters are needed.
        /// </summary>
        public const string QUERY_PopulateCombo = @"SELECT 
                                                        ETP_ISSID,
                                                        ETP_TPID,
                                                        ETP_DESC,
                                                        ETP_STATUS,
                                                        ETP_REGDATE,
                                                        ETP_REGUSER
                                                    FROM 
                                                        EXTERNALTRANSPORTPROVIDERS 
                                                    ORDER BY 
                                                        ETP_ISSID,
                                                        ETP_TPID ";

        /// <summary>
        /// The &gt;&gt;ETP_ISSID and &gt;&gt;ETP_TPID markers are matched by name to the two values
        /// the key constructor adds to cmd.Fields, so those names must stay identical.
        /// </summary>
        private const string QUERYSELECTEXTERNALTRANSPORTPROVIDERS = @"SELECT 
                                                                            ETP_ISSID,
                                                                            ETP_TPID,
                                                                            ETP_DESC,
                                                                            ETP_STATUS,
                                                                            ETP_REGDATE,
                                                                            ETP_REGUSER
                                                                        FROM 
                                                                            EXTERNALTRANSPORTPROVIDERS 
                                                                        WHERE 
                                                                            ETP_ISSID = >>ETP_ISSID
                                                                            AND ETP_TPID = >>ETP_TPID";

        private decimal _ETP_ISSID;
        private decimal _ETP_TPID;
        private string _ETP_DESC;
        private string _ETP_STATUS;
        private DateTime _ETP_REGDATE;
        private string _ETP_REGUSER;

        /// <summary>
        /// Loads the row with this key pair. When no row matches, nothing is copied and the
        /// instance keeps its defaults: 0 for both keys, null strings and DateTime.MinValue for the
        /// date.
        /// </summary>
        public ExternalTransportProviders(decimal pETP_ISSID, decimal pETP_TPID)
        {
            CYREVIA.Framework.DataBase.SelectCommand cmd = new CYREVIA.Framework.DataBase.SelectCommand(QUERYSELECTEXTERNALTRANSPORTPROVIDERS);
            cmd.Fields.Add("ETP_ISSID", pETP_ISSID);
            cmd.Fields.Add("ETP_TPID", pETP_TPID);

            // The null check covers the no-match case, so ReflectRow only ever receives a real
            // row.
            DataRow dr = cmd.ReturnDataRow(DataBase.Instance.CreateDatabase());
            if ((dr != null)) {
                this.ReflectRow(dr);
            }
        }

        public ExternalTransportProviders()
        {
        }

        /// <summary>
        /// Builds an instance purely in memory; nothing is read or written until Add or Update is
        /// called.
        /// </summary>
        public ExternalTransportProviders(decimal pETP_ISSID, decimal pETP_TPID, string pETP_DESC, string pETP_STATUS, DateTime pETP_REGDATE, string pETP_REGUSER)
        {
            this.ETP_ISSID = pETP_ISSID;
            this.ETP_TPID = pETP_TPID;
            this.ETP_DESC = pETP_DESC;
            this.ETP_STATUS = pETP_STATUS;
            this.ETP_REGDATE = pETP_REGDATE;
            this.ETP_REGUSER = pETP_REGUSER;
        }

        /// <summary>
        /// Inserts all six columns, but ETP_REGDATE is always stamped with DateTime.Now rather than
        /// taken from the property. Any failure is rethrown as a new Exception with a fixed
        /// message, keeping the original as InnerException.
        /// </summary>
        public void Add()
        {
            try {
                CYREVIA.Framework.DataBase.InsertCommand cmd = new CYREVIA.Framework.DataBase.InsertCommand("EXTERNALTRANSPORTPROVIDERS");
                cmd.Fields.Add("ETP_ISSID", this.ETP_ISSID);
                cmd.Fields.Add("ETP_TPID", this.ETP_TPID);
                cmd.Fields.Add("ETP_DESC", this.ETP_DESC);
                cmd.Fields.Add("ETP_STATUS", this.ETP_STATUS);
                cmd.Fields.Add("ETP_REGUSER", this.ETP_REGUSER);
                cmd.Fields.Add("ETP_REGDATE", DateTime.Now);
                cmd.Execute(DataBase.Instance.CreateDatabase());
            } catch (Exception ex) {
                throw new Exception("Erro ao inserir EXTERNALTRANSPORTPROVIDERS", ex);
            }
        }

        /// <summary>
        /// Runs the same insert as Add() inside a transaction, and who finishes that transaction
        /// depends on whether one is passed in.
        /// </summary>
        public void Add(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // The flag is true when the caller supplied a transaction; the caller then owns Commit
            // and Rollback, and this method only executes the insert. With null, a new Transaction
            // is opened here, committed on success and rolled back on failure. For example,
            // Add(null) commits by itself, while Add(tx) leaves the row pending until tx commits.
            bool isLocalTransaction = (pTransaction != null);
            if (!isLocalTransaction)
                pTransaction = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());

            try {
                CYREVIA.Framework.DataBase.InsertCommand cmd = new CYREVIA.Framework.DataBase.InsertCommand("EXTERNALTRANSPORTPROVIDERS");
                cmd.Fields.Add("ETP_ISSID", this.ETP_ISSID);
                cmd.Fields.Add("ETP_TPID", this.ETP_TPID);
                cmd.Fields.Add("ETP_DESC", this.ETP_DESC);
                cmd.Fields.Add("ETP_STATUS", this.ETP_STATUS);
                cmd.Fields.Add("ETP_REGUSER", this.ETP_REGUSER);
                cmd.Fields.Add("ETP_REGDATE", DateTime.Now);
                cmd.Execute(pTransaction);

                if (!isLocalTransaction)
                    pTransaction.Commit();
            } catch (Exception ex) {
                if (!isLocalTransaction)
                    pTransaction.Rollback();
                throw new Exception("Erro ao inserir EXTERNALTRANSPORTPROVIDERS", ex);
            }
        }

        /// <summary>
        /// Only ETP_DESC, ETP_STATUS and ETP_REGUSER are written. The two key properties select the
        /// row and ETP_REGDATE is left untouched, so the keys must be set before the call.
        /// </summary>
        public void Update()
        {
            try {
                CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("EXTERNALTRANSPORTPROVIDERS");
                cmd.Fields.Add("ETP_DESC", this.ETP_DESC);
                cmd.Fields.Add("ETP_STATUS", this.ETP_STATUS);
                cmd.Fields.Add("ETP_REGUSER", this.ETP_REGUSER);
                // Update uses <<NAME markers, which are filled from cmd.Conditions rather than
                // cmd.Fields, so the condition names must match these markers exactly.
                cmd.Condition = "WHERE ETP_ISSID = <<ETP_ISSID AND ETP_TPID = <<ETP_TPID ";
                cmd.Conditions.Add("ETP_ISSID", this.ETP_ISSID);
                cmd.Conditions.Add("ETP_TPID", this.ETP_TPID);
                cmd.Execute(DataBase.Instance.CreateDatabase());
            } catch (Exception ex) {
                throw new Exception("Erro ao inserir EXTERNALTRANSPORTPROVIDERS", ex);
            }
        }

        /// <summary>
        /// Follows the same ownership rule as Add(Transaction): a supplied transaction is neither
        /// committed nor rolled back here, while a null one is replaced by a local transaction that
        /// this method finishes.
        /// </summary>
        public void Update(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            bool isLocalTransaction = (pTransaction != null);
            if (!isLocalTransaction)
                pTransaction = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());

            try {
                CYREVIA.Framework.DataBase.UpdateCommand cmd = new CYREVIA.Framework.DataBase.UpdateCommand("EXTERNALTRANSPORTPROVIDERS");
                cmd.Fields.Add("ETP_DESC", this.ETP_DESC);
                cmd.Fields.Add("ETP_STATUS", this.ETP_STATUS);
                cmd.Fields.Add("ETP_REGUSER", this.ETP_REGUSER);
                cmd.Condition = "WHERE ETP_ISSID = <<ETP_ISSID AND ETP_TPID = <<ETP_TPID ";
                cmd.Conditions.Add("ETP_ISSID", this.ETP_ISSID);
                cmd.Conditions.Add("ETP_TPID", this.ETP_TPID);
                cmd.Execute(pTransaction);

                if (!isLocalTransaction)
                    pTransaction.Commit();
            } catch (Exception ex) {
                if (!isLocalTransaction)
                    pTransaction.Rollback();
                throw new Exception("Erro ao inserir EXTERNALTRANSPORTPROVIDERS", ex);
            }
        }

        /// <summary>
        /// ETP_ISSID and ETP_TPID together form the key used by the key constructor and by both
        /// Update overloads.
        /// </summary>
        [PrimaryKey]
        [PropertyDetails("Código Emissor:", VarType.Decimal, 10), Required, Hidden(false, true, false)]
        public decimal ETP_ISSID {
            get { return this._ETP_ISSID; }
            set { this._ETP_ISSID = value; }
        }

        [Hidden(false, true, false), PrimaryKey, PropertyDetails("Código Empresa:", VarType.Decimal, 10), Required]
        public decimal ETP_TPID {
            get { return this._ETP_TPID; }
            set { this._ETP_TPID = value; }
        }

        [Required, PropertyDetails("Descrição", VarType.String, 20)]
        public string ETP_DESC {
            get { return this._ETP_DESC; }
            set { this._ETP_DESC = value; }
        }

        /// <summary>
        /// The attribute names BaseStatusCollection as the list source for this combo box, along
        /// with its DESC and CODE members.
        /// </summary>
        [Required, PropertyDetails("Status", VarType.String, 15, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string ETP_STATUS {
            get { return this._ETP_STATUS; }
            set { this._ETP_STATUS = value; }
        }

        /// <summary>
        /// Add ignores this property and writes DateTime.Now instead. Update never writes it, so it
        /// only reflects the database after a load.
        /// </summary>
        [DefaultValue("REGDATE"), Hidden(true, true, true), PropertyDetails("Data Registro", VarType.DateTime, 10, InterfaceType.Date)]
        public DateTime ETP_REGDATE {
            get { return this._ETP_REGDATE; }
            set { this._ETP_REGDATE = value; }
        }

        [DefaultValue("REGUSER"), Hidden(true, true, true), PropertyDetails("Usuário Registro", VarType.String, 20)]
        public string ETP_REGUSER {
            get { return this._ETP_REGUSER; }
            set { this._ETP_REGUSER = value; }
        }
    }
}
