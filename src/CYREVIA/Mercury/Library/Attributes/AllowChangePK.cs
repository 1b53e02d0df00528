/*
 * Attribute with one flag, IsAllowChangePK; its only constructor sets the flag to true, so any
 * instance read back through reflection reports true.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class AllowChangePK : Attribute
    {
        public AllowChangePK()
        {
            this._IsAllowChangePK = true;
        }

        public bool IsAllowChangePK
        {
            get
            {
                return _IsAllowChangePK;
            }
        }
        private bool _IsAllowChangePK;
    }
}
