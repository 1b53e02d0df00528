/*
 * Attribute with one flag, IsPK, set to true by the parameterless constructor or to the given
 * value, so [PrimaryKey(false)] records false explicitly.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class PrimaryKey : Attribute
    {
        private bool _IsPK = false;
        public PrimaryKey()
        {
            _IsPK = true;
        }
        public PrimaryKey(bool pIsPK)
        {
            _IsPK = pIsPK;
        }
        public bool IsPK
        {
            get
            {
                return _IsPK;
            }
        }
    }
}
