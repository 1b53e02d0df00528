/*
 * Attribute with one flag, IsRequired. It is true when the attribute is applied without arguments
 * and otherwise holds the value passed, so [Required(false)] records an explicit not-required.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class Required : Attribute
    {
        private bool _IsRequired;

        public Required()
        {
            _IsRequired = true;
        }

        public Required(bool pIsRequired)
        {
            _IsRequired = pIsRequired;
        }

        public bool IsRequired
        {
            get
            {
                return _IsRequired;
            }
        }
    }
}
