/*
 * Attribute holding a regular-expression pattern and the message paired with it, both set by the
 * only constructor and exposed read-only. The pattern is kept as a plain string; nothing here
 * compiles or checks it.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class RegularExpression : Attribute
    {
        private string _RegEx = string.Empty;
        private string _Message = string.Empty;

        public RegularExpression(string pRegEx, string pMessage)
        {
            _RegEx = pRegEx;
            _Message = pMessage;
        }

        public string RegEx {
            get
            {
                return _RegEx;
            }
        }
               
        public string Message {
            get
            {
                return _Message;
            }
        }
    }
}
