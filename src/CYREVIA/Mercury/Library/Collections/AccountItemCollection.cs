/*
 * Defines an obsolete collection of account items, loaded by a query over
 * RECHARGEPROVIDERACCOUNTDT filtered on the account's PRV_ID, or created empty.
 */
namespace CYREVIA.Mercury.Library.Collections
{
  [System.Serializable]
  [System.Obsolete("Não deve ser utilizada", true)]
  public sealed class AccountItemCollection : CollectionBase
  {
    public AccountItemCollection()
      : base()
    {
    }
    internal AccountItemCollection(Class.Account account)
      : base(typeof(Class.AccountItem),
        "SELECT RPAD_TRANID, RPAD_AMOUNT, RPAD_DC, RPAD_DATE " +
        "FROM RECHARGEPROVIDERACCOUNTDT " +
        "WHERE PRV_ID=", account.PRV_ID
      )
    {
    }
  }
}
