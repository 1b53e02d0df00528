/*
 * Holds SQL that reads card templates: all active ones, one active template by >>CTE_ID, or one
 * template by id whatever its status.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class CardTemplateQd
    {
        #region Queries
        public static string qCardTemplatesByCteId
        {
            get
            {
                return @"
						SELECT
							CD.CTE_ID, 
                            UT_ID,
                            CTE_DESC,
                            CTY_ID,
                            CTE_STATUS,
                            CTE_REGDATE,
                            CTE_REGUSER
						FROM
							CardTemplates CD
						WHERE
							    CD.CTE_ID			= >>CTE_ID
							AND CD.CTE_STATUS		= 'A'
						";
            }
        }
        public static string qCardTemplatesActiveList
        {
            get
            {
                return " SELECT * FROM CardTemplates WHERE CTE_STATUS = 'A' ";
            }
        }
        public static string qCardTemplatesById
        {
            get
            {
                // {0} must be replaced by the id before running. Unlike qCardTemplatesByCteId,
                // this text also returns inactive templates.
                return " SELECT * FROM CardTemplates WHERE CTE_ID = {0} ";
            }
        }
        #endregion
    }
}
