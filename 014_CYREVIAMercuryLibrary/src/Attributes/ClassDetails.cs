using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class ClassDetails : Attribute
    {
        private string _Description = string.Empty;
        private string[] _Subclasses;

        public ClassDetails(string pDescription, params string[] pSubclasses)
        {
            this._Description = pDescription;
            this._Subclasses = pSubclasses;
        }

        public ClassDetails(string pDescription)
        {
            this._Description = pDescription;
            this._Subclasses = new string[] { "" };
        }

        public string Description
        {
            get
            {
                return _Description;
            }
        }

        public string[] SubClasses
        {
            get
            {
                return _Subclasses;
            }
        }

    }
}
