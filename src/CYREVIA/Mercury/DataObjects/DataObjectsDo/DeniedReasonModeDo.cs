/*
 * Holds a fixed SQL query that lists each DENIEDREASONMODE id and description in ascending
 * description order; it takes no bind parameters.
 */
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.DataObjectsDo
{
    public class DeniedReasonModeDo
    {
        public const string qListDeniedReasonMode = @"SELECT DRM.DRM_ID,
                                                             DRM.DRM_DESCRIPTION
                                                        FROM DENIEDREASONMODE DRM
                                                       ORDER BY DRM.DRM_DESCRIPTION ASC";


    }
}
