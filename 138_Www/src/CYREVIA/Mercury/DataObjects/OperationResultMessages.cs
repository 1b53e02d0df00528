using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects
{
    /// <summary>
    /// The messages of an OperationResult tree as the pages show them (OperationResult lives in DataObjects' 009).
    /// </summary>
    public static class OperationResultMessages
    {
        /// <summary>
        /// Error messages of the result and its children: the error texts, parameterised errors filled in, the
        /// message keys of invalid fields and the exception's message.
        /// </summary>
        public static string[] GetErrorMessages(this OperationResult pOperationResult)
        {
            List<string> lMessages = new List<string>();
            AddErrorMessages(pOperationResult, lMessages);
            return lMessages.ToArray();
        }

        /// <summary>
        /// Operation (success) messages of the result and its children, parameterised ones filled in.
        /// </summary>
        public static string[] GetOperationMessages(this OperationResult pOperationResult)
        {
            List<string> lMessages = new List<string>();
            AddOperationMessages(pOperationResult, lMessages);
            return lMessages.ToArray();
        }

        private static void AddErrorMessages(OperationResult pOperationResult, List<string> pMessages)
        {
            if (pOperationResult.ErrorMessages != null)
                pMessages.AddRange(pOperationResult.ErrorMessages);
            if (pOperationResult.ErrorMessagesWithParam != null)
                foreach (KeyValuePair<string, string[]> lMessage in pOperationResult.ErrorMessagesWithParam)
                    pMessages.Add(string.Format(lMessage.Key, lMessage.Value));
            if (pOperationResult.InvalidFields != null)
                foreach (InvalidDataField lField in pOperationResult.InvalidFields)
                    pMessages.Add(lField.MessageKey);
            if (pOperationResult.OperationException != null)
                pMessages.Add(pOperationResult.OperationException.Message);
            if (pOperationResult.ChildOperationResults != null)
                foreach (OperationResult lChild in pOperationResult.ChildOperationResults)
                    AddErrorMessages(lChild, pMessages);
        }

        private static void AddOperationMessages(OperationResult pOperationResult, List<string> pMessages)
        {
            if (pOperationResult.OperationMessages != null)
                pMessages.AddRange(pOperationResult.OperationMessages);
            if (pOperationResult.OperationMessagesWithParam != null)
                foreach (KeyValuePair<string, string[]> lMessage in pOperationResult.OperationMessagesWithParam)
                    pMessages.Add(string.Format(lMessage.Key, lMessage.Value));
            if (pOperationResult.ChildOperationResults != null)
                foreach (OperationResult lChild in pOperationResult.ChildOperationResults)
                    AddOperationMessages(lChild, pMessages);
        }
    }
}
