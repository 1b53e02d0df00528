/*
 * Chooses an ADO.NET provider factory from a database name and reads single values from the
 * SYSTEMPARAMETERS table. It also reverses a hex-based encoding applied to connection strings.
 * EncryptedSupport passes any string containing DATA SOURCE through unchanged and runs any other
 * string through DecodeMercuryPassword. GetSystemParameter turns every failure into an empty
 * string rather than an exception.
 */
using System;
using System.Data.Common;
using System.Data.OracleClient;
using System.Data.SqlClient;


namespace CYREVIA.MessageBroker.CoreCommon
{
    public class Database
    {
        public static string  DecodeMercuryPassword(string password)
        {
            string pass = string.Empty;

            try
            {
                // Each pair of hex digits is parsed, XORed with 0xAA, bit-inverted and cut to 8
                // bits. For example, "55" gives 0x55 ^ 0xAA = 0xFF, which inverts to 0x00. An odd
                // length or a non-hex pair throws inside the try, and the method then returns an
                // empty string.
                for (int i = 0; i < password.Length; i += 2)
                    pass += (char)(~(Convert.ToUInt32(password.Substring(i, 2), 16) ^ 0xAAu) & 0xFFu);
                return pass;
            }
            catch (System.Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Any name other than "oracle" (case and surrounding spaces ignored), including an empty
        /// one, selects SqlClient. A null name throws, and GetFactory throws if the chosen
        /// invariant name is not registered.
        /// </summary>
        public static DbProviderFactory Database_GetFactory(string pDatabase)
        {
            string TCHProviderType = string.Empty;
            if (pDatabase.ToLower().Trim() == "oracle")
                TCHProviderType = "System.Data.OracleClient";
            else
                TCHProviderType = "System.Data.SqlClient";
            return DbProviderFactories.GetFactory(TCHProviderType);
        }

        public static DbConnection Database_GetConnection(string pDatabase) => Database_GetFactory(pDatabase).CreateConnection();

        public static DbDataAdapter Database_GetDatabaseAdapter(string pDatabase) => Database_GetFactory(pDatabase).CreateDataAdapter();

        public static string EncryptedSupport(string pConnectionString)
        {
            // The match ignores case, so "Data Source=" and "DATA SOURCE=" both count as a plain
            // connection string.
            if (pConnectionString.ToUpper().IndexOf("DATA SOURCE") != -1)
            //Retorna do jeitinho que ta...
                return pConnectionString;

            return DecodeMercuryPassword(pConnectionString);
        }

        /// <summary>
        /// Returns the scalar result as a string, or empty when anything fails. If ExecuteScalar
        /// returns null, for example when no row matches, ToString throws and the catch below
        /// supplies the empty string.
        /// </summary>
        public static string GetSystemParameter(string pDataBaseType, string pConnectionString, string pSPCode, string pSPType)
        {
            const string TCHSQL = "SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_CODE = '{0}' AND SP_TYPE = '{1}'";
            string TCHResp;

            try
            {
                // Null becomes empty, and each single quote is doubled so the value stays inside
                // its quoted SQL literal.
                string TCHSPCode = (pSPCode ?? string.Empty).Replace("'", "''");
                string TCHSPType = (pSPType ?? string.Empty).Replace("'", "''");

                using (SqlQuery TCHQuery = new SqlQuery(string.Format(TCHSQL, TCHSPCode, TCHSPType), pDataBaseType, pConnectionString))
                {
                    TCHResp = TCHQuery.ExecuteScalar().ToString();
                }
            }
            catch
            {
                TCHResp = string.Empty;
            }

            return TCHResp;
        }
    }
}
