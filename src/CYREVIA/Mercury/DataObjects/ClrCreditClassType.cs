/*
 * Builds and runs the query that fills a credit class type combo, returning either the description
 * alone or the code joined to the description. The column list goes into the {0} slot of the
 * stored query and an ORDER BY is appended after it, so the stored text must end where ORDER BY
 * may follow.
 */
using System;

using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Upload;

using CYREVIA.Mercury.DataObjects.QueryDictionaries.Base;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
    public class ClrCreditClassType
    {
        public ClrCreditClassType()
        {
        }

        public static OperationResult LoadCombo(ConnectionInfo pConnInfo, Boolean pConcatCodeDescription)
        {
            OperationResult lReturn = new OperationResult();

            try
            {
                CYREVIA.Framework.DataBase.DataBase lDataBase = Instance.CreateDatabase(pConnInfo);

                string lQuery = ClrCreditClassTypeQd.qLoadCombo;
                string lColumns;
                string lOrderBy;

                // Oracle joins strings with || and SQL Server with +. For example, on Oracle with
                // pConcatCodeDescription true, the column becomes the ID name || ' - ' || the DESC
                // name, aliased as the DESC name and sorted by ID.
                string lDBConcatenate = lDataBase.DataBaseType == DataBaseType.Oracle ? " || " : " + ";

                if (pConcatCodeDescription)
                {
                    lColumns = ClrCreditClassTypeTd._CLRCCT_ID.Name + lDBConcatenate + "' - '" + lDBConcatenate + ClrCreditClassTypeTd._CLRCCT_DESC.Name + " AS " + ClrCreditClassTypeTd._CLRCCT_DESC.Name;
                    lOrderBy = " ORDER BY " + ClrCreditClassTypeTd._CLRCCT_ID.Name + " ASC";
                }
                else
                {
                    lColumns = ClrCreditClassTypeTd._CLRCCT_DESC.Name + " AS " + ClrCreditClassTypeTd._CLRCCT_DESC.Name;
                    lOrderBy = " ORDER BY " + ClrCreditClassTypeTd._CLRCCT_DESC.Name + " ASC";
                }

                // String.Format fills {0} with lColumns, so any other braces in the stored query
                // would need doubling.
                lQuery = String.Format(lQuery, lColumns) + lOrderBy;

                var lQueryCommand = new SelectCommand(lQuery);

                lReturn.ReturnObject = lQueryCommand.ReturnData(lDataBase);
            }
            catch (Exception lException)
            {
                lReturn.OperationException = new SerializableException(lException);
            }

            return lReturn;
        }
    }
}
