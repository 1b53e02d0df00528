using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// The fonts a validator display text can use.
    /// </summary>
    public static class ValidatorFont
    {
        /// <summary>
        /// Every font (VFT_ID, VFT_NAME), by name.
        /// </summary>
        public static OperationResult ListCombo(ConnectionInfo pConnInfo)
        {
            return TableQuery.List(pConnInfo, "SELECT VFT_ID, VFT_NAME FROM VALIDATORFONTS WHERE 1 = 1 ORDER BY VFT_NAME", null, null, 0, 0);
        }
    }
}
