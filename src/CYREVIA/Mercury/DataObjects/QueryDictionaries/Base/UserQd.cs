/*
 * Supplies a SQL text that lists each REMOTEPRINTERCARDS_BATCH id with a label made of the id, " -
 * " and its RPCB_REGDATE as DD/MM/YYYY.
 */
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.Base
{
    class UserQd
    {
        public static string qLoadComboCardBatch
        {
            get
            {
                // WHERE 1 = 1 means any filter appended to this text can start with AND.
                return @"SELECT 
                             RPCB_ID, RPCB_ID || ' - ' || TO_CHAR(RPCB_REGDATE, 'DD/MM/YYYY') AS RPCB_REGDATE
                         FROM 
                             REMOTEPRINTERCARDS_BATCH
                         WHERE 1 = 1";
            }
        }
    }
}
