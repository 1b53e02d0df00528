/*
 * Read-only record linking a MASTERID to a SLAVEID, with registration date and user, a DELETE flag
 * and three untyped extra keys. Values are set only by one of four constructors, each filling more
 * fields than the last, and are read back through getters.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    public class CrossReference : Base.Object
    {
        private decimal _ID;
        private decimal _MASTERID;
        private decimal _SLAVEID;
        private DateTime _REGDATE;
        /// <summary>
        /// Stored exactly as passed, so a null user name stays null.
        /// </summary>
        private string _REGUSER;
        private bool _DELETE;
        private object _KEYTHREE;
        private object _KEYFOUR;
        private object _KEYFIVE;


        /// <summary>
        /// Shortest form: SLAVEID stays 0, DELETE false and the three keys null, because the fields
        /// keep their type defaults.
        /// </summary>
        public CrossReference(decimal pId, decimal pMasterid, DateTime pRegdate, string pReguser)
        {
            _ID = pId;
            _MASTERID = pMasterid;
            _REGDATE = pRegdate;
            _REGUSER = pReguser;
        }

        /// <summary>
        /// Adds the DELETE flag, but SLAVEID still reads 0 for objects built here.
        /// </summary>
        public CrossReference(decimal pId, decimal pMasterid, DateTime pRegdate, string pReguser, bool pDelete)
        {
            _ID = pId;
            _MASTERID = pMasterid;
            _REGDATE = pRegdate;
            _REGUSER = pReguser;
            _DELETE = pDelete;
        }

        public CrossReference(decimal pId, decimal pMasterid, decimal pSlaveid, DateTime pRegdate, string pReguser, bool pDelete)
        {
            _ID = pId;
            _MASTERID = pMasterid;
            _SLAVEID = pSlaveid;
            _REGDATE= pRegdate;
            _REGUSER = pReguser;
            _DELETE = pDelete;
        }

        /// <summary>
        /// The only constructor that sets KEYTHREE, KEYFOUR and KEYFIVE. They are untyped objects
        /// kept as passed, null included, so callers must know what each one holds.
        /// </summary>
        public CrossReference(decimal pId, decimal pMasterid, decimal pSlaveid, DateTime pRegdate, string pReguser, bool pDelete, object pKeythree, object pKeyfour, object pKeyfive)
        {
            _ID = pId;
            _MASTERID = pMasterid;
            _SLAVEID = pSlaveid;
            _REGDATE = pRegdate;
            _REGUSER = pReguser;
            _DELETE = pDelete;
            _KEYTHREE = pKeythree;
            _KEYFOUR = pKeyfour;
            _KEYFIVE = pKeyfive;
        }

        #region Propriedades
        public decimal ID
        {
            get{return _ID;}
        }

        public decimal MASTERID
        {
            get{return _MASTERID;}
        }

        public decimal SLAVEID
        {
            get{return _SLAVEID;}
        }

        public DateTime REGDATE
        {
            get{return _REGDATE;}
        }

        public string REGUSER
        {
            get{return _REGUSER;}
        }

        public bool DELETE
        {
            get{return _DELETE;}
        }

        public object KEYTHREE
        {
            get{return _KEYTHREE;}
        }

        public object KEYFOUR
        {
            get{return _KEYFOUR;}
        }

        public object KEYFIVE
        {
            get{return _KEYFIVE;}
        }
        #endregion

    }
}
