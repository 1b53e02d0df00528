/*
 * Attribute pairing a string with an integer, both read-only; without arguments they are an empty
 * string and 0.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class SystemParameters_Sys_Values : Attribute
    {
        private int _ParameterValue = 0;
        private string _ParameterString = string.Empty;

        public SystemParameters_Sys_Values()
        {
             _ParameterValue = 0;
             _ParameterString = string.Empty;
        }

        /// <summary>
        /// Arguments come string first, then number, so SystemParameters_Sys_Values("A", 2) yields
        /// ParameterString A and ParameterValue 2.
        /// </summary>
        public SystemParameters_Sys_Values(string pParameterString, int pParameterValue)
        {
            _ParameterValue = pParameterValue;
            _ParameterString = pParameterString;
        }

        public string ParameterString
        {
            get
            {
                return _ParameterString;
            }
        }

        public int ParameterValue
        {
            get
            {
                return _ParameterValue;
            }
        }
    }
}
