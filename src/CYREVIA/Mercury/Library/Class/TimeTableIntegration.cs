/*
 * Imports a schedule file read from a stream into the database and returns a log whose first entry
 * is a status word. ImportFile parses the stream with TimeTableImportFile and branches on the
 * detected file type. Itinerary files go to ProcessBusinessItinerary, which updates or creates
 * each itinerary inside one shared transaction. Timetable files are first checked so that each
 * header's declared detail count matches the lines that follow it; they are then regrouped into
 * TimeTableSet objects and passed to ProcessBusinessRulesTimeTable. That method runs six numbered
 * step methods for each set inside its own transaction, and a negative return from any step
 * abandons that set. Both paths add a TimeTableFile header row and write TimeTableFileLine records
 * tied to its TTF_ID, alongside the string log they return.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Library.Interface;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Keeps no static state apart from the SQL constant, so separate imports share nothing but the
    /// database.
    /// </summary>
    public static class TimeTableIntegration
    {
        /// <summary>
        /// Pairs one timetable header line with the itinerary lines that follow it in the file, in
        /// file order. ImportFile builds these, and the business-rule pass handles each set as one
        /// unit with its own transaction.
        /// </summary>
        public sealed class TimeTableSet
        {
            public TimeTableImportFile.ImportLine.TimeTableLine Master = null;
            /// <summary>
            /// Starts as an empty list, so a header with no following itinerary lines still yields
            /// a usable set with zero details rather than null.
            /// </summary>
            public List<TimeTableImportFile.ImportLine.TimeTableItineraryLine> Details = new List<TimeTableImportFile.ImportLine.TimeTableItineraryLine>();

            public TimeTableSet(TimeTableImportFile.ImportLine.TimeTableLine pMaster)
            {
                this.Master = pMaster;
            }
        }

        /// <summary>
        /// Returns the line-details id for an external code and status. The &gt;&gt;LD_EXTCODE and
        /// &gt;&gt;LD_STATUS markers are matched by name to the fields the detail loop adds to the
        /// SelectCommand, which always asks for status 'A'.
        /// </summary>
        const String SELECT_LINEDETAILS = @"SELECT LD_ID FROM LINEDETAILS WHERE LD_EXTCODE = >>LD_EXTCODE AND LD_STATUS = >>LD_STATUS";

        #region ImportFile
        /// <summary>
        /// Import a file via a stream, that stream can be a imported from a file or from a service as byte[], no judge is made
        /// </summary>
        /// <param name="pFile">A stream that is the file</param>
        /// <returns>A list of string where a character is in String [0] specifing the end status - 'ERROR' or 'SUCESS'. Followed by logs</returns>
        public static List<String> ImportFile(Stream pFile, String pFilename)
        {
            // Messages are appended while the file is examined, and the status word is inserted at
            // index 0 only once the outcome is known. For example, a rejected timetable file ends
            // up as ["ERROR", "Foram encontrados erros...", "Tipo de arquivo...", ...].
            List<String> lRetorn = new List<string>();
            // Set only by the header/detail count checks below; parse errors collected by the
            // reader are tested separately through FsFileImport.Errors.
            Boolean ErroFoundInFlow = false;

            TimeTableImportFile FsFileImport = new TimeTableImportFile(pFile);

            // Three outcomes: a timetable file is validated and then run through the business
            // rules, an itinerary file is imported line by line, and any other type returns ERROR
            // without touching the database.
            if (FsFileImport.Type == TimeTableImportFile.FileType.TimeTables)
            {
                lRetorn.Add("Tipo de arquivo: Escalas e itinerários da escala.");
                #region Review TxtFile Before business rule

                // Any exception here is swallowed by the empty catch. If Lines is empty, Lines[0]
                // throws, ErroFoundInFlow stays false, and with no parse errors the import goes on
                // with zero sets, adding only the file header row.
                try
                {
                    // The first line must be a header, because the regrouping below adds each
                    // itinerary line to the most recent set, and an itinerary line with no set
                    // before it would have nowhere to go.
                    if (FsFileImport.Lines[0].LineType != TimeTableImportFile.ImportLine.ImportLineType.TimeTable)
                    {
                        lRetorn.Add("O primeiro item do arquivo não continha uma escala e sim um itinerário de escala, a ordem do arquivo parece estar incorreta, importação abortada.");
                        ErroFoundInFlow = true;
                    }
                    else
                    {
                        // LastDetailsCount holds the detail count declared by the current header,
                        // with -1 meaning no header seen yet; CurrentDetailsCount counts the
                        // itinerary lines seen since that header.
                        Int32 LastDetailsCount = -1;
                        Int32 CurrentDetailsCount = 0;

                        TimeTableImportFile.ImportLine MTHeaderLineForDebug = null;

                        foreach (TimeTableImportFile.ImportLine lLine in FsFileImport.Lines)
                        {
                            TimeTableImportFile.ImportLine eLine = lLine;

                            // A failure on a single line, such as a cast of its Data, is swallowed
                            // and the loop moves on to the next line.
                            try
                            {
                                if (eLine.LineType == TimeTableImportFile.ImportLine.ImportLineType.TimeTable)
                                {
                                    MTHeaderLineForDebug = eLine;

                                    // The count is compared only when the next header arrives. For
                                    // example, header A declares 2 and two itinerary lines bring
                                    // the counter to 2; header B then finds the counts equal,
                                    // resets the counter and takes B's declared count.
                                    if (LastDetailsCount == -1 || LastDetailsCount == CurrentDetailsCount)
                                    {
                                        CurrentDetailsCount = 0;
                                        LastDetailsCount = ((TimeTableImportFile.ImportLine.TimeTableLine)eLine.Data).DetailCount;
                                    }
                                    else
                                    {
                                        lRetorn.Add(String.Format("A Escala {0} previa {1} itinerarios mas {2} foram encontrados",
                                            ((TimeTableImportFile.ImportLine.TimeTableLine)eLine.Data).ExternalCode.ToString(), LastDetailsCount, CurrentDetailsCount));
                                        ErroFoundInFlow = true;

                                        // Only the running count is reset in this branch, so the
                                        // next comparison is still made against LastDetailsCount
                                        // as it stood.
                                        CurrentDetailsCount = 0;
                                    }
                                }
                                else
                                {
                                    CurrentDetailsCount++;
                                }
                            }
                            catch
                            {
                            }
                        }

                        // The last header has no following header to trigger its check, so it is
                        // compared here after the loop. For example, if the last header declares 3
                        // and the file ends after 2 itinerary lines, the file is marked as having
                        // errors.
                        if (MTHeaderLineForDebug != null)
                        {
                            if (LastDetailsCount != CurrentDetailsCount)
                            {
                                lRetorn.Add(String.Format("A Escala {0} previa {1} itinerarios mas {2} foram encontrados",
                                            ((TimeTableImportFile.ImportLine.TimeTableLine)MTHeaderLineForDebug.Data).ExternalCode.ToString(), LastDetailsCount, CurrentDetailsCount));
                                ErroFoundInFlow = true;
                            }
                        }
                    }
                }
                catch
                {
                }

                // Either kind of problem rejects the whole file before any database write is made.
                if (ErroFoundInFlow || FsFileImport.Errors.Count != 0)
                {
                    // The two inserts at index 0 run in reverse order so that "ERROR" ends up
                    // first and the summary sentence second.
                    lRetorn.Insert(0, "Foram encontrados erros durante o processo de importação: ");
                    lRetorn.Insert(0, "ERROR");

                    if (FsFileImport.Errors.Count != 0)
                    {
                        foreach (Exception eRow in FsFileImport.Errors)
                        {
                            lRetorn.Add(eRow.Message);
                        }
                    }

                    return lRetorn;
                }
                #endregion
                else
                {
                    //restructure the master "detail" array
                    //create a master detail to the master object
                    List<TimeTableSet> lTimeTableSets = new List<TimeTableSet>();

                    // Each header opens a new TimeTableSet, and every other line is added to the
                    // last set created. This is safe only because the first line was confirmed to
                    // be a header above.
                    foreach (TimeTableImportFile.ImportLine lLine in FsFileImport.Lines)
                    {
                        TimeTableImportFile.ImportLine eLine = lLine;

                        if (eLine.LineType == TimeTableImportFile.ImportLine.ImportLineType.TimeTable)
                            lTimeTableSets.Add(new TimeTableSet((TimeTableImportFile.ImportLine.TimeTableLine)eLine.Data));
                        else
                            lTimeTableSets[lTimeTableSets.Count - 1].Details.Add((TimeTableImportFile.ImportLine.TimeTableItineraryLine)eLine.Data);
                    }

                    // SUCESS is set before the business rules run. Sets that fail later are
                    // reported only as added log lines; index 0 is not changed afterwards.
                    lRetorn.Insert(0, "SUCESS");
                    return ProcessBusinessRulesTimeTable(lRetorn, lTimeTableSets, FsFileImport.Hash, FsFileImport.Size, pFilename);
                }
            }
            else if (FsFileImport.Type == TimeTableImportFile.FileType.Itinerary)
            {
                // Itinerary files skip the count validation, but any parse error still rejects the
                // whole file and returns it unprocessed.
                if (FsFileImport.Errors.Count != 0)
                {
                    lRetorn.Insert(0, "Foram encontrados erros durante o processo de importação: ");
                    lRetorn.Insert(0, "ERROR");
                    lRetorn.Add("Erros de formatação das linhas");

                    foreach (Exception eRow in FsFileImport.Errors)
                    {
                        lRetorn.Add(eRow.Message);
                    }

                    return lRetorn;
                }

                lRetorn.Add("Tipo de arquivo: Cadastro de itinerários.");
                // As in the timetable path, the status is fixed as SUCESS before the database
                // work, and failures of single itineraries show up only as log entries.
                lRetorn.Insert(0, "SUCESS");
                return ProcessBusinessItinerary(lRetorn, FsFileImport.Lines, FsFileImport.Hash, FsFileImport.Size, pFilename);
            }
            else
            {
                // The reader recognised neither type, so nothing is written to the database.
                lRetorn.Insert(0, "ERROR");
                lRetorn.Add("Formato de arquivo não reconhecido.");
                return lRetorn;
            }
        }
        #endregion

        #region Itinerary
        /// <summary>
        /// Writes a type-2 file header and then updates or creates one Itinerary per parsed line,
        /// inside a single transaction that is committed after the last line. Failures tied to one
        /// itinerary are caught and logged inside the loop so that the other lines still go in.
        /// Only an exception escaping those handlers reaches the outer catch and rolls the whole
        /// batch back.
        /// </summary>
        static List<string> ProcessBusinessItinerary(List<string> log, List<TimeTableImportFile.ImportLine> pLineSet, String pHash, Int64 pSize, String pFilename)
        {
            #region Create HEADER
            // The header is added before the loop, and without the transaction object, so that its
            // TTF_ID can be read and stamped on every TimeTableFileLine record written later.
            TimeTableFile TTFLINE = new TimeTableFile();

            TTFLINE.TTF_HASH = pHash;
            TTFLINE.TTF_NAME = pFilename;
            TTFLINE.TTF_REGUSER = "IMPORTER";
            TTFLINE.TTF_SIZE = pSize;
            TTFLINE.TTF_STATUS = "A";
            TTFLINE.TTF_VERSION = 1;
            TTFLINE.TTF_TYPE = 2;
            TTFLINE.REGDATE = DateTime.Now;
            TTFLINE.Add();
            #endregion

            //Get all itinerary conditions
            System.Data.DataTable ItineraryConditions = ReturnData.ReturnDataTable("SELECT ITIC_BINID, ITIC_ID\r\n" +
                                                                                                            "                                        FROM ITINERARYCONDITIONS");
            // The condition table above is read once, before this transaction, and reused for
            // every new itinerary. All itinerary rows, condition links and line records written
            // below share this one transaction.
            Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());
            try
            {
                //For each itinerary in the list, insert it into base
                foreach (TimeTableImportFile.ImportLine lLine in pLineSet)
                {
                    #region Insert Each One
                    TimeTableImportFile.ImportLine.ItineraryLine lItinerary = (TimeTableImportFile.ImportLine.ItineraryLine)lLine.Data;
                    Itinerary lPush = null;

                    // 31/03/2013 - Verifica se a linha informada existe - Início
                    if (lItinerary.LineCode != 0)
                    {
                        // A LineCode of 0 skips this check. If the LineDetails constructor throws
                        // LibraryException, the missing line is logged and recorded with status
                        // "E", but the itinerary itself is still processed.
                        try
                        {
                            LineDetails lLineDetails = new LineDetails(lItinerary.LineCode);
                        }
                        catch (LibraryException)
                        {
                            log.Add(String.Format("Erro no o itinerário {0} - {1} Linha {2} não existe",
                                                                        lItinerary.ExternalCode, lItinerary.Desc, lItinerary.LineCode));

                            // Records with status "E" mark failures in the per-line file log, and
                            // status "A" marks successful updates and creations.
                            TimeTableFileLine lTTFL = new TimeTableFileLine();
                            lTTFL.TTF_ID = TTFLINE.TTF_ID;
                            lTTFL.TTFL_LINENUMBER = lItinerary.LineNumber;
                            lTTFL.TTFL_STATUS = "E";
                            lTTFL.TTFL_DESC = String.Format("Erro no o itinerário {0} - {1} Linha {2} não existe",
                                                                        lItinerary.ExternalCode, lItinerary.Desc, lItinerary.LineCode);
                            lTTFL.Add(lTransaction);
                        }
                    }
                    // 31/03/2013 - Verifica se a linha informada existe - Fim

                    try
                    {
                        #region Pre-business Rules
                        try
                        {
                            // As with the line check, a missing provider is only logged and
                            // recorded; the code then goes on to look up the itinerary under that
                            // provider id.
                            TransportProviders tp = new TransportProviders(lItinerary.TransporProviderID);
                        }
                        catch (LibraryException)
                        {
                            log.Add(String.Format("Erro no o itinerário {0} - {1} Empresa {2} não existe", lItinerary.ExternalCode, lItinerary.Desc, lItinerary.TransporProviderID));

                            TimeTableFileLine lTTFL = new TimeTableFileLine();

                            lTTFL.TTF_ID = TTFLINE.TTF_ID;
                            lTTFL.TTFL_LINENUMBER = lItinerary.LineNumber;
                            lTTFL.TTFL_STATUS = "E";
                            lTTFL.TTFL_DESC = String.Format("Erro no o itinerário {0} - {1} Empresa {2} não existe", lItinerary.ExternalCode, lItinerary.Desc, lItinerary.TransporProviderID);
                            lTTFL.Add(lTransaction);
                        }
                        #endregion

                        // Looks up an existing itinerary by external code and provider. A
                        // LibraryException here jumps to the create branch below; otherwise the
                        // found row's fields are overwritten from the file and saved with Update.
                        lPush = new Itinerary(lItinerary.ExternalCode, lItinerary.TransporProviderID, lTransaction);

                        lPush.ITI_DESC = lItinerary.Desc;
                        lPush.ITI_SHORTDESC = lItinerary.DescShort;
                        // Null kilometres and null itinerary type are stored as 0 on both the
                        // update and the create path.
                        lPush.ITI_QTDKM = (lItinerary.KM == null ? 0 : lItinerary.KM.Value);
                        lPush.ITI_STATUS = "A";
                        lPush.ITI_REGUSER = "IMPORTER";
                        lPush.ITI_REGDATE = DateTime.Now;
                        lPush.ITIT_ID = (lItinerary.ItineraryType == null ? 0 : lItinerary.ItineraryType.Value);
                        lPush.TP_ID = lItinerary.TransporProviderID;

                        try
                        {
                            // An update failure is caught right here, logged and recorded as "E",
                            // so it does not reach the create branch or stop later lines.
                            lPush.Update(lTransaction);

                            log.Add(String.Format("Itinerário Atualizado {0} - {1}", lItinerary.ExternalCode, lItinerary.Desc));
                            TimeTableFileLine lTTFL = new TimeTableFileLine();

                            lTTFL.TTF_ID = TTFLINE.TTF_ID;
                            lTTFL.TTFL_LINENUMBER = lItinerary.LineNumber;
                            lTTFL.TTFL_STATUS = "A";
                            lTTFL.TTFL_DESC = String.Format("Itinerário Atualizado {0} - {1}", lItinerary.ExternalCode, lItinerary.Desc);
                            lTTFL.Add(lTransaction);
                        }
                        catch (Exception Err)
                        {
                            log.Add(String.Format("Erro ao atualizar o itinerário {0} - {1} Erro: {2}", lItinerary.ExternalCode, lItinerary.Desc, Err.Message));

                            TimeTableFileLine lTTFL = new TimeTableFileLine();

                            lTTFL.TTF_ID = TTFLINE.TTF_ID;
                            lTTFL.TTFL_LINENUMBER = lItinerary.LineNumber;
                            lTTFL.TTFL_STATUS = "E";
                            lTTFL.TTFL_DESC = String.Format("Erro ao atualizar o itinerário {0} - {1} Erro: {2}", lItinerary.ExternalCode, lItinerary.Desc, Err.Message);
                            lTTFL.Add(lTransaction);
                        }
                    }
                    catch (LibraryException)
                    {
                        // Create branch, reached only through a LibraryException from the lookup.
                        // Here the text fields pass through CleanField, which the update path does
                        // not do.
                        lPush = new Itinerary();
                        lPush.ITI_DESC = Framework.Text.Field.CleanField(lItinerary.Desc);
                        lPush.ITI_SHORTDESC = Framework.Text.Field.CleanField(lItinerary.DescShort);
                        lPush.ITI_EXTCODE = Framework.Text.Field.CleanField(lItinerary.ExternalCode);
                        lPush.ITI_QTDKM = (lItinerary.KM == null ? 0 : lItinerary.KM.Value);
                        lPush.ITI_STATUS = "A";
                        lPush.ITI_REGUSER = "IMPORTER";
                        lPush.ITI_REGDATE = DateTime.Now;
                        lPush.ITIT_ID = (lItinerary.ItineraryType == null ? 0 : lItinerary.ItineraryType.Value);
                        lPush.TP_ID = lItinerary.TransporProviderID;

                        try
                        {
                            // Condition links are added only when an itinerary is newly created;
                            // the update path leaves existing conditions as they are.
                            lPush.Add(lTransaction);
                            log.Add(String.Format("Itinerário novo criado {0} - {1}", lItinerary.ExternalCode, lItinerary.Desc));

                            //Insert the itinerary conditions
                            foreach (System.Data.DataRow lRow in ItineraryConditions.Rows)
                            {
                                // Conditions is treated as a bitmask. For example, Conditions = 5
                                // matches the rows whose ITIC_BINID is 1 or 4, but not 2, and each
                                // match adds one link row.
                                if ((Convert.ToInt32(lRow["ITIC_BINID"]) & lItinerary.Conditions) > 0)
                                {
                                    ItineraryxItineraryCondition iticond = new ItineraryxItineraryCondition();

                                    iticond.ITI_ID = lPush.ITI_ID;
                                    iticond.ITIC_ID = Convert.ToDecimal(lRow["ITIC_ID"]);
                                    iticond.ITIITIC_REGDATE = DateTime.Now;
                                    iticond.ITIITIC_REGUSER = "IMPORTER";
                                    iticond.ITIITIC_STATUS = "A";
                                    iticond.Add(lTransaction);
                                }
                            }

                            TimeTableFileLine lTTFL = new TimeTableFileLine();

                            lTTFL.TTF_ID = TTFLINE.TTF_ID;
                            lTTFL.TTFL_LINENUMBER = lItinerary.LineNumber;
                            lTTFL.TTFL_STATUS = "A";
                            lTTFL.TTFL_DESC = String.Format("Itinerário novo criado {0} - {1}", lItinerary.ExternalCode, lItinerary.Desc);
                            lTTFL.Add(lTransaction);
                        }
                        catch (Exception Err)
                        {
                            // An insert failure is written to the returned log only; no
                            // TimeTableFileLine record is added for it.
                            log.Add(String.Format("Erro ao inserir o itinerário {0} - {1} Erro: {2}", lItinerary.ExternalCode, lItinerary.Desc, Err.Message));
                        }
                    }
                    catch (Exception Err)
                    {
                        // Catches any other exception from the lookup, so this single itinerary is
                        // skipped and the loop continues.
                        log.Add(String.Format("Erro ao inserir itinerário {0} Erro: {1}", lItinerary.ExternalCode, Err.Message));
                    }
                    #endregion


                }
                // One commit covers every itinerary, condition link and file-line record written
                // by the loop.
                lTransaction.Commit();
                lTransaction = null;

            }
            catch
            {
                // Any rollback undoes all lines of the batch together. The file header was added
                // without this transaction object.
                lTransaction.Rollback();
                lTransaction = null;
            }

            // This closing message is appended whether the batch committed or rolled back.
            log.Add("Importação concluída");
            return log;
        }
        #endregion

        #region Time Table
        /// <summary>
        /// Finds the timetable master for an external code and provider, or creates it. It returns
        /// 1 when the master exists, 0 when it was created, and -1 to -4 on failure; the master
        /// comes back through prTimeTableMT. prMessage is set only when something is updated,
        /// created or fails, so for an unchanged existing master the caller logs nothing.
        /// </summary>
        static int ProcessBusinessRulesTimeTable_Step1_GetMT(

            //details
            int pTimeTableSetMasterExternalCode,
            int pTimeTableSetMasterTransporProviderID,
            String pDescription,

            //outs
            ref TimeTableMT prTimeTableMT,
            ref String prMessage,
            Framework.DataBase.Transaction lTransaction)
        {
            try
            {
                prTimeTableMT = new TimeTableMT(pTimeTableSetMasterExternalCode, pTimeTableSetMasterTransporProviderID, true);

                // The stored description is upper-cased and trimmed before comparison, and the
                // caller passes pDescription already normalised. For example, a stored "linha
                // centro " equals an incoming "LINHA CENTRO", so no update is written.
                String lDescriptionFromBase = (prTimeTableMT.TTBMT_DESC != null) ? prTimeTableMT.TTBMT_DESC.ToUpper().Trim() : String.Empty;

                if (prTimeTableMT.TTBMT_DESC == null || pDescription != lDescriptionFromBase)
                {
                    prTimeTableMT.TTBMT_DESC = pDescription;
                    prTimeTableMT.TTBMT_REGUSER = "IMPORTER";

                    prTimeTableMT.Update(lTransaction);

                    prMessage = "Escala (master) já existia e sua descrição foi atualizada. Escala " + pTimeTableSetMasterExternalCode.ToString();
                }

                return 1; //Master exists, must proceed accordingly
            }
            catch (LibraryException prEx)
            {
                // Only a LibraryException whose message starts with ROW_NOTFOUND is treated as
                // "master absent"; any other library error returns -3 without creating anything.
                if (prEx.Message.StartsWith("ROW_NOTFOUND"))
                {
                    #region Row not found, so it is supposed to create day
                    prTimeTableMT = new TimeTableMT();
                    prTimeTableMT.TP_ID = pTimeTableSetMasterTransporProviderID;
                    prTimeTableMT.TTBMT_EXTNBR = pTimeTableSetMasterExternalCode;
                    prTimeTableMT.TTBMT_DESC = pDescription;
                    prTimeTableMT.TTBMT_REGUSER = "IMPORTER";
                    prTimeTableMT.TTBMT_STATUS = "A";

                    try
                    {
                        try
                        {
                            // The provider is checked before Add, so a missing provider returns -1
                            // and nothing is written for this master.
                            TransportProviders TpTest = new TransportProviders(prTimeTableMT.TP_ID);
                        }
                        catch (LibraryException)
                        {
                            prMessage = String.Format("Empresa {0} não existe. ",
                                                        prTimeTableMT.TP_ID);

                            return -1;
                        }

                        prTimeTableMT.Add(lTransaction);
                        prMessage = String.Format("Escala {0} - {1} da empresa {2} criada.",
                                        pTimeTableSetMasterExternalCode, prTimeTableMT.TTBMT_DESC,
                                        prTimeTableMT.TP_ID);
                        return 0; //Master is correctly created, should proceed
                    }
                    catch (Exception EmersionEx)
                    {
                        prMessage = String.Format("Erro (banco de dados/fluxo) ao incluir uma nova escala. Escala {0}. Erro {1}", pTimeTableSetMasterExternalCode, EmersionEx.Message);
                        return -2;
                    }
                    #endregion
                }
                else
                {
                    prMessage = String.Format("Erro (banco de dados/fluxo) ao pesquisar escala existente previamente: Escala {0}. Erro {1}", pTimeTableSetMasterExternalCode, prEx.Message);
                    return -3;
                }
            }
            catch (Exception megaEx)
            {
                prMessage = String.Format("Erro (banco de dados/fluxo) durante o processamento da escala {0}. Erro {1}", pTimeTableSetMasterExternalCode, megaEx.Message);
                return -4;
            }
        }

        /// <summary>
        /// Read-only check on whether a detail (DT) for this master may be created again. It
        /// returns 0 to proceed, -1 for an unknown day pattern, -2 for a dated active DT too close
        /// in time, -3 for a DT in a locked status, and -4 or -5 for unexpected errors. It takes no
        /// transaction.
        /// </summary>
        static int ProcessBusinessRulesTimeTable_Step2_CheckDT(
            //details
            Int32 pTimeTableSetMasterDayPattern,
            Decimal pCurrentMT_TTBMT_ID,
            Decimal pCurrentMT_TP_ID,
            DateTime? pTimeTableSetMasterDate,
            //out
            ref String prMessage)
        {
            try
            {
                TimeTableDefaultPeriods Days = null;

                TimeTableDT TestDT = null;

                // A null date means the schedule is keyed by a default period. That period must
                // exist; otherwise the method stops with -1.
                if (pTimeTableSetMasterDate == null)
                {
                    //Date is null, so the DayPattern was specified, test if it exists

                    try
                    {
                        Days = new TimeTableDefaultPeriods(pTimeTableSetMasterDayPattern, true);
                    }
                    catch (LibraryException)
                    {
                        prMessage = String.Format("Período {0} especificado não existe. ", pTimeTableSetMasterDayPattern);

                        return -1; //Dont continue
                    }

                    try
                    {
                        // A failed lookup is swallowed and leaves TestDT null, which is read as
                        // "no existing DT" and lets the set proceed.
                        TestDT = new TimeTableDT(pCurrentMT_TTBMT_ID, pCurrentMT_TP_ID, Days.TTBDP_ID);
                    }
                    catch { }
                }
                else
                {
                    try
                    {
                        TestDT = new TimeTableDT(pCurrentMT_TTBMT_ID, pCurrentMT_TP_ID, pTimeTableSetMasterDate);
                    }
                    catch { }
                }

                if (TestDT != null)
                {
                    // An existing active ("A") DT blocks only dated schedules close in time. A
                    // null or "I" status passes, and any other non-null status returns -3.
                    if (TestDT.TTBDT_STATUS == "A")
                    {
                        if (pTimeTableSetMasterDate != null)
                        {
                            // The cutoff is the current moment plus one day. For example, at 10:00
                            // today a DT dated tomorrow at 00:00 is rejected, while one dated two
                            // days ahead is accepted.
                            if (pTimeTableSetMasterDate < DateTime.Now.AddDays(1))
                            {
                                prMessage = "Regra de data de atualização: Não pode ser atualizada quando se encontra nesta faixa de data.";
                                return -2; //Dont continue
                            }
                        }
                    }
                    else if (TestDT.TTBDT_STATUS != null && TestDT.TTBDT_STATUS != "I")
                    {
                        //Only allowed to delete/add if existing state is INCOMPLETE

                        prMessage = "Regra de validação: A escala já foi enviada ou processada. Não pode ser alterada.";
                        return -3; //Dont continue
                    }
                }
            }
            catch (LibraryException)
            {
                prMessage = "Erro Inesperado durante ProcessBusinessRulesTimeTable_Step2_CheckDT";
                return -5; //Dont continue
            }
            catch (Exception)
            {
                prMessage = "Erro ao processar as regras de negócios. A Escala não pode ser criada.";
                return -4; //Dont continue
            }

            return 0; //Everything was ok
        }

        /// <summary>
        /// Fills the caller's new TimeTableDT and adds it in the transaction. The schedule is keyed
        /// either by date or by the default period found from the day pattern. It returns 0 on
        /// success and -1 on failure, with a message.
        /// </summary>
        static int ProcessBusinessRulesTimeTable_Step3_CreateDT(

            //details
            Decimal pCurrentMT_TTBMT_ID,
            Decimal pCurrentMT_TP_ID,
            Int32 pVehicleID,
            DateTime? pTimeTableSetMasterDate,
            Int32 pTimeTableSetMasterDayPattern,
            Int32 pTimeTableSetMasterVehicle,
            Int32 pTimeTableSetMasterPeriodType,

            //out
            ref TimeTableDT prTimeTableDT,
            ref String prMessage,

            Framework.DataBase.Transaction pTransaction)
        {
            try
            {
                prTimeTableDT.TTBMT_ID = pCurrentMT_TTBMT_ID;
                prTimeTableDT.TP_ID = pCurrentMT_TP_ID;
                prTimeTableDT.TTBDT_STATUS = "A";
                prTimeTableDT.TTBDT_REGUSER = "IMPORTER";
                // VEHT_ID receives pVehicleID, which the caller fills from the header's
                // VehicleType; the vehicle itself goes to VEH_ID below.
                prTimeTableDT.VEHT_ID = pVehicleID;

                // On the dated path TTBDP_ID is left as the new object holds it, and that value is
                // what gets passed to UpdateAllTimeTableDT.
                if (pTimeTableSetMasterDate != null)
                {
                    prTimeTableDT.TTBDT_DATE = pTimeTableSetMasterDate.Value;
                }
                else
                {
                    TimeTableDefaultPeriods lDays = null;

                    try
                    {
                        lDays = new TimeTableDefaultPeriods(pTimeTableSetMasterDayPattern, true);

                        prTimeTableDT.TTBDP_ID = lDays.TTBDP_ID;
                    }
                    catch (LibraryException)
                    {
                        prMessage = "Erro ao recuperar os períodos padrão.";

                        return -1; //Dont continue
                    }
                }

                prTimeTableDT.VEH_ID = pTimeTableSetMasterVehicle;
                prTimeTableDT.TTPT_ID = pTimeTableSetMasterPeriodType;

                TimeTableMT lTMMaster = new TimeTableMT();
                // Runs before the new DT is added, inside the same transaction, using the same
                // master, provider, date and period values.
                lTMMaster.UpdateAllTimeTableDT(pCurrentMT_TTBMT_ID, pCurrentMT_TP_ID, pTimeTableSetMasterDate, prTimeTableDT.TTBDP_ID, pTransaction);

                // Add supplies the TTBDT_ID that steps 4 and 5 and the detail loop read from
                // lTmDT.
                prTimeTableDT.Add(pTransaction);
            }
            catch (Exception lEx)
            {
                prMessage = "Erro Desconhecido." + lEx.Message;

                return -1;
            }

            return 0; //Successfull
        }

        /// <summary>
        /// Links the driver to the new DT. It returns 0 on success and -1 when the driver is
        /// unknown, belongs to another provider or cannot be linked. A driver id of 0 skips the try
        /// body and falls through to -2, so a set without a driver stops here.
        /// </summary>
        static int ProcessBusinessRulesTimeTable_Step4_CreateDriver(

            //params
            Decimal pTimeTableSetMasterDriverID,
            Decimal pTMDT_TTBDT_ID,
            ref Personnel pDriver,
            ref TimeTableDTxPersonnel pDriverPersonnelDT,

            //outs
            ref String prMessage,

            Framework.DataBase.Transaction lTransaction,

            decimal pTransporProviderID)
        {
            try
            {
                if (pTimeTableSetMasterDriverID != 0)
                {
                    pDriver = new Personnel(pTimeTableSetMasterDriverID.ToString(), pTransporProviderID);

                    // The lookup already receives the provider, and this compare also rejects a
                    // person whose TP_ID differs from the set's provider.
                    if (pDriver.TP_ID != pTransporProviderID)
                    {
                        prMessage = "Motorista especificado não pertence a empresa especificada";
                        return -1;
                    }
                    else
                    {
                        //Add to TimeTableDTxPersonnel
                        pDriverPersonnelDT = new TimeTableDTxPersonnel();
                        pDriverPersonnelDT.PRS_ID = pDriver.PRS_ID;
                        pDriverPersonnelDT.TTBDT_ID = pTMDT_TTBDT_ID;
                        pDriverPersonnelDT.TTBDTPRS_STATUS = "A";

                        pDriverPersonnelDT.Add(lTransaction);
                        return 0;
                    }
                }
            }
            catch (Exception)
            {
                prMessage = "Motorista especificado não existe. A Escala não pode ser criada. Matrícula :" + pTimeTableSetMasterDriverID.ToString();
                return -1; //This will stop time table creation
            }

            prMessage = "Erro Inesperado durante ProcessBusinessRulesTimeTable_Step4_CreateDriver";
            return -2; //Dont continue
        }

        /// <summary>
        /// Same pattern as the driver step, but the fare collector is optional: an id of 0 returns
        /// 0 with no message. The link object is written back through pDriverPersonnelDT, replacing
        /// the driver's link in the caller's variable.
        /// </summary>
        static int ProcessBusinessRulesTimeTable_Step5_CreateFareCollector(

            //params
            Decimal pTimeTableSetMasterFareCollectorID,
            Decimal pTMDT_TTBDT_ID,
            ref Personnel pFareCollector,
            ref TimeTableDTxPersonnel pDriverPersonnelDT,

            //outs
            ref String prMessage,

            Framework.DataBase.Transaction lTransaction,

            decimal pTransporProviderID)
        {
            try
            {
                if (pTimeTableSetMasterFareCollectorID != 0)
                {
                    pFareCollector = new Personnel(pTimeTableSetMasterFareCollectorID.ToString(), pTransporProviderID);

                    if (pFareCollector.TP_ID != pTransporProviderID)
                    {
                        prMessage = "Cobrador especificado não pertence a empresa especificada. Matrícula :" + pTimeTableSetMasterFareCollectorID.ToString();
                        return -1;
                    }
                    else
                    {
                        //Add to TimeTableDTxPersonnel
                        pDriverPersonnelDT = new TimeTableDTxPersonnel();
                        pDriverPersonnelDT.PRS_ID = pFareCollector.PRS_ID;
                        pDriverPersonnelDT.TTBDT_ID = pTMDT_TTBDT_ID;
                        pDriverPersonnelDT.TTBDTPRS_STATUS = "A";

                        pDriverPersonnelDT.Add(lTransaction);

                        return 0;
                    }
                }

                return 0;
            }
            catch
            {
                prMessage = "Cobrador especificado não existe. A Escala não pode ser criada";
                return -1; //This will stop time table creation
            }
        }

        /// <summary>
        /// Checks the first function of each person only. The driver's must be 1 or 2; when it is
        /// 1, a collector with functions must have 3 or 2 as the first one. A driver with function
        /// 2 skips the collector check. No driver functions returns -5.
        /// </summary>
        static int ProcessBusinessRulesTimeTable_Step6_CheckPersonnelFunctions(
            IObject[] pDriverFunctions,
            IObject[] pFareCollectorFunctions,

            //details
            String pCurrentMT_TTBMT_EXTNBR,
            //out
            ref String prMessage)
        {
            if (pDriverFunctions.Length != 0)
            {
                //Motorista não é motorista nem Jr - Funções
                if (((PersonnelFunctions)pDriverFunctions[0]).PF_ID != 1 && ((PersonnelFunctions)pDriverFunctions[0]).PF_ID != 2)
                {
                    prMessage = "Personel especificado como motorista não é motorista!- Escala " + pCurrentMT_TTBMT_EXTNBR + ". A Escala não pode ser criada";
                    return -1; //Dont continue
                }

                //Motorista é motorista completo - Funções
                if (((PersonnelFunctions)pDriverFunctions[0]).PF_ID == 1)
                {
                    //Verify if DriverCollector is a collector
                    try
                    {
                        // A function-1 driver with no collector functions returns 0 early, without
                        // setting the "ok" message.
                        if (pFareCollectorFunctions.Length != 0)
                        {
                            if (((PersonnelFunctions)pFareCollectorFunctions[0]).PF_ID != 3 && ((PersonnelFunctions)pFareCollectorFunctions[0]).PF_ID != 2)
                            {
                                prMessage = "Personel especificado como Cobrador nao é cobrador nem motorista Jr. - Escala " +
                                                pCurrentMT_TTBMT_EXTNBR + ". A Escala não pode ser criada";
                                return -2; //Dont continue
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                    catch
                    {
                        prMessage = "Erro ao retornar os dados de motorista.";
                        return -4; //Dont continue
                    }
                }
            }
            else
            {
                prMessage = "Motorista nao especificado.- Escala " + pCurrentMT_TTBMT_EXTNBR + ". A Escala não pode ser criada";
                return -5;
            }

            prMessage = "Funções do motorista e do cobrador ok.";
            return 0;
        }

        /// <summary>
        /// This little bit of spaguetthi, compromises many concurrent
        /// business rules and is not TESTABLE.
        /// </summary>
        static List<string> ProcessBusinessRulesTimeTable(List<String> pLog, List<TimeTableSet> pTimeTableSets, String pHash, Int64 pSize, String pFileName)
        {
            #region HEADER
            // Processes each TimeTableSet in its own transaction through steps 1 to 6 and then its
            // itinerary details, committing per set. A negative step result skips the rest of that
            // set, and a failed detail rolls the set back. Other sets are unaffected, and the file
            // header is added without a transaction.
            TimeTableFile TTFLINE = new TimeTableFile();

            TimeTableMT lCurrentTTBMT = null;

            List<decimal> lTTBMT_IDs = new List<decimal>();

            Boolean lTotallyCreated = false;

            //start file header
            TTFLINE.TTF_HASH = pHash;
            TTFLINE.TTF_NAME = pFileName;
            TTFLINE.TTF_REGUSER = "IMPORTER";
            TTFLINE.TTF_SIZE = pSize;
            TTFLINE.TTF_STATUS = "A";
            TTFLINE.TTF_VERSION = 1;
            TTFLINE.TTF_TYPE = 1;
            TTFLINE.Add();
            #endregion

            // These two variables are shared by every step. The message is cleared before each
            // step so that a message left over from a previous step is not logged again.
            Int32 BusinressRulesResult = 0;
            String BusinessRulesMessage = "";

            foreach (TimeTableSet lSet in pTimeTableSets)
            {
                // A fresh transaction per set means one failing set cannot undo the sets already
                // committed before it.
                Transaction lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                //this is to have everything on the same case at description of master
                String MasterDesc = lSet.Master.Desc.ToUpper().Trim();

                // Step 1
                #region Step 1: HEADER MASTER
                BusinessRulesMessage = String.Empty; //Clear BR message

                // MasterDesc is the upper-cased, trimmed description, so Step 1's comparison sees
                // both sides in the same form.
                BusinressRulesResult = ProcessBusinessRulesTimeTable_Step1_GetMT
                    (lSet.Master.ExternalCode, lSet.Master.TransporProviderID, MasterDesc, ref lCurrentTTBMT, ref BusinessRulesMessage, lTransaction);

                // For steps 1 to 3 the message is logged whether or not the step failed, and
                // before the result is checked.
                if (BusinessRulesMessage != String.Empty)
                {
                    pLog.Add(BusinessRulesMessage);

                    AddToLogFile(TTFLINE.TTF_ID, lSet.Master.LineNumber, BusinessRulesMessage, lTransaction);
                }

                if (BusinressRulesResult < 0)
                {
                    //If the execution has stopped (negative), this means an internal/hard affair and the execution stops
                    continue; //Dont continue
                }
                else
                {
                    #region Catch up as succeed
                    // A result of 1 means the master already existed; in that case the "found"
                    // message is logged, and the detail loop may later remove it.
                    lTotallyCreated = (BusinressRulesResult == 0) ? false : true;

                    if (lTotallyCreated)
                        pLog.Add("A escala foi encontrada na base de dados. Os dados do detalhe serão incluídos na escala " + lSet.Master.ExternalCode.ToString());

                    lTTBMT_IDs.Add(lCurrentTTBMT.TTBMT_ID);
                    #endregion
                }
                #endregion

                // Step 2
                #region Step 2: CHECK DT IF DT IS IN ACCEPTABLE STATUS IT WILL BE LOST
                BusinessRulesMessage = String.Empty; //Clear BR message

                // A null DayPattern is passed as 0. Dated schedules do not use it.
                BusinressRulesResult = ProcessBusinessRulesTimeTable_Step2_CheckDT
                    ((lSet.Master.DayPattern == null ? 0 : lSet.Master.DayPattern.Value), lCurrentTTBMT.TTBMT_ID, lCurrentTTBMT.TP_ID, lSet.Master.Date, ref BusinessRulesMessage);

                // Any message from Step 2, which is set only on failure, goes to both logs before
                // the result check.
                if (BusinessRulesMessage != String.Empty)
                {
                    pLog.Add(BusinessRulesMessage);

                    AddToLogFile(TTFLINE.TTF_ID, lSet.Master.LineNumber, BusinessRulesMessage, lTransaction);
                }

                if (BusinressRulesResult < 0)
                {
                    //If the execution has stopped, this means an internal/hard affair and the execution stops
                    try
                    {
                        lTransaction.Rollback();
                        lTransaction = null;
                    }
                    catch
                    {
                    }
                    continue; //Dont continue
                }
                #endregion

                // Step 3
                #region Step 3: create dt
                BusinessRulesMessage = String.Empty; //Clear BR message

                TimeTableDT lTmDT = new TimeTableDT();

                // Null header values are passed as 0, and the step decides from the date whether
                // the period id is needed.
                BusinressRulesResult = ProcessBusinessRulesTimeTable_Step3_CreateDT
                    (lCurrentTTBMT.TTBMT_ID, lCurrentTTBMT.TP_ID,
                     (lSet.Master.VehicleType == null ? 0 : lSet.Master.VehicleType.Value),
                     lSet.Master.Date,
                     (lSet.Master.DayPattern == null ? 0 : lSet.Master.DayPattern.Value),
                     (lSet.Master.Vehicle == null ? 0 : lSet.Master.Vehicle.Value),
                     (lSet.Master.PeriodType == null ? 0 : lSet.Master.PeriodType.Value),
                     ref lTmDT,
                     ref BusinessRulesMessage,
                     lTransaction);

                if (BusinessRulesMessage != String.Empty)
                {
                    pLog.Add(BusinessRulesMessage);

                    AddToLogFile(TTFLINE.TTF_ID, lSet.Master.LineNumber, BusinessRulesMessage, lTransaction);
                }

                if (BusinressRulesResult < 0)
                {
                    //If the execution has stopped, this means an internal/hard affair and the execution stops
                    try
                    {
                        lTransaction.Rollback();
                        lTransaction = null;
                    }
                    catch
                    {
                    }
                    continue; //Dont continue
                }
                #endregion

                // Step 4
                #region Step 4: create driver personel
                BusinessRulesMessage = String.Empty; //Clear BR message

                TimeTableDTxPersonnel lDriverPersonnelDT = new TimeTableDTxPersonnel();

                Personnel lDriver = new Personnel();
                // An empty DriverID becomes 0, which Step 4 turns into -2 and so ends the set.
                BusinressRulesResult = ProcessBusinessRulesTimeTable_Step4_CreateDriver
                    ((lSet.Master.DriverID.Length != 0) ? Convert.ToInt32(lSet.Master.DriverID) : 0, lTmDT.TTBDT_ID,
                    ref lDriver, ref lDriverPersonnelDT, ref BusinessRulesMessage, lTransaction, lSet.Master.TransporProviderID);

                // From step 4 onward the message is logged only on failure, after the rollback.
                if (BusinressRulesResult < 0)
                {
                    //If the execution has stopped, this means an internal/hard affair and the execution stops
                    try
                    {
                        lTransaction.Rollback();
                        lTransaction = null;
                        if (BusinessRulesMessage != String.Empty)
                        {
                            pLog.Add(BusinessRulesMessage);

                            AddToLogFile(TTFLINE.TTF_ID, lSet.Master.LineNumber, BusinessRulesMessage, lTransaction);
                        }
                    }
                    catch
                    {
                    }
                    continue; //Dont continue
                }
                #endregion

                // Step 5
                #region Step 5: create fare collector personel
                BusinessRulesMessage = String.Empty; //Clear BR message

                Personnel lFareCollector = new Personnel();

                // An empty FareCollectorID becomes 0, which Step 5 accepts with no link added.
                BusinressRulesResult = ProcessBusinessRulesTimeTable_Step5_CreateFareCollector
                    ((lSet.Master.FareCollectorID.Length != 0) ? Convert.ToInt32(lSet.Master.FareCollectorID) : 0, lTmDT.TTBDT_ID,
                    ref lFareCollector, ref lDriverPersonnelDT, ref BusinessRulesMessage, lTransaction, lSet.Master.TransporProviderID);

                if (BusinressRulesResult < 0)
                {
                    //If the execution has stopped, this means an internal/hard affair and the execution stops
                    try
                    {
                        lTransaction.Rollback();
                        lTransaction = null;
                        if (BusinessRulesMessage != String.Empty)
                        {
                            pLog.Add(BusinessRulesMessage);

                            AddToLogFile(TTFLINE.TTF_ID, lSet.Master.LineNumber, BusinessRulesMessage, lTransaction);
                        }
                    }
                    catch
                    {
                    }
                    continue; //Dont continue
                }
                #endregion

                // Step 6 // IMPORTANT
                // This part, is presented here to exemplify how easy is to add new rules to this flow
                #region Check correctly functions of personnel
                BusinessRulesMessage = String.Empty; //Clear BR message

                // Receives the Personnel objects filled by steps 4 and 5; when no collector was
                // given, the blank Personnel created above is passed.
                BusinressRulesResult = ProcessBusinessRulesTimeTable_Step6_CheckPersonnelFunctions(lDriver.personnelFunctions, lFareCollector.personnelFunctions, lCurrentTTBMT.TTBMT_EXTNBR.ToString(),
                    ref BusinessRulesMessage);

                if (BusinressRulesResult < 0)
                {
                    //If the execution has stopped, this means an internal/hard affair and the execution stops
                    try
                    {
                        lTransaction.Rollback();
                        lTransaction = null;
                        if (BusinessRulesMessage != String.Empty)
                        {
                            pLog.Add(BusinessRulesMessage);

                            AddToLogFile(TTFLINE.TTF_ID, lSet.Master.LineNumber, BusinessRulesMessage, lTransaction);
                        }
                    }
                    catch
                    {
                    }
                    continue; //Dont continue
                }
                #endregion

                //create the details
                #region Create Details
                Int32 SequenceOrder = 1;
                // Both counters start at 1 and advance together only after a detail is added
                // successfully, so the third detail that goes in gets 3 for both.
                Int32 SequenceNumber = 1;

                foreach (TimeTableImportFile.ImportLine.TimeTableItineraryLine lDetail in lSet.Details)
                {
                    Itinerary lItinerarySearch = null;

                    try
                    {
                        // Looks up the itinerary under the set's provider. A LibraryException
                        // skips to the outer catch, which reports it as a missing itinerary and
                        // abandons the set.
                        lItinerarySearch = new Itinerary(lDetail.ItineraryID, lSet.Master.TransporProviderID);
                        try
                        {
                            TimeTableDTxItinerary lNewTMITI = new TimeTableDTxItinerary();

                            lNewTMITI.ITI_ID = lItinerarySearch.ITI_ID;
                            lNewTMITI.TTBDT_ID = lTmDT.TTBDT_ID;
                            // Time strings are read as HHmm on today's date. For example, "0735"
                            // becomes 07:35:00 today; a string shorter than four characters throws
                            // and is handled by the inner catch.
                            lNewTMITI.TTBDTITI_PROGTIME = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt32(lDetail.Time.Substring(0, 2)), Convert.ToInt32(lDetail.Time.Substring(2, 2)), 0);
                            lNewTMITI.TTBDTITI_STATUS = "A";
                            lNewTMITI.TTBDTITI_PROGENDTIME = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, Convert.ToInt32(lDetail.ExpectedTime.Substring(0, 2)), Convert.ToInt32(lDetail.ExpectedTime.Substring(2, 2)), 0);
                            lNewTMITI.GC_ID = lDetail.Condition;
                            if (lDetail.Tolerance != null) lNewTMITI.TTBDTITI_TOLERANCETIME = Convert.ToInt32(lDetail.Tolerance);
                            if (lDetail.PreTolerance != null) lNewTMITI.TTBDTITI_PRETOLERANCETIME = Convert.ToInt32(lDetail.PreTolerance);
                            lNewTMITI.TTBDTITI_VALSEQUENCE = SequenceOrder;
                            lNewTMITI.TTBDTITI_SEQNBR = SequenceNumber;
                            if (lDetail.StartLineDirection != null) lNewTMITI.LDR_ID_START = lDetail.StartLineDirection.Value;
                            if (lDetail.EndLineDirection != null) lNewTMITI.LDR_ID_END = lDetail.EndLineDirection.Value;

                            if (lDetail.LineNumber != null)
                            {
                                SelectCommand slct = new SelectCommand(SELECT_LINEDETAILS);

                                slct.Fields.Add("LD_EXTCODE", lDetail.LineNumber.ToString());
                                slct.Fields.Add("LD_STATUS", 'A');

                                // This lookup runs on a separate database connection, not inside
                                // the set's transaction.
                                Decimal lLD_ID = Convert.ToDecimal(slct.ReturnScalar(DataBase.Instance.CreateDatabase()));

                                lNewTMITI.LD_ID = lLD_ID;
                            }

                            if (lDetail.StartValidatorStatus != null) lNewTMITI.VS_ID_START = lDetail.StartValidatorStatus.Value;
                            if (lDetail.EndValidadorStatus != null) lNewTMITI.VS_ID_END = lDetail.EndValidadorStatus.Value;

                            lNewTMITI.Add(lTransaction);
                            ++SequenceOrder;
                            ++SequenceNumber;
                        }
                        catch (Exception lEx)
                        {
                            //Done, if we should terminate or something
                            AddToLogFile(TTFLINE.TTF_ID, ((lDetail.LineNumber == null) ? 0 : lDetail.LineNumber.Value),
                                        "Falha ao inserir o itinerario da Escala " + lSet.Master.ExternalCode.ToString() + lEx.Message, lTransaction);

                            pLog.Add("Falha ao inserir o itinerario da Escala " + lSet.Master.ExternalCode.ToString() + lEx.Message);

                            //Rollback
                            try
                            {
                                // Rolls back everything written for this set: the master update or
                                // creation, the DT, the personnel links and the details added so
                                // far.
                                lTransaction.Rollback();
                                lTransaction = null;
                            }
                            catch
                            {
                            }

                            //Remove
                            pLog.Remove(String.Format("Escala {0} - {1} da empresa {2} criada.",
                                                        lSet.Master.ExternalCode, lSet.Master.Desc,
                                                        lCurrentTTBMT.TP_ID));
                            // List.Remove drops only the first exact match, if any, so the
                            // returned log does not report as created or found a set that was
                            // rolled back.
                            pLog.Remove("A escala foi encontrada na base de dados. Os dados do detalhe serão incluídos na escala " + lSet.Master.ExternalCode.ToString());

                            // Stops at the first bad detail; the remaining details of this set are
                            // not attempted.
                            break;
                        }
                    }
                    catch (LibraryException)
                    {
                        //Done, if we should terminate or something
                        AddToLogFile(TTFLINE.TTF_ID,
                                        lDetail.LineNumber == null ? 0 : lDetail.LineNumber.Value,
                                        "Itinerario " + lDetail.ItineraryID + " não existe", lTransaction);

                        pLog.Add("Itinerario " + lDetail.ItineraryID + " não existe");

                        //Rollback
                        try
                        {
                            lTransaction.Rollback();
                            lTransaction = null;
                        }
                        catch
                        {
                        }

                        //Remove
                        pLog.Remove(String.Format("Escala {0} - {1} da empresa {2} criada.",
                                                        lSet.Master.ExternalCode, lSet.Master.Desc,
                                                        lCurrentTTBMT.TP_ID));
                        pLog.Remove("A escala foi encontrada na base de dados. Os dados do detalhe serão incluídos na escala " + lSet.Master.ExternalCode.ToString());

                        // Same outcome as a failed insert: the set's work is discarded and the
                        // loop moves on to the next set.
                        break;
                    }
                }
                #endregion

                try
                {
                    // After a detail failure lTransaction is already null, so this call throws and
                    // the empty catch absorbs it; otherwise it commits the set.
                    lTransaction.Commit();
                    lTransaction = null;
                }
                catch
                {
                }
            }
            // Added once, after all sets, whatever their individual outcomes were.
            pLog.Add("Importação concluída");

            return pLog;
        }

        /// <summary>
        /// Adiciona no arquivo alguma linha de log
        /// </summary>
        /// <param name="pTtf_id">TTF id de cabeçalho</param>
        /// <param name="pLinenumber">numero da linha</param>
        /// <param name="pMessage">Mensagem de erro/log</param>
        /// <param name="pTransaction">Transação atual</param>
        static void AddToLogFile(Decimal pTtf_id, Int32 pLinenumber, String pMessage, Framework.DataBase.Transaction pTransaction)
        {
            // Every record written here gets status "A", including failure messages, unlike the
            // itinerary path, which marks failures "E".
            TimeTableFileLine lTtfl = new TimeTableFileLine();
            lTtfl.TTF_ID = pTtf_id;
            lTtfl.TTFL_LINENUMBER = pLinenumber;
            lTtfl.TTFL_STATUS = "A";
            lTtfl.TTFL_DESC = pMessage;
            lTtfl.Add(pTransaction);
        }
        #endregion
    }
}
