/*
 * Declares a public class with no fields, properties or methods.
 */
using System.Data.OleDb;
using CYREVIA.Mercury.DataObjects.QueryDictionaries;

namespace CYREVIA.Mercury.DataObjects
{
    public class PaymentResult
    {
    }
}
