/*
 * Attribute holding a description and a list of class names, set through the positional
 * constructors or through the named Description and RelationTables properties. RelationTables and
 * SubClasses read the same array, so a list set through RelationTables is what SubClasses returns.
 */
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
            // A call with only a description resolves to the single-string overload, so this
            // constructor is reached only when names or an explicit array are given.
            this._Subclasses = pSubclasses;
        }

        /// <summary>
        /// For the named form: [ClassDetails(Description = ..., RelationTables = ...)].
        /// </summary>
        public ClassDetails()
        {
            // When no names are given, the list holds one empty string rather than nothing, so
            // readers see a length of 1.
            this._Subclasses = new string[] { "" };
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
            set
            {
                _Description = value;
            }
        }

        /// <summary>
        /// The related classes, the same list as SubClasses.
        /// </summary>
        public string[] RelationTables
        {
            get
            {
                return _Subclasses;
            }
            set
            {
                _Subclasses = value;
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
