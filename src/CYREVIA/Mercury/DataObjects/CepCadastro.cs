/*
 * Looks up a single address row by zip code. It returns the DataRow on success, an error message
 * when no row matches, and a captured exception on failure.
 */
using System;
using System.Data;
using System.Data.OleDb;

using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.WebSales.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public class CepCadastro
    {
        public static OperationResult ListByZipCode(DataFieldCollection pFieldCollection, ConnectionInfo pConnInfo) {
            OperationResult tOperationResult = new OperationResult();
            try
            {
                // The zip code must parse as an int. A value holding a hyphen or letters makes
                // int.Parse throw, and the caller then sees only the OperationException.
                int tZIP_CODE = int.Parse(pFieldCollection[TableDefinitions.CepCadastroTd._CC_CEP].ToString());
                CYREVIA.Framework.DataBase.SqlQuery tSqlQuery = new CYREVIA.Framework.DataBase.SqlQuery(Instance.CreateDatabase(pConnInfo), CepCadastroQd.qListByZipCode);
                tSqlQuery.AddParameter(TableDefinitions.CepCadastroTd._CC_CEP.Name, tZIP_CODE);
                DataRow tRow = tSqlQuery.ExecuteDataRow();
                if (tRow != null)
                    tOperationResult.ReturnObject = tRow;
                else
                    tOperationResult.AddErrorMessage("ZipCodeNonExists");

            }
            catch (Exception ex)
            {
                tOperationResult.OperationException = new SerializableException(ex);
            }
            return tOperationResult;
        }
    }
}
