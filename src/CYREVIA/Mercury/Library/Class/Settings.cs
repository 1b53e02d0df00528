/*
 * Reads and writes SYSTEMPARAMETERS rows, where each value is keyed by a type and a code. If a
 * database lookup fails, it falls back to a SystemParameters.xml document. The ReturnSPValue
 * overloads query the database and, on any exception, pass the code to ReturnDefaultParameter.
 * That method loads the XML into the shared static SystemParameters field and reuses it on later
 * calls. Add and the one-argument lookup take the type from the ApplicationName app setting; the
 * other methods take it from the caller.
 */
using System;
using System.Configuration;
using System.Data;
using CYREVIA.Framework.DataBase;
using System.Xml;
using System.IO;
using System.Reflection;

namespace CYREVIA.Mercury.Library.Class
{
    public static class Settings
    {
        private const string QUERYSELECTPARAMTER = "SELECT SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE= >>SP_TYPE AND SP_CODE = >>SP_CODE";
        private const string QUERYSELECTALLBYTYPE = "SELECT SP_CODE, SP_VALUE FROM SYSTEMPARAMETERS WHERE SP_TYPE = >>SP_TYPE ";
        public static XmlDocument SystemParameters;

        /// <summary>
        /// Inserts one row under the ApplicationName type inside a transaction. The value column
        /// gets pKey and the code column gets pSp_Code. On failure the transaction is rolled back
        /// and the cause is kept as the inner exception.
        /// </summary>
        public static void Add(string pKey, string pSp_Code)
        {
            Transaction t = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                InsertCommand i = new InsertCommand("SYSTEMPARAMETERS");
                i.Fields.Add("SP_TYPE", ConfigurationManager.AppSettings["ApplicationName"]);
                i.Fields.Add("SP_CODE", pSp_Code);
                i.Fields.Add("SP_DATATYPE", null);
                i.Fields.Add("SP_VALUE", pKey);
                i.Fields.Add("SP_STATUS", 'A');
                i.Fields.Add("SP_REGDATE", DateTime.Now);
                i.Fields.Add("SP_REGUSER", "VTWEB");
                i.Fields.Add("SP_CERTIFICATE", 0);
                i.Execute(t);
                t.Commit();
            }
            catch (Exception x)
            {
                t.Rollback();
                throw new Exception("Erro ao inserir um parametro", x);
            }
        }

        /// <summary>
        /// Retorna o valor de determinada informação do sistema, conforme parâmetro informado.
        /// </summary>
        /// <param name="SP_CODE">Código do Parâmetro</param>
        /// <returns>Valor respectivo ao parâmetro informado.</returns>
        /// <remarks>Esta função se encontra como depreciada, favor utilizar ReturnSPValue(string pSP_CODE, string pSP_TYPE).</remarks>
        public static string ReturnSPValue(string SP_CODE)
        {
            try
            {
                SelectCommand s = new SelectCommand(QUERYSELECTPARAMTER);
                s.Fields.Add("SP_TYPE", ConfigurationManager.AppSettings["ApplicationName"]);
                s.Fields.Add("SP_CODE", SP_CODE);
                // If ReturnScalar gives back null, ToString throws a NullReferenceException, and
                // the catch below handles it like any database error.
                return s.ReturnScalar(DataBase.Instance.CreateDatabase()).ToString();
            }
            catch
            {
                // The empty type makes the XML lookup match on code alone, so the first parameter
                // with that code under any type is returned.
                return ReturnDefaultParameter(SP_CODE, "");
            }
        }

        /// <summary>
        /// Retorna o valor de determinada informação do sistema, conforme parâmetro informado.
        /// </summary>
        /// <param name="pSP_CODE">Código do Parâmetro</param>
        /// <returns>Valor respectivo ao parâmetro informado.</returns>
        public static string ReturnSPValue(string pSP_CODE, string pSP_TYPE)
        {
            try
            {
                SelectCommand s = new SelectCommand(QUERYSELECTPARAMTER);
                s.Fields.Add("SP_TYPE", pSP_TYPE);
                s.Fields.Add("SP_CODE", pSP_CODE);
                return s.ReturnScalar(DataBase.Instance.CreateDatabase()).ToString();
            }
            catch
            {
                // Unlike the one-argument overload, the fallback keeps the type, so the XML entry
                // must match both attributes.
                return ReturnDefaultParameter(pSP_CODE, pSP_TYPE);
            }
            finally
            {
                pSP_CODE = null;
                pSP_TYPE = null;
            }
        }

        /// <summary>
        /// Retorna o valor default das systemparameters a partir do arquivo systemparameters.xml
        /// </summary>
        public static string ReturnDefaultParameter(string pSP_CODE, string pSP_TYPE)
        {
            XmlNode node = null;

            try
            {
                try
                {
                    // Loading happens only while the field is null; once set, later edits to the
                    // file are not picked up for the life of the process.
                    if (SystemParameters == null)
                    {
                        SystemParameters = new XmlDocument();
                        // CodeBase is a URI; its local path gives the folder of the assembly, so the
                        // file beside the assembly is tried before the embedded copy.
                        string systemParametersFile = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath), "SystemParameters.xml");

                        if (File.Exists(systemParametersFile))
                            SystemParameters.Load(systemParametersFile);
                        else
                            SystemParameters.Load(LibraryAssembly.GetFile("SystemParameters.xml"));
                    }

                    // Both inputs are upper-cased and trimmed, so the XML attributes must hold
                    // upper-case text: code " timeout " with type "web" looks for sp_type='WEB'
                    // and sp_code='TIMEOUT'. A null type is not equal to string.Empty and reaches
                    // ToUpper, which throws.
                    if (pSP_TYPE != string.Empty)
                        node = SystemParameters.SelectSingleNode(string.Format("//parameters/parameter[@sp_type='{0}' and @sp_code='{1}']", pSP_TYPE.ToUpper().Trim(), pSP_CODE.ToUpper().Trim()));
                    else
                        node = SystemParameters.SelectSingleNode(string.Format("//parameters/parameter[@sp_code='{0}']", pSP_CODE.ToUpper().Trim()));

                    // A matching node without an sp_value attribute makes the indexer return null,
                    // and the Value access then throws; the catch below reports that like a load
                    // failure.
                    if (node != null)
                        return node.Attributes["sp_value"].Value;
                }
                catch (Exception)
                {
                    // Every load or lookup error is replaced by this exception, which names the
                    // code and type but does not carry the original exception.
                    throw new Exception("Erro ao retornar o parametro default da systemparameter. Parametro: " + pSP_CODE + "-Tipo:" + pSP_TYPE);
                }
            }
            finally
            {
                node = null;
            }

            // 'Não há' registrado no arquivo systemparameters.xml
            return string.Empty;
        }

        /// <summary>
        /// Returns the code and value of every row with the given type, straight from the database;
        /// there is no XML fallback and errors propagate unwrapped.
        /// </summary>
        public static DataTable ReturnDataFromType(string pSp_type)
        {
            SelectCommand s = new SelectCommand(QUERYSELECTALLBYTYPE);
            s.Fields.Add("SP_TYPE", pSp_type);
            return s.ReturnData(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Changes only SP_VALUE on the row matching both code and type, with no transaction or
        /// error wrapping. The &lt;&lt;SP_CODE and &lt;&lt;SP_TYPE names in Condition pair with the
        /// Conditions entries added next.
        /// </summary>
        public static void Update(string sp_type, string sp_code, string sp_value)
        {
            UpdateCommand u = new UpdateCommand("SYSTEMPARAMETERS");
            u.Fields.Add("SP_VALUE", sp_value);
            u.Condition = " WHERE SP_CODE = <<SP_CODE AND SP_TYPE = <<SP_TYPE";
            u.Conditions.Add("SP_CODE", sp_code);
            u.Conditions.Add("SP_TYPE", sp_type);
            u.Execute(DataBase.Instance.CreateDatabase());
        }
    }
}
