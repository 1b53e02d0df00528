/*
 * Declares integer-backed enums whose members are mostly set to character literals, so a
 * one-letter stored code cast to int maps directly to a member; for example, 'A' is 65.
 * Description attributes carry the Portuguese display labels shown for each member.
 */
using System;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Base
{
    #region ItemType
    public enum ItemType : int
    {
        Decimal = 'D',
        String = 'S',
        Date = 'T',
        Blob = 'B'
    }
    #endregion
    #region SecondCopyTax
    /// <summary>
    /// Yes is the character code 49 and No is 48, so the integer 1 is not Yes.
    /// </summary>
    public enum SecondCopyTax : int
    {
        [Description("SIM")]
        Yes = '1',
        [Description(" - ")]
        No = '0'
    }
    #endregion
    #region StatusType
    public enum StatusType : int
    {
        [Description("Ativo")]
        Enabled = 'A',
        [Description("Inativo")]
        Disabled = 'D',
        [Description("Em Lista de Restrição")]
        InHotlist = 'H',
        [Description("Em Processamento")]
        Processing = 'P',
        [Description("Reativado")]
        Reactivated = 'R',
        [Description("Aguardando Impressão")]
        Waiting = 'T',
        [Description("Inativo I")]
        DisabledPT = 'I',
        [Description("Aguardando Migração")]
        WaitingMigrated = 'X',
        [Description("Migrado")]
        Migrated = 'C'
    }
    #endregion
    #region TokenGenLineItemComplement
    /// <summary>
    /// These members are plain integers from 0 to 3, not character codes.
    /// </summary>
    public enum TokenGenLineItemComplement : int
    {
        ZerosLeft = 0,
        ZerosRight = 1,
        EmptyLeft = 2,
        EmptyRight = 3
    }
    #endregion
}
