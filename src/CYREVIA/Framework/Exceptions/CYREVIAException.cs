/*
 * An exception that, while it is being built, creates a CYREVIAExceptionError summary and then
 * tries to write a WEBEXCEPTIONS row and a Windows event log entry. A summary already held by an
 * inner CYREVIAException whose Source is "CYREVIA.Framework.DataBase" is reused. Any failure while
 * logging is swallowed.
 */
using CYREVIA.Framework.DataBase;
using System;
using System.Diagnostics;
using System.Linq;

namespace CYREVIA.Framework.Exceptions
{
    public sealed class CYREVIAException : Exception
    {
        //constructor
        public CYREVIAException()
        {
        }

        public CYREVIAException(string pMessage, Exception pInnerexception) : base(pMessage, pInnerexception)
        {
            // Only the local copy is replaced, so the summary can use its message; the base
            // constructor has already received the null.
            if (pInnerexception == null)
                pInnerexception = new Exception(pMessage);

            if (pInnerexception.Source == "CYREVIA.Framework.DataBase" && pInnerexception is CYREVIAException)
            {
                if (((CYREVIAException)pInnerexception).error == null)
                    error = new CYREVIAExceptionError("Exceção ocorrida >> Descrição:" + pMessage, pInnerexception.Message, ReturnInnerException(pInnerexception));
                else
                    error = ((CYREVIAException)pInnerexception).error;
            }
            else
            {
                error = new CYREVIAExceptionError("Exceção ocorrida >> Descrição:" + pMessage, pInnerexception.Message, ReturnInnerException(pInnerexception));
            }

            try
            {
                //INSERE ERRO NO BANCO DE DADOS

                try              //for no geration exception 
                {
                    InsertCommand command = new InsertCommand("WEBEXCEPTIONS");
                    string sql = "select max(we_id) from WEBEXCEPTIONS";

                    SelectCommand select = new SelectCommand(sql);
                    var result = select.ReturnScalar(Instance.CreateDatabase());

                    // The new id is the current maximum we_id plus one, or 1 when the table is
                    // empty and the scalar comes back as DBNull.
                    decimal ID = 0;

                    if (result != DBNull.Value)
                        ID = Convert.ToDecimal(result);

                    ID++;

                    // Texts are cut to 20, 2000 and 400 characters to fit the row.
                    string project = pInnerexception.Source == null ? "" : MaxLength(pInnerexception.Source, 20);
                    string stackTrace = pInnerexception.StackTrace == null ? "" : MaxLength(pInnerexception.StackTrace, 2000);
                    string message = MaxLength(pInnerexception.Message, 400);
                    var date = DateTime.Now;

                    command.Fields.Add("WE_ID", ID);
                    command.Fields.Add("WE_PROJECT", project);
                    command.Fields.Add("WE_STACKTRACE", stackTrace);
                    command.Fields.Add("WE_DESC", message);
                    command.Fields.Add("WE_REGDATE", date);

                    command.Execute(Instance.CreateDatabase());
                }
                catch
                {
                }

                //REGISTRA NO LOG DE EVENTOS DO WINDOWS
                EventLog.WriteEntry("FrameworkCYREVIAException", error.gMessage + error.gInnerexception, EventLogEntryType.Error);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Keeps the first quantity characters; e.g. a 25-character text with quantity 20 keeps its
        /// first 20.
        /// </summary>
        private string MaxLength(string parameter, int quantity)
        {
            if (parameter.Length >= quantity)
                return parameter.Substring(0, quantity);

            return parameter;
        }


        public CYREVIAException(string pMessage) : this(pMessage, null)
        {

        }

        /// <summary>
        /// Set only by the two-argument constructor; the parameterless one leaves it null.
        /// </summary>
        public CYREVIAExceptionError error;

        /// <summary>
        /// Walks down to the innermost InnerException and returns its stack trace; a null argument
        /// returns a fixed text instead.
        /// </summary>
        private string ReturnInnerException(Exception pEx)
        {
            if (pEx == null)
                return "Não existe erro interno";

            while (pEx.InnerException != null)
                pEx = pEx.InnerException;

            return pEx.StackTrace;
        }


    }
}
