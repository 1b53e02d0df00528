/*
 * Lists issuer rows as a DataTable in ReturnObject. Each method opens a database from the
 * connection info, builds a SqlQuery from a query-dictionary text, binds the filter collection as
 * parameters, may append an ORDER BY clause and then executes. Any exception is caught and stored
 * in OperationException instead of being thrown. The first List always orders by short
 * description, the second by a column list the caller supplies, and ListCorrelation also puts the
 * given applications into the query text before binding.
 */
using System;
using System.Data;
using System.Text.RegularExpressions;
using CYREVIA.Framework.DataBase;
using DataBase = CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    public static class Issuer
    {
        /// <summary>
        /// Method that lists Issuer registers ordered by short description
        /// </summary>
        /// <param name="pIssuerValues">Issuer search values</param>
        /// <param name="pConnInfo">Connection info</param>
        /// <returns> DataTable with Issuer registers </returns>
        public static OperationResult List(DataFieldCollection pIssuerValues, ConnectionInfo pConnInfo)
        {
            DataBase.DataBase db = null;
            SqlQuery sql;
            OperationResult returnOR = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                sql = new SqlQuery(db, IssuerQd.qListIssuer);
                sql.AddParameter(pIssuerValues);
                // The column name comes from the table definition, so this fixed order needs no
                // checking.
                sql.Query = sql.Query + " ORDER BY " + IssuerTd._ISS_DESCSHORT.Name + " ASC";            // ordenação fixa ...
                returnOR.ReturnObject = sql.ExecuteDataTable();
            }
            catch (Exception e)
            {
                // No exception leaves the method; when one occurs ReturnObject is not set, so the
                // caller must check OperationException.
                returnOR.OperationException = new SerializableException(e);
            }

            return returnOR;
        }

        /// <summary>
        /// Method that lists Issuer registers
        /// </summary>
        /// <param name="pIssuerValues">Issuer search values</param>
        /// <param name="pConnInfo">Connection info</param>
        /// <param name="pOrderBy">OrderList</param>
        /// <returns> DataTable with Issuer registers </returns>
        public static OperationResult List(DataFieldCollection pIssuerValues, ConnectionInfo pConnInfo, string pOrderBy)
        {
            DataBase.DataBase db = null;
            SqlQuery sql;
            OperationResult returnOR = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);
                sql = new SqlQuery(db, IssuerQd.qListIssuer);
                sql.AddParameter(pIssuerValues);

                // An empty string skips ordering; a null pOrderBy throws here and the catch
                // records it like any other failure.
                if (!pOrderBy.Equals(String.Empty))
                {
                    // Only word characters, whitespace, commas and dots pass, so "ISS_DESCSHORT,
                    // ISS_ID" is accepted while "ISS_ID;" throws and ends up in
                    // OperationException.
                    if (!Regex.IsMatch(pOrderBy, @"^[\w\s,.]+$"))
                        throw new ArgumentException("Ordenação inválida.");
                    // ASC is appended once after the whole list, so "A, B" becomes "ORDER BY A, B
                    // ASC" and only B is explicitly ascending.
                    sql.Query = sql.Query + " ORDER BY " + pOrderBy + " ASC";
                }
                returnOR.ReturnObject = sql.ExecuteDataTable();
            }
            catch (Exception e)
            {
                returnOR.OperationException = new SerializableException(e);
            }

            return returnOR;
        }

        /// <summary>
        /// Method that lists Issuer registers correlated with the given applications
        /// </summary>
        /// <param name="pIssuerValues">Issuer search values</param>
        /// <param name="pConnInfo">Connection info</param>
        /// <param name="pOrderBy">OrderList</param>
        /// <param name="pValuedApps">Applications to correlate</param>
        /// <returns> DataTable with Issuer registers </returns>
        public static OperationResult ListCorrelation(DataFieldCollection pIssuerValues, ConnectionInfo pConnInfo, string pOrderBy, string pValuedApps)
        {
            DataBase.DataBase db = null;
            SqlQuery sql;
            OperationResult returnOR = new OperationResult();

            try
            {
                db = Instance.CreateDatabase(pConnInfo);

                // The {ValuedApps} placeholder is replaced as plain text before the SqlQuery is
                // built, so pValuedApps becomes part of the SQL rather than a bound parameter.
                string queryListCorrelationIssuer = IssuerQd.qListCorrelationIssuer.Replace("{ValuedApps}", pValuedApps);

                sql = new SqlQuery(db, queryListCorrelationIssuer);
                sql.AddParameter(pIssuerValues);

                if (!pOrderBy.Equals(String.Empty))
                {
                    if (!Regex.IsMatch(pOrderBy, @"^[\w\s,.]+$"))
                        throw new ArgumentException("Ordenação inválida.");
                    // The ordering rules are the same as in the second List overload.
                    sql.Query = sql.Query + " ORDER BY " + pOrderBy + " ASC";
                }
                returnOR.ReturnObject = sql.ExecuteDataTable();
            }
            catch (Exception e)
            {
                returnOR.OperationException = new SerializableException(e);
            }

            return returnOR;
        }
    }
}
