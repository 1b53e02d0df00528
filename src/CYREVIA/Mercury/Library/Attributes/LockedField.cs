/*
 * Attribute pairing a field name with a value, set through the two-argument constructor or through
 * the named NameField and ValueField properties.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class LockedField : Attribute
    {
        private string _NameField;
        private string _ValueField;

        /// <summary>
        /// With this constructor and no named arguments, both strings stay null, not empty.
        /// </summary>
        public LockedField()
        {
        }

        public LockedField(string pNamefield, string pValue)
        {
            _NameField = pNamefield;
            _ValueField = pValue;
        }

        public string ValueField
        {
            get { return _ValueField; }
            set { _ValueField = value; }
        }
        public string NameField
        {
            get { return _NameField; }
            set { _NameField = value; }
        }
    }
}
