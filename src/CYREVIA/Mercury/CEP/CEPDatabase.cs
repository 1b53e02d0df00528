/*
 * Looks up CEP codes and turns the matching database row into an Address, builds lists of states,
 * cities, CEP prefixes and street matches, and records or updates custom CEP entries. Every public
 * method except the two-argument GetAddress gets its DataBase from returnBase. returnBase uses the
 * static ConnectionString when it names an "initial catalog" and answers a probe, and otherwise
 * uses the configured database from Instance. Queries are built as text with String.Format, with
 * each input passed through Escape. Where the dialects differ, a SQL Server or Oracle variant is
 * picked from the DataBase's DataBaseType. ConnectionString is process-wide state shared by all
 * callers, and lookups made while it is unset use the configured database.
 */
using System;
using System.Collections.Generic;

using CYREVIA.Framework.DataBase;
using System.Data;

namespace CYREVIA.Mercury.CEP
{
    /// <summary>
    /// Obtêm let objetos Endereco de acordo com o CEP fornecido. Executa esta busca em banco de dados usando o padrão CYREVIA.
    /// </summary>
    public sealed class CEPDatabase
    {
        /// <summary>
        /// Static and shared by every caller in the process; while it stays null, returnBase falls
        /// back to the database from DataAccess.config through Instance.CreateDatabase().
        /// </summary>
        private static string _connectionString = null;

        /// <summary>
        /// Stored as given, with no checks. returnBase only ever uses a value containing "initial
        /// catalog" in any letter case, so a connection string without that text is ignored in
        /// favour of the configured database.
        /// </summary>
        public static string ConnectionString
        {
            get
            {
                return CEPDatabase._connectionString;
            }
            set
            {
                CEPDatabase._connectionString = value;
            }
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside the quoted SQL literal it is
        /// formatted into, e.g. D'AVILA becomes D''AVILA. A null input returns null, which
        /// String.Format writes as an empty string, so the literal becomes ''.
        /// </summary>
        private static string Escape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Reads only CEPCADASTRO, the table Add writes to, so it finds only entries registered
        /// through this class. Its callers read UF, ENDERECO, COMPLEMENTO, BAIRRO and CIDADE; the
        /// CEP and CLIENTE columns are selected but not read by them.
        /// </summary>
        private static string GetQueryCustom(string str_CEP)
        {
            return String.Format(@"
                                SELECT
                                    CC.CC_CEP CEP,
                                    CC.CC_UF UF,
                                    CC.CC_ENDERECO ENDERECO,
                                    CC.CC_COMPLEMENTO COMPLEMENTO,
                                    CC.CC_BAIRRO BAIRRO,
                                    CC.CC_LOCALIDADE CIDADE,
                                    CC.CC_LOCALIDADE CLIENTE
                                FROM
                                    CEPCADASTRO CC
                                WHERE
                                    CC.CC_CEP = '{0}'
							", Escape(str_CEP));
        }

        /// <summary>
        /// SQL Server form of the full lookup: four SELECTs with the same eight columns are merged
        /// by UNION, which also drops identical rows, into a derived table aliased RESUME.
        /// CEPCADASTRO rows carry ORD 1 and the other sources ORD 0, so ORDER BY ORD DESC puts a
        /// registered entry first. Since the callers read only row 0, that entry wins over the
        /// other tables; rows with ORD 0 come in no set order among themselves.
        /// </summary>
        private static string GetQuery(string str_CEP)
        {
            // In the LOGRADOUROS branch a street joins every bairro in its id range: with
            // LOG_BAIRROS_INICIAL_ID 10 and LOG_BAIRROS_FINAL_ID 12 it yields bairros 10, 11 and
            // 12 of the same localidade, while an initial id of 0 matches only bairro 12 through
            // the second condition. CEPESPECIAL joins there only to supply a client id. Its own
            // branch appends the client id to the street as "street - client", and a CEP found
            // only in MUNICIPIOS gives the city name as both BAIRRO and CIDADE with an empty
            // street.
            return String.Format(@"

                                SELECT
                                    CEP,
                                    UF,
                                    ENDERECO,
                                    COMPLEMENTO,
                                    BAIRRO,
                                    CIDADE,
                                    CLIENTE,
                                    ORD
                                FROM    (
                                            SELECT
                                                (  CC.CC_CEP ) CEP,
                                                CC.CC_UF UF,
                                                CC.CC_ENDERECO ENDERECO,
                                                CC.CC_COMPLEMENTO COMPLEMENTO,
                                                CC.CC_BAIRRO BAIRRO,
                                                CC.CC_LOCALIDADE CIDADE,
                                                CC.CC_LOCALIDADE CLIENTE,
                                                1 AS ORD
                                            FROM
                                                CEPCADASTRO CC
                                            WHERE
                                                CC.CC_CEP = '{0}'

                                            UNION

                                            SELECT
                                                ( L.LOG_CEP ) CEP,
                                                L.LOG_UF UF,
                                                L.LOG_TIPO + ' ' + L.LOG_LOGRADOURO ENDERECO,
                                                L.LOG_COMPLEMENTO COMPLEMENTO,
                                                B.BRO_BAIRRO  BAIRRO,
                                                M.MNP_LOCALIDADE  CIDADE,
                                                CE.CEA_CLIENTE_ID  CLIENTE, 0 AS ORD
                                            FROM
                                                LOGRADOUROS L
                                                JOIN BAIRROS B ON   (
                                                                        B.BRO_LOCALIDADES_ID = L.LOG_LOCALIDADES_ID
                                                                        AND B.BRO_ID >= L.LOG_BAIRROS_INICIAL_ID
                                                                        AND B.BRO_ID <= L.LOG_BAIRROS_FINAL_ID
                                                                        AND L.LOG_BAIRROS_INICIAL_ID > 0
                                                                    ) OR
                                                                    (
                                                                        L.LOG_LOCALIDADES_ID = B.BRO_LOCALIDADES_ID
                                                                        AND B.BRO_ID = L.LOG_BAIRROS_FINAL_ID
                                                                    )
                                                JOIN MUNICIPIOS M ON    M.MNP_LOCALIDADES_ID = L.LOG_LOCALIDADES_ID
                                                LEFT JOIN CEPESPECIAL CE ON CE.CEA_LOCALIDADES_ID = L.LOG_LOCALIDADES_ID
                                                                            AND CE.CEA_LOGRADOUROS_ID = L.LOG_ID
                                                                            AND B.BRO_ID = CE.CEA_BAIRROS_ID
                                            WHERE
                                                L.LOG_CEP = '{0}'

                                            UNION

                                            SELECT
                                                (CE.CEA_CEP ) CEP,
                                                CE.CEA_UF UF,
                                                CE.CEA_ENDERECO + ' - ' + CE.CEA_CLIENTE_ID ENDERECO,
                                                '' COMPLEMENTO,
                                                B.BRO_BAIRRO BAIRRO,
                                                M.MNP_LOCALIDADE CIDADE,
                                                CE.CEA_CLIENTE_ID CLIENTE,
                                                0 AS ORD
                                            FROM
                                                CEPESPECIAL CE
                                                JOIN MUNICIPIOS M ON    M.MNP_LOCALIDADES_ID = CE.CEA_LOCALIDADES_ID
                                                JOIN BAIRROS B ON   CE.CEA_LOCALIDADES_ID = B.BRO_LOCALIDADES_ID
                                                                    AND CE.CEA_BAIRROS_ID = B.BRO_ID
                                            WHERE
                                                CE.CEA_CEP = '{0}'

                                            UNION

                                            SELECT
                                                (M.MNP_CEP) CEP,
                                                M.MNP_UF UF,
                                                '' ENDERECO,
                                                '' COMPLEMENTO,
                                                M.MNP_LOCALIDADE BAIRRO,
                                                M.MNP_LOCALIDADE CIDADE,
                                                M.MNP_LOCALIDADE  CLIENTE,
                                                0 AS ORD
                                            FROM
                                                MUNICIPIOS M
                                            WHERE
                                                M.MNP_CEP = '{0}'
                                        )
                                RESUME
                                ORDER BY
                                    ORD DESC
							", Escape(str_CEP));
        }

        /// <summary>
        /// Oracle form of the same four-way UNION, with || for concatenation and TO_CHAR(...,
        /// 'FM00000000') to render each CEP number as eight digits with leading zeros, e.g. 1310100
        /// becomes 01310100. It has no ORD column and no ORDER BY, so which row the callers take as
        /// row 0 follows the order the database returns.
        /// </summary>
        private static string GetQueryOracle(string str_CEP)
        {
            return String.Format(@"
                                SELECT
                                    TO_CHAR(  CC.CC_CEP, 'FM00000000' ) CEP,
                                    CC.CC_UF UF,
                                    CC.CC_ENDERECO ENDERECO,
                                    CC.CC_COMPLEMENTO COMPLEMENTO,
                                    CC.CC_BAIRRO BAIRRO,
                                    CC.CC_LOCALIDADE CIDADE,
                                    CC.CC_LOCALIDADE CLIENTE
                                FROM
                                    CEPCADASTRO CC
                                WHERE
                                    CC.CC_CEP = '{0}'

                                UNION

                                SELECT
                                    TO_CHAR( L.LOG_CEP, 'FM00000000' ) CEP,
                                    L.LOG_UF UF,
                                    L.LOG_TIPO || ' ' || L.LOG_LOGRADOURO ENDERECO,
                                    L.LOG_COMPLEMENTO COMPLEMENTO,
                                    B.BRO_BAIRRO BAIRRO,
                                    M.MNP_LOCALIDADE CIDADE,
                                    CE.CEA_CLIENTE_ID CLIENTE
                                FROM
                                    LOGRADOUROS L
                                    JOIN BAIRROS B ON   (
                                                            B.BRO_LOCALIDADES_ID = L.LOG_LOCALIDADES_ID
                                                            AND B.BRO_ID >= L.LOG_BAIRROS_INICIAL_ID
                                                            AND B.BRO_ID <= L.LOG_BAIRROS_FINAL_ID
                                                            AND L.LOG_BAIRROS_INICIAL_ID > 0
                                                        )
                                                        OR
                                                        (
                                                            L.LOG_LOCALIDADES_ID = B.BRO_LOCALIDADES_ID
                                                            AND B.BRO_ID = L.LOG_BAIRROS_FINAL_ID
                                                        )
                                    JOIN MUNICIPIOS M ON M.MNP_LOCALIDADES_ID = L.LOG_LOCALIDADES_ID
                                    LEFT JOIN CEPESPECIAL CE ON CE.CEA_LOCALIDADES_ID = L.LOG_LOCALIDADES_ID
                                                                AND CE.CEA_LOGRADOUROS_ID = L.LOG_ID
                                                                AND B.BRO_ID = CE.CEA_BAIRROS_ID
                                WHERE
                                    L.LOG_CEP = '{0}'

                                UNION

                                SELECT
                                    TO_CHAR(CE.CEA_CEP, 'FM00000000' ) CEP,
                                    CE.CEA_UF UF,
                                    CE.CEA_ENDERECO || ' - ' || CE.CEA_CLIENTE_ID ENDERECO,
                                    '' COMPLEMENTO,
                                    B.BRO_BAIRRO BAIRRO,
                                    M.MNP_LOCALIDADE CIDADE,
                                    CE.CEA_CLIENTE_ID CLIENTE
                                FROM
                                    CEPESPECIAL CE
                                    JOIN MUNICIPIOS M ON M.MNP_LOCALIDADES_ID = CE.CEA_LOCALIDADES_ID
                                    JOIN BAIRROS B ON   CE.CEA_LOCALIDADES_ID = B.BRO_LOCALIDADES_ID
                                                        AND CE.CEA_BAIRROS_ID = B.BRO_ID
                                WHERE
                                    CE.CEA_CEP = '{0}'

                                UNION

                                SELECT
                                    TO_CHAR(M.MNP_CEP, 'FM00000000') CEP,
                                    M.MNP_UF UF,
                                    '' ENDERECO,
                                    '' COMPLEMENTO,
                                    M.MNP_LOCALIDADE BAIRRO,
                                    M.MNP_LOCALIDADE CIDADE,
                                    M.MNP_LOCALIDADE CLIENTE
                                FROM
                                    MUNICIPIOS M
                                WHERE
                                    M.MNP_CEP = '{0}'


							", Escape(str_CEP));
        }

        /// <summary>
        /// Prefix search used by MatchAproximate: it returns only the CEP column from the four
        /// tables, and UNION keeps each distinct CEP once even when several tables hold it. The
        /// input is escaped for quotes only, so a % or _ in it still acts as a LIKE wildcard;
        /// "0131" matches 01310100 and 01311000 alike.
        /// </summary>
        private static string GetQueryLike(string str_CEP)
        {
            return String.Format(@"
		                    
                                SELECT
                                    (CC.CC_CEP) CEP
                                FROM
                                    CEPCADASTRO CC
                                WHERE
                                    CC.CC_CEP LIKE '{0}%'

                                UNION

                                SELECT
                                    ( L.LOG_CEP ) CEP
                                FROM
                                    LOGRADOUROS L
                                WHERE
                                    L.LOG_CEP LIKE '{0}%'

                                UNION

                                SELECT
                                    ( CE.CEA_CEP )CEP
                                FROM
                                    CEPESPECIAL CE
                                WHERE
                                    CE.CEA_CEP LIKE '{0}%'

                                UNION

                                SELECT
                                    ( M.MNP_CEP ) CEP
                                FROM
                                    MUNICIPIOS M
                                WHERE
                                    M.MNP_CEP LIKE '{0}%'

							", Escape(str_CEP));
        }

        /// <summary>
        /// Oracle form of the prefix search, returning each CEP through TO_CHAR as eight
        /// zero-padded digits, the same text form GetQueryOracle produces.
        /// </summary>
        private static string GetQueryLikeOracle(string str_CEP)
        {
            return String.Format(@"
		                    
                                SELECT
                                    TO_CHAR( CC.CC_CEP, 'FM00000000' ) CEP
                                FROM
                                    CEPCADASTRO CC
                                WHERE
                                    CC.CC_CEP LIKE '{0}%'

                                UNION

                                SELECT
                                    TO_CHAR( L.LOG_CEP, 'FM00000000' ) CEP
                                FROM
                                    LOGRADOUROS L
                                WHERE
                                    L.LOG_CEP LIKE '{0}%'

                                UNION

                                SELECT
                                    TO_CHAR( CE.CEA_CEP, 'FM00000000' )CEP
                                FROM
                                    CEPESPECIAL CE
                                WHERE
                                    CE.CEA_CEP LIKE '{0}%'

                                UNION

                                SELECT
                                    TO_CHAR( M.MNP_CEP, 'FM00000000' ) CEP
                                FROM
                                    MUNICIPIOS M
                                WHERE
                                    M.MNP_CEP LIKE '{0}%'

							", Escape(str_CEP));
        }

        /// <summary>
        /// Chooses between INSERT and UPDATE by first looking the CEP up in CEPCADASTRO through
        /// GetCustomAddress: no row, or a blank CEP, gives an INSERT, and an existing row gives an
        /// UPDATE keyed on that CEP. Both templates take the seven values in the same order, with
        /// ESTADO going to CC_UF and LOCALIDADE to CC_LOCALIDADE. A null CEP makes GetCustomAddress
        /// throw "Falha ao obter CEP" before any statement is built.
        /// </summary>
        private static string GetInsertQuery(string CEP, string ENDERECO, string ESTADO, string BAIRRO, string LOCALIDADE, string COMPLEMENTO, string REGUSER)
        {
            Address address = GetCustomAddress(CEP);
            String query = String.Empty;

            if( address == null )
                query = "INSERT INTO CEPCADASTRO (CC_CEP, CC_ENDERECO, CC_UF, CC_BAIRRO, CC_LOCALIDADE , CC_COMPLEMENTO, CC_REGUSER) VALUES ('{0}','{1}','{2}','{3}','{4}','{5}','{6}')";
            else
                query = "UPDATE CEPCADASTRO SET CC_CEP ='{0}', CC_ENDERECO = '{1}', CC_UF = '{2}', CC_BAIRRO = '{3}', CC_LOCALIDADE = '{4}' , CC_COMPLEMENTO = '{5}', CC_REGUSER = '{6}' WHERE CC_CEP = '{0}'";

            // Uppercasing only the template leaves the {n} placeholders intact; the values are not
            // uppercased here, but Add uppercases the whole formatted statement afterwards.
            query = query.ToUpper();

            return String.Format(query, Escape(CEP), Escape(ENDERECO), Escape(ESTADO), Escape(BAIRRO), Escape(LOCALIDADE), Escape(COMPLEMENTO), Escape(REGUSER));
        }

        /// <summary>
        /// Returns every known CEP that begins with the given text, as strings in the order the
        /// database returns them; no match gives an empty list, not null.
        /// </summary>
        public static List<String> MatchAproximate(String str_CEP)
        {
            List<String> list = new List<String>();

            // The dialect is read from this DataBase, while each branch below runs the query on
            // the DataBase that a second returnBase call returns.
            DataBase database = returnBase();
            SqlQuery sql = null;
            if (database.DataBaseType == DataBaseType.SqlServer)
                sql = new SqlQuery(returnBase(), GetQueryLike(str_CEP));
            else
                sql = new SqlQuery(returnBase(), GetQueryLikeOracle(str_CEP));

            DataTable dt = sql.ExecuteDataTable();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(dr["CEP"].ToString());
                }
            }

            return list;
        }

        /// <summary>
        /// Connection strings containing "initial catalog" are probed with SELECT 1, and any
        /// failure falls back silently to the database named in DataAccess.config.
        /// </summary>
        private static DataBase returnBase()
        {
            DataBase database = null;

            // When ConnectionString lacks "initial catalog", it is not tried at all, even if it is
            // non-null, and the configured database is used directly.
            if (ConnectionString != null && ConnectionString.IndexOf("initial catalog", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                // Tenta se conectar no banco remoto
                try
                {
                    // Because this string contains "initial catalog",
                    // Instance.CreateDatabase(string) types the resulting DataBase as SqlServer.
                    database = Instance.CreateDatabase(_connectionString);
                    SqlQuery query = new SqlQuery(database, "SELECT 1");
                    // Running SELECT 1 as a non-query only shows that the connection opens and
                    // accepts a statement; its result is discarded.
                    query.ExecuteNonQuery();
                    return database;
                }
                catch (System.Exception)
                {
                    database = Instance.CreateDatabase();
                    return database;
                }
            }
            else
                return Instance.CreateDatabase();
        }

        /// <summary>
        /// Writes a SQL Server style string that contains "initial catalog", so the next returnBase
        /// call probes it and, if it answers, uses it as a SqlServer database.
        /// </summary>
        [Obsolete]
        public static void BuildConectionString(String server, String catalog, String user, String password)
        {
            _connectionString = String.Format("data source={0};persist security info=True;initial catalog={1};user id={2};password={3}", server, catalog, user, password);
        }

        /// <summary>
        /// Faz a leitura do objeto Endereco atendido ao CEP fornecido no banco de dados.
        /// </summary>
        /// <param name="str_CEP">CEP que será usado como default na pesquisa do endereço</param>
        /// <returns>Retorna um objeto do tipo Endereco preenchido com os dados informado no banco de dados</returns>
        public static Address GetCustomAddress(String str_CEP)
        {
            try
            {
                // A blank or all-space CEP returns null without touching the database; a null CEP
                // throws inside the try and surfaces as the wrapped "Falha ao obter CEP"
                // exception.
                if ( str_CEP.Trim().Length == 0)
                    return null;
                Address address = null;
                // There is no dialect branch here: GetQueryCustom is a single statement used for
                // both SQL Server and Oracle.
                SqlQuery sql = new SqlQuery(returnBase(), GetQueryCustom(str_CEP));
                DataTable dt = sql.ExecuteDataTable();

                if (dt.Rows.Count > 0)
                {
                    address = new Address();
                    // CEP is copied from the argument rather than the row, so the Address holds
                    // the caller's text as given, surrounding spaces included.
                    address.CEP = str_CEP;
                    // Only row 0 is read, and ToString turns a DBNull column into an empty string.
                    address.UF = dt.Rows[0]["UF"].ToString();
                    address.ENDERECO = dt.Rows[0]["ENDERECO"].ToString();
                    address.INFORMACAO_COMPLEMENTAR = dt.Rows[0]["COMPLEMENTO"].ToString();
                    address.BAIRRO = dt.Rows[0]["BAIRRO"].ToString();
                    address.CIDADE = dt.Rows[0]["CIDADE"].ToString();
                }

                return address;
            }
            catch (Exception ex)
            {
                // Every failure, including a database error, is rethrown as a plain Exception with
                // the original as InnerException.
                throw new Exception("Falha ao obter CEP", ex);
            }
        }

        /// <summary>
        ///  Faz a leitura do objeto Endereco atendido ao CEP fornecido no banco de dados.
        /// </summary>
        /// <param name="str_CEP">CEP que será usado como default na pesquisa do endereço</param>
        /// <returns>Retorna um objeto do tipo Endereco preenchido com os dados informado no banco de dados</returns>
        public static Address GetAddress(String str_CEP)
        {
            try
            {
                if (str_CEP.Trim().Length == 0)
                    return null;
                Address address = null;
                SqlQuery sql = null;

                // Oracle table structure are differents from SqlServer
                DataBase base_ = returnBase();
                // Oracle gets GetQueryOracle; any other type, SqlServer included, gets GetQuery.
                if (base_.DataBaseType == DataBaseType.Oracle)
                    sql = new SqlQuery(returnBase(), GetQueryOracle(str_CEP));
                else
                    sql = new SqlQuery(returnBase(), GetQuery(str_CEP));

                // With GetQuery the first row is the CEPCADASTRO entry when one exists; with
                // GetQueryOracle it is whichever row the database returns first.
                DataTable dt = sql.ExecuteDataTable();

                if (dt.Rows.Count > 0)
                {
                    address = new Address();
                    address.CEP = str_CEP;
                    address.UF = dt.Rows[0]["UF"].ToString();
                    address.ENDERECO = dt.Rows[0]["ENDERECO"].ToString();
                    address.INFORMACAO_COMPLEMENTAR = dt.Rows[0]["COMPLEMENTO"].ToString();
                    address.BAIRRO = dt.Rows[0]["BAIRRO"].ToString();
                    address.CIDADE = dt.Rows[0]["CIDADE"].ToString();
                }

                return address;
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter CEP", ex);
            }
        }

        /// <summary>
        ///  Faz a leitura do objeto Endereco atendido ao CEP fornecido no banco de dados utilizando um banco de dados determinado pelo parâmetro str_Connection.
        /// </summary>
        /// <param name="str_CEP">CEP que será usado como default na pesquisa do endereço</param>
        /// <param name="str_Connection">Conexão de banco de dados que será usado como destino da pesquisa</param>
        /// <returns></returns>
        public static Address GetAddress(String str_CEP, String str_Connection)
        {
            try
            {
                if (str_CEP.Trim().Length == 0)
                    return null;
                Address address = null;
                SqlQuery sql = null;

                // Oracle table structure are differents from SqlServer
                DataBase base_ = Instance.CreateDatabase(str_Connection);
                if (base_.DataBaseType == DataBaseType.Oracle)
                    sql = new SqlQuery(base_, GetQueryOracle(str_CEP));
                else
                    sql = new SqlQuery(base_, GetQuery(str_CEP));

                DataTable dt = sql.ExecuteDataTable();

                if (dt.Rows.Count > 0)
                {
                    address = new Address();
                    address.CEP = str_CEP;
                    address.UF = dt.Rows[0]["UF"].ToString();
                    address.ENDERECO = dt.Rows[0]["ENDERECO"].ToString();
                    address.INFORMACAO_COMPLEMENTAR = dt.Rows[0]["COMPLEMENTO"].ToString();
                    address.BAIRRO = dt.Rows[0]["BAIRRO"].ToString();
                    address.CIDADE = dt.Rows[0]["CIDADE"].ToString();
                }

                return address;
            }
            catch (Exception ex)
            {
                throw new Exception("Falha ao obter CEP", ex);
            }
        }

        /// <summary>
        /// Adiciona informações de CEP à base.
        /// </summary>
        /// <param name="CEP"></param>
        /// <param name="ENDERECO"></param>
        /// <param name="ESTADO"></param>
        /// <param name="BAIRRO"></param>
        /// <param name="LOCALIDADE"></param>
        /// <param name="COMPLEMENTO"></param>
        /// <param name="REGUSER"></param>
        public static void Add(string CEP, string ENDERECO, string ESTADO, string BAIRRO, string LOCALIDADE, string COMPLEMENTO, string REGUSER)
        {
            // GetInsertQuery reads the CEP first, so each Add is a read followed by a write. This
            // second ToUpper covers the whole statement, values included, so every stored field,
            // REGUSER too, ends up in capitals, e.g. "Rua das Flores" becomes "RUA DAS FLORES".
            SqlQuery sql = new SqlQuery(returnBase(), GetInsertQuery(CEP, ENDERECO, ESTADO, BAIRRO, LOCALIDADE, COMPLEMENTO, REGUSER).ToUpper());
            sql.ExecuteNonQuery();
        }

        public static List<String> GetStates()
        {
            List<String> list = new List<string>();

            // Each distinct MNP_UF appears once, sorted by the database; an empty MUNICIPIOS gives
            // an empty list.
            SqlQuery sql = new SqlQuery(returnBase(), "SELECT DISTINCT(MNP_UF) UF FROM MUNICIPIOS ORDER BY MNP_UF");
            DataTable dt = sql.ExecuteDataTable();

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(dr["UF"].ToString());
                }
            }

            return list;
        }

        public static List<String> GetCities(String state)
        {
            List<String> list = new List<string>();

            // The state is uppercased before escaping, so "sp" and "SP" return the same cities; a
            // null state throws NullReferenceException from ToUpper, outside any wrapping.
            SqlQuery sql = new SqlQuery(returnBase(), "SELECT DISTINCT(MNP_LOCALIDADE) LOCALIDADE FROM MUNICIPIOS WHERE MNP_UF ='" + Escape(state.ToUpper()) + "' ORDER BY MNP_LOCALIDADE");
            DataTable dt = sql.ExecuteDataTable();

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    list.Add(dr["LOCALIDADE"].ToString());
                }
            }

            return list;
        }

        public static List<String> GetCepsByStreetName(string streetName, string state, string city)
        {
            List<String> list = new List<string>();

            // Matches the street name anywhere inside LOG_LOGRADOURO, restricted to the city with
            // exactly that state and city text; unlike GetCities, state and city are not
            // uppercased here.
            string query = @"SELECT LOG_CEP, LOG_TIPO, LOG_LOGRADOURO FROM LOGRADOUROS WHERE LOG_LOGRADOURO LIKE '%{0}%' 
AND LOG_LOCALIDADES_ID IN ( SELECT MNP_LOCALIDADES_ID FROM MUNICIPIOS WHERE MNP_UF ='{1}' AND MNP_LOCALIDADE = '{2}' )";

            query = string.Format(query, Escape(streetName), Escape(state), Escape(city));

            SqlQuery sql = new SqlQuery(returnBase(), query);
            DataTable dt = sql.ExecuteDataTable();

            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Each entry is the CEP, a space and a bar, then type and name: CEP 01310100,
                    // type Avenida and name Paulista give "01310100 |Avenida Paulista", so
                    // splitting on '|' leaves the CEP with a trailing space.
                    list.Add(string.Format("{0} |{1} {2}", dr["LOG_CEP"], dr["LOG_TIPO"], dr["LOG_LOGRADOURO"]));
                }
            }

            return list;
        }
    }
}
