/*
 * Attribute holding one value, ParameterNumber, which is kept as a string. It is empty when the
 * attribute is applied without arguments and otherwise the exact string passed.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class SystemParameters_Sys : Attribute
    {
        private string _ParameterNumber = "";

        public SystemParameters_Sys()
        {
            _ParameterNumber = "";
        }

        public SystemParameters_Sys(string pParameterNumber)
        {
            _ParameterNumber = pParameterNumber;
        }

        public string ParameterNumber
        {
            get
            {
                return _ParameterNumber;
            }
        }
    }
}
