/*
 * Checks whether a line of a return file has already been handled by looking it up in
 * RETURNFILESDT, either by its raw text or by its hash. Each check runs a select against a
 * database from the library's DataBase instance. If a row matches, the file name of the first
 * matching row comes back through an out parameter. The status enum maps each row state to a
 * one-character code, and both queries count only the codes for "processed correctly" and
 * "processed with inconsistency" as already handled.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using System.ComponentModel;

namespace CYREVIA.Mercury.Library.Class
{
    #region class ReturnFilesDt
    [Serializable]
    public sealed class ReturnFilesDt : CYREVIA.Mercury.Library.Base.Object
    {
        #region enum ReturnFilesDtStatus
        /// <summary>
        /// Each member's value is the character code stored in RFD_STATUS, and the IN ('A','P')
        /// filter in both queries refers to Sucessful and Inconsistency here.
        /// </summary>
        public enum ReturnFilesDtStatus
        {
            [Description("Processado corretamente")]
            Sucessful = 'A',
            [Description("Processado com inconsistência")]
            Inconsistency = 'P',
            [Description("Aguardando")]
            Waiting = 'W',
            [Description("Processado com erro")]
            Error = 'E',
            [Description("Confimação de registro no banco")]
            Received = 'R',
            [Description("Rejeitado pelo banco")]
            Rejected = 'T',
            [Description("Cancelado pelo banco")]
            Canceled = 'C',
        }
        #endregion

        #region Variáveis

        #region Consts

        /// <summary>
        /// &gt;&gt;RFD_LINE is filled from the field of the same name added by the caller. Rows
        /// whose status is Waiting, Error, Received, Rejected or Canceled do not match, so a line
        /// seen only with those statuses is reported as processable.
        /// </summary>
        private const string gQueryReturnFilesDtByLine = @"
                                                    SELECT
                                                        RFD_ID,
                                                        RFM_FILENAME
                                                    FROM
                                                        RETURNFILESDT
                                                    WHERE
                                                            RFD_STATUS IN ('A','P')
                                                        AND RFD_LINE    =   >>RFD_LINE
                                                   ";

        /// <summary>
        /// Same as the line query, but it matches on RFD_LINEHASH, so a stored hash only matches if
        /// it equals the caller's value after uppercasing.
        /// </summary>
        private const string gQueryReturnFilesDtByLineHash = @"
                                                    SELECT
                                                        RFD_ID,
                                                        RFM_FILENAME
                                                    FROM
                                                        RETURNFILESDT
                                                    WHERE
                                                            RFD_STATUS IN ('A','P')
                                                        AND RFD_LINEHASH    =   >>RFD_LINEHASH
                                                   ";

        #endregion

        #endregion Variáveis

        #region Construtores de Classe
        public ReturnFilesDt()
        {
            
        }
        #endregion // Construtores de Classe


        #region Métodos Públicos

        /// <summary>
        /// Indica se uma determinada linha pode ser processada
        /// </summary>
        /// <param name="pLine">Linha do arquivo de retorno</param>
        /// <param name="pFileName">nome de arquivo de retorno</param>
        public bool IsValidToProcess(string pLine, out string pFileName)
        {
            // These defaults are what the caller gets when no row matches: the line may be
            // processed and the file name stays empty.
            bool result = true;
            pFileName = string.Empty;

            try
            {
                CYREVIA.Framework.DataBase.SelectCommand SelectCommandReturnFilesDtByLine = new CYREVIA.Framework.DataBase.SelectCommand(gQueryReturnFilesDtByLine);
                SelectCommandReturnFilesDtByLine.Fields.Add("RFD_LINE", pLine);

                // A database object is created for each call, and the whole result set is loaded
                // into a DataTable before the row count is checked.
                DataTable dt = SelectCommandReturnFilesDtByLine.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                // Any matching row means the line was already processed. Only the first row's file
                // name is reported, so with several matches the name returned depends on the order
                // the database returns them.
                if (dt.Rows.Count > 0)
                {
                    pFileName = dt.Rows[0]["RFM_FILENAME"].ToString();
                    result = false;
                }
            }
            catch (Exception err)
            {
                throw err;
            }

            return result;
        }


        /// <summary>
        /// Indica se uma determinada linha pode ser processada
        /// </summary>
        /// <param name="pLine">Linha do arquivo de retorno</param>
        /// <param name="pFileName">nome de arquivo de retorno</param>
        public bool IsValidToProcessByHash(string pLine, out string pFileName)
        {
            bool result                             = true;
            pFileName                               = string.Empty;
            
            try
            {
                CYREVIA.Framework.DataBase.SelectCommand SelectCommandReturnFilesDtByHash = new CYREVIA.Framework.DataBase.SelectCommand(gQueryReturnFilesDtByLineHash);
                // The value is uppercased before the lookup, so a hash given in lower or mixed
                // case still matches an uppercase stored hash. A null pLine fails here, and the
                // exception reaches the caller.
                SelectCommandReturnFilesDtByHash.Fields.Add("RFD_LINEHASH", pLine.ToUpper());
                
                DataTable dt                        = SelectCommandReturnFilesDtByHash.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                
                if (dt.Rows.Count > 0)
                {
                    pFileName                       = dt.Rows[0]["RFM_FILENAME"].ToString();
                    result                          = false;
                }
            }
            catch (Exception err)
            {
                throw err;
            }

            return result;
        }
        #endregion
    }
    #endregion
}
