namespace CYREVIA.MessageBroker.CoreCommon
{
    /// <summary>
    /// The business-rules connection a message handler (MessageMethodDelegate) receives; the
    /// handlers of this layer read nothing from it.
    /// </summary>
    public class BusinessRulesConnection
    {
    }
}
