/*
 * Attribute holding four strings: a description and three names labelled as the add, list and
 * bound-list methods. They are set through the four-argument constructor or, after the
 * parameterless one, through named properties. Addition and List are second names for the SetList
 * and GetList fields, which have no setters of their own. Every field starts as an empty string,
 * so an unset entry reads as empty rather than null.
 */
using System;

namespace CYREVIA.Mercury.Library.Attributes
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class CrossReference : Attribute
    {
        private string _SetList = string.Empty;
        private string _GetBoundList = string.Empty;
        private string _GetList = string.Empty;
        private string _Description = string.Empty;

        /// <summary>
        /// For the named form: [CrossReference(Description = ..., Addition = ..., List = ..., GetBoundList = ...)].
        /// </summary>
        public CrossReference()
        {
        }

        /// <summary>
        /// Arguments are stored as given; a null passed here replaces the empty-string default.
        /// </summary>
        public CrossReference(string pDescription, string pSetList, string pGetList, string pGetBoundList)
        {
            this._Description = pDescription;
            this._SetList = pSetList; 
            this._GetList = pGetList;
            this._GetBoundList = pGetBoundList;
        }

        public string SetList {
            get
            {
                return _SetList;
            }
        }

        public string GetList {
            get
            {
                return _GetList;
            }
        }

        public string GetBoundList {
            get
            {
                return _GetBoundList;
            }
            set
            {
                _GetBoundList = value;
            }
        }

        /// <summary>
        /// Same as SetList: the method that adds the bound items.
        /// </summary>
        public string Addition {
            get
            {
                return _SetList;
            }
            // Writing Addition changes what SetList returns, because both use _SetList.
            set
            {
                _SetList = value;
            }
        }

        /// <summary>
        /// Same as GetList: the method that lists the items.
        /// </summary>
        public string List {
            get
            {
                return _GetList;
            }
            // Likewise, this writes the field that GetList reads.
            set
            {
                _GetList = value;
            }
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
    }
}
