namespace CYREVIA.Framework.DataBase
{
    /// <summary>
    /// Interface for paging
    /// </summary>
    public interface IPaging
    {

        /// <summary>
        /// Populate the IPaging
        /// </summary>
        void PopulateSource(Data.Paging paging);

    }
}
