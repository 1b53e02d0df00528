/*
 * Describes the EXTERNALREJECTTYPE table, exposing its id and description columns as shared
 * DataField objects; unlike ExternalRejectCardTd, it has no sequence or key list.
 */
using System;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class ExternalRejectTypeTd
    {
        #region Table Info
        public static string TableName { get { return "EXTERNALREJECTTYPE"; } }
        #endregion

        #region ExternalReject fields

        /// <summary>
        /// This column has the same name as ERJT_ID in ExternalRejectCardTd, but each class builds
        /// its own object.
        /// </summary>
        private static readonly DataField gERJT_ID = new DataField("ERJT_ID");
        private static readonly DataField gERJT_DESC = new DataField("ERJT_DESC",DataFieldType.String);

        #endregion

        #region TablesProperties

        public static DataField _ERJT_ID { get { return ExternalRejectTypeTd.gERJT_ID; } }
        public static DataField _ERJT_DESC { get { return ExternalRejectTypeTd.gERJT_DESC; } }

        #endregion            
    }
}
