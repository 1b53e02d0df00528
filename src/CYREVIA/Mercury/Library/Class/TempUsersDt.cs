/*
 * Maps rows of the TEMPUSERSDT table, entries tied to a certificate number and carrying an alias,
 * a value, a type and an insertion order, to an object that can load, insert and update them
 * through the framework's command classes. The one-argument constructor runs a select and copies
 * the returned row into the object, while the five-argument constructor and Build fill it in
 * memory. Add and Update then write the current property values back. Each command opens its own
 * connection through DataBase.Instance.CreateDatabase(), except Add(Transaction), which can run
 * inside a caller's transaction. In the SQL text, names after >> or << are placeholders filled by
 * Fields or Conditions entries of the same name.
 */
using System;
using System.Data;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.Attributes;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Descrição para Tempusersdt 
    /// </summary>
    [Serializable]
    [ClassDetails("Descrição para Tempusersdt ")]
    public sealed class TempUsersDt : Base.Object
    {
         /// <summary>
        /// Enumerador para controlar o select do objeto
        /// </summary>
        public enum SelectType
        {
            /// <summary>
            /// Each member's name matches a CONST_ and a QUERY_ constant below, which hold the
            /// select text for that lookup.
            /// </summary>
            Get_Info_By_TUM_CERTIFICATE,
            Get_Info_By_TUM_CERTIFICATE_TUD_TYPE
        }

        /// <summary>
        /// Colunas do objeto Tempusersdt
        /// </summary>
        
        private decimal _TUM_CERTIFICATE;
        
        /// <summary>
        /// The backing fields start at null for the strings and 0 for the decimals, which is what
        /// the empty constructor leaves behind.
        /// </summary>
        private string _TUD_ALIAS;
        
        private string _TUD_VALUE;
        
        private decimal _TUD_TYPE;
        
        private decimal _TUD_ORDERINS;
        

        /// <summary>
        /// Query de Consulta de informações na tabela Tempusersdt
        /// </summary>
        private const string QUERYSELECTTEMPUSERSDT =
        @"SELECT TUM_CERTIFICATE,TUD_ALIAS,TUD_VALUE,TUD_TYPE,TUD_ORDERINS FROM TEMPUSERSDT WHERE TUM_CERTIFICATE = >>TUM_CERTIFICATE";

        
/// <summary>
/// Unlike QUERYSELECTTEMPUSERSDT, this query sorts by TUD_ORDERINS, so several entries of one
/// certificate come back in insertion order.
/// </summary>
public const string CONST_Get_Info_By_TUM_CERTIFICATE =

                                                                    @"SELECT TUM_CERTIFICATE,TUD_ALIAS,TUD_VALUE,
                                                                        TUD_TYPE,TUD_ORDERINS 
                                                                    FROM TEMPUSERSDT
                                                                    WHERE TUM_CERTIFICATE = >>TUM_CERTIFICATE
                                                                    ORDER BY TUD_ORDERINS";
/// <summary>
/// Narrows the certificate lookup to one TUD_TYPE and binds a second placeholder, TUD_TYPE, besides
/// TUM_CERTIFICATE.
/// </summary>
public const string CONST_Get_Info_By_TUM_CERTIFICATE_TUD_TYPE =

                                                                            @"SELECT TUM_CERTIFICATE,TUD_ALIAS,TUD_VALUE,
                                                                                TUD_TYPE,TUD_ORDERINS 
                                                                            FROM TEMPUSERSDT
                                                                            WHERE TUM_CERTIFICATE = >>TUM_CERTIFICATE
                                                                                AND TUD_TYPE = >>TUD_TYPE
                                                                            ORDER BY TUD_ORDERINS";

/// <summary>
/// Same SQL text as CONST_Get_Info_By_TUM_CERTIFICATE, but private, so only this class can reach
/// it.
/// </summary>
private const string QUERY_Get_Info_By_TUM_CERTIFICATE =

                                                                    @"SELECT TUM_CERTIFICATE,TUD_ALIAS,TUD_VALUE,
                                                                        TUD_TYPE,TUD_ORDERINS 
                                                                    FROM TEMPUSERSDT
                                                                    WHERE TUM_CERTIFICATE = >>TUM_CERTIFICATE
                                                                    ORDER BY TUD_ORDERINS";
/// <summary>
/// Same SQL text as CONST_Get_Info_By_TUM_CERTIFICATE_TUD_TYPE, kept private.
/// </summary>
private const string QUERY_Get_Info_By_TUM_CERTIFICATE_TUD_TYPE =

                                                                            @"SELECT TUM_CERTIFICATE,TUD_ALIAS,TUD_VALUE,
                                                                                TUD_TYPE,TUD_ORDERINS 
                                                                            FROM TEMPUSERSDT
                                                                            WHERE TUM_CERTIFICATE = >>TUM_CERTIFICATE
                                                                                AND TUD_TYPE = >>TUD_TYPE
                                                                            ORDER BY TUD_ORDERINS";
/// <summary>
/// Reads UT_TYPE from the USERTYPES table for one UT_ID, not from TEMPUSERSDT.
/// </summary>
public const string QUERY_Get_UT_TYPE =

                @"SELECT UT_TYPE FROM USERTYPES WHERE UT_ID = >>UT_ID";

        #region Construtores

        /// <summary>
        /// Construtor para carregar um objeto Tempusersdt
        /// </summary>
        public TempUsersDt(decimal pTum_certificate)
        {
            

            // This select has no ORDER BY, so when a certificate has several entries the SQL fixes
            // no order among them.
            SelectCommand selectcommand = new SelectCommand(QUERYSELECTTEMPUSERSDT);
            
            // The key is bound as ItemType.Integer even though the property is a decimal.
            selectcommand.Fields.Add("TUM_CERTIFICATE", pTum_certificate, ItemType.Integer);
            

            // ReturnDataRow gives a single DataRow, and ReflectRow then copies its columns into
            // this object.
            DataRow datarow = selectcommand.ReturnDataRow(DataBase.Instance.CreateDatabase());

            ReflectRow(datarow);
        }


        /// <summary>
        /// Construtor vazio para carregar vários objetos Tempusersdt
        /// </summary>
        public TempUsersDt()
        {
        }

        /// <summary>
        /// Construtor que carrega um objeto
        /// </summary>
        public TempUsersDt(
                      decimal pTum_certificate,string pTud_alias,string pTud_value,decimal pTud_type,decimal pTud_orderins)
        {
            // Delegates to Build, so an object made this way has both its properties and its Row
            // set.
            Build(
                        pTum_certificate,pTud_alias,pTud_value,pTud_type,pTud_orderins);
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Constrói o objeto
        /// </summary>
        public void Build(
                decimal pTum_certificate,string pTud_alias,string pTud_value,decimal pTud_type,decimal pTud_orderins)
        {
            
            // The properties are assigned first so that Add and Update, which read the properties,
            // see the new values.
            TUM_CERTIFICATE = pTum_certificate;
            
            TUD_ALIAS = pTud_alias;
            
            TUD_VALUE = pTud_value;
            
            TUD_TYPE = pTud_type;
            
            TUD_ORDERINS = pTud_orderins;
            
            // The array lists the values in the same order as the columns in the SELECT queries:
            // certificate, alias, value, type, order.
            BuildRow(Row, new object[] {
                pTum_certificate,pTud_alias,pTud_value,pTud_type,pTud_orderins});
        }

        /// <summary>
        /// Inclui um registro na tabela
        /// </summary>
        public void Add()
        {
            try
            {
                // All five columns are inserted, including the certificate key, which the insert
                // takes from the property, not from the database.
                InsertCommand insertcommand = new InsertCommand("TEMPUSERSDT");
                
                insertcommand.Fields.Add("TUM_CERTIFICATE", TUM_CERTIFICATE, ItemType.Integer);
                
                // Text columns are added without an ItemType, unlike the three decimal columns,
                // which are sent as ItemType.Integer.
                insertcommand.Fields.Add("TUD_ALIAS", TUD_ALIAS);
                
                insertcommand.Fields.Add("TUD_VALUE", TUD_VALUE);
                
                insertcommand.Fields.Add("TUD_TYPE", TUD_TYPE, ItemType.Integer);
                
                insertcommand.Fields.Add("TUD_ORDERINS", TUD_ORDERINS, ItemType.Integer);
                
                // Runs on a new database object with no transaction, so a failure here cannot roll
                // back other writes.
                insertcommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Any failure is wrapped in a CYREVIAException with the original exception kept as
                // the inner exception.
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }

        /// <summary>
        /// Inclui um registro na tabela em uma transação
        /// </summary>
        public void Add(Transaction ltransaction)
        {
            // True means the caller owns the transaction and is responsible for committing it.
            bool IsInnerTransaction = true;

            // With null, the method builds and owns its own transaction. For example, Add(null)
            // inserts the row and commits it immediately.
            if (ltransaction == null)
            {
                ltransaction = new Transaction(DataBase.Instance.CreateDatabase());
                IsInnerTransaction = false;
            }

            try
            {
                InsertCommand insertcommand = new InsertCommand("TEMPUSERSDT");
                
                insertcommand.Fields.Add("TUM_CERTIFICATE", TUM_CERTIFICATE, ItemType.Integer);
                
                insertcommand.Fields.Add("TUD_ALIAS", TUD_ALIAS);
                
                insertcommand.Fields.Add("TUD_VALUE", TUD_VALUE);
                
                insertcommand.Fields.Add("TUD_TYPE", TUD_TYPE, ItemType.Integer);
                
                insertcommand.Fields.Add("TUD_ORDERINS", TUD_ORDERINS, ItemType.Integer);
                
                // The insert runs on the transaction, so other commands in the caller's
                // transaction commit or roll back together with it.
                insertcommand.Execute(ltransaction);

              // Commits only a transaction created above; a caller's transaction is left open for
              // the caller to commit.
              if (!IsInnerTransaction)
                  ltransaction.Commit();
            }
            catch (Exception ex)
            {
                // The rollback runs for both owned and caller-supplied transactions, so a failed
                // insert also undoes the caller's earlier work in that transaction.
                ltransaction.Rollback();
                throw ex;
            }
        }

        /// <summary>
        /// Atualiza um registro na tabela
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand updatecommand = new UpdateCommand("TEMPUSERSDT");
                
                // TUM_CERTIFICATE is not in the SET list, so an update never changes which
                // certificate a row belongs to.
                updatecommand.Fields.Add("TUD_ALIAS", TUD_ALIAS);
                
                updatecommand.Fields.Add("TUD_VALUE", TUD_VALUE);
                
                updatecommand.Fields.Add("TUD_TYPE", TUD_TYPE, ItemType.Integer);
                
                updatecommand.Fields.Add("TUD_ORDERINS", TUD_ORDERINS, ItemType.Integer);
                
                // The condition matches on TUM_CERTIFICATE and TUD_ORDERINS, so only this
                // entry of the certificate receives the alias, value, type and order.
                updatecommand.Condition = "WHERE TUM_CERTIFICATE = <<TUM_CERTIFICATE AND TUD_ORDERINS = <<TUD_ORDERINS_KEY";
                
                // The names must match the placeholders in the condition above.
                updatecommand.Conditions.Add("TUM_CERTIFICATE", TUM_CERTIFICATE, ItemType.Integer);
                // The same TUD_ORDERINS value fills both the SET column and the key, so this
                // method cannot move an entry to another order position. It rewrites the row found
                // at the current order.
                updatecommand.Conditions.Add("TUD_ORDERINS_KEY", TUD_ORDERINS, ItemType.Integer);
                
                // Unlike Add(Transaction), the update has no transaction overload and always uses
                // a fresh database object.
                updatecommand.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception ex)
            {
                // Wraps the failure the same way as Add(), with the same message text.
                throw new CYREVIAException("Erro ao atualizar", ex);
            }
        }

        #endregion

        #region Acessores

        /// <summary>
        /// Marked as the primary key, though the ordered queries above expect several rows per
        /// certificate. Update therefore also keys on TUD_ORDERINS.
        /// </summary>
        [PrimaryKey]
                [PropertyDetails("Id",VarType.Decimal,-1)]
        [Hidden(false,false,true)]
        [ReadOnly]
        public decimal TUM_CERTIFICATE
        {
            get
            {
                return _TUM_CERTIFICATE;
            }
            set
            {
                _TUM_CERTIFICATE = value;
            }
        }
        

        /// <summary>
        /// Saved as text by Add and Update, with no ItemType given.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.String,40)]
        public string TUD_ALIAS
        {
            get
            {
                return _TUD_ALIAS;
            }
            set
            {
                _TUD_ALIAS = value;
            }
        }
        

        /// <summary>
        /// Holds the entry's content and is written alongside TUD_ALIAS by Add and Update.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.String,2000)]
        public string TUD_VALUE
        {
            get
            {
                return _TUD_VALUE;
            }
            set
            {
                _TUD_VALUE = value;
            }
        }
        

        /// <summary>
        /// Filtered on by the TUD_TYPE query constants and sent as ItemType.Integer when written.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public decimal TUD_TYPE
        {
            get
            {
                return _TUD_TYPE;
            }
            set
            {
                _TUD_TYPE = value;
            }
        }
        

        /// <summary>
        /// Gives the sort order for the ordered queries and, together with TUM_CERTIFICATE,
        /// identifies the row that Update changes.
        /// </summary>
        [PropertyDetails("DESCRICAODOCAMPO",VarType.Decimal,-1)]
        public decimal TUD_ORDERINS
        {
            get
            {
                return _TUD_ORDERINS;
            }
            set
            {
                _TUD_ORDERINS = value;
            }
        }
        
        #endregion

    }
}
