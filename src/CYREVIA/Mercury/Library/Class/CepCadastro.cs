/*
 * Reads and writes rows of the CEPCADASTRO postal-code table. Lookups start from a SQL template
 * constant and fill its ">>NAME" placeholders in one of two ways: SqlQuery.AddParameter, or plain
 * text replacement with caller-supplied filter values. The finished text goes to the shared data
 * layer, which returns a paged Data, a DataTable or a single DataRow. Save and Update write this
 * instance's properties as one row through InsertCommand or UpdateCommand. They run inside a
 * caller's Transaction, or open, commit and roll back their own. The property values are the only
 * state, and the lookup methods read none of it.
 */
using System;
using System.Web;
using System.Data;
using CYREVIA.TranGate;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.Library.DataBase;
using ItemType = CYREVIA.Framework.DataBase.ItemType;


namespace CYREVIA.Mercury.Library.Class
{

    /// <summary>
    /// Row object for CEPCADASTRO. Each property mirrors one column, and Save and Update read the
    /// properties as the values to write.
    /// </summary>
    [Serializable()]
    public sealed class CepCadastro : Base.Object
    {
        #region Constantes

        /// <summary>
        /// Oracle grid query. WHERE 1 = 1 always holds, so {0} may be empty or a run of AND
        /// conditions. The outer ROWNUM &lt;= &gt;&gt;ROWNUMBER keeps at most that many rows of the
        /// inner result.
        /// </summary>
        public const string CONST_PopulateGridOracle = @"SELECT CC_ID,
                                                                CC_LOCALIDADE,
                                                                CC_ENDERECO,
                                                                CC_BAIRRO,
                                                                CC_UF,
                                                                CC_CEP,
                                                                CC_COMPLEMENTO,
                                                                CC_STATUS,
                                                                CC_REGUSER
                                                           FROM (SELECT CC_ID,
                                                                        CC_LOCALIDADE,
                                                                        CC_ENDERECO,
                                                                        CC_BAIRRO,
                                                                        CC_UF,
                                                                        CC_CEP,
                                                                        CC_COMPLEMENTO,
                                                                        CC_STATUS,
                                                                        CC_REGUSER
                                                                   FROM CEPCADASTRO
                                                                  WHERE 1 = 1
                                                                        {0})
                                                          WHERE ROWNUM <= >>ROWNUMBER ";

        /// <summary>
        /// SQL Server form of the same grid query, limited with TOP (&gt;&gt;ROWNUMBER). The
        /// derived table carries the alias CEPCAD because SQL Server requires an alias on a
        /// subquery in FROM. {0} takes the same condition text as the Oracle form.
        /// </summary>
        public const string CONST_PopulateGridSql = @"SELECT TOP (>>ROWNUMBER)
                                                                CC_ID,
                                                                CC_LOCALIDADE,
                                                                CC_ENDERECO,
                                                                CC_BAIRRO,
                                                                CC_UF,
                                                                CC_CEP,
                                                                CC_COMPLEMENTO,
                                                                CC_STATUS,
                                                                CC_REGUSER
                                                           FROM (SELECT CC_ID,
                                                                        CC_LOCALIDADE,
                                                                        CC_ENDERECO,
                                                                        CC_BAIRRO,
                                                                        CC_UF,
                                                                        CC_CEP,
                                                                        CC_COMPLEMENTO,
                                                                        CC_STATUS,
                                                                        CC_REGUSER
                                                                   FROM CEPCADASTRO
                                                                  WHERE 1 = 1
                                                                        {0}) AS CEPCAD";

        /// <summary>
        /// Unlimited form of the grid query. Its {0} slot takes the same condition text as the two
        /// limited forms.
        /// </summary>
        public const string CONST_PopulateGrid = @"SELECT CC_ID,
                                                          CC_LOCALIDADE,
                                                          CC_ENDERECO,
                                                          CC_BAIRRO,
                                                          CC_UF,
                                                          CC_CEP,
                                                          CC_COMPLEMENTO,
                                                          CC_STATUS,
                                                          CC_REGUSER
                                                     FROM CEPCADASTRO
                                                    WHERE 1 = 1
                                                          {0}";

        /// <summary>
        /// Lookup of a single row by key. GetCepCadastroById fills &gt;&gt;CC_ID through
        /// SqlQuery.AddParameter, not by text replacement.
        /// </summary>
        public const string CONST_GetById =         @"SELECT CC_ID,
                                                          CC_LOCALIDADE,
                                                          CC_ENDERECO,
                                                          CC_BAIRRO,
                                                          CC_UF,
                                                          CC_CEP,
                                                          CC_COMPLEMENTO,
                                                          CC_STATUS,
                                                          CC_REGUSER
                                                     FROM CEPCADASTRO
                                                    WHERE CC_ID = >>CC_ID";

        /// <summary>
        /// Lookup by the numeric CC_CEP column. GetCepCadastroByZIP binds &gt;&gt;CC_CEP as a
        /// parameter. Several rows may share a CEP, but only one DataRow is returned.
        /// </summary>
        public const string CONST_GetByZip =         @"SELECT CC_ID,
                                                      CC_LOCALIDADE,
                                                      CC_ENDERECO,
                                                      CC_BAIRRO,
                                                      CC_UF,
                                                      CC_CEP,
                                                      CC_COMPLEMENTO,
                                                      CC_STATUS,
                                                      CC_REGUSER
                                                 FROM CEPCADASTRO
                                                WHERE CC_CEP = >>CC_CEP";

        /// <summary>
        /// Compares the CEP as CHAR(8) text with the bound &gt;&gt;ZIP_CODE, so the value passed in
        /// must match that text form. Columns come back under the aliases ZIP_CODE, ADDRESS, CITY,
        /// STATE and DISTRICT.
        /// </summary>
        public const string CONST_SearchCepByCode = @"
                                                    SELECT
                                                        CAST(CC_CEP AS CHAR(8)) AS ZIP_CODE,
                                                        CC_ID,
                                                        CC_ENDERECO AS ADDRESS,
                                                        CC_LOCALIDADE AS CITY,
                                                        CC_UF AS STATE,
                                                        CC_BAIRRO AS DISTRICT
                                                    FROM
                                                        CEPCADASTRO
                                                    WHERE
                                                        CAST(CC_CEP AS CHAR(8)) = >>ZIP_CODE
                                                    ";
        /// <summary>
        /// Template for both List overloads, filled by text replacement, so each '&gt;&gt;NAME'
        /// sits inside quotes and becomes a literal. A value of -1 switches its clause off.
        /// Otherwise the upper-cased column must contain the value, which is inserted unchanged, so
        /// lower-case letters in a value match nothing. CC_ID and CEP must match exactly. A
        /// placeholder left unreplaced stays as literal text in its clause, so every name should be
        /// supplied, with -1 for unused ones.
        /// </summary>
        public const string CONST_Search_PopUpList = @"SELECT CAST(CC_CEP AS CHAR(8)) AS ZIP_CODE,
                                                              CC_ID,
                                                              CC_ENDERECO AS ADDRESS,
                                                              CC_LOCALIDADE AS CITY,
                                                              CC_UF AS STATE,
                                                              CC_BAIRRO AS DISTRICT
                                                         FROM CEPCADASTRO
                                                        WHERE (UPPER(CC_ENDERECO) LIKE '%>>ADDRESS%' OR '>>ADDRESS' = '-1')
                                                          AND (UPPER(CC_LOCALIDADE) LIKE '%>>CITY%' OR '>>CITY' = '-1')
                                                          AND (UPPER(CC_UF) LIKE '%>>STATE%' OR '>>STATE' = '-1')
                                                          AND (UPPER(CC_BAIRRO) LIKE '%>>DISTRICT%' OR '>>DISTRICT' = '-1')      
                                                          AND '>>ADDRESSTYPE' = '-1'
                                                          AND (CC_ID = '>>CC_ID' OR '>>CC_ID' = '-1')
                                                          AND (CC_CEP = '>>CEP' OR '>>CEP' = '-1')";

        /// <summary>
        /// Wider search that merges four sources with UNION: CEPCADASTRO; LOGRADOUROS with their
        /// MUNICIPIOS row and, through a LEFT OUTER JOIN, a possibly null BAIRROS row; CEPESPECIAL
        /// joined to its LOGRADOUROS and MUNICIPIOS rows; and MUNICIPIOS alone, with empty address
        /// and district. The result takes the first SELECT's column names, UNION drops duplicate
        /// rows, and ORDER BY 2 sorts by the id column. Each placeholder follows the -1-means-off
        /// rule, and &gt;&gt;ID_CEP_CADASTRO filters each branch's own id column. The
        /// MUNICIPIOS-only branch can return rows only when ADDRESS and ADDRESSTYPE are both -1.
        /// </summary>
        public const string CONST_Search_CEP = @"
                                                SELECT
                                                    CAST(CC_CEP AS CHAR(8)) AS ZIP_CODE,
                                                    CC_ID,
                                                    CC_ENDERECO AS ADDRESS,
                                                    CC_LOCALIDADE AS CITY,
                                                    CC_UF AS STATE,
                                                    CC_BAIRRO AS DISTRICT

                                                FROM
                                                    CEPCADASTRO

                                                WHERE
                                                        (UPPER(CC_ENDERECO)        LIKE '%>>ADDRESS%'    OR '>>ADDRESS' = '-1')
                                                    AND    (UPPER(CC_LOCALIDADE)    LIKE '%>>CITY%'       OR '>>CITY'    = '-1')
                                                    AND (UPPER(CC_UF)            LIKE '%>>STATE%'      OR '>>STATE'   = '-1')    
                                                    AND '>>ADDRESSTYPE' = '-1'
                                                    AND (CC_ID = '>>ID_CEP_CADASTRO' OR '>>ID_CEP_CADASTRO' = '-1')
                                                    AND (CC_CEP = '>>CEP' OR '>>CEP' = '-1')
                                                
                                                UNION

                                                    SELECT 
                                                        CAST(LGR.LOG_CEP AS CHAR(8)),
                                                        LGR.LOG_ID,
                                                        LGR.LOG_LOGRADOURO,
                                                        MNP.MNP_LOCALIDADE,
                                                        MNP_UF,
                                                        BAI.BRO_BAIRRO        

                                                    FROM
                                                                           LOGRADOUROS LGR
                                                        INNER JOIN         MUNICIPIOS MNP    ON    LGR.LOG_LOCALIDADES_ID    = MNP.MNP_LOCALIDADES_ID
                                                        LEFT OUTER JOIN    BAIRROS    BAI    ON    LGR.LOG_BAIRROS_FINAL_ID  = BAI.BRO_ID      
                                          
                                                WHERE
                                                        (UPPER(LGR.LOG_LOGRADOURO)        LIKE '%>>ADDRESS%'    OR  '>>ADDRESS' = '-1')
                                                    AND    (UPPER(MNP.MNP_LOCALIDADE)        LIKE '%>>CITY%'       OR  '>>CITY'    = '-1')
                                                    AND (UPPER(LGR.LOG_UF)                LIKE '%>>STATE%'      OR  '>>STATE'   = '-1')
                                                    AND (UPPER(LGR.LOG_TIPO)            LIKE '%>>ADDRESSTYPE%' OR '>>ADDRESSTYPE' = '-1')
                                                    AND (LGR.LOG_ID = '>>ID_CEP_CADASTRO' OR '>>ID_CEP_CADASTRO' = '-1')
                                                    AND (LGR.LOG_CEP = '>>CEP' OR '>>CEP' = '-1')

                                                UNION

                                                SELECT 
                                                    CAST(CEPE.CEA_CEP AS CHAR(8)),
                                                    CEPE.CEA_ID,
                                                    LGR.LOG_LOGRADOURO,
                                                    MNP.MNP_LOCALIDADE,
                                                    MNP.MNP_UF,
                                                    BAI.BRO_BAIRRO

                                                FROM
                                                                        CEPESPECIAL CEPE
                                                    INNER JOIN            LOGRADOUROS    LGR        ON CEPE.CEA_LOGRADOUROS_ID    = LGR.LOG_ID
                                                    INNER JOIN            MUNICIPIOS    MNP        ON CEPE.CEA_LOCALIDADES_ID    = MNP.MNP_LOCALIDADES_ID
                                                    LEFT OUTER JOIN     BAIRROS BAI         ON LGR.LOG_BAIRROS_FINAL_ID = BAI.BRO_ID

                                                WHERE 
                                                        (UPPER(LGR.LOG_LOGRADOURO)        LIKE '%>>ADDRESS%'          OR  '>>ADDRESS' = '-1')
                                                    AND (UPPER(MNP.MNP_LOCALIDADE)        LIKE '%>>CITY%'             OR  '>>CITY'    = '-1')
                                                    AND (UPPER(CEPE.CEA_UF)                LIKE '%>>STATE%'            OR  '>>STATE'   = '-1')
                                                    AND (UPPER(LGR.LOG_TIPO)            LIKE '%>>ADDRESSTYPE%'      OR  '>>ADDRESSTYPE' = '-1')
                                                    AND (CEPE.CEA_ID = '>>ID_CEP_CADASTRO' OR '>>ID_CEP_CADASTRO' = '-1')
                                                    AND (CEPE.CEA_CEP = '>>CEP' OR '>>CEP' = '-1')

                                                UNION

                                                SELECT 
                                                    CAST(MNP.MNP_CEP AS CHAR(8)),
                                                    MNP.MNP_LOCALIDADES_ID,
                                                    '' AS LOGRADOURO,
                                                    MNP.MNP_LOCALIDADE,
                                                    MNP.MNP_UF,
                                                    '' AS DISTRICT

                                                FROM 
                                                    MUNICIPIOS MNP

                                                WHERE
                                                        (UPPER(MNP.MNP_LOCALIDADE)            LIKE  '%>>CITY%'       OR  '>>CITY'  = '-1')
                                                    AND    (UPPER(MNP.MNP_UF)                    LIKE  '%>>STATE%'      OR  '>>STATE' = '-1')
                                                    AND '>>ADDRESS'         = '-1'
                                                    AND '>>ADDRESSTYPE'     = '-1'
                                                    AND (MNP.MNP_LOCALIDADES_ID = '>>ID_CEP_CADASTRO' OR '>>ID_CEP_CADASTRO' = '-1')
                                                    AND (MNP.MNP_CEP = '>>CEP' OR '>>CEP' = '-1')

                                                ORDER BY 
                                                    2
                                                ";

        #endregion

        #region Atributos

        /// <summary>
        /// Row key. Save overwrites it with the next value from DataBase.Max, and Update uses it as
        /// the WHERE key.
        /// </summary>
        private decimal _CC_ID;
        private string _CC_LOCALIDADE;
        private string _CC_ENDERECO;
        private string _CC_BAIRRO;
        private string _CC_UF;
        /// <summary>
        /// The CEP is held as a number, so this field keeps no leading zeros.
        /// </summary>
        private decimal _CC_CEP;
        private string _CC_COMPLEMENTO;
        private string _CC_STATUS;
        private string _CC_REGUSER;
        /// <summary>
        /// DateTime.MinValue, the default, means unset. Save and Update then write the current time
        /// instead, without storing it back in this field.
        /// </summary>
        private DateTime _CC_REGDATE;

        #endregion

        #region Construtor

        /// <summary>
        /// Creates an empty row. Every property starts at its type default: 0, null or
        /// DateTime.MinValue.
        /// </summary>
        public CepCadastro()
        { }

        #endregion

        #region Metodos

        /// <summary>
        /// Paged popup search. For each filter, its Value text replaces every '&gt;&gt;' + Name in
        /// CONST_Search_PopUpList, with single quotes doubled. The query runs only if at least one
        /// of ADDRESS, CITY, CEP, CC_ID, DISTRICT or STATE is not -1; otherwise nothing is queried
        /// and null is returned. Example: with ADDRESS=-1 and CITY=SANTOS, the CITY entry sets
        /// isValid, so ReturnDataTable runs with pCurrentPage and pQtyInPage.
        /// </summary>
        public CYREVIA.Framework.DataBase.Data List(CYREVIA.Mercury.Library.Base.ReturnData.List_Data_Parameters pFilterValues, int pCurrentPage, int pQtyInPage)
        {
            // Set to true once any enabling filter carries a real value. It is never reset inside
            // the loop, so the order of filters does not matter.
            bool isValid = false;
            // Stays null unless the query runs.
            CYREVIA.Framework.DataBase.Data Obj_Data = null;
            string query;

            try
            {
                //Parâmetros de filtro para pesquisar
                query = CONST_Search_PopUpList;

                // Count and Value.ToString() are called directly, so a null list or a null Value
                // throws NullReferenceException.
                for (int x = 0; x < pFilterValues.Count; x++)
                {
                    // Names outside the six listed, such as ADDRESSTYPE, are still substituted
                    // below but can never enable the query on their own.
                    if (pFilterValues[x].Value.ToString() != "-1" &&
                        (pFilterValues[x].Name == "ADDRESS" ||
                         pFilterValues[x].Name == "CITY" ||
                         pFilterValues[x].Name == "CEP" ||
                         pFilterValues[x].Name == "CC_ID" ||
                         pFilterValues[x].Name == "DISTRICT" ||
                         pFilterValues[x].Name == "STATE"))
                        isValid = true;

                    // Replace swaps every occurrence, so a name used twice in the template, as in
                    // '%>>CITY%' and '>>CITY', is filled in both places. Doubling ' to '' keeps an
                    // apostrophe inside the SQL literal; for example, D'AVILA becomes D''AVILA.
                    query = query.Replace(">>" + pFilterValues[x].Name, pFilterValues[x].Value.ToString().Replace("'", "''"));
                }

                // With no enabling filter, callers get null rather than an empty result.
                if (isValid)
                    Obj_Data = Base.ReturnData.ReturnDataTable(query, pCurrentPage, pQtyInPage);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Obj_Data;
        }

        /// <summary>
        /// Unpaged form of the same search, returning a DataTable. Here only ADDRESS, CITY, CEP and
        /// CC_ID enable the query. DISTRICT or STATE alone is still substituted but yields null.
        /// </summary>
        public System.Data.DataTable List(CYREVIA.Mercury.Library.Base.ReturnData.List_Data_Parameters pFilterValues)
        {
            bool isValid = false;
            // Stays null unless an enabling filter is present.
            DataTable Obj_DataTable = null;
            string query;

            try
            {
                //Parâmetros de filtro para pesquisar
                query = CONST_Search_PopUpList;

                for (int x = 0; x < pFilterValues.Count; x++)
                {
                    if (pFilterValues[x].Value.ToString() != "-1" &&
                        (pFilterValues[x].Name == "ADDRESS" ||
                         pFilterValues[x].Name == "CITY" ||
                         pFilterValues[x].Name == "CEP" ||
                         pFilterValues[x].Name == "CC_ID"))
                        isValid = true;

                    // Same substitution and quote doubling as the paged overload.
                    query = query.Replace(">>" + pFilterValues[x].Name, pFilterValues[x].Value.ToString().Replace("'", "''"));
                }

                // ReturnDataTable runs without paging, so every matching row comes back.
                if (isValid)
                    Obj_DataTable = Base.ReturnData.ReturnDataTable(query);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Obj_DataTable;
        }

        /// <summary>
        /// Looks up a CEP as 8-character text through a bound parameter rather than text
        /// replacement, and returns the row that SqlQuery.ExecuteDataRow gives. Uses no instance
        /// state.
        /// </summary>
        public DataRow RowByZipCode(string pZipCode)
        {
            SqlQuery Obj_SqlQuery = null;
            string query;
            DataRow Obj_DataRow;

            try
            {
                query = CONST_SearchCepByCode;
                // Each call gets a fresh database from DataBase.Instance; no transaction is
                // involved.
                Obj_SqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), query);
                Obj_SqlQuery.AddParameter("ZIP_CODE", pZipCode);
                Obj_DataRow = Obj_SqlQuery.ExecuteDataRow();

            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Obj_DataRow;
        }

        /// <summary>
        /// Static lookup by key. The id arrives as a string and is bound as the CC_ID parameter.
        /// </summary>
        public static DataRow GetCepCadastroById(string pCC_ID)
        {
            SqlQuery Obj_SqlQuery = null;
            string query;
            DataRow Obj_DataRow;

            try
            {
                query = CONST_GetById;
                Obj_SqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), query);
                Obj_SqlQuery.AddParameter("CC_ID", pCC_ID);
                Obj_DataRow = Obj_SqlQuery.ExecuteDataRow();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Obj_DataRow;
        }

        /// <summary>
        /// Static lookup by the numeric CEP column, with the value passed as a string and bound as
        /// CC_CEP.
        /// </summary>
        public static DataRow GetCepCadastroByZIP(string pCC_CEP)
        {
            SqlQuery Obj_SqlQuery = null;
            string query;
            DataRow Obj_DataRow;

            try
            {
                query = CONST_GetByZip;
                Obj_SqlQuery = new SqlQuery(DataBase.Instance.CreateDatabase(), query);
                Obj_SqlQuery.AddParameter("CC_CEP", pCC_CEP);
                Obj_DataRow = Obj_SqlQuery.ExecuteDataRow();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return Obj_DataRow;
        }

        /// <summary>
        /// Inserts this object as a new CEPCADASTRO row. If pTransaction is null, it opens its own
        /// transaction on a new database, commits after the insert and rolls back on failure. A
        /// supplied transaction is left for the caller to commit or roll back. Any failure is
        /// wrapped in a CYREVIAException, with the original as the inner exception.
        /// </summary>
        public void Save(Transaction pTransaction)
        {
            // The registration date defaults to now unless CC_REGDATE was set.
            DateTime CC_REGDATE = DateTime.Now;

            if (this.CC_REGDATE != DateTime.MinValue)
                CC_REGDATE = this.CC_REGDATE;

            // False here marks a transaction opened by this method; only in that case does the
            // method commit or roll back.
            bool isSelfTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                isSelfTransaction = false;
            }

            try
            {
                // Draws the next key inside the same transaction, overwriting any CC_ID already
                // set. After Save, the property holds the new key.
                this.CC_ID = DataBase.Max.NextValue("CEPCADASTRO", "CC_ID", pTransaction);

                // Field names must match the CEPCADASTRO columns. CC_ID uses the value just
                // assigned above.
                InsertCommand Obj_InsertCommand = new InsertCommand("CEPCADASTRO");
                Obj_InsertCommand.Fields.Add("CC_ID", CC_ID);
                Obj_InsertCommand.Fields.Add("CC_LOCALIDADE", this.CC_LOCALIDADE);
                Obj_InsertCommand.Fields.Add("CC_ENDERECO", this.CC_ENDERECO);
                Obj_InsertCommand.Fields.Add("CC_BAIRRO", this.CC_BAIRRO);
                Obj_InsertCommand.Fields.Add("CC_UF", this.CC_UF);
                Obj_InsertCommand.Fields.Add("CC_CEP", this.CC_CEP);
                Obj_InsertCommand.Fields.Add("CC_COMPLEMENTO", this.CC_COMPLEMENTO);
                Obj_InsertCommand.Fields.Add("CC_STATUS", this.CC_STATUS);
                Obj_InsertCommand.Fields.Add("CC_REGUSER", this.CC_REGUSER);
                Obj_InsertCommand.Fields.Add("CC_REGDATE", CC_REGDATE);

                Obj_InsertCommand.Execute(pTransaction);

                // Commits only the transaction opened above.
                if (isSelfTransaction == false)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback is skipped for a caller's transaction and when the connection is
                // already Closed or Broken.
                if (isSelfTransaction == false && pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Closed && pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Broken)
                    pTransaction.Rollback();

                throw new CYREVIAException("Erro ao inserir um Cep Cadastro", ex);
            }

        }

        /// <summary>
        /// Writes every non-key property to the row whose CC_ID equals this.CC_ID. Transaction
        /// ownership and exception wrapping work as in Save.
        /// </summary>
        public void Update(Transaction pTransaction)
        {
            // As in Save, an unset CC_REGDATE is written as the current time, so each such Update
            // stamps the row again.
            DateTime CC_REGDATE = DateTime.Now;

            if (this.CC_REGDATE != DateTime.MinValue)
                CC_REGDATE = this.CC_REGDATE;

            bool isSelfTransaction = true;

            if (pTransaction == null)
            {
                pTransaction = new Transaction(DataBase.Instance.CreateDatabase());
                isSelfTransaction = false;
            }

            try
            {
                // No CC_ID field is added, so the key column keeps its value.
                UpdateCommand Obj_UpdateCommand = new UpdateCommand("CEPCADASTRO");
                Obj_UpdateCommand.Fields.Add("CC_LOCALIDADE", this.CC_LOCALIDADE);
                Obj_UpdateCommand.Fields.Add("CC_ENDERECO", this.CC_ENDERECO);
                Obj_UpdateCommand.Fields.Add("CC_BAIRRO", this.CC_BAIRRO);
                Obj_UpdateCommand.Fields.Add("CC_UF", this.CC_UF);
                Obj_UpdateCommand.Fields.Add("CC_CEP", this.CC_CEP);
                Obj_UpdateCommand.Fields.Add("CC_COMPLEMENTO", this.CC_COMPLEMENTO);
                Obj_UpdateCommand.Fields.Add("CC_STATUS", this.CC_STATUS);
                Obj_UpdateCommand.Fields.Add("CC_REGUSER", this.CC_REGUSER);
                Obj_UpdateCommand.Fields.Add("CC_REGDATE", CC_REGDATE);

                // <<CC_ID is filled from Conditions and bound as a number.
                Obj_UpdateCommand.Condition = "WHERE CC_ID = <<CC_ID";
                Obj_UpdateCommand.Conditions.Add("CC_ID", CC_ID, ItemType.Number);

                Obj_UpdateCommand.Execute(pTransaction);

                // Commits only a transaction this method opened.
                if (isSelfTransaction == false)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Same rollback rule as Save: own transaction only, and only on a connection that
                // is neither Closed nor Broken.
                if (isSelfTransaction == false && pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Closed && pTransaction.InternalTransaction.Connection.State != System.Data.ConnectionState.Broken)
                    pTransaction.Rollback();

                throw new CYREVIAException("Erro ao atualizar um Cep Cadastro", ex);
            }
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// The properties are plain wrappers over the fields with no validation, so Save and Update
        /// write whatever was set.
        /// </summary>
        public decimal CC_ID
        {
            get { return _CC_ID; }
            set { _CC_ID = value; }
        }

        public string CC_LOCALIDADE
        {
            get { return _CC_LOCALIDADE; }
            set { _CC_LOCALIDADE = value; }
        }

        public string CC_ENDERECO
        {
            get { return _CC_ENDERECO; }
            set { _CC_ENDERECO = value; }
        }

        public string CC_BAIRRO
        {
            get { return _CC_BAIRRO; }
            set { _CC_BAIRRO = value; }
        }

        public string CC_UF
        {
            get { return _CC_UF; }
            set { _CC_UF = value; }
        }

        public decimal CC_CEP
        {
            get { return _CC_CEP; }
            set { _CC_CEP = value; }
        }

        public string CC_COMPLEMENTO
        {
            get { return _CC_COMPLEMENTO; }
            set { _CC_COMPLEMENTO = value; }
        }

        public string CC_STATUS
        {
            get { return _CC_STATUS; }
            set { _CC_STATUS = value; }
        }

        public string CC_REGUSER
        {
            get { return _CC_REGUSER; }
            set { _CC_REGUSER = value; }
        }

        public DateTime CC_REGDATE
        {
            get { return _CC_REGDATE; }
            set { _CC_REGDATE = value; }
        }
        #endregion

    }
}
