using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using System.Data.OracleClient;
using CYREVIA.Mercury.Library;

using System.Data.Common;
using System.Xml.XPath;

namespace CYREVIA.Mercury.Library.DataBase
{
    /// <summary>
    /// Classe para utilização da simulação do AUTOINCREMENT 
    /// na implementação do controle de sequência de entradas no registro Oracle
    /// </summary>
    public class Max
    {
        /// <summary>
        /// Template for the highest existing value: {0} is the column, {1} the table. The fixed
        /// "1=1" lets every later filter be appended as " AND ..." with no check for a first
        /// condition. Both names go into the text as given, so they must be plain identifiers.
        /// </summary>
        private const string QUERYMAX = "SELECT MAX({0}) FROM {1} WHERE 1=1 ";

        /// <summary>
        /// Verificar qual a próxima execução.
        /// </summary>
        /// <param name="pTableName"></param>
        /// <param name="pFieldName"></param>
        /// <param name="pFields"></param>
        /// <returns></returns>
        public static decimal NextValue(string pTableName, string pFieldName, List<DBItem> pFields)
        {
            // Shorthand overloads all end in the seven-argument form; null transaction and null
            // database mean a fresh connection from Instance.CreateDatabase().
            return NextValue(pTableName, pFieldName, null, pFields, string.Empty, string.Empty, null);
        }

        /// <summary>
        /// Verifica qual a próxima execução na simulação do AUTOINCREMENT na implementação do controle de sequência
        /// </summary>
        /// <param name="pFieldName">Nome da coluna junto ao select de MAX(NOMEDACOLUNA)</param>
        /// <param name="pTableName">Nome da tabela</param>
        /// <returns>Sequencia gerada atribuida a coluna</returns>
        public static decimal NextValue(string pTableName, string pFieldName)
        {
            return NextValue(pTableName, pFieldName, null, null, string.Empty, string.Empty, null);
        }

        /// <summary>
        /// Com Banco de dados externo
        /// </summary>
        /// <param name="pTableName"></param>
        /// <param name="pFieldName"></param>
        /// <returns></returns>
        public static decimal NextValue(string pTableName, string pFieldName, CYREVIA.Framework.DataBase.DataBase pDataBase)
        {
            return NextValue(pTableName, pFieldName, null, null, string.Empty, string.Empty, pDataBase);
        }


        /// <summary>
        /// Verifica qual a próxima execução na simulação do AUTOINCREMENT na implementação do controle de sequência
        /// </summary>
        /// <param name="pFieldName">Nome da coluna junto ao select de MAX(NOMEDACOLUNA)</param>
        /// <param name="pTableName">Nome da tabela</param>
        /// <returns>Sequencia gerada atribuida a coluna</returns>
        public static decimal NextValue(string pTableName, string pFieldName, Transaction pTransaction)
        {
            return NextValue(pTableName, pFieldName, pTransaction, null, string.Empty, string.Empty, null);
        }
        /// <summary>
        /// Verifica qual a próxima execução na simulação do AUTOINCREMENT na implementação do controle de sequência
        /// </summary>
        /// <param name="pFieldName">Nome da coluna junto ao select de MAX(NOMEDACOLUNA)</param>
        /// <param name="pTableName">Nome da tabela</param>
        /// <returns>Sequencia gerada atribuida a coluna</returns>
        public static decimal NextValue(string pTableName, string pFieldName, string pExceptionType, string pExceptionValue)
        {
            return NextValue(pTableName, pFieldName, null, null, pExceptionType, pExceptionValue, null);
        }
        /// <summary>
        /// Verifica qual a próxima execução na simulação do AUTOINCREMENT na implementação do controle de sequência
        /// </summary>
        /// <param name="pFieldName">Nome da coluna junto ao select de MAX(NOMEDACOLUNA)</param>
        /// <param name="pTableName">Nome da tabela</param>
        /// <returns>Sequencia gerada atribuida a coluna</returns>
        public static decimal NextValue(string pTableName, string pFieldName, Transaction pTransaction, List<DBItem> pFields)
        {
            return NextValue(pTableName, pFieldName, pTransaction, pFields, string.Empty, string.Empty, null);
        }

        /// <summary>
        /// Verifica qual a próxima execução na simulação do AUTOINCREMENT na implementação do controle de sequência
        /// </summary>
        /// <param name="pFieldName">Nome da coluna junto ao select de MAX(NOMEDACOLUNA)</param>
        /// <param name="pTableName">Nome da tabela</param>
        /// <returns>Sequencia gerada atribuida a coluna</returns>
        public static decimal NextValue(string pTableName, string pFieldName, Transaction pTransaction, List<DBItem> pFields, string pExceptionType, string pExceptionValue, CYREVIA.Framework.DataBase.DataBase pDataBase)
        {
            //Formata Query
            string query = string.Format(QUERYMAX, pFieldName, pTableName);

            //Percorre os campos
            if (pFields != null)
            {
                // Each field adds "AND NAME = >>NAME"; the ">>" marker is turned into the
                // provider's parameter prefix by FillParameters, so the query text and the
                // parameter names must match fieldname exactly.
                foreach (DBItem item in pFields)
                    query += " AND " + item.fieldname + " = >>" + item.fieldname;
            }
            //Se tem exceções

            if (!string.IsNullOrEmpty(pExceptionValue))
            {
                // pExceptionType is an operator such as "<>" placed between column and value, and
                // each value is pasted into the SQL as text. Example: type "<>" and value "5,9"
                // add "AND COL<>5 AND COL<>9".
                if (pExceptionValue.IndexOf(',') == -1)
                    query += " AND " + pFieldName + pExceptionType + pExceptionValue;
                else
                {
                    string[] exceptions = pExceptionValue.Split(',');
                    foreach (string exception in exceptions)
                        query += " AND " + pFieldName + pExceptionType + exception;
                }
            }

            //Executa query
            SqlQuery sqlQuery = null;
            // A supplied transaction takes precedence; pDataBase is only used when no transaction
            // is given.
            if (pTransaction == null)
                sqlQuery = new SqlQuery(pDataBase ?? Instance.CreateDatabase(), query);
            else
                sqlQuery = new SqlQuery(pTransaction, query);

            // Must run after the query text is complete, because it rewrites every ">>" in the
            // finished string, including any inside exception values.
            FillParameters(sqlQuery, pFields);
            // MAX over no rows yields NULL, which comes back as DBNull and is handled below.
            object returned = sqlQuery.ExecuteScalar();

            //Retorna o valor
            if (returned == DBNull.Value)
                return 1;
            else
                return Convert.ToDecimal(returned) + 1;
        }

        /// <summary>
        /// Preenche os parametros de uma SqlQuery
        /// </summary>
        /// <param name="pSqlQuery">SqlQuery a ser modificada</param>
        protected static void FillParameters(SqlQuery pSqlQuery, List<DBItem> Fields)
        {
            // With no fields the query stays unchanged; it then holds no ">>" marker, so nothing
            // needs rewriting.
            if (Fields != null)
            {
                //Substitui o caracter delimitador pelo adequado
                string parText = ":";
                // Oracle takes ":NAME" parameters and SQL Server takes "@NAME"; any other database
                // type also gets ":".
                if (pSqlQuery.DataBase.DataBaseType == DataBaseType.SqlServer)
                    parText = "@";

                pSqlQuery.Query = pSqlQuery.Query.Replace(">>", parText);

                foreach (DBItem item in Fields)
                {
                    IDataParameter param = pSqlQuery.DataBase.CreateParameter();
                    //Elaboração do parametro
                    //Caso a tabela esteja atualizando algum dado será utilizado atualizado
                    //se não será utilizado o valor atual da tabela
                    param.ParameterName = item.fieldname;
                    param.Value = item.value;
                    param.DbType = FormatType(item.type);
                    pSqlQuery.Parameters.Add(param);
                }
            }
        }
        
        /// <summary>
        /// Maps the framework item type to an ADO.NET DbType; any type not listed falls back to
        /// String.
        /// </summary>
        protected static DbType FormatType(CYREVIA.Framework.DataBase.ItemType itemType)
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
    }
}
