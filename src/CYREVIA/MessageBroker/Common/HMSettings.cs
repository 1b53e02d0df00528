namespace CYREVIA.MessageBroker.Common
{
    /// <summary>
    /// Settings a sale-network support service holds (ISupportServiceSnw.HMSettings).
    /// </summary>
    public class HMSettings
    {
    }
}
