/*
 * Attribute that records a sequence name, a parent field name, an initial value and a count, all
 * given together to its only constructor and read-only afterwards. The constructor takes the name
 * before the parent, while the properties are declared parent first, so check the argument order
 * when applying it.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class ParameterSequence : Attribute
    {
        private int _InitialValue = 0;
        private int _NumberCount = 0;
        private string _NameSequence = string.Empty;
        private string _FieldParent = string.Empty;

        /// <summary>
        /// No range checks are made, so zero or negative numbers are stored as given.
        /// </summary>
        public ParameterSequence(string pNamesequence, string pFieldparent, int pInitialvalue, int pNumbercount)
        {
            _NameSequence = pNamesequence;
            _FieldParent = pFieldparent;
            _InitialValue = pInitialvalue;
            _NumberCount = pNumbercount;
        }

        public string FieldParent {
            get
            {
                return _FieldParent;
            }
        }

        public string NameSequence {
            get
            {
                return _NameSequence;
            }
        }

        public int InitialValue {
            get
            {
                return _InitialValue;
            }
        }

        public int NumberCount {
            get
            {
                return _NumberCount;
            }
        }
    }
}
