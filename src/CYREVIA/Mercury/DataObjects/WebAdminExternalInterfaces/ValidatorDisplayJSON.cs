using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces
{
    /// <summary>
    /// A validator display as the display editor exchanges it in JSON: the master fields, its texts by
    /// key, and the answer of a save (IdReturn, DsReturn).
    /// </summary>
    [Serializable]
    public class ValidatorDisplayJSON
    {
        public string Id { get; set; }
        public string Desc { get; set; }
        public string Image { get; set; }
        public string Config { get; set; }
        public Dictionary<string, ValidatorDisplayDtJSON> Details { get; set; }
        public string IdReturn { get; set; }
        public string DsReturn { get; set; }

        public ValidatorDisplayJSON()
        {
            Details = new Dictionary<string, ValidatorDisplayDtJSON>();
        }
    }

    /// <summary>
    /// One text of a validator display: font, size, colour, text and its position.
    /// </summary>
    [Serializable]
    public class ValidatorDisplayDtJSON
    {
        public string FontId { get; set; }
        public string FontSize { get; set; }
        public string Color { get; set; }
        public string Text { get; set; }
        public string MarginLeft { get; set; }
        public string MarginTop { get; set; }
        public string MarginBotton { get; set; }
    }
}
