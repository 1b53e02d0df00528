/*
 * Hands out next numbers from counters kept in database tables, or from Oracle sequence objects.
 * Sequence.NextValue adds one to the active SEQUENCES row for a name and returns the new value; on
 * Oracle it first checks the SEQ_END limit. GetNextValue asks an Oracle sequence directly.
 * SequenceControl works on SEQUENCESCONTROL rows: one overload only increments, and the others
 * create the row on first use from the MAX of a column plus one, optionally filtered by DBItem
 * fields. Each counter-table method opens its own transaction and commits before returning; on any
 * exception it rolls back and rethrows, wrapped with the sequence name.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library;

using System.Collections.Generic;
using System.Data.Common;
using System.Xml.XPath;

namespace CYREVIA.Mercury.Library.DataBase
{
    /// <summary>
    /// Classe para controle de sequences
    /// </summary>
    public static class Sequence
    {
        /// <summary>
        /// Gera nova sequencia para o controle de uma determinada tabela
        /// </summary>
        /// <param name="pName">Nome da sequence</param>
        /// <returns></returns>
        public static decimal NextValue(string pName)
        {
            // The read, the increment and the reread below share this one transaction, so they are
            // committed or rolled back together.
            Transaction tran = new Transaction(Instance.CreateDatabase());

            try
            {
                // Oracle takes the three-step path with the limit check, while other database
                // types increment and read in one batch with no SEQ_END check.
                if (tran.DataBase.DataBaseType == DataBaseType.Oracle)
                {
                    // Only a row with SEQ_STATUS 'A' counts; >>SEQ_NAME is the parameter marker,
                    // filled from the SEQ_NAME parameter added below.
                    SqlQuery sqlQuery = new SqlQuery(tran, "SELECT SEQ_VALUE, SEQ_END FROM SEQUENCES WHERE SEQ_STATUS='A' AND SEQ_NAME = >>SEQ_NAME");

                    IDataParameter param = sqlQuery.DataBase.CreateParameter();
                    //Elaboração do parametro
                    param.DbType = DbType.String;
                    param.ParameterName = "SEQ_NAME";
                    param.Value = pName;
                    sqlQuery.Parameters.Add(param);
                    sqlQuery.ParseQuery();

                    DataRow dr = sqlQuery.ExecuteDataRow();

                    // The check runs before the increment: SEQ_VALUE 99 with SEQ_END 100 proceeds
                    // and returns 100, while 100 with 100 throws, so SEQ_END is the last value
                    // handed out. A null column becomes an empty string, which fails
                    // Convert.ToDecimal and lands in the catch.
                    if (Convert.ToDecimal(dr["SEQ_END"].ToString()) <= Convert.ToDecimal(dr["SEQ_VALUE"].ToString()))
                    {
                        //ERRO GERAL : SEQUENCIA MÁXIMA ALCANCADA
                        throw new Exception("ERRO GERAL : SEQUENCIA MÁXIMA ALCANCADA - " + pName);
                    }
                    decimal max = Convert.ToDecimal(dr["SEQ_VALUE"].ToString());
                    max++;

                    // The database adds one to the stored value itself, and the number returned is
                    // the one reread afterwards.
                    SqlQuery sqlQuery2 = new SqlQuery(tran, "UPDATE  SEQUENCES SET SEQ_VALUE = SEQ_VALUE+1 WHERE SEQ_STATUS='A' AND SEQ_NAME = >>SEQ_NAME");
                    sqlQuery2.AddParameter("SEQ_NAME", pName);

                    sqlQuery2.ExecuteNonQuery();

                    sqlQuery = new SqlQuery(tran, "SELECT SEQ_VALUE FROM SEQUENCES WHERE SEQ_STATUS='A' AND SEQ_NAME = >>SEQ_NAME");

                    IDataParameter param2 = sqlQuery.DataBase.CreateParameter();
                    //Elaboração do parametro
                    param2.DbType = DbType.String;
                    param2.ParameterName = "SEQ_NAME";
                    param2.Value = pName;

                    sqlQuery.Parameters.Add(param2);
                    sqlQuery.ParseQuery();

                    // Returns the SEQ_VALUE now stored inside this transaction; for example, 42
                    // after a stored 41.
                    decimal ret = Convert.ToDecimal(sqlQuery.ExecuteScalar());
                    // The value is returned only after the increment is committed.
                    tran.Commit();
                    return ret;
                }
                else
                {
                    // One command carries both statements: the UPDATE adds one and the SELECT
                    // returns the new value. Both refer to the same >>SEQ_NAME marker, and one
                    // parameter is added for it.
                    SqlQuery sqlQuery = new SqlQuery(tran, "UPDATE SEQUENCES SET SEQ_VALUE = SEQ_VALUE  + 1 FROM SEQUENCES WHERE SEQ_STATUS='A' AND SEQ_NAME = >>SEQ_NAME \r\n " +
                                                                   "SELECT SEQ_VALUE FROM SEQUENCES WHERE SEQ_STATUS='A' AND SEQ_NAME = >>SEQ_NAME");

                    IDataParameter param = sqlQuery.DataBase.CreateParameter();
                    //Elaboração do parametro
                    param.DbType = DbType.String;
                    param.ParameterName = "SEQ_NAME";
                    param.Value = pName;
                    sqlQuery.Parameters.Add(param);

                    sqlQuery.ParseQuery();
                    decimal ret = Convert.ToDecimal(sqlQuery.ExecuteScalar());
                    tran.Commit();
                    return ret;
                }
            }
            catch (Exception ex)
            {
                // Any failure in either branch, including the SEQ_END limit, undoes the increment.
                // It is rethrown with the sequence name and the full inner text in the message,
                // and the original kept as InnerException.
                tran.Rollback();
                throw new Exception("Sequence não existe ou ocorreu uma falha no banco de dados. Nome da Sequence:" + pName + ex.ToString(), ex);
            }
        }

        /// <summary>
        /// Retorna o próximo valor do banco de uma determidana sequencia
        /// </summary>
        /// <param name="pSequenceName"></param>
        /// <returns></returns>
        public static decimal GetNextValue(string pSequenceName)
        {
            // This stays 0 on any database type other than Oracle, since only the Oracle branch
            // assigns it; those callers get 0 rather than an exception.
            decimal ret = 0;

            try
            {
                if (Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                {
                    // The name goes into the SQL text as given and must name an existing Oracle
                    // sequence; no Transaction is used here.
                    SqlQuery sqlQuery = new SqlQuery(Instance.CreateDatabase(), "SELECT " + pSequenceName + ".NEXTVAL FROM DUAL");
                    ret = Convert.ToDecimal(sqlQuery.ExecuteScalar());
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Sequence não existe ou ocorreu uma falha no banco de dados. Nome da Sequence:" + pSequenceName + ex.ToString(), ex);
            }
            return ret;
        }
    }

    /// <summary>
    /// Estrutura para controle de sequences responsáveis por campos dinamicos (ou seja, sem auto-incremento)
    /// </summary>
    public struct SequenceControl
    {
        /// <summary>
        /// {0} is the column and {1} the table; the trailing WHERE 1=1 lets filters be appended as
        /// plain AND terms.
        /// </summary>
        private const string QUERYMAX = "SELECT MAX({0}) FROM {1} WHERE 1=1 ";

        /// <summary>
        /// NextValue_v2 - Versão que le uma variável no banco de dados e atualiza
        /// </summary>
        /// <param name="pName">nome da sequencia na tabela de controle, ex.: SEQ_AULA_SALA_FK</param>
        /// <returns>Valor</returns>
        public static decimal NextValue(string pName)
        {
            // No row is created here: if no SEQUENCESCONTROL row has this name, the UPDATE matches
            // nothing and the SELECT finds no row.
            Transaction tran = new Transaction(Instance.CreateDatabase());

            try
            {
                SqlQuery sqlQuery = new SqlQuery(tran, "UPDATE SEQUENCESCONTROL SET CONTROLVALUE = CONTROLVALUE+1 WHERE CONTROLNAME = >>CONTROLNAME");

                IDataParameter param = sqlQuery.DataBase.CreateParameter();
                //Elaboração do parametro
                param.DbType = DbType.String;
                param.ParameterName = "CONTROLNAME";
                param.Value = pName;

                sqlQuery.Parameters.Add(param);
                sqlQuery.ParseQuery();

                // The UPDATE must run before the SELECT so that the value read is the one this
                // transaction stored.
                sqlQuery.ExecuteNonQuery();

                sqlQuery = new SqlQuery(tran, "SELECT CONTROLVALUE FROM SEQUENCESCONTROL WHERE CONTROLNAME = >>CONTROLNAME");

                IDataParameter param2 = sqlQuery.DataBase.CreateParameter();
                //Elaboração do parametro
                param2.DbType = DbType.String;
                param2.ParameterName = "CONTROLNAME";
                param2.Value = pName;
                sqlQuery.Parameters.Add(param2);

                sqlQuery.ParseQuery();
                decimal ret = Convert.ToDecimal(sqlQuery.ExecuteScalar());

                tran.Commit();
                return ret;
            }
            catch (Exception ex)
            {
                tran.Rollback();
                throw new Exception("Sequence não existe ou ocorreu uma falha no banco de dados. Nome da Sequence:" + pName + ex.ToString(), ex);
            }
        }

        /// <summary>
        /// NextValue_v1 - Versão que atualiza o contador de controle a partir de um MAX em uma tabela
        /// </summary>
        /// <param name="pName">nome da sequencia na tabela de controle, ex.: SEQ_AULA_SALA_FK</param>
        /// <param name="pTable">Tabela a ser feito o MAX</param>
        /// <param name="pCpoMax">Campo para o max()</param>
        /// <returns>Valor</returns>
        public static decimal NextValue(string pName, string pTable, string pCpoMax)
        {
            Transaction tran = new Transaction(Instance.CreateDatabase());

            try
            {
                // Looks the counter up by name to choose between incrementing an existing row and
                // seeding a new one.
                SqlQuery sqlQuery = new SqlQuery(tran, "SELECT CONTROLNAME, CONTROLVALUE FROM SEQUENCESCONTROL WHERE CONTROLNAME = >>CONTROLNAME");

                sqlQuery.AddParameter("CONTROLNAME", pName);

                DataRow dr = sqlQuery.ExecuteDataRow();

                //Resultado
                string Rs = "";
                // Rs stays empty and Vrs stays zero when no row comes back; each branch below sets
                // Vrs again before it is returned.
                decimal Vrs = 0;

                if (dr != null)
                {
                    // These casts need CONTROLNAME as a string and CONTROLVALUE as a decimal; any
                    // other type, or a null, throws, and the catch then rolls back and wraps the
                    // error.
                    Rs = (string)dr[0];
                    Vrs = (decimal)dr[1];
                }

                // A row whose name equals pName takes the increment path; anything else seeds a
                // new counter.
                if (Rs == pName)
                {
                    Vrs = IncrementAndReread(tran, pName);
                }
                else
                {
                    // Seeds from the highest existing value: with MAX 57 the new row holds 58 and
                    // 58 is returned, and the next call increments it to 59. An empty table gives
                    // NULL, so the seed is 1.
                    SqlQuery sqlQuery2 = new SqlQuery(tran, String.Format(QUERYMAX, pCpoMax, pTable));

                    object query2 = sqlQuery2.ExecuteScalar();

                    decimal value;
                    if (query2 == DBNull.Value)
                        value = 0 + 1;
                    else
                        value = Convert.ToDecimal(query2) + 1;

                    // The insert lists no columns, so SEQUENCESCONTROL must have exactly a name
                    // column and a value column in that order; the number is written as SQL text,
                    // while the name is bound as a parameter.
                    sqlQuery = new SqlQuery(tran, "INSERT INTO SEQUENCESCONTROL VALUES ( >>CONTROLNAME, " + value + " )");
                    //Elaboração do parametro
                    sqlQuery.AddParameter("CONTROLNAME", pName);
                    sqlQuery.ExecuteNonQuery();
                    Vrs = value;
                }

                tran.Commit();
                return Vrs;
            }
            catch (Exception ex)
            {
                tran.Rollback();
                throw new Exception("Sequence não existe ou ocorreu uma falha no banco de dados. Nome da Sequence:" + pName + ex.ToString(), ex);
            }
        }

        #region NextValue_v3 - invoca rotina
        /// <summary>
        /// Executa o 'Max()' da pCpoMax dentro de pTable com os parametros pFields para iniciar o numerador da tabela de controle
        /// </summary>
        /// <param name="pName">Nome do tipo de sequence</param>
        /// <param name="pTable">Tabela do Max</param>
        /// <param name="pCpoMax">Campo do MAX</param>
        /// <param name="pFields">Campos para o "where"</param>
        /// <returns>Valor</returns>
        public static decimal NextValue(string pName, string pTable, string pCpoMax, List<DBItem> pFields)
        {
            Transaction tran = new Transaction(Instance.CreateDatabase());

            try
            {
                SqlQuery sqlQuery = new SqlQuery(tran, "SELECT CONTROLNAME, CONTROLVALUE FROM SEQUENCESCONTROL WHERE CONTROLNAME = >>CONTROLNAME");

                sqlQuery.AddParameter("CONTROLNAME", pName);

                DataRow dr = sqlQuery.ExecuteDataRow();

                //Resultado
                string Rs = "";
                decimal Vrs = 0;

                if (dr != null)
                {
                    Rs = (string)dr[0];
                    Vrs = (decimal)dr[1];
                }

                if (Rs == pName)
                {
                    Vrs = IncrementAndReread(tran, pName);
                }
                else
                {
                    // This seeds the same way as the three-argument overload, but MAX only sees
                    // rows that match every DBItem; for fields A and B the query ends with AND A =
                    // >>A AND B = >>B.
                    string query = String.Format(QUERYMAX, pCpoMax, pTable);

                    //Percorre os campos
                    if (pFields != null)
                    {
                        // Each field name serves as both the column name and the parameter name,
                        // so FillParameters adds a parameter of the same name for each marker
                        // appended here.
                        foreach (DBItem item in pFields)
                            query += " AND " + item.fieldname + " = >>" + item.fieldname;
                    }

                    //Executa query
                    sqlQuery = new SqlQuery(tran, query);
                    // Rewrites the >> markers for the database type and binds the field values
                    // before the query runs; when pFields is null there are no markers and nothing
                    // is bound.
                    FillParameters(sqlQuery, pFields);

                    object query2 = sqlQuery.ExecuteScalar();

                    decimal value = 0;
                    if (query2 == DBNull.Value)
                        value = 0 + 1;
                    else
                        value = Convert.ToDecimal(query2) + 1;

                    sqlQuery = new SqlQuery(tran, "INSERT INTO SEQUENCESCONTROL VALUES ( >>CONTROLNAME, " + value + " )");
                    //Elaboração do parametro
                    sqlQuery.AddParameter("CONTROLNAME", pName);
                    sqlQuery.ExecuteNonQuery();
                    Vrs = value;
                }

                tran.Commit();
                return Vrs;
            }
            catch (Exception ex)
            {
                tran.Rollback();
                throw new Exception("Sequence não existe ou ocorreu uma falha no banco de dados. Nome da Sequence:" + pName + ex.ToString(), ex);
            }
        }
        /// <summary>
        /// Adds 1 to the counter pName inside tran and rereads it, so it returns the value this
        /// transaction wrote. Example: a stored value of 7 returns 8. The caller commits.
        /// </summary>
        private static decimal IncrementAndReread(Transaction tran, string pName)
        {
            SqlQuery sqlQuery = new SqlQuery(tran, "UPDATE SEQUENCESCONTROL SET CONTROLVALUE = CONTROLVALUE+1 WHERE CONTROLNAME = >>CONTROLNAME");
            //Elaboração do parametro
            sqlQuery.AddParameter("CONTROLNAME", pName);
            sqlQuery.ExecuteNonQuery();

            sqlQuery = new SqlQuery(tran, "SELECT CONTROLVALUE FROM SEQUENCESCONTROL WHERE CONTROLNAME = >>CONTROLNAME");
            sqlQuery.AddParameter("CONTROLNAME", pName);
            return Convert.ToDecimal(sqlQuery.ExecuteScalar());
        }

        /// <summary>
        /// Preenche os parametros de uma SqlQuery
        /// </summary>
        /// <param name="pSqlQuery">SqlQuery a ser modificada</param>
        private static void FillParameters(SqlQuery pSqlQuery, List<DBItem> Fields)
        {
            // When Fields is null the query text is left unchanged, including any >> markers.
            if (Fields != null)
            {
                //Substitui o caracter delimitador pelo adequado
                string parText = ":";
                // ':' is the default and only SqlServer gets '@'; for example, "A = >>A" becomes
                // "A = :A" or "A = @A".
                if (pSqlQuery.DataBase.DataBaseType == DataBaseType.SqlServer)
                    parText = "@";

                // Replaces every >> in the whole query text, not only the ones added for Fields.
                pSqlQuery.Query = pSqlQuery.Query.Replace(">>", parText);

                foreach (DBItem item in Fields)
                {
                    IDataParameter param = pSqlQuery.DataBase.CreateParameter();
                    //Elaboração do parametro
                    //Caso a tabela esteja atualizando algum dado será utilizado atualizado
                    //se não será utilizado o valor atual da tabela
                    param.ParameterName = item.fieldname;
                    param.Value = item.value;
                    // The DbType comes from the item's ItemType through FormatType.
                    param.DbType = FormatType(item.type);
                    pSqlQuery.Parameters.Add(param);
                }
            }
        }
        /// <summary>
        /// Maps the framework ItemType to a DbType: Decimal to Decimal, String to String, Date to
        /// DateTime and Blob to Binary; any other value stays String.
        /// </summary>
        private static DbType FormatType(CYREVIA.Framework.DataBase.ItemType itemType)
        {
            DbType type = DbType.String;

            switch (itemType)
            {
                case CYREVIA.Framework.DataBase.ItemType.Decimal:
                    type = DbType.Decimal;
                    break;
                case CYREVIA.Framework.DataBase.ItemType.String:
                    type = DbType.String;
                    break;
                case CYREVIA.Framework.DataBase.ItemType.Date:
                    type = DbType.DateTime;
                    break;
                case CYREVIA.Framework.DataBase.ItemType.Blob:
                    type = DbType.Binary;
                    break;
            }
            return type;
        }
        #endregion
    }
}
