/*
 * Builds a fixed-width text export of timetable rows for one TP_ID and date range, returned as a
 * list of lines. ReturnFile runs SELECT_TIMETABLEDT and, for each row, writes an "M" line, then
 * one "D" line per itinerary row, each followed by its "T" fare lines, and then the "O" personnel
 * lines. Each nested query is keyed by values from the row above it, so the line order mirrors the
 * query nesting. When a log id is given, LogProcess writes progress into RUNNINGSERVICES before
 * each row. ProcessDbNull and ProcessDbNullDate turn database nulls into empty strings before
 * padding.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;

namespace CYREVIA.Mercury.Library.Class
{
    public class ExportTimeTable
    {
        /// <summary>
        /// Master query. TIMETABLEDT is joined to TIMETABLEMT on both TTBMT_ID and TP_ID, and
        /// filtered by TP_ID, status and an inclusive TTBDT_DATE range. The ORDER BY sets the order
        /// of the "M" blocks in the output. The &gt;&gt;NAME markers are bound by the Fields.Add
        /// names in ReturnFile.
        /// </summary>
        private const string SELECT_TIMETABLEDT = @"
                                                    SELECT  TIMETABLEDT.TTBDT_ID,
                                                            TIMETABLEMT.TTBMT_EXTNBR,
                                                            TIMETABLEDT.TP_ID,
                                                            TIMETABLEDT.VEHT_ID,
                                                            TIMETABLEDT.TTBT_ID,
                                                            TIMETABLEDT.TTBDT_DATE,
                                                            TIMETABLEDT.TTBDT_EFFECTSTART,
                                                            TIMETABLEDT.TTBDT_EFFECTEND,
                                                            TIMETABLEDT.TTPT_ID
                                                      FROM  TIMETABLEDT
                                                      JOIN  TIMETABLEMT 
                                                        ON  TIMETABLEDT.TTBMT_ID = TIMETABLEMT.TTBMT_ID
                                                       AND  TIMETABLEDT.TP_ID = TIMETABLEMT.TP_ID
                                                     WHERE  TIMETABLEDT.TP_ID = >>TP_ID
                                                       AND  TTBDT_STATUS = >>TTBDT_STATUS
                                                       AND (TTBDT_DATE >= >>TTBDT_DATE_INIT AND TTBDT_DATE <= >>TTBDT_DATE_END)
                                                     ORDER BY TIMETABLEMT.TTBMT_EXTNBR,
                                                            TIMETABLEDT.TTBDT_EFFECTSTART ";

        /// <summary>
        /// Itinerary rows for one TIMETABLEDT row, ordered by TTBDTITI_SEQNBR so the "D" lines
        /// follow that sequence. LINEDETAILS is LEFT JOINed, so LD_EXTCODE can be DBNull and is
        /// read through ProcessDbNull. TTBDTITI_VALSEQUENCE and ITI_ID are selected only as keys
        /// for the fare query.
        /// </summary>
        private const string SELECT_TIMETABLEDTXITINERARY = @"SELECT
                                                                    TTBDTITI_SEQNBR,
                                                                    TTBDTITI_PROGTIME,
                                                                    ITI_EXTCODE,
                                                                    VS_ID_START,
                                                                    VS_ID_END,
                                                                    ITIRS_ID,
                                                                    DVT_ID,
                                                                    DV_ID,
                                                                    TIMETABLEDT.VEH_ID,
                                                                    TTBDTITI_EFFECTSTART,
                                                                    TTBDTITI_EFFECTEND,
                                                                    TTBDTITI_VALSEQUENCE,
                                                                    TIMETABLEDTXITINERARY.ITI_ID,
                                                                    TTBDTITI_PROGENDTIME,
                                                                    LDR_ID_START,
                                                                    LDR_ID_END,
                                                                    LINEDETAILS.LD_EXTCODE,
                                                                    ITINERARY.ITIT_ID
                                                                FROM
                                                                    TIMETABLEDTXITINERARY
                                                                        JOIN ITINERARY ON TIMETABLEDTXITINERARY.ITI_ID = ITINERARY.ITI_ID
                                                                        JOIN TIMETABLEDT ON TIMETABLEDTXITINERARY.TTBDT_ID = TIMETABLEDT.TTBDT_ID
                                                                        LEFT JOIN LINEDETAILS ON TIMETABLEDTXITINERARY.LD_ID = LINEDETAILS.LD_ID
                                                                WHERE
                                                                        TIMETABLEDT.TTBDT_ID = >>TTBDT_ID
                                                                ORDER BY TTBDTITI_SEQNBR";

        /// <summary>
        /// Fare rows for one itinerary row, matched on three keys: the TIMETABLEDT id, the
        /// itinerary's TTBDTITI_VALSEQUENCE and its ITI_ID. APPLICATIONS is joined on both ISS_ID
        /// and APP_ID to reach SF_ID.
        /// </summary>
        private const string SELECT_USAGEDATAITINERARY = @"SELECT
                                                                APPLICATIONS.SF_ID,
                                                                USAGEDATAITINERARYDT.UDITID_FAREVALUE,
                                                                USAGEDATAITINERARYDT.UDITID_PSGQTY
                                                            FROM
                                                                USAGEDATAITINERARY
                                                                    JOIN USAGEDATAITINERARYDT ON USAGEDATAITINERARYDT.UDITI_ID = USAGEDATAITINERARY.UDITI_ID
                                                                        JOIN APPLICATIONS ON APPLICATIONS.ISS_ID = USAGEDATAITINERARYDT.APP_ISS_ID
                                                                                         AND APPLICATIONS.APP_ID = USAGEDATAITINERARYDT.APP_ID
                                                            WHERE
                                                                    USAGEDATAITINERARY.TTBDT_ID_EFFECTIVE = >>TTBDT_ID_EFFECTIVE
                                                                AND USAGEDATAITINERARY.TTBDTITI_VALSEQUENCE_EFFECTIVE = >>TTBDTITI_VALSEQUENCE_EFFECTIVE
                                                                AND USAGEDATAITINERARY.ITI_ID_EFFECTIVE = >>ITI_ID_EFFECTIVE";

        /// <summary>
        /// Personnel for one TIMETABLEDT row. Because of the join through PERSONNELXPRSFCTS, a
        /// person linked to several functions yields one row, and so one "O" line, per link.
        /// </summary>
        private const string SELECT_TIMETABLEDTXPERSONNEL = @"SELECT
                                                                PRS_HRID,
                                                                PRST_ID,
                                                                TTBDTPRS_EFFECTSTART,
                                                                TTBDTPRS_EFFECTEND
                                                            FROM
                                                                TIMETABLEDTXPERSONNEL
                                                                    JOIN PERSONNEL ON TIMETABLEDTXPERSONNEL.PRS_ID = PERSONNEL.PRS_ID
                                                                    JOIN PERSONNELXPRSFCTS ON PERSONNEL.PRS_ID = PERSONNELXPRSFCTS.PRS_ID
                                                                    JOIN PERSONNELFUNCTIONS ON PERSONNELXPRSFCTS.PF_ID = PERSONNELFUNCTIONS.PF_ID
                                                            WHERE
                                                                TTBDT_ID = >>TTBDT_ID";

        #region Static Functions

        /// <summary>
        /// Passes a log id of 0, and ReturnFile only logs when the id is above zero, so this
        /// overload never writes progress.
        /// </summary>
        public static List<string> ReturnFile(DateTime pDtInit, DateTime pDtEnd, decimal pTp_id)
        {
            return ReturnFile(pDtInit, pDtEnd, pTp_id, (decimal)0);
        }

        /// <summary>
        /// Writes pDescription into the RUNNINGSERVICES column "RSR_PROCESS" + pField (for example
        /// "3" gives RSR_PROCESS3) of the row whose RSR_ID is pLogId. A null pDescription throws on
        /// the length check.
        /// </summary>
        public static void LogProcess(string pField, string pDescription, decimal pLogId)
        {
            // Descriptions longer than 200 characters are cut short before the update.
            if (pDescription.Length > 200) pDescription = pDescription.Substring(0, 199);
            UpdateCommand vUpdCmdItinerary = new UpdateCommand("RUNNINGSERVICES");
            vUpdCmdItinerary.Fields.Add("RSR_PROCESS" + pField, pDescription);
            vUpdCmdItinerary.Condition = " WHERE RSR_ID = <<RSR_ID";
            vUpdCmdItinerary.Conditions.Add("RSR_ID", pLogId);
            vUpdCmdItinerary.Execute(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Returns null instead of a partial list if any query, conversion or formatting step
        /// throws, so callers must check for null. An empty master result yields whatever
        /// TokenGenFile returns with no lines added.
        /// </summary>
        public static List<string> ReturnFile(DateTime pDtInit, DateTime pDtEnd, decimal pTp_id, decimal pLogId)
        {
            try
            {
                SelectCommand vSelCmdTimeTable = new SelectCommand(SELECT_TIMETABLEDT);
                vSelCmdTimeTable.Fields.Add("TP_ID", pTp_id);
                // Only rows with status 'C' are exported.
                vSelCmdTimeTable.Fields.Add("TTBDT_STATUS", 'C');
                vSelCmdTimeTable.Fields.Add("TTBDT_DATE_INIT", pDtInit);
                vSelCmdTimeTable.Fields.Add("TTBDT_DATE_END", pDtEnd);
                DataTable vDtaTimeTable = vSelCmdTimeTable.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());

                TokenGenFile vGenTokenFile = new TokenGenFile();
                // Counts finished master rows, used only for the progress message.
                decimal cntt = 0;

                foreach (DataRow vRowTimeTable in vDtaTimeTable.Rows)
                {
                    // The message is logged before the current row is processed, so with 3 rows
                    // the messages read "0 de 3", "1 de 3" and "2 de 3"; no message is written
                    // after the last row.
                    if (pLogId > 0)// Log
                    {
                        LogProcess("3", string.Format("Gerando arquivo. exportados: {0} de {1}", cntt.ToString(), vDtaTimeTable.Rows.Count.ToString()), pLogId);
                    }

                    // "M" record. Its declared widths are 1+10+10+10+5+2+8+12+12+2 = 72. Ids use
                    // zero padding on the left; text and dates use blank padding on the left.
                    TokenGenFileLine vGenTokenFileLine = new TokenGenFileLine();
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, "M"));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(10, TokenGenLineItemComplement.ZerosLeft, vRowTimeTable["TTBDT_ID"].ToString()));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(10, TokenGenLineItemComplement.ZerosLeft, vRowTimeTable["TTBMT_EXTNBR"].ToString()));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(10, TokenGenLineItemComplement.ZerosLeft, vRowTimeTable["TP_ID"].ToString()));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(5, TokenGenLineItemComplement.EmptyLeft, vRowTimeTable["VEHT_ID"].ToString()));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(2, TokenGenLineItemComplement.ZerosLeft, vRowTimeTable["TTBT_ID"].ToString()));
                    // A DBNull date becomes an empty string here rather than throwing, so the
                    // field is filled by padding alone.
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(8, TokenGenLineItemComplement.EmptyLeft, ProcessDbNullDate(vRowTimeTable["TTBDT_DATE"], "ddMMyyyy")));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(12, TokenGenLineItemComplement.EmptyLeft, ProcessDbNullDate(vRowTimeTable["TTBDT_EFFECTSTART"], "ddMMyyyyHHmm")));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(12, TokenGenLineItemComplement.EmptyLeft, ProcessDbNullDate(vRowTimeTable["TTBDT_EFFECTEND"], "ddMMyyyyHHmm")));
                    vGenTokenFileLine.AddTokenGenLineItem(new TokenGenLineItem(2, TokenGenLineItemComplement.EmptyLeft, vRowTimeTable["TTPT_ID"].ToString()));
                    vGenTokenFile.AddTokenGelFileLine(vGenTokenFileLine);

                    // Itinerários
                    vSelCmdTimeTable = new SelectCommand(SELECT_TIMETABLEDTXITINERARY);
                    vSelCmdTimeTable.Fields.Add("TTBDT_ID", vRowTimeTable["TTBDT_ID"]);
                    DataTable vDtaTimeTableDTXItinerary = vSelCmdTimeTable.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    foreach (DataRow vRowTimeTableDTXItinerary in vDtaTimeTableDTXItinerary.Rows)
                    {
                        // "D" record, with declared widths summing to 76.
                        TokenGenFileLine vGenTokenFileLineD = new TokenGenFileLine();
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, "D"));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(2, TokenGenLineItemComplement.ZerosLeft, vRowTimeTableDTXItinerary["TTBDTITI_SEQNBR"].ToString()));
                        // TTBDTITI_PROGTIME and TTBDTITI_PROGENDTIME are converted without a
                        // DBNull check. A null there throws, and the catch turns the whole export
                        // into null. Only the time is kept, for example 07:05 gives "0705".
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(4, TokenGenLineItemComplement.EmptyLeft, Convert.ToDateTime(vRowTimeTableDTXItinerary["TTBDTITI_PROGTIME"]).ToString("HHmm")));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(4, TokenGenLineItemComplement.EmptyLeft, Convert.ToDateTime(vRowTimeTableDTXItinerary["TTBDTITI_PROGENDTIME"]).ToString("HHmm")));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(10, TokenGenLineItemComplement.ZerosLeft, vRowTimeTableDTXItinerary["ITI_EXTCODE"].ToString()));
                        // The start and end fields are one character wide and are read through
                        // ProcessDbNull, so nulls become empty strings.
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["VS_ID_START"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["LDR_ID_START"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["VS_ID_END"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["LDR_ID_END"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(3, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["ITIRS_ID"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(2, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["DVT_ID"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(5, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["DV_ID"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(5, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["VEH_ID"])));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(12, TokenGenLineItemComplement.EmptyLeft, ProcessDbNullDate(vRowTimeTableDTXItinerary["TTBDTITI_EFFECTSTART"], "ddMMyyyyHHmm")));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(12, TokenGenLineItemComplement.EmptyLeft, ProcessDbNullDate(vRowTimeTableDTXItinerary["TTBDTITI_EFFECTEND"], "ddMMyyyyHHmm")));
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(2, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["ITIT_ID"])));
                        // LD_EXTCODE comes from the LEFT JOIN, so it is often DBNull and then
                        // becomes an empty string.
                        vGenTokenFileLineD.AddTokenGenLineItem(new TokenGenLineItem(10, TokenGenLineItemComplement.EmptyLeft, ProcessDbNull(vRowTimeTableDTXItinerary["LD_EXTCODE"])));
                        vGenTokenFile.AddTokenGelFileLine(vGenTokenFileLineD);

                        // Tarifas
                        vSelCmdTimeTable = new SelectCommand(SELECT_USAGEDATAITINERARY);
                        vSelCmdTimeTable.Fields.Add("TTBDT_ID_EFFECTIVE", vRowTimeTable["TTBDT_ID"]);
                        vSelCmdTimeTable.Fields.Add("TTBDTITI_VALSEQUENCE_EFFECTIVE", vRowTimeTableDTXItinerary["TTBDTITI_VALSEQUENCE"]);
                        vSelCmdTimeTable.Fields.Add("ITI_ID_EFFECTIVE", vRowTimeTableDTXItinerary["ITI_ID"]);
                        DataTable vDtaTimeTableDTXItineraryDTFare = vSelCmdTimeTable.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                        foreach (DataRow vRowTimeTableDTXItineraryDTFare in vDtaTimeTableDTXItineraryDTFare.Rows)
                        {
                            // "T" record, with declared widths 1+2+5+5 = 13.
                            TokenGenFileLine vGenTokenFileLineT = new TokenGenFileLine();
                            vGenTokenFileLineT.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, "T"));
                            vGenTokenFileLineT.AddTokenGenLineItem(new TokenGenLineItem(2, TokenGenLineItemComplement.ZerosLeft, vRowTimeTableDTXItineraryDTFare["SF_ID"].ToString()));
                            // The fare is made digits-only by deleting both "," and ".", whichever
                            // separator the current culture prints. For example, a value that
                            // renders as "4.50" becomes "450" and is padded to "00450". The result
                            // depends on how many decimal places the value carries, so "4.5" would
                            // give "00045".
                            vGenTokenFileLineT.AddTokenGenLineItem(new TokenGenLineItem(5, TokenGenLineItemComplement.ZerosLeft, vRowTimeTableDTXItineraryDTFare["UDITID_FAREVALUE"].ToString().Replace(",", "").Replace(".", "")));
                            vGenTokenFileLineT.AddTokenGenLineItem(new TokenGenLineItem(5, TokenGenLineItemComplement.ZerosLeft, vRowTimeTableDTXItineraryDTFare["UDITID_PSGQTY"].ToString()));
                            vGenTokenFile.AddTokenGelFileLine(vGenTokenFileLineT);
                        }
                    }

                    // Salvando os dados do pessoal
                    vSelCmdTimeTable = new SelectCommand(SELECT_TIMETABLEDTXPERSONNEL);
                    vSelCmdTimeTable.Fields.Add("TTBDT_ID", vRowTimeTable["TTBDT_ID"]);
                    DataTable vDtaTimeTableDTXPersonnel = vSelCmdTimeTable.ReturnData(CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase());
                    foreach (DataRow vRowTimeTableDTXPersonnel in vDtaTimeTableDTXPersonnel.Rows)
                    {
                        // "O" record, with declared widths 1+10+5+12+12 = 40.
                        TokenGenFileLine vGenTokenFileLinePRS = new TokenGenFileLine();
                        vGenTokenFileLinePRS.AddTokenGenLineItem(new TokenGenLineItem(1, TokenGenLineItemComplement.EmptyLeft, "O"));
                        vGenTokenFileLinePRS.AddTokenGenLineItem(new TokenGenLineItem(10, TokenGenLineItemComplement.ZerosLeft, vRowTimeTableDTXPersonnel["PRS_HRID"].ToString()));
                        vGenTokenFileLinePRS.AddTokenGenLineItem(new TokenGenLineItem(5, TokenGenLineItemComplement.ZerosLeft, vRowTimeTableDTXPersonnel["PRST_ID"].ToString()));
                        vGenTokenFileLinePRS.AddTokenGenLineItem(new TokenGenLineItem(12, TokenGenLineItemComplement.EmptyLeft, ProcessDbNullDate(vRowTimeTableDTXPersonnel["TTBDTPRS_EFFECTSTART"], "ddMMyyyyHHmm")));
                        vGenTokenFileLinePRS.AddTokenGenLineItem(new TokenGenLineItem(12, TokenGenLineItemComplement.EmptyLeft, ProcessDbNullDate(vRowTimeTableDTXPersonnel["TTBDTPRS_EFFECTEND"], "ddMMyyyyHHmm")));
                        vGenTokenFile.AddTokenGelFileLine(vGenTokenFileLinePRS);
                    }

                    cntt++;
                }
                // All lines are gathered in one TokenGenFile across every master row and returned
                // in insertion order.
                return vGenTokenFile.ReturnLines();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Turns DBNull into an empty string and any other value into its ToString text. A C# null
        /// reference is not DBNull and would throw on ToString.
        /// </summary>
        private static string ProcessDbNull(object pValue_db)
        {
            if (pValue_db == DBNull.Value)
            {
                return string.Empty;
            }
            else
            {
                return pValue_db.ToString();
            }
        }

        /// <summary>
        /// Same null rule as ProcessDbNull, but non-null values are converted to DateTime and
        /// formatted with pFormat, for example "ddMMyyyyHHmm" gives "250320241430". A value that
        /// cannot be converted throws.
        /// </summary>
        private static string ProcessDbNullDate(object pValue_db, string pFormat)
        {
            if (pValue_db == DBNull.Value)
            {
                return string.Empty;
            }
            else
            {
                return Convert.ToDateTime(pValue_db).ToString(pFormat);
            }
        }
        #endregion
    }
}
