using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class UserExportStatusTd
    {
        #region Table Info

        public static string TableName { get { return "UserExportStatus"; } }

        #endregion

        #region USERExportStatus fields

        #region enum USRE_STATUS_Type
        /// <summary>
        /// Values are explicit and start at 1, so an unassigned field of this type (default 0)
        /// matches no named status.
        /// </summary>
        public enum USRE_STATUS_Type
        {
            /// <summary>
            /// Usu誕io aguardanto aprova誽o
            /// </summary>
            UnderReview = 1,
            /// <summary>
            /// Usu誕io aprovado
            /// </summary>
            UserApproved = 2,
            /// <summary>
            /// Usu誕io rejeitado
            /// </summary>
            UserRejected = 3,
            /// <summary>
            /// Usu誕io nao exportado
            /// </summary>
            UserNotExported = 4
        }
	    #endregion

        #endregion
    }
}
