/*
 * Defines the account transaction kinds as a flags enumeration nested in a serializable
 * Base.Object type. Each member carries a Portuguese display label through a Description
 * attribute, which the numeric value does not affect.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public sealed class AccountTransactionTypes : Base.Object
    {
        public AccountTransactionTypes()
        {
        }

        [Flags]
        public enum Types
        {
            [System.ComponentModel.Description("Uso")]
            Use = 1,
            [System.ComponentModel.Description("Transferência")]
            Transfer = 2,
            [System.ComponentModel.Description("Recarga")]
            Recharge = 3,
            [System.ComponentModel.Description("Vendas")]
            Sales = 4,
            [System.ComponentModel.Description("Revalidação")]
            Revalidate = 16
        }
    }
}
