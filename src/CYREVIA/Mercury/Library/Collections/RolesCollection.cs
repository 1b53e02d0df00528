/*
 * Loads system roles through SQL handed to the base collection and looks them up by description.
 * The parameterized constructor joins users, their groups and active group-role links, filtering
 * by user ID when the type is USER and by group ID otherwise. In the USER case it also limits
 * groups to the list returned by Settings.ReturnSPValue("USERGROUPS"). The parameterless
 * constructor lists active roles sorted by description.
 */
using System;
using System.Collections;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.Library.Collections
{
    /// <summary>
    /// Coleção de Roles 
    /// </summary>
    [System.Obsolete("Não deve ser utilizada", true)]
    [Serializable()]
    public sealed class RolesCollection : CollectionBase
    {
        /// <summary>
        ///     Constructor parameterized 
        /// </summary>
        public RolesCollection(Decimal ID, RolesCollectionType type)
            : base(typeof(Role),
                        "SELECT DISTINCT SR.SR_ID , SR.SR_DESC FROM SYSTEMUSERS SU ",
                        "INNER JOIN SYSTEMUSERSXSYSUSERGROUPS SUSG ",
                        "ON SU.SU_ID = SUSG.SU_ID ",
                        "INNER  JOIN SYSTEMUSERGROUPSXSYSTEMROLES SUSR ",
                        "ON SUSG.SUG_ID  = SUSR.SUG_ID ",
                        " AND SUSR.SUGSR_STATUS = 'A' ",
                        "INNER JOIN SYSTEMROLES SR ",
                        "ON SUSR.SR_ID = SR.SR_ID ",
                        (type == RolesCollectionType.USER ? "WHERE SU.SU_ID = " : "WHERE SUSG.SUG_ID = "),
                        ID, (type == RolesCollectionType.USER ? "AND SUSG.SUG_ID in (" + Class.Settings.ReturnSPValue("USERGROUPS") + ")" : "")) { }

        /// <summary>
        ///     Constructor not parameterized 
        /// </summary>
        public RolesCollection()
            : base(typeof(Role),
                     "SELECT SR.SR_ID,SR.SR_DESC FROM SYSTEMROLES SR WHERE SR.SR_STATUS = 'A' ORDER BY SR_DESC"
                    ) { }

        /// <summary>
        ///     Checks wheter the item with Key (ie. SR_DESC) is already in collection
        /// </summary>
        /// <returns>True if item already exists</returns>
        public Boolean Exists(String SR_DESC)
        {
            // Any failure, such as an item that cannot be cast to Role, is rethrown wrapped in a
            // general Exception.
            try
            {
                // Linear scan with case-sensitive string equality; returns on the first match.
                for (int i = 0; i < InnerList.Count; i++)
                    if (((Role)InnerList[i]).SR_DESC == SR_DESC)
                        return true;
                // An empty collection reaches here and reports false.
                return false;
            }
            catch (Exception Ex) { throw new Exception("Erro ao verificar a existencia do item na coleção", Ex); }
        }
    }
}
