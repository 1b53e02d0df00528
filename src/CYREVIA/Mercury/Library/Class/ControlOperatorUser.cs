/*
 * Queries the USERS table for one operator user by registering name, or for users whose
 * USR_USERDATE falls in a date range. The date-range variants can add extra conditions that the
 * caller passes in. Each overload builds a SelectCommand, obtains a database from
 * DataBase.Instance and returns one page of results, given a page number and rows per page.
 */
using System;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class 
{
	public sealed class ControlOperatorUser : CYREVIA.Mercury.Library.Base.Object
	{
		public ControlOperatorUser() {}

        /// <summary>
        /// {0} and {1} are the quoted bounds of the date range. {2} and {3} are appended as raw
        /// text after the range, so callers pass complete SQL conditions, for example one starting
        /// with AND, or empty strings.
        /// </summary>
        public const string gQueryDefault = "SELECT USR_ID,USR_NAME,USR_STATUS,USR_REGDATE,USR_REGUSER,USR_USERDATE,USR_USERCAD FROM USERS u WHERE USR_USERDATE BETWEEN '{0}' AND '{1}' {2} {3}";
        /// <summary>
        /// &gt;&gt;NAME is the marker that the NAME field added in the first overload refers to.
        /// </summary>
        public const string gQueryDefaultName = "SELECT USR_ID,USR_NAME,USR_STATUS,USR_REGDATE,USR_REGUSER,USR_USERDATE,USR_USERCAD FROM USERS u WHERE USR_USERCAD = >>NAME";
        public const string gQueryDefaultNotName = "SELECT USR_ID,USR_NAME,USR_STATUS,USR_REGDATE,USR_REGUSER,USR_USERDATE,USR_USERCAD FROM USERS u WHERE USR_USERDATE BETWEEN '{0}' AND '{1}'";
        /// <summary>
        /// Same as gQueryDefault with a fifth raw fragment {4}, which the status overload fills
        /// with pUserStatus.
        /// </summary>
        public const string gQueryDefaultUserStatus = "SELECT USR_ID,USR_NAME,USR_STATUS,USR_REGDATE,USR_REGUSER,USR_USERDATE,USR_USERCAD FROM USERS u WHERE USR_USERDATE BETWEEN '{0}' AND '{1}' {2} {3} {4}";


        public Data ReturnControlOperatorUser(string pUSR_USERCAD, int pPage, int pRegsPerPage)
        {
            SelectCommand _myCommand = null;
            _myCommand = new SelectCommand(gQueryDefaultName);

            // Passes the name as a typed String field of the command rather than writing it into
            // the SQL text.
            _myCommand.Fields.Add("NAME", pUSR_USERCAD, CYREVIA.Framework.DataBase.ItemType.String);

            return _myCommand.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
        }
        public Data ReturnControlOperatorUser(DateTime pDatha1, DateTime pDatha2, string pUSR_USERCAD, string pUsersXUserTypes, int pPage, int pRegsPerPage)
        {
            SelectCommand _myCommand = null;
            // Both bounds are written in MM/dd/yyyy HH:mm:ss form, and BETWEEN includes both ends
            // of the range.
            _myCommand = new SelectCommand(string.Format(gQueryDefault , pDatha1.ToString("MM/dd/yyyy HH:mm:ss"),pDatha2.ToString("MM/dd/yyyy HH:mm:ss"),pUSR_USERCAD,pUsersXUserTypes));           
            return _myCommand.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
        }
        public Data ReturnControlOperatorUser(DateTime pDatha1, DateTime pDatha2, int pPage, int pRegsPerPage)
        {
            SelectCommand _myCommand = null;
            _myCommand = new SelectCommand(string.Format(gQueryDefaultNotName,pDatha1.ToString("MM/dd/yyyy HH:mm:ss"),pDatha2.ToString("MM/dd/yyyy HH:mm:ss")));
            return _myCommand.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
        }
        public Data ReturnControlOperatorUser(DateTime pDatha1, DateTime pDatha2, string pUSR_USERCAD, string pUsersXUserTypes, string pUserStatus, int pPage, int pRegsPerPage)
        {
            SelectCommand _myCommand = null;
            _myCommand = new SelectCommand(string.Format(gQueryDefaultUserStatus, pDatha1.ToString("MM/dd/yyyy HH:mm:ss"), pDatha2.ToString("MM/dd/yyyy HH:mm:ss"), pUSR_USERCAD, pUsersXUserTypes, pUserStatus));
            return _myCommand.ReturnData(DataBase.Instance.CreateDatabase(), pPage, pRegsPerPage);
        }



	}
}
