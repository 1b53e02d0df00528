namespace CYREVIA.Mercury.Library.Class.Services
{
    /// <summary>
    /// Names of the control codes (RSRC_ID) that RunningServices.GetStatus returns for a running
    /// batch: the same numbers the other batch processes compare with (4 while it may go on, 1 stop
    /// and commit, 2 stop and roll back).
    /// </summary>
    public class RunningServicesTranslation
    {
        public enum RunningServicesStatus
        {
            PARARCOMMIT = 1,
            PARARROLLBACK = 2,
            PARADO = 4
        }
    }
}
