/*
 * Sessions, called turnos in the error messages, hold an id and a description. List returns every
 * active session or, given a student id, the sessions linked to that student through
 * STUDENTSXSESSIONS.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed class Sessions : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Active sessions ordered by SS_ID; the List methods below do not sort.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT SS_ID,SS_DESC 
                                                    FROM SESSIONS 
                                                    WHERE SS_STATUS = 'A'
                                                    ORDER BY SS_ID";

        #region Properties

        private String _SS_ID;
        public String SS_ID
        {
            get { return _SS_ID; }
            set { _SS_ID = value; }
        }

        private String _SS_DESC;
        public String SS_DESC
        {
            get { return _SS_DESC; }
            set { _SS_DESC = value; }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Only fills the two properties, with no database access.
        /// </summary>
        public Sessions(String pSS_ID, String pSS_DESC)
        {
            SS_ID = pSS_ID;
            SS_DESC = pSS_DESC;
        }
        #endregion

        #region DataBase Functions

        public static Interface.IObject[] List()
        {
            try
            {
                // Passes the type and query to Base.Object.List; any failure is rethrown wrapped
                // with a message.
                return Base.Object.List(typeof(Sessions), "SELECT SS_ID,SS_DESC " +
                                                      "FROM SESSIONS " +
                                                      "WHERE SS_STATUS = 'A'");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de Turnos", ex);
            }
        }

        public static Interface.IObject[] List(decimal pSTU_ID)
        {
            try
            {
                // The student id and the active link status both sit in the JOIN condition, so
                // only sessions with an active link to that student come back; the session's own
                // SS_STATUS is not checked.
                return Base.Object.List(typeof(Sessions), "SELECT SESSIONS.SS_ID,SESSIONS.SS_DESC " +
                                                  "FROM STUDENTSXSESSIONS " +
                                                  "JOIN SESSIONS ON STUDENTSXSESSIONS.SS_ID = SESSIONS.SS_ID " +
                                                  "AND STU_ID = " + pSTU_ID +
                                                  " AND STUSS_STATUS = 'A'");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de Turnos a partir de um estudante", ex);
            }
        }

        #endregion

    }
}
