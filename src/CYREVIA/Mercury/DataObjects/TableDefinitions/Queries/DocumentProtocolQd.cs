/*
 * Holds the SQL that reads the DOCP_RPT column of the document protocol given by >>DOCP_ID.
 */
namespace CYREVIA.Mercury.DataObjects.TableDefinitions.Queries
{
    public static class DocumentProtocolQd
    {
        public static string gGetReportFile
        {
            get
            {
                return @"SELECT DOCP_RPT
                           FROM DOCUMENTPROTOCOL
                          WHERE DOCP_ID = >>DOCP_ID";
            }
        }
    }
}
