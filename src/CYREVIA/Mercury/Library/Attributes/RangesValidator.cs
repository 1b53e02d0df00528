/*
 * Attribute holding a range check's message, its WebForms ValidationDataType, and minimum and
 * maximum bounds kept as strings, all fixed by its only constructor.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
   [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class RangesValidator : Attribute
    {

        private string _Message = string.Empty;
        private System.Web.UI.WebControls.ValidationDataType _Type;
        private string _Minvalue = null;
        private string _Maxvalue = null;

        public RangesValidator(string pMessage, System.Web.UI.WebControls.ValidationDataType pType, string pMinvalue, string pMaxvalue)
        {
            _Message = pMessage;
            _Type = pType;
            _Minvalue = pMinvalue;
            _Maxvalue = pMaxvalue;
        }

        public string Message {
            get
            {
                return _Message;
            }
        }

        /// <summary>
        /// Returns the enum's underlying number as a decimal rather than the enum itself, so
        /// callers compare numbers; for example, ValidationDataType.Integer, the second member,
        /// reads as 1.
        /// </summary>
        public decimal Type {
            get
            {
                return Convert.ToDecimal(_Type);
            }
        }

        public string MinValue
        {
            get
            {
                return _Minvalue;
            }
        }

        public string MaxValue
        {
            get
            {
                return _Maxvalue;
            }
        }
    }

    
}
