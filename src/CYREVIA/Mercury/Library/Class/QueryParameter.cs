namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Marker of a bound parameter in the Condition of an UpdateCommand/DeleteCommand: the command
    /// replaces "&lt;&lt;" with the provider's parameter prefix and binds Conditions by name.
    /// </summary>
    public static class QueryParameter
    {
        public const string ParmSymbol = "<<";
    }
}
