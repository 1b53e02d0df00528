using System;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www
{
    /// <summary>
    /// Filter of the line integration matrix as the page's script posts it (JSON Content of a
    /// load request). Every value is text; "-1" from a list means "no filter".
    /// </summary>
    [Serializable()]
    public class IntegrationFilterJSON
    {
        public string IDOrig { get; set; }
        public string DSOrig { get; set; }
        public string StartIDOrig { get; set; }
        public string EndIDOrig { get; set; }
        public string TransportProviderIDOrig { get; set; }
        public string IDDest { get; set; }
        public string DSDest { get; set; }
        public string StartIDDest { get; set; }
        public string EndIDDest { get; set; }
        public string TransportProviderIDDest { get; set; }
        public string IntegrationType { get; set; }
        public string Status { get; set; }
        public string StartValue { get; set; }
        public string EndValue { get; set; }
        public string Date { get; set; }
        public string Issuer { get; set; }
        public string Application { get; set; }
        public string ValueGroupOperation { get; set; }
        public string TypeValueGroupOperation { get; set; }
        public string ModeGroupOperation { get; set; }
        public string IssIdGroupOperation { get; set; }
        public string AppIdGroupOperation { get; set; }
        public string DateGroupOperation { get; set; }
    }
}
