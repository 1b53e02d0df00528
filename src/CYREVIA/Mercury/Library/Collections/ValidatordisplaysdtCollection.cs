/*
 * Lists VALIDATORDISPLAYSDT rows as ValidatorDisplaysdt objects through CollectionBase; the
 * Obsolete attribute is marked as an error, so any use fails to compile.
 */
using System;
using CYREVIA.Framework.DataBase;
using System.Collections;

namespace CYREVIA.Mercury.Library.Collections
{
    [Serializable]
    [Obsolete("Não deve ser utilizada", true)]
    public sealed class ValidatordisplaysdtCollection : CollectionBase
    {
        public ValidatordisplaysdtCollection()
        {
        }

        /// <summary>
        /// Filter is appended raw after the table name, so it must start with WHERE or be empty.
        /// </summary>
        public ValidatordisplaysdtCollection(int Page, int NumberofRegs, string Filter)
            : base(typeof(Class.ValidatorDisplaysdt), NumberofRegs, Page, ("SELECT VDM_CODE,VDD_LINE,VDD_COLUMN,VDD_FONT,VDD_TEXT,VDD_STATUS,VDD_REGDATE,VDD_REGUSER FROM VALIDATORDISPLAYSDT " + Filter))
        {
        }

        /// <summary>
        /// All true adds no filter; false keeps only rows with status 'A'.
        /// </summary>
        public ValidatordisplaysdtCollection(bool All)
            : base(typeof(Class.ValidatorDisplaysdt), "SELECT VDM_CODE,VDD_LINE,VDD_COLUMN,VDD_FONT,VDD_TEXT,VDD_STATUS,VDD_REGDATE,VDD_REGUSER FROM VALIDATORDISPLAYSDT " + (All ? (" ") : "WHERE VDD_STATUS = 'A'"))
        {
        }
    }
}
