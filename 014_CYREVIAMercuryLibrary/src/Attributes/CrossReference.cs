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
        }

        public string Description
        {
            get
            {
                return _Description;
            }
        }
    }
}
