/*
 * Maps rows of PROVIDERNEARZIPS, each tying a provider id to a ZIP code and an optional range of
 * address numbers. An object is filled in one of two ways: the one-argument constructor loads an
 * active row by PNZ_ID through Query_Constructor, or Build sets the properties and the base row
 * directly. Add, Edit and Delete write the row back. Each joins a caller's transaction, or opens
 * and commits its own when given null. Static lookups return rows by provider, or by provider and
 * ZIP. VerifyRestriction counts rows whose range covers an address number, picking Oracle or SQL
 * Server syntax from the database type. The CONST_ templates end in WHERE 1=1 {0}, so an extra
 * filter starting with AND can be formatted in.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que representa as faixas de cep dos prestadores.
    /// </summary>
    [Serializable()]
    [CYREVIA.Mercury.Library.Attributes.ClassDetails("Descrição para ProviderNearZIPs ")]
    public sealed class ProviderNearZIPs : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Joins each near-zip row to CEPCADASTRO on PNZ_ZIP = CC_CEP and returns the street,
        /// locality, state and CC_ID for it. It is an inner join, so a near-zip whose ZIP has no
        /// CEPCADASTRO entry is left out. No status filter is applied, so inactive rows come back
        /// too unless the {0} text adds one.
        /// </summary>
        public const string CONST_Exists_NearZips = @"SELECT PNZ.PRV_ID,
                                                                    PNZ.PNZ_ID,
                                                                    PNZ.PNZ_STARTNUMBER,
                                                                    PNZ.PNZ_ENDNUMBER,
                                                                    PNZ.PNZ_ZIP,
                                                                    CC.CC_ENDERECO,
                                                                    CC.CC_LOCALIDADE,
                                                                    CC.CC_UF,
                                                                    CC.CC_ID
                                                               FROM PROVIDERNEARZIPS PNZ 
                                                               JOIN CEPCADASTRO CC
                                                                 ON PNZ.PNZ_ZIP = CC.CC_CEP
                                                              WHERE 1=1 {0}";

        /// <summary>
        /// Lists near-zip rows with the provider's PRV_DESC, joined on PRV_ID. Rows whose PRV_ID
        /// has no PROVIDERS entry are dropped by the inner join. Like the query above, it has no
        /// PNZ_STATUS filter of its own.
        /// </summary>
        public const string CONST_Zips_NyProvider = @"SELECT PNZ.PRV_ID,
                                                             PNZ.PNZ_ZIP,
                                                             PNZ.PNZ_ID,
                                                             PNZ.PNZ_STARTNUMBER,
                                                             PNZ.PNZ_ENDNUMBER,
                                                             PRV.PRV_DESC
                                                        FROM PROVIDERNEARZIPS PNZ
                                                        JOIN PROVIDERS PRV
                                                          ON PNZ.PRV_ID = PRV.PRV_ID
                                                       WHERE 1 = 1
                                                             {0}";


        /// <summary>
        /// SQL Server form of the ZIP lookup. ZIPSEARCH is a UNION of four address sources
        /// (CEPCADASTRO, LOGRADOUROS, CEPESPECIAL, MUNICIPIOS), each cut down to the same six
        /// columns with '' wherever a source has no value. Each branch is pre-filtered to ZIPs
        /// already in PROVIDERNEARZIPS. The casts to VARCHAR(8) let the numeric or differently
        /// typed CEPs compare with the string PNZ_ZIP. UNION only removes identical rows, so a ZIP
        /// found in two sources with different street text gives two rows for the same PNZ_ID. This
        /// version has no CC_ID column.
        /// </summary>
        public const string CONST_Exists_ZIP_SQL = @"
                                                    SELECT
                                                        PNZ.PRV_ID,
                                                        PNZ.PNZ_ID,
                                                        PNZ.PNZ_STARTNUMBER,
                                                        PNZ.PNZ_ENDNUMBER,
                                                        PNZ.PNZ_ZIP,
                                                        ZIPSEARCH.ADDRESS,
                                                        ZIPSEARCH.CITY,
                                                        ZIPSEARCH.STATE,
                                                        ZIPSEARCH.LOG_TIPO
                                                    FROM
                                                        PROVIDERNEARZIPS PNZ JOIN 
                                                            (SELECT
                                                                CAST(CC_CEP AS VARCHAR(8)) AS ZIP_CODE,
                                                                CC_ENDERECO AS ADDRESS,
                                                                CC_LOCALIDADE AS CITY,
                                                                CC_UF AS STATE,
                                                                CC_BAIRRO AS DISTRICT,
                                                                '' AS LOG_TIPO
                                                            FROM
                                                                CEPCADASTRO
                                                            WHERE CAST(CC_CEP AS VARCHAR(8)) IN (SELECT PNZ_ZIP
                                                                                                  FROM PROVIDERNEARZIPS)

                                                            UNION

                                                            SELECT
                                                                CAST(LGR.LOG_CEP AS VARCHAR(8)),
                                                                LGR.LOG_LOGRADOURO,
                                                                MNP.MNP_LOCALIDADE,
                                                                MNP_UF,
                                                                BAI.BRO_BAIRRO,
                                                                LGR.LOG_TIPO
                                                            FROM
                                                                LOGRADOUROS LGR
                                                                    INNER JOIN MUNICIPIOS MNP ON LGR.LOG_LOCALIDADES_ID = MNP.MNP_LOCALIDADES_ID
                                                                    LEFT OUTER JOIN BAIRROS BAI ON LGR.LOG_BAIRROS_FINAL_ID = BAI.BRO_ID
                                                            WHERE CAST(LGR.LOG_CEP AS VARCHAR(8)) IN (SELECT PNZ_ZIP
                                                                                                       FROM PROVIDERNEARZIPS)

                                                            UNION

                                                            SELECT
                                                                CAST(CEPE.CEA_CEP AS VARCHAR(8)),
                                                                LGR.LOG_LOGRADOURO,
                                                                MNP.MNP_LOCALIDADE,
                                                                MNP.MNP_UF,
                                                                BAI.BRO_BAIRRO,
                                                                '' AS LOG_TIPO
                                                            FROM
                                                                CEPESPECIAL CEPE
                                                                    INNER JOIN LOGRADOUROS LGR ON CEPE.CEA_LOGRADOUROS_ID = LGR.LOG_ID
                                                                    INNER JOIN MUNICIPIOS MNP ON CEPE.CEA_LOCALIDADES_ID = MNP.MNP_LOCALIDADES_ID
                                                                    LEFT OUTER JOIN BAIRROS BAI ON LGR.LOG_BAIRROS_FINAL_ID = BAI.BRO_ID
                                                            WHERE CAST(CEPE.CEA_CEP AS VARCHAR(8)) IN (SELECT PNZ_ZIP
                                                                                                        FROM PROVIDERNEARZIPS)

                                                            UNION

                                                            SELECT
                                                                CAST(MNP.MNP_CEP AS VARCHAR(8)),
                                                                '' AS LOGRADOURO,
                                                                MNP.MNP_LOCALIDADE,
                                                                MNP.MNP_UF,
                                                                '' AS DISTRICT,
                                                                '' AS LOG_TIPO
                                                            FROM
                                                                MUNICIPIOS MNP
                                                            WHERE CAST(MNP.MNP_CEP AS VARCHAR(8)) IN (SELECT PNZ_ZIP
                                                                                                        FROM PROVIDERNEARZIPS)
                                                    ) ZIPSEARCH ON ZIPSEARCH.ZIP_CODE = PNZ.PNZ_ZIP
                                                    WHERE 1=1
                                                        {0}";

        /// <summary>
        /// Oracle form of the query above, using VARCHAR2(8) and adding an id as the second column
        /// of every branch. UNION takes column names from its first branch, so CC_ID holds CC_ID,
        /// LOG_ID, CEA_ID or MNP_LOCALIDADES_ID depending on which source matched. Because that id
        /// differs per source, rows from different sources are never merged by UNION here.
        /// </summary>
        public const string CONST_Exists_ZIP_ORACLE = @"
                                                        SELECT PNZ.PRV_ID,
                                                            PNZ.PNZ_ID,
                                                            PNZ.PNZ_STARTNUMBER,
                                                            PNZ.PNZ_ENDNUMBER,
                                                            PNZ.PNZ_ZIP,
                                                            ZIPSEARCH.ADDRESS,
                                                            ZIPSEARCH.CITY,
                                                            ZIPSEARCH.STATE,
                                                            ZIPSEARCH.LOG_TIPO,
                                                            ZIPSEARCH.CC_ID
                                                        FROM
                                                            PROVIDERNEARZIPS PNZ JOIN 
                                                                (SELECT
                                                                    CAST(CC_CEP AS VARCHAR2(8)) AS ZIP_CODE,
                                                                    CC_ID,
                                                                    CC_ENDERECO AS ADDRESS,
                                                                    CC_LOCALIDADE AS CITY,
                                                                    CC_UF AS STATE,
                                                                    CC_BAIRRO AS DISTRICT,
                                                                    '' AS LOG_TIPO
                                                                FROM
                                                                    CEPCADASTRO
                                                                WHERE CAST(CC_CEP AS VARCHAR2(8)) IN (SELECT PNZ_ZIP
                                                                                                      FROM PROVIDERNEARZIPS)

                                                                UNION

                                                                SELECT
                                                                    CAST(LGR.LOG_CEP AS VARCHAR2(8)),
                                                                    LGR.LOG_ID,
                                                                    LGR.LOG_LOGRADOURO,
                                                                    MNP.MNP_LOCALIDADE,
                                                                    MNP_UF,
                                                                    BAI.BRO_BAIRRO,
                                                                    LGR.LOG_TIPO
                                                                FROM
                                                                    LOGRADOUROS LGR
                                                                        INNER JOIN MUNICIPIOS MNP ON LGR.LOG_LOCALIDADES_ID = MNP.MNP_LOCALIDADES_ID
                                                                        LEFT OUTER JOIN BAIRROS BAI ON LGR.LOG_BAIRROS_FINAL_ID = BAI.BRO_ID
                                                                WHERE CAST(LGR.LOG_CEP AS VARCHAR2(8)) IN (SELECT PNZ_ZIP
                                                                                                           FROM PROVIDERNEARZIPS)

                                                                UNION

                                                                SELECT
                                                                    CAST(CEPE.CEA_CEP AS VARCHAR2(8)),
                                                                    CEPE.CEA_ID,
                                                                    LGR.LOG_LOGRADOURO,
                                                                    MNP.MNP_LOCALIDADE,
                                                                    MNP.MNP_UF,
                                                                    BAI.BRO_BAIRRO,
                                                                    '' AS LOG_TIPO
                                                                FROM
                                                                    CEPESPECIAL CEPE
                                                                        INNER JOIN LOGRADOUROS LGR ON CEPE.CEA_LOGRADOUROS_ID = LGR.LOG_ID
                                                                        INNER JOIN MUNICIPIOS MNP ON CEPE.CEA_LOCALIDADES_ID = MNP.MNP_LOCALIDADES_ID
                                                                        LEFT OUTER JOIN BAIRROS BAI ON LGR.LOG_BAIRROS_FINAL_ID = BAI.BRO_ID
                                                                WHERE CAST(CEPE.CEA_CEP AS VARCHAR2(8)) IN (SELECT PNZ_ZIP
                                                                                                            FROM PROVIDERNEARZIPS)

                                                                UNION

                                                                SELECT
                                                                    CAST(MNP.MNP_CEP AS VARCHAR2(8)),
                                                                    MNP.MNP_LOCALIDADES_ID,
                                                                    '' AS LOGRADOURO,
                                                                    MNP.MNP_LOCALIDADE,
                                                                    MNP.MNP_UF,
                                                                    '' AS DISTRICT,
                                                                    '' AS LOG_TIPO
                                                                FROM
                                                                    MUNICIPIOS MNP
                                                                WHERE CAST(MNP.MNP_CEP AS VARCHAR2(8)) IN (SELECT PNZ_ZIP
                                                                                                            FROM PROVIDERNEARZIPS)
                                                            ) ZIPSEARCH ON ZIPSEARCH.ZIP_CODE = PNZ.PNZ_ZIP
                                                        WHERE 1=1
                                                            {0}";

        /// <summary>
        /// Returns only active rows (PNZ_STATUS = 'A') for one provider; &gt;&gt;PRV_ID is the
        /// named marker that GetNearZipByProvider fills through AddParameter("PRV_ID", ...).
        /// </summary>
        public const string Query_GetByProvider = @"SELECT PNZ_ID,
                                                           PNZ_ZIP,
                                                           PRV_ID,
                                                           PNZ_STARTNUMBER, 
                                                           PNZ_ENDNUMBER
                                                      FROM PROVIDERNEARZIPS
                                                     WHERE PNZ_STATUS = 'A'
                                                       AND PRV_ID = >>PRV_ID";

        /// <summary>
        /// Matches on provider and ZIP with no status filter, so an inactive row for the pair is
        /// still returned by GetNearZipByProviderAndCep.
        /// </summary>
        public const string Query_GetByProviderAndCep = @"SELECT PNZ_ID,
                                                                 PNZ_ZIP,
                                                                 PRV_ID
                                                            FROM PROVIDERNEARZIPS
                                                           WHERE PRV_ID = >>PRV_ID
                                                             AND PNZ_ZIP = >>PNZ_ZIP";

        /// <summary>
        /// Loads a single active row by PNZ_ID for the one-argument constructor; an id that is
        /// missing or whose status is not 'A' returns no row.
        /// </summary>
        public const string Query_Constructor = @"SELECT
                                                    PROVIDERNEARZIPS.PRV_ID,
                                                    PROVIDERNEARZIPS.PNZ_ZIP,
                                                    PROVIDERNEARZIPS.PNZ_STATUS,
                                                    PROVIDERNEARZIPS.PNZ_REGDATE,
                                                    PROVIDERNEARZIPS.PNZ_REGUSER,
                                                    PROVIDERNEARZIPS.PNZ_ID,
                                                    PROVIDERNEARZIPS.PNZ_STARTNUMBER,
                                                    PROVIDERNEARZIPS.PNZ_ENDNUMBER
                                                FROM
                                                    PROVIDERNEARZIPS
                                                WHERE
                                                    PNZ_STATUS = 'A' AND
                                                    PNZ_ID = >>PNZ_ID";

        /// <summary>
        /// Counts the provider's rows for this ZIP whose number range covers the address number.
        /// NVL maps a NULL start to 0 and a NULL end to 99999. Add stores both as NULL when no
        /// range is given, so such a row matches any number from 0 to 99999. Example: range 100–200
        /// with number 150 counts 1; number 250 counts 0 unless another row for the same ZIP has no
        /// range.
        /// </summary>
        public const string CONST_VerifyRestriction_Oracle = @"
                                                                SELECT
                                                                    COUNT(1)
                                                                FROM
                                                                    PROVIDERNEARZIPS
                                                                WHERE
                                                                    PRV_ID = >>PRV_ID AND
                                                                    PNZ_ZIP = >>USRADD_ZIP AND
                                                                    >>USRADD_ADDNBR BETWEEN NVL(PNZ_STARTNUMBER, 0) AND NVL(PNZ_ENDNUMBER, 99999)";

        /// <summary>
        /// SQL Server twin of the Oracle query, with ISNULL in place of NVL and the same 0 and
        /// 99999 bounds; any change to the range rule must be made in both.
        /// </summary>
        public const string CONST_VerifyRestriction_Sql = @"SELECT
                                                                COUNT(1)
                                                            FROM
                                                                PROVIDERNEARZIPS
                                                            WHERE
                                                                PRV_ID = >>PRV_ID AND
                                                                PNZ_ZIP = >>USRADD_ZIP AND
                                                                >>USRADD_ADDNBR BETWEEN ISNULL(PNZ_STARTNUMBER, 0) AND ISNULL(PNZ_ENDNUMBER, 99999)";

        #region Constructors
        /// <summary>
        /// Leaves every property at its default. Add and Edit call PNZ_ZIP.Trim(), so PNZ_ZIP must
        /// be set before either is called.
        /// </summary>
        public ProviderNearZIPs()
            : base()
        {
        }

        /// <summary>
        /// The parameter is bound to PNZ_ID, not PRV_ID, so the value passed must be the near-zip
        /// row id. The lookup runs on a newly created database outside any transaction.
        /// </summary>
        public ProviderNearZIPs(decimal pPrv_id)
        {
            SelectCommand otherCommand = new SelectCommand(Query_Constructor);
            // Binds the id to the >>PNZ_ID marker of Query_Constructor as a number.
            otherCommand.Fields.Add("PNZ_ID", pPrv_id, ItemType.Number);
            DataRow otherRow = otherCommand.ReturnDataRow(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
            
            ReflectRow(otherRow);
        }

        /// <summary>
        /// Only calls Build, so this constructor never touches the database; the values are kept as
        /// given, including a zero or negative range.
        /// </summary>
        public ProviderNearZIPs(decimal pPrv_id, decimal pPnz_id, decimal pPnz_StartNumber, decimal pPnz_EndNumber, string pPnz_zip, string pPnz_status, DateTime pPnz_regdate, string pPnz_reguser)
            : base()
        {
            Build(pPrv_id, pPnz_id, pPnz_StartNumber, pPnz_EndNumber, pPnz_zip, pPnz_status, pPnz_regdate, pPnz_reguser);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Carrega as propriedades e {row} do objeto <see cref="ProviderNearZIPs"/> 
        /// </summary>
        /// <param name="pPrv_id">ID Provider</param>
        /// <param name="pPnz_id">ID da Restrição</param>
        /// <param name="pPnz_StartNumber">Nº Inicial</param>
        /// <param name="pPnz_EndNumber">Nº Final</param>
        /// <param name="pPnz_zip">CEP Provider</param>
        /// <param name="pPnz_status">Status</param>
        /// <param name="pPnz_regdate">Data</param>
        /// <param name="pPnz_reguser">Usuário</param>
        public void Build(decimal pPrv_id, decimal pPnz_id, decimal pPnz_StartNumber, decimal pPnz_EndNumber, string pPnz_zip, string pPnz_status, DateTime  pPnz_regdate, string pPnz_reguser)
        {
            // The properties are set first because Add and Edit read from them, not from the row
            // built below.
            PRV_ID = pPrv_id;
            PNZ_ZIP = pPnz_zip;
            PNZ_STATUS = pPnz_status;
            PNZ_REGDATE = pPnz_regdate;
            PNZ_REGUSER = pPnz_reguser;
            PNZ_ID = pPnz_id;
            PNZ_STARTNUMBER = pPnz_StartNumber;
            PNZ_ENDNUMBER = pPnz_EndNumber;

            // Also fills the base class's Row. The array follows Build's parameter order (PRV_ID,
            // PNZ_ID, start, end, ZIP, status, date, user), not the column order of
            // Query_Constructor.
            this.BuildRow(this.Row, new object[] {
                pPrv_id
                , pPnz_id
                , pPnz_StartNumber
                , pPnz_EndNumber
                , pPnz_zip
                , pPnz_status
                , pPnz_regdate
                , pPnz_reguser    });
        }

        /// <summary>
        /// Insere os dados na tabela PROVIDERNEARZIPS.
        /// </summary>
        public void Add()
        {
            // Passing null makes the overload below open, commit and, on error, roll back its own
            // transaction.
            this.Add(null);
        }
        /// <summary>
        /// Insere os dados na tabela PROVIDERNEARZIPS.
        /// </summary>
        /// <param name="pTransaction">Objeto <see cref="Transaction"/>  para transaction externa.</param>
        public void Add(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // True means the caller owns the transaction and must commit it. The flag is cleared
            // only when this method creates the transaction, so only then does it commit.
            bool useExtTransaction = true;
            if (pTransaction == null)
            {
                // The new transaction is opened on a new database instance from the library's
                // factory.
                pTransaction = new CYREVIA.Framework.DataBase.Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                useExtTransaction = false;
            }

            try
            {
                // The next PNZ_ID comes from Max.NextValue on the table and column, computed
                // without pTransaction. It passes through Convert.ToInt32, so a value outside
                // Int32 range throws and is caught below. The new id is written only to the
                // insert; the PNZ_ID property of this object keeps its previous value.
                decimal iPNZ_ID = Convert.ToInt32(CYREVIA.Mercury.Library.DataBase.Max.NextValue("PROVIDERNEARZIPS", "PNZ_ID"));

                InsertCommand insertCommand = new InsertCommand("PROVIDERNEARZIPS");
                insertCommand.Fields.Add("PRV_ID", PRV_ID);
                // The ZIP is trimmed before storing. A null PNZ_ZIP throws here, and the catch
                // below rolls back and wraps it.
                insertCommand.Fields.Add("PNZ_ZIP", PNZ_ZIP.Trim());
                insertCommand.Fields.Add("PNZ_STATUS", PNZ_STATUS);
                insertCommand.Fields.Add("PNZ_REGDATE", PNZ_REGDATE);
                insertCommand.Fields.Add("PNZ_REGUSER", PNZ_REGUSER);
                insertCommand.Fields.Add("PNZ_ID", iPNZ_ID);
               
                // Verifica se os números têm valor para ser inserido, caso contrário o valor será tratado como NULO
                if (PNZ_STARTNUMBER > 0 && PNZ_ENDNUMBER > 0) insertCommand.Fields.Add("PNZ_STARTNUMBER", PNZ_STARTNUMBER);
                // Both numbers are written only when both are above zero; otherwise neither column
                // is sent and both stay NULL. Example: start 10 and end 0 store no range at all,
                // which VerifyRestriction then reads as 0–99999. Start greater than end is not
                // checked.
                if (PNZ_STARTNUMBER > 0 && PNZ_ENDNUMBER > 0) insertCommand.Fields.Add("PNZ_ENDNUMBER", PNZ_ENDNUMBER);

                // Runs inside pTransaction, whether the caller's or the one created above.
                insertCommand.Execute(pTransaction);

                // A caller's transaction is left open here for the caller to commit together with
                // its other work.
                if(!useExtTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback runs even on a caller's transaction, undoing the caller's earlier work
                // in it as well. The error is rethrown wrapped, with the original as
                // InnerException.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir CEP", ex);
            }
        }

        /// <summary>
        /// Atualiza os dados da tabela PROVIDERNEARZIPS.
        /// </summary>
        public void Edit()
        {
            // Null makes the overload below manage its own transaction, as with Add().
            this.Edit(null);
        }
        /// <summary>
        /// Atualiza os dados da tabela PROVIDERNEARZIPS.
        /// </summary>
        /// <param name="pTransaction">Objeto <see cref="Transaction"/>  para transaction externa.</param>
        public void Edit(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // Same ownership rule as in Add: commit only a transaction this method created.
            bool useExtTransaction = true; 
            if (pTransaction == null)
            {
                pTransaction = new CYREVIA.Framework.DataBase.Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                useExtTransaction = false; 
            }

            try
            {
                UpdateCommand updateCommand = new UpdateCommand("PROVIDERNEARZIPS");
                // Only ZIP, registration date, user and range are updated; PRV_ID and PNZ_STATUS
                // keep their stored values.
                updateCommand.Fields.Add("PNZ_ZIP", PNZ_ZIP.Trim());
                updateCommand.Fields.Add("PNZ_REGDATE", PNZ_REGDATE);
                updateCommand.Fields.Add("PNZ_REGUSER", PNZ_REGUSER);
                // Verifica se os números têm valor para ser inserido, caso contrário o valor será tratado como NULO
                if (PNZ_STARTNUMBER > 0 && PNZ_ENDNUMBER > 0) updateCommand.Fields.Add("PNZ_STARTNUMBER", PNZ_STARTNUMBER); else updateCommand.Fields.Add("PNZ_STARTNUMBER", (object)null);
                // Unlike Add, a missing range is written as explicit NULLs, so editing a row with
                // start or end at 0 or less erases any range it had.
                if (PNZ_STARTNUMBER > 0 && PNZ_ENDNUMBER > 0) updateCommand.Fields.Add("PNZ_ENDNUMBER", PNZ_ENDNUMBER);         else updateCommand.Fields.Add("PNZ_ENDNUMBER", (object)null);

                // The row is chosen by the PNZ_ID property. If no row has that id, nothing changes
                // and this code raises no error.
                updateCommand.Condition = "WHERE PNZ_ID = >>PNZ_ID";
                updateCommand.Conditions.Add("PNZ_ID", PNZ_ID);

                updateCommand.Execute(pTransaction);

                if (!useExtTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Same rollback and wrapping as in Add, including the same message text.
                pTransaction.Rollback();
                throw new Exception("Erro ao inserir CEP", ex);
            }
        }

        /// <summary>
        /// Retorna a linha relacionada ao Provider e Cep.
        /// </summary>
        /// <param name="pPRV_ID">Id do Provider.</param>
        /// <param name="pPNZ_ZIP">Cep do Provider.</param>
        /// <returns><see cref="DataRow"/></returns>
        public static DataRow GetNearZipByProviderAndCep(string pPRV_ID, string pPNZ_ZIP)
        {
            try
            {
                // Runs on a new database instance with no transaction; both values are bound as
                // strings to the >> markers of Query_GetByProviderAndCep.
                SqlQuery sql = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), Query_GetByProviderAndCep);
                sql.AddParameter("PRV_ID", pPRV_ID);
                sql.AddParameter("PNZ_ZIP", pPNZ_ZIP);

                return sql.ExecuteDataRow();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Retorna as faixas relacionadas ao ID do Provider.
        /// </summary>
        /// <param name="pPRV_ID">Id do Provider.</param>
        /// <returns><see cref="OperationResult"/> Contendo dados dos CEPs faixas.</returns>
        public static OperationResult GetNearZipByProvider(string pPRV_ID)
        {
            // Errors are not thrown to the caller. On failure ReturnObject stays unset and
            // OperationException carries the error.
            OperationResult oResult = new OperationResult();

            try
            {
                SqlQuery sql = new SqlQuery(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase(), Query_GetByProvider);
                sql.AddParameter("PRV_ID", pPRV_ID);

                // A DataTable with one row per active range of the provider, holding PNZ_ID,
                // PNZ_ZIP, PRV_ID and the start and end numbers.
                oResult.ReturnObject = sql.ExecuteDataTable();
            }
            catch (Exception ex)
            {
                oResult.OperationException = new SerializableException(ex);
            }

            return oResult;
        }

        /// <summary>
        /// Deleta faixas cadastradas no banco de dados.
        /// </summary>
        /// <param name="pPNZ_ID">Id da Restrição</param>
        public void Delete(decimal pPNZ_ID)
        {
            // Null makes the overload below open, commit and, on error, roll back its own
            // transaction.
            this.Delete(pPNZ_ID, null);
        }

        /// <summary>
        /// Deleta faixas cadastradas no banco de dados.
        /// </summary>
        /// <param name="pTransaction">Objeto <see cref="Transaction"/>  para transaction externa.</param>
        /// <param name="pPNZ_ID">Id da Restrição</param>
        public void Delete(decimal pPNZ_ID, CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // Same ownership rule as in Add and Edit.
            bool useExtTransaction = true;
            
            if (pTransaction == null)
            {
                pTransaction = new CYREVIA.Framework.DataBase.Transaction(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                useExtTransaction = false;
            }

            try
            {
                // Built on the transaction so the delete is part of it. It removes the row
                // outright whatever its status, rather than marking it inactive.
                SqlQuery sql = new SqlQuery(pTransaction, @"DELETE FROM PROVIDERNEARZIPS WHERE PNZ_ID = >>PNZ_ID");
                sql.AddParameter("PNZ_ID", pPNZ_ID);

                sql.ExecuteNonQuery();

                if (!useExtTransaction)
                    pTransaction.Commit();
            }
            catch (Exception ex)
            {
                pTransaction.Rollback();
                // Wraps the error with the same message as Add, after rolling back as there.
                throw new Exception("Erro ao inserir CEP", ex);
            }
        }

        /// <summary>
        /// Verifica se esta cadastrada a exceção por ID da entidade por CEP ou número do endereço.
        /// </summary>
        /// <param name="pPRV_ID">Id do provider</param>
        /// <param name="pUSRADD_ZIP">CEP de referência do prestador.</param>
        /// <param name="pUSRADD_ADDNBR">Número do endereço de prestador.</param>
        /// <returns>Retorno <see cref="Boolean"/></returns>
        public static bool VerifyRestriction(decimal pPRV_ID, string pUSRADD_ZIP, string pUSRADD_ADDNBR)
        {
            // An address number that does not parse (for example "S/N" or null) leaves iADDR at 0.
            // It then matches only rows with no range or a range starting at 0.
            decimal iADDR;
            decimal.TryParse(pUSRADD_ADDNBR, out iADDR);

            // Oracle gets the NVL version; every other database type gets the ISNULL version.
            string sQuery = CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? CONST_VerifyRestriction_Oracle : CONST_VerifyRestriction_Sql;

            SelectCommand command = new SelectCommand(sQuery);
            // The provider id, ZIP and parsed number fill the >>PRV_ID, >>USRADD_ZIP and
            // >>USRADD_ADDNBR markers of the chosen query.
            command.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
            command.Fields.Add("USRADD_ZIP", pUSRADD_ZIP, ItemType.Text);
            command.Fields.Add("USRADD_ADDNBR", iADDR, ItemType.Text);

            // The COUNT(1) scalar runs on yet another new database instance and is converted to
            // decimal.
            decimal iRecords = Convert.ToDecimal (command.ReturnScalar(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
            // True as soon as one matching row exists; the number of matches does not matter.
            return ((iRecords > 0) ? true : false);
        }
        #endregion
        #region attributes

        private decimal _PRV_ID;
        private string _PNZ_ZIP;
        private string _PNZ_STATUS;
        private DateTime _PNZ_REGDATE;
        private string _PNZ_REGUSER;
        private decimal _PNZ_ID;
        /// <summary>
        /// A value of 0 or less in either bound means "no range" to Add and Edit, which then store
        /// NULL for both.
        /// </summary>
        private decimal _PNZ_STARTNUMBER;
        private decimal _PNZ_ENDNUMBER;

        #endregion

        #region Properties

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("ID do Provider", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal PRV_ID
        {
            get { return this._PRV_ID; }
            set { this._PRV_ID = value; }
        }

        /// <summary>
        /// The length of 8 matches the VARCHAR(8) casts that the ZIP lookup queries use when
        /// comparing CEPs with this value.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("CEP próximo ao Provider", CYREVIA.Mercury.Library.Attributes.VarType.String, 8)]
        public string PNZ_ZIP
        {
            get { return this._PNZ_ZIP; }
            set { this._PNZ_ZIP = value; }
        }

        /// <summary>
        /// The queries in this class treat 'A' as active; Query_GetByProvider and Query_Constructor
        /// skip any other value.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Status",
                   CYREVIA.Mercury.Library.Attributes.VarType.String,
                   1,
                   CYREVIA.Mercury.Library.Attributes.InterfaceType.ComboBox,
                   "CYREVIA.Mercury.Library.Collections.BaseStatusCollection",
                   "DESC", "CODE")]
        public string PNZ_STATUS
        {
            get { return this._PNZ_STATUS; }
            set { this._PNZ_STATUS = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Data Registro",
                   CYREVIA.Mercury.Library.Attributes.VarType.DateTime,
                   -1,
                   CYREVIA.Mercury.Library.Attributes.InterfaceType.Date)]
        [System.ComponentModel.DefaultValue("REGDATE")]
        [CYREVIA.Mercury.Library.Attributes.Hidden(true, true, true)]
        public DateTime PNZ_REGDATE
        {
            get { return this._PNZ_REGDATE; }
            set { this._PNZ_REGDATE = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.Hidden(true, true, true)]
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Usuário",
                   CYREVIA.Mercury.Library.Attributes.VarType.String,
                   20)]
        [System.ComponentModel.DefaultValue("REGUSER")]
        public string PNZ_REGUSER
        {
            get { return this._PNZ_REGUSER; }
            set { this._PNZ_REGUSER = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("ID da Restrição", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal PNZ_ID
        {
            get { return this._PNZ_ID; }
            set { this._PNZ_ID = value; }
        }

        /// <summary>
        /// Start of the covered address numbers; it is stored only when PNZ_ENDNUMBER is also above
        /// zero.
        /// </summary>
        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Nº Inicial", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal PNZ_STARTNUMBER
        {
            get { return this._PNZ_STARTNUMBER; }
            set { this._PNZ_STARTNUMBER = value; }
        }

        [CYREVIA.Mercury.Library.Attributes.PropertyDetails("Nº Final", CYREVIA.Mercury.Library.Attributes.VarType.Decimal, -1)]
        public decimal PNZ_ENDNUMBER
        {
            get { return this._PNZ_ENDNUMBER; }
            set { this._PNZ_ENDNUMBER = value; }
        }

        #endregion
    }
}
