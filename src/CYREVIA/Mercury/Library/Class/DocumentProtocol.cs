/*
 * Turns a protocol report stored in the database into a file in a temporary report folder and
 * returns that file's absolute path in an OperationResult. GetReportFileName looks up the row for
 * a protocol type and card design pair. It builds a file name from the row's id and registration
 * timestamp, and writes the stored bytes only when that exact file is missing, first deleting
 * files for the same id. Failures are not thrown; they become a message key on the result.
 */
using System;
using System.Data;
using System.IO;

using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Library.Class;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.TableDefinitions;
using CYREVIA.Mercury.Utility;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class {
    public class DocumentProtocol {
        /// <summary>
        /// The &gt;&gt;DOCPT_ID and &gt;&gt;CD_ID placeholders are bound by name in
        /// GetReportFileName; the inner join keeps only protocols whose type row exists, and
        /// DOCP_RPT holds the bytes written to disk.
        /// </summary>
        const string gGetReportFileName =
        @"SELECT DOCP.DOCP_ID,
                                                           DOCP.DOCP_REGDATE,
                                                           DOCP.DOCP_RPT
                                                      FROM DOCUMENTPROTOCOL DOCP
                                                     INNER JOIN DOCUMENTPROTOCOLTYPE DOCPT
                                                        ON DOCPT.DOCPT_ID = DOCP.DOCPT_ID
                                                     WHERE DOCP.DOCPT_ID = >>DOCPT_ID
                                                       AND DOCP.CD_ID = >>CD_ID";

        /// <summary>
        /// Retorna o Nome do Arquivo (com absolute path) do Relatorio do Protocolo do Cartão
        /// </summary>
        /// <param name="pProtocolTypeId"></param>
        /// <param name="pCardDesignId"></param>
        public static OperationResult GetReportFileName(string pProtocolTypeId, string pCardDesignId) {

            OperationResult Result = new OperationResult();
            DataRow ResultRow;
            SqlQuery Query;
            string ReportFileName = string.Empty;
            string ReportFilePath = string.Empty;
            string AbsoluteFilePathName = string.Empty;
            Byte[] ReportContent = null;
            string Register_Dt = string.Empty;

            try {

                Query = new SqlQuery(Library.DataBase.Instance.CreateDatabase(), gGetReportFileName);

                Query.AddParameter(DocumentProtocolTd._DOCPT_ID.Name, pProtocolTypeId);
                Query.AddParameter(DocumentProtocolTd._CD_ID.Name, pCardDesignId);

                // When no row matches, the path below stays empty and the method returns that
                // empty string with no error message.
                ResultRow = Query.ExecuteDataRow();

                if (ResultRow != null) {

                    ReportFilePath = Settings.ReturnSPValue("TEMPREPORTPATH");

                    // Created on demand so the later GetFiles and WriteAllBytes calls do not fail
                    // when the folder is missing.
                    if (!Directory.Exists(ReportFilePath)) Directory.CreateDirectory(ReportFilePath);

                    Register_Dt = Convert.ToDateTime(ResultRow[DocumentProtocolTd._DOCP_REGDATE.Name]).ToString("yyyyMMddHHmmss");
                    // Example: DOCP_ID 42 gives PROTOCOLREPORT_42_ followed by the 14-digit
                    // timestamp and .rpt, so a row with a newer registration date maps to a new
                    // file name.
                    ReportFileName = string.Concat("PROTOCOLREPORT_", ResultRow[DocumentProtocolTd._DOCP_ID.Name], "_", Register_Dt, ".rpt");
                    AbsoluteFilePathName = Path.Combine(ReportFilePath, ReportFileName);

                    // An existing file with this exact name is reused, so the report bytes are
                    // written only when the file is missing.
                    if (!File.Exists(AbsoluteFilePathName)) {

                        // Files whose path contains PROTOCOLREPORT_ plus this id are deleted
                        // first, so earlier copies for the same protocol do not pile up.
                        foreach (string BasePathFile in Directory.GetFiles(ReportFilePath)) {
                            if (BasePathFile.Contains(string.Concat("PROTOCOLREPORT_", ResultRow[DocumentProtocolTd._DOCP_ID.Name]))) {
                                File.Delete(BasePathFile);
                            }
                        }

                        // A DBNull in DOCP_RPT fails this cast and lands in the catch below.
                        ReportContent = (Byte[])ResultRow[DocumentProtocolTd._DOCP_RPT.Name];
                        File.WriteAllBytes(AbsoluteFilePathName, ReportContent);
                    }
                }

                Result.ReturnObject = AbsoluteFilePathName;

            }catch {
                // Any failure, including file IO, is reduced to this key, and ReturnObject is not
                // set on that path.
                Result.AddErrorMessage("GET_REPORTFILENAME_ERROR");
            }

            return Result;
        }
    }
}
