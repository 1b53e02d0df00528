/*
 * Attribute holding one integer, SecurityNumber, which is 0 when the attribute is applied without
 * arguments and otherwise the number passed to the constructor.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class SecuritySysMenu : Attribute
    {
        private int _SecurityNumber = 0;

        public SecuritySysMenu()
        {
            _SecurityNumber = 0;
        }

        /// <summary>
        /// Any int is accepted, negative values included.
        /// </summary>
        public SecuritySysMenu(int Security)
        {
            _SecurityNumber = Security;
        }

        public int SecurityNumber
        {
            get
            {
                return _SecurityNumber;
            }
        }
    }
}
