/*
 * Holds SQL text for reading card templates, each exposed as a read-only static property that
 * rebuilds its string on every get. Parameters appear in two styles: a >>CTE_ID token to be
 * replaced before execution, and a {0} composite-format slot as used by string.Format.
 */
namespace CYREVIA.Mercury.DataObjects
{
    public static class CardTemplateQd
    {
        #region 02/09/2015 - Sistema MVC
        /// <summary>
        /// Filters on CTE_STATUS = 'A', so an inactive template yields no rows even when its CTE_ID
        /// exists.
        /// </summary>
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
        #endregion


        #region 23/11/2017 - LCSA
        public static string qCardTemplatesActiveList
        {
            get { return @" SELECT * FROM CardTemplates WHERE CTE_STATUS = 'A' "; }
        }
        #endregion

        /// <summary>
        /// Retorna o template pelo Id do mesmo
        /// </summary>
        public static string qCardTemplatesById
        {
            // Unlike qCardTemplatesByCteId, there is no status filter here, so inactive templates
            // are also returned; the id is placed straight into the {0} slot with no quotes around
            // it.
            get { return @" SELECT * FROM CardTemplates WHERE CTE_ID = {0} "; }
        }
    }
}
