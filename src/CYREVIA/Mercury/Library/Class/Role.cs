/*
 * Holds one system role as a numeric id and a description, and mirrors both into the base row. The
 * constructor hands its arguments to Build, which sets the two properties first and then passes
 * the same values to BuildRow, so a role built that way has matching property and row values. The
 * query constants return SR_ID and SR_DESC pairs for three cases: every active role for a combo,
 * the active roles a user reaches through chosen groups, and the active roles of one group. Each
 * public CONST_ text has a private QUERY_ twin with the same SQL.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Access role row with id and description, built from query results.
    /// </summary>
    public sealed class Role : CYREVIA.Mercury.Library.Base.Object
    {
        #region "Query's"

        /// <summary>
        /// Names the three lookups, and each member matches one CONST_/QUERY_ pair below by its
        /// suffix.
        /// </summary>
        public enum SelectType
        {
            PopulateCombo,
            Get_Info_User,
            Get_Info_Group
        }

        /// <summary>
        /// Active roles a user gets through the listed groups; DISTINCT drops roles granted by more
        /// than one group. &gt;&gt;SUG_GROUPS goes inside IN (...), so it must expand to a list.
        /// </summary>
        public const string CONST_Get_Info_User = @"SELECT DISTINCT SR.SR_ID , SR.SR_DESC 
                                                    FROM SYSTEMUSERS SU
			                                            INNER JOIN SYSTEMUSERSXSYSUSERGROUPS SUSG
			                                                ON SU.SU_ID = SUSG.SU_ID
			                                            INNER  JOIN SYSTEMUSERGROUPSXSYSTEMROLES SUSR
			                                                ON SUSG.SUG_ID  = SUSR.SUG_ID
			                                                    AND SUSR.SUGSR_STATUS = 'A'
			                                            INNER JOIN SYSTEMROLES SR
			                                                ON SUSR.SR_ID = SR.SR_ID
                                                    WHERE SU.SU_ID = >>SU_ID
                                                        AND SUSG.SUG_ID IN (>>SUG_GROUPS)";

        /// <summary>
        /// Identical SQL to CONST_Get_Info_User, so both need SU_ID and a list-valued SUG_GROUPS
        /// parameter, and any edit has to go into both.
        /// </summary>
        private const string QUERY_Get_Info_User = @"SELECT DISTINCT SR.SR_ID , SR.SR_DESC 
                                                    FROM SYSTEMUSERS SU
			                                            INNER JOIN SYSTEMUSERSXSYSUSERGROUPS SUSG
			                                                ON SU.SU_ID = SUSG.SU_ID
			                                            INNER  JOIN SYSTEMUSERGROUPSXSYSTEMROLES SUSR
			                                                ON SUSG.SUG_ID  = SUSR.SUG_ID
			                                                    AND SUSR.SUGSR_STATUS = 'A'
			                                            INNER JOIN SYSTEMROLES SR
			                                                ON SUSR.SR_ID = SR.SR_ID
                                                    WHERE SU.SU_ID = >>SU_ID
                                                        AND SUSG.SUG_ID IN (>>SUG_GROUPS)";

        /// <summary>
        /// Active roles of one group. The join through SYSTEMUSERS means a group with no users
        /// returns no roles.
        /// </summary>
        public const string CONST_Get_Info_Group = @"SELECT DISTINCT SR.SR_ID , SR.SR_DESC 
                                                    FROM SYSTEMUSERS SU
			                                            INNER JOIN SYSTEMUSERSXSYSUSERGROUPS SUSG
			                                                ON SU.SU_ID = SUSG.SU_ID
			                                            INNER  JOIN SYSTEMUSERGROUPSXSYSTEMROLES SUSR
			                                                ON SUSG.SUG_ID  = SUSR.SUG_ID
			                                                    AND SUSR.SUGSR_STATUS = 'A'
			                                            INNER JOIN SYSTEMROLES SR
			                                                ON SUSR.SR_ID = SR.SR_ID
                                                    WHERE SUSG.SUG_ID = >>SUG_ID";

        /// <summary>
        /// Identical SQL to CONST_Get_Info_Group, with only SUG_ID bound; DISTINCT lists each role
        /// once however many of the group's users match.
        /// </summary>
        private const string QUERY_Get_Info_Group = @"SELECT DISTINCT SR.SR_ID , SR.SR_DESC 
                                                    FROM SYSTEMUSERS SU
			                                            INNER JOIN SYSTEMUSERSXSYSUSERGROUPS SUSG
			                                                ON SU.SU_ID = SUSG.SU_ID
			                                            INNER  JOIN SYSTEMUSERGROUPSXSYSTEMROLES SUSR
			                                                ON SUSG.SUG_ID  = SUSR.SUG_ID
			                                                    AND SUSR.SUGSR_STATUS = 'A'
			                                            INNER JOIN SYSTEMROLES SR
			                                                ON SUSR.SR_ID = SR.SR_ID
                                                    WHERE SUSG.SUG_ID = >>SUG_ID";

        /// <summary>
        /// Only roles with status 'A', sorted by description for a combo box.
        /// </summary>
        public const string CONST_PopulateCombo = @"SELECT SR_ID, SR_DESC FROM SYSTEMROLES WHERE SR_STATUS = 'A' ORDER BY SR_DESC";

        /// <summary>
        /// Same text as CONST_PopulateCombo, with no parameters to bind.
        /// </summary>
        private const string QUERY_PopulateCombo = @"SELECT SR_ID, SR_DESC FROM SYSTEMROLES WHERE SR_STATUS = 'A' ORDER BY SR_DESC";

        #endregion

        #region "Class Variables"

        /// <summary>
        /// Backing fields for SR_DESC and SR_ID, which Build fills before the base row is written.
        /// </summary>
        private string _SR_DESC;

        private decimal _SR_ID;

        #endregion

        #region "Constructors / Destructors"

        /// <summary>
        /// This is the class's only constructor, so every Role goes through Build, and a failure
        /// here surfaces as Build's wrapped exception.
        /// </summary>
        public Role(decimal pSR_ID, String pSR_DESC)
        {
            Build(pSR_ID, pSR_DESC);
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// The setters store the value without touching the base row, so changing SR_DESC after
        /// construction leaves the row with the old description unless Build runs again.
        /// </summary>
        public string SR_DESC
        {
            get { return _SR_DESC; }
            set { _SR_DESC = value; }
        }

        public decimal SR_ID
        {
            get { return _SR_ID; }
            set { _SR_ID = value; }
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Any failure is wrapped in an exception with a Portuguese message, and the original is
        /// kept as the inner exception.
        /// </summary>
        public void Build(decimal SR_ID, string SR_DESC)
        {
            try
            {
                // The parameters share the property names, so the this. prefix is what sends each
                // value to the property; without it each line would assign a parameter to itself.
                this.SR_DESC = SR_DESC;
                this.SR_ID = SR_ID;

                // This runs after the properties are set, so if BuildRow throws, SR_ID and SR_DESC
                // already hold the new values. Example: Build(3, "Admin") sets SR_ID to 3 and
                // SR_DESC to "Admin", then passes 3 and "Admin" to the row in that order.
                BuildRow(Row, SR_ID, SR_DESC);
            }
            catch (Exception ex)
            {
                // Every exception, including one from BuildRow, leaves as a plain Exception, so
                // callers must inspect InnerException to tell the causes apart.
                throw new Exception("Erro ao construir um regra de acesso ao sistema", ex);
            }

        }

        #endregion
    }
}
