using System.Data.OleDb;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;
using CYREVIA.Mercury.DataObjects.Enumerator;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// Declares no members.
    /// </summary>
    public class PaymentResult
    {
    }
}
