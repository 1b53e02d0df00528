/*
 * Attribute with one flag, IsUniLine. It is true when the attribute is applied without arguments
 * and otherwise holds the value passed, so [UniLine(false)] records false explicitly.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class UniLine : Attribute
    {
        private bool _IsUniLine = false;
        public UniLine()
        {
            _IsUniLine = true;
        }
        public UniLine(bool pIsUniLine)
        {
            _IsUniLine = pIsUniLine;
        }

        public bool IsUniLine
        {
            get
            {
                return _IsUniLine;
            }
        }
    }
}
