/*
 * Reads the active provider application groups, those with PAG_STATUS 'A', in three ways: a count,
 * the full table and a single group id. CountGroups uses the library's default database, while
 * GetGroups and GetUniqueGroupID open a database from the caller's ConnectionInfo, so their
 * results can come from different connections. GetGroups reports failure inside its
 * OperationResult; the other two rethrow.
 */
using System;
using System.Data;
using System.Data.OracleClient;


namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    ///     Group Access Privileges Entity.
    /// </summary>
    public sealed class ProviderApplicationGroup : Base.Object
    {        
        /// <summary>
        /// Selects every column of the active groups; GetGroups returns the rows as a DataTable.
        /// </summary>
        public const string CONST_GROUPS = @"SELECT * FROM PROVIDERAPPLICATIONGROUP WHERE PAG_STATUS = 'A'";

        // <summary>
        // Obtém os grupos de aplicativos ativos do Prestador de serviços informado
        // </summary>
        public const string CONST_SELECT_GET_GROUP = @"SELECT PRVGRP_SEQNBR,
									 PRVGRP_DESC,
									 PRVGRP_STATUS 
									FROM PROVIDERGROUPS 
									   WHERE PRV_ID =>>PRV_ID
                                                         AND PRVGRPTP_ID IS NULL
									   ORDER BY PRVGRP_DESC";

        /// <summary>
        /// ROWNUM = 1 caps the result at a single active row, and no ORDER BY chooses which one.
        /// </summary>
        private const string QUERY_FIRST_GROUPID = @"SELECT PAG_ID FROM PROVIDERAPPLICATIONGROUP WHERE PAG_STATUS = 'A' AND ROWNUM = 1";

        private const string QUERY_GROUPS_COUNT = @"SELECT COUNT(*) FROM PROVIDERAPPLICATIONGROUP WHERE PAG_STATUS = 'A'";

        // <summary>
        /// Count Active Group of Apps
        /// </summary>
        public int CountGroups()
        {
            int count = 0;

            try
            {
                var query = new Framework.DataBase.SelectCommand(QUERY_GROUPS_COUNT);
                
                // The scalar from COUNT(*) is converted to int; any database error propagates
                // through the rethrow below.
                count = Convert.ToInt32(query.ReturnScalar(Library.DataBase.Instance.CreateDatabase()));
            }
            catch (Exception e)
            {

                throw e;
            }

            return count;
        }       

        /// <summary>
        ///     Load all groups of the last gruop used
        /// </summary>
        /// <param name="pConnInfo">Conection Info</param>
        public DataObjects.OperationResult GetGroups(DataObjects.ConnectionInfo pConnInfo)
        {
            Framework.DataBase.SqlQuery vSqlCommand;
            DataObjects.OperationResult vOperationResult = new DataObjects.OperationResult();
            Framework.DataBase.DataBase vDataBase;

            try
            {
                // The connection comes from pConnInfo rather than the library default used by
                // CountGroups.
                vDataBase = DataObjects.Instance.CreateDatabase(pConnInfo);                

                vSqlCommand = new Framework.DataBase.SqlQuery(vDataBase, CONST_GROUPS);

                vOperationResult.ReturnObject = vSqlCommand.ExecuteDataTable();

            }
            catch (Exception e)
            {
                // Errors are wrapped as a SerializableException so the result can carry them;
                // ReturnObject stays unset in that case.
                vOperationResult.OperationException = new DataObjects.SerializableException(e);
            }

            return vOperationResult;
        }

        /// <summary>
        /// Retorna o código do Grupo
        /// </summary>
        /// <param name="pConnInfo">Conection Info</param>
        public int GetUniqueGroupID(DataObjects.ConnectionInfo pConnInfo)
        {
            int resultado = 0;

            try
            {
                var query = new Framework.DataBase.SelectCommand(QUERY_FIRST_GROUPID);

                var resultTable = query.ReturnData(DataObjects.Instance.CreateDatabase(pConnInfo));

                // The query returns at most one row, so this loop runs zero or one times; with no
                // active group the method returns 0.
                foreach (DataRow row in resultTable.Rows)
                {
                    // The value goes through its string form before conversion, so a non-integer
                    // text fails here and is rethrown.
                    resultado = Convert.ToInt32(row["PAG_ID"].ToString());
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return resultado;
        }
    }
}
