/*
 * Represents a course that can be linked to a provider and manages those links in
 * PROVIDERSXCOURSES. The two static List methods read courses through the inherited List helper:
 * all active courses, or only those with an active link to one provider. Links are not deleted
 * here. RemoveFromProvider marks all of a provider's links 'I', and AddToProvider either inserts a
 * link or sets the existing one back to 'A'. Calling RemoveFromProvider and then AddToProvider for
 * each chosen course therefore leaves exactly those links active. Both write methods use their own
 * transaction and roll back before rethrowing.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe que contem todos os dados de um curso ligado a um prver.
    /// </summary>
    public sealed class  ProviderCourses : CYREVIA.Mercury.Library.Base.Object
    {
        #region Consts
        /// <summary>
        /// Counts rows for the provider and course pair whatever their status, so inactive links
        /// are found too; AddToProvider fills &gt;&gt;PRV_ID and &gt;&gt;COU_ID through the select
        /// command's fields.
        /// </summary>
        private const string SELECT_COUNT_PROVIDERSXCOURSES = "SELECT COUNT(1) FROM PROVIDERSXCOURSES WHERE PRV_ID = >>PRV_ID AND COU_ID = >>COU_ID";

        #endregion

        #region Private
        private decimal _COU_ID;
        private string _COU_DESC;
        private decimal _PRVCOU_AUTHORIZED;
        #endregion

        #region Properties

        /// <summary>
        /// Campo COU_ID
        /// </summary>
        public decimal COU_ID
        {
            get { return _COU_ID; }
            set
            {
                _COU_ID = value;
            }
        }

        /// <summary>
        /// Curso permitido para o provider.
        /// </summary>
        public decimal PRVCOU_AUTHORIZED
        {
            get { return _PRVCOU_AUTHORIZED; }
            set
            {
                _PRVCOU_AUTHORIZED = value;
            }
        }

        /// <summary>
        /// Campo COU_DESC
        /// </summary>
        public string COU_DESC
        {
            get { return _COU_DESC; }
            set
            {
                _COU_DESC = value;
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Construtor da Classe ProviderCourses
        /// </summary>
        public ProviderCourses(decimal pCOU_ID, string pCOU_DESC)
        {
            // PRVCOU_AUTHORIZED stays 0 with this constructor, and AddToProvider writes that 0 if
            // this instance is added.
            COU_ID = pCOU_ID;
            COU_DESC = pCOU_DESC;
        }

        public ProviderCourses(decimal pCOU_ID, string pCOU_DESC, object pPRVCOU_AUTHORIZED)
        {
            COU_ID = pCOU_ID;
            COU_DESC = pCOU_DESC;
            // A null authorization column becomes 0; any other value goes through
            // Convert.ToDecimal, so 1 stays 1.
            PRVCOU_AUTHORIZED = pPRVCOU_AUTHORIZED == DBNull.Value ? 0 : Convert.ToDecimal(pPRVCOU_AUTHORIZED);
        }

        #endregion

        #region Functions

        public static IObject[] List()
        {
            try
            {
                
                // Selects the two columns that match the two-argument constructor, from active
                // courses ordered by COU_DESC.
                return List(typeof(ProviderCourses), "SELECT COU_ID,COU_DESC FROM COURSES WHERE COU_STATUS = 'A' ORDER BY COU_DESC");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de cursos",ex);
            }
        }


        /// <summary>
        /// This lists only the courses linked to the provider. It filters on PRVCOU_STATUS,
        /// so links made inactive by RemoveFromProvider are not listed.
        /// </summary>
        public static IObject[] List(decimal pPRV_ID)
        {
            try
            {
                // The three columns line up with the three-argument constructor; the provider id
                // is appended as decimal text, so 12 gives PRV_ID = 12.
                return List(typeof(ProviderCourses),
                            "SELECT COURSES.COU_ID,COU_DESC,PRVCOU_AUTHORIZED ",
                            "FROM COURSES ",
                            "JOIN PROVIDERSXCOURSES ",
                            "ON COURSES.COU_ID = PROVIDERSXCOURSES.COU_ID ",
                            "WHERE COU_STATUS = 'A' ",
                            "AND PROVIDERSXCOURSES.PRVCOU_STATUS = 'A' ",
                            "AND PROVIDERSXCOURSES.PRV_ID = " + pPRV_ID,
                            "ORDER BY COU_DESC");
            }
            catch (Exception ex)
            {
                throw new Exception("Erro ao retornar a lista de cursos", ex);
            }
        }


        public static void RemoveFromProvider(decimal pPRV_ID, string pREGUSER)
        {
            // The transaction is created before the try, so the catch always has it to roll back.
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
           
            
            UpdateCommand command = new UpdateCommand("PROVIDERSXCOURSES");
            // Marks every link of the provider inactive instead of deleting it, so the rows remain
            // for AddToProvider's count to find; PRVCOU_REGDATE is left unchanged here.
            command.Fields.Add("PRVCOU_STATUS", 'I');
            command.Fields.Add("PRVCOU_REGUSER", pREGUSER);
            command.Condition = "WHERE PRV_ID = <<PRV_ID";

            // The <<PRV_ID token in the condition is filled from this entry, kept apart from the
            // SET fields.
            command.Conditions.Add("PRV_ID", pPRV_ID);
           

            try
            {
                command.Execute(transaction);
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes the update before the error is wrapped and thrown to the caller.
                transaction.Rollback();
                throw new Exception("Erro ao inserir um curso para um provider", ex);
            }
        }

        /// <summary>
        /// This is an upsert for the pair PRV_ID and COU_ID in one transaction. When no row exists
        /// it inserts one with status 'A'. When a row exists it turns it back to 'A' and updates
        /// the authorization flag and the registration date and user.
        /// </summary>
        public void AddToProvider(decimal pPRV_ID,string pREGUSER)
        {
            Transaction transaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
               
                // The count runs inside the same transaction as the write that follows, so the
                // check and the insert or update commit or roll back together.
                var selectCommand = new SelectCommand(SELECT_COUNT_PROVIDERSXCOURSES);
                selectCommand.Fields.Add("PRV_ID",pPRV_ID);
                selectCommand.Fields.Add("COU_ID", COU_ID);

                decimal RowCount = Convert.ToDecimal(selectCommand.ReturnScalar(transaction));

                // Zero means the pair was never linked. Any count of one or more goes to the
                // update branch, which changes every row of that pair.
                if (RowCount == 0)
                {
                    InsertCommand command = new InsertCommand("PROVIDERSXCOURSES");
                    command.Fields.Add("PRV_ID", pPRV_ID);
                    command.Fields.Add("COU_ID", COU_ID);
                    command.Fields.Add("PRVCOU_STATUS", 'A');
                    command.Fields.Add("PRVCOU_REGDATE", DateTime.Now);
                    command.Fields.Add("PRVCOU_REGUSER", pREGUSER);
                    command.Fields.Add("PRVCOU_AUTHORIZED", PRVCOU_AUTHORIZED);
                    command.Execute(transaction);
                }
                else
                {
                    // The update branch writes PRVCOU_AUTHORIZED as the insert does, so a relinked
                    // course takes the flag chosen now.
                    var updateCommand = new UpdateCommand("PROVIDERSXCOURSES");
                    // PRV_ID and COU_ID are set to the same values they are matched on, so they do
                    // not change.
                    updateCommand.Fields.Add("PRV_ID", pPRV_ID);
                    updateCommand.Fields.Add("COU_ID", COU_ID);
                    updateCommand.Fields.Add("PRVCOU_STATUS", 'A');
                    updateCommand.Fields.Add("PRVCOU_REGDATE", DateTime.Now);
                    updateCommand.Fields.Add("PRVCOU_REGUSER", pREGUSER);
                    updateCommand.Fields.Add("PRVCOU_AUTHORIZED", PRVCOU_AUTHORIZED);

                    updateCommand.Condition = "WHERE PRV_ID = <<PRV_ID AND COU_ID = <<COU_ID";

                    updateCommand.Conditions.Add("PRV_ID", pPRV_ID);
                    updateCommand.Conditions.Add("COU_ID", COU_ID);

                    updateCommand.Execute(transaction);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback discards whichever write ran before the error is wrapped and rethrown.
                transaction.Rollback();
                throw new Exception("Erro ao inserir um curso para um provider", ex);
            }
        }

        #endregion 
    }
}
