namespace CYREVIA.Framework.DataBase.Domain
{
    /// <summary>
    /// The SQL text of a command: each command type builds its own.
    /// </summary>
    public abstract partial class BaseDbCommand
    {
        /// <summary>
        /// Builds the whole statement run by Execute.
        /// </summary>
        protected abstract string BuildCommand();

        /// <summary>
        /// Builds the data part of the statement (columns, values or assignments).
        /// </summary>
        protected abstract string GetData();
    }
}
