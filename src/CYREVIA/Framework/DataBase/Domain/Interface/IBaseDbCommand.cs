namespace CYREVIA.Framework.DataBase.Domain.Interface
{
    #region Interface
    /// <summary>
    /// Interface for data base command
    /// </summary>
    public interface IBaseDbCommand
    {
        /// <summary>
        /// Runs the command's database work.
        /// </summary>
        void Execute();
    }
    #endregion
}
