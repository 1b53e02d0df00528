using System.Linq;
using System.Data;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Classe SystemUserPermissions
    /// </summary>
    public class SystemUserPermissions
    {
        /// <summary>
        /// The table can only be set, not read. Its rows need SO_OBJECTID and SUD_PERMISSION
        /// columns.
        /// </summary>
        private DataTable gDTSecurity;

        public DataTable DataTableSecurity
        {
            set { gDTSecurity = value; }
        }

        /// <summary>
        /// Retonar permissoes de objeto
        /// </summary>
        /// <param name="pSecurityObjectID">ID de objeto</param>
        /// <returns>Permissoes</returns>
        private string GetSecurityObjectPermission(int pSecurityObjectID)
        {
            DataRow[] lRow;
            string lPermission;

            // With no table or no matching row, the result is "0000", which denies every action.
            lPermission = "0000";
            if (gDTSecurity != null)
            {
                // If several rows match, only the first is used.
                lRow = gDTSecurity.Select("SO_OBJECTID = " + pSecurityObjectID);
                if (lRow.Length > 0)
                    lPermission = lRow[0]["SUD_PERMISSION"].ToString();
            }

            return lPermission;
        }

        /// <summary>
        /// Retonar se objeto pode ser visualizado
        /// </summary>
        /// <param name="pSecurityObjectID">Id de objeto</param>
        /// <returns>Permissao</returns>
        public bool CanView(int pSecurityObjectID)
        {
            // The positions are view, edit, insert and delete, and "1" allows each. For example,
            // "1100" allows view and edit. A shorter string makes the later checks throw, and
            // DBNull gives an empty string that makes every check throw.
            return GetSecurityObjectPermission(pSecurityObjectID).Substring(0, 1) == "1";
        }

        /// <summary>
        /// Retorna se objeto pode ser editado
        /// </summary>
        /// <param name="pSecurityObjectID">Id de objeto</param>
        /// <returns>Permissao</returns>
        public bool CanEdit(int pSecurityObjectID)
        {
            return GetSecurityObjectPermission(pSecurityObjectID).Substring(1, 1) == "1";
        }

        /// <summary>
        /// Retornar se objeto pode ser inserido
        /// </summary>
        /// <param name="pSecurityObjectID">Id de objeto</param>
        /// <returns>Permissao</returns>
        public bool CanInsert(int pSecurityObjectID)
        {
            return GetSecurityObjectPermission(pSecurityObjectID).Substring(2, 1) == "1";
        }

        /// <summary>
        /// Retorna se objeto pode ser excluido
        /// </summary>
        /// <param name="pSecurityObjectID">Id de objeto</param>
        /// <returns>Permissao</returns>
        public bool CanDelete(int pSecurityObjectID)
        {
            return GetSecurityObjectPermission(pSecurityObjectID).Substring(3, 1) == "1";
        }
    }
}
