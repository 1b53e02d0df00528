/*
 * Two plain holders for question data. UserQuestionMt carries one USERQUESTIONMT row (id, type and
 * question text), and UserQuestionDt one USERQUESTIONDT row with UQD_SEQNBR and an answer text;
 * both classes have a UQM_ID property. Neither class reads or writes the database, and each
 * constructor copies its three arguments through the property setters unchanged.
 */
using System;

namespace CYREVIA.Mercury.Library.Class
{
    /// Nome da tabela : USERQUESTIONDT.
    public sealed class UserQuestionDt : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _UQM_ID;

        public decimal UQM_ID
        {
            get { return _UQM_ID; }
            set { _UQM_ID = value; }
        }
        private decimal _UQD_SEQNBR;

        public decimal UQD_SEQNBR
        {
            get { return _UQD_SEQNBR; }
            set { _UQD_SEQNBR = value; }
        }
        private string _UQD_ANSWER;

        public string UQD_ANSWER
        {
            get { return _UQD_ANSWER; }
            set { _UQD_ANSWER = value; }
        }

        /// <summary>
        /// No argument is checked, so a null answer is stored as null.
        /// </summary>
        public UserQuestionDt(Decimal pUQM_ID, Decimal pUQD_SEQNBR, string pUQD_ANSWER)
        {
            this.UQM_ID = pUQM_ID;
            this.UQD_SEQNBR = pUQD_SEQNBR;
            this.UQD_ANSWER = pUQD_ANSWER;
        }
    }

    /// Nome da tabela : USERQUESTIONMT.
    public sealed class UserQuestionMt : CYREVIA.Mercury.Library.Base.Object
    {
        private decimal _UQM_ID;

        public decimal UQM_ID
        {
            get { return _UQM_ID; }
            set { _UQM_ID = value; }
        }
        private decimal _UQM_TYPE;

        public decimal UQM_TYPE
        {
            get { return _UQM_TYPE; }
            set { _UQM_TYPE = value; }
        }
        private string _UQM_QUESTION;

        public string UQM_QUESTION
        {
            get { return _UQM_QUESTION; }
            set { _UQM_QUESTION = value; }
        }

        /// <summary>
        /// Same pattern as UserQuestionDt: the three values go straight into the properties.
        /// </summary>
        public UserQuestionMt(Decimal pUQM_ID, Decimal pUQM_TYPE, string pUQM_QUESTION)
        {
            this.UQM_ID = pUQM_ID;
            this.UQM_TYPE = pUQM_TYPE;
            this.UQM_QUESTION = pUQM_QUESTION;
        }
    }
}
