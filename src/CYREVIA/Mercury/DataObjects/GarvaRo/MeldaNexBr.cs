/*
 * Holds fixed configuration key names, field definitions and lookup lists, and computes the next
 * run time of a scheduled process. String constants hold key names and are exposed by read-only
 * properties that return the key text itself. Static DataField objects describe named fields with
 * their data types, and ObjectMeldaNex values pair a periodicity id with a Portuguese label.
 * CaculateDateNextProcess combines a reference time, a periodicity id, a count and a time of day
 * into the next run time, and uses ReturnSchedulePeriodicityList to validate the id. All state is
 * static and set when the type loads; nothing in this class changes it afterwards.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.DataObjects;

namespace CYREVIA.Mercury.DataObjects.GarvaRo
{
    public static class MeldaNexBr
    {
        #region Atributos
        /// <summary>
        /// Configuration key names. Each constant's value is its own name without the leading
        /// underscore, and the matching g-prefixed property below returns it unchanged.
        /// </summary>
        private const string _PrefixFile = "PrefixFile";

        private const string _ExtensionFile = "ExtensionFile";

        private const string _RegisterFileName = "RegisterFileName";

        private const string _Enable = "Enable";

        private const string _LastProcess = "LastProcess";

        private const string _SchedulePeriodicity = "SchedulePeriodicity";

        private const string _ScheduleParameter = "ScheduleParameter";

        private const string _ScheduleTime = "ScheduleTime";

        private const string _FileFilterUser = "FileFilterUser";

        private const string _InputFolder = "InputFolder";

        private const string _OutputFolder = "OutputFolder";

        private const string _MaxQtyExport = "MaxQtyExport";

        private const string _PendingProcessFolder = "PendingProcessFolder";

        private const string _DoneProcessFolder = "DoneProcessFolder";

        private const string _ErrorProcessFolder = "ErrorProcessFolder";

        private const string _HLRIdSale = "HLRIdSale";

        private const string _HLRIdPermanentSale = "HLRIdPermanentSale";

        private const string _ProviderIdZalriTro = "ProviderIdZalriTro";

        private const string _CancellationForTechnicalProblems = "CancellationForTechnicalProblems";

        private const string _CancellationForSpontaneous = "CancellationForSpontaneous";

        private const string _CancellationForClone = "CancellationForClone";

        private const string _CancellationForIssuer = "CancellationForIssuer";

        private const string _CancellationForDeath = "CancellationForDeath";

        private const string _CancellationForLoss = "CancellationForLoss";

        /// <summary>
        /// Periodicity options built with ids "1" to "9" as strings, in the order declared, each
        /// with a display label.
        /// </summary>
        private static ObjectMeldaNex _Hours = new ObjectMeldaNex("1", "Hora(s)");

        private static ObjectMeldaNex _Days = new ObjectMeldaNex("2", "Dia(s)");

        private static ObjectMeldaNex _Wekely = new ObjectMeldaNex("3", "Semana(s)");

        private static ObjectMeldaNex _Fortnightly = new ObjectMeldaNex("4", "Quinzena(s)");

        private static ObjectMeldaNex _Months = new ObjectMeldaNex("5", "Mes(es)");

        private static ObjectMeldaNex _Bimester = new ObjectMeldaNex("6", "Bimestre(s)");

        private static ObjectMeldaNex _Quarter = new ObjectMeldaNex("7", "Trimestre(s)");

        private static ObjectMeldaNex _Trimeter = new ObjectMeldaNex("8", "Quadimestre(s)");

        private static ObjectMeldaNex _Semester = new ObjectMeldaNex("9", "Semestre(s)");

        /// <summary>
        /// Field definitions, each pairing a field name with its DataFieldType. The
        /// underscore-prefixed properties below expose these same static instances, so every caller
        /// gets the same object.
        /// </summary>
        private static DataField gRegisterType = new DataField("RegisterType", DataFieldType.String);

        private static DataField gERCM_ID = new DataField("ERCM_ID", DataFieldType.Number);

        private static DataField gSIGNATURE = new DataField("SIGNATURE", DataFieldType.String);

        private static DataField gREC_STATUS = new DataField("REC_STATUS", DataFieldType.String);

        private static DataField gREC_DATE = new DataField("REC_DATE", DataFieldType.Number);

        private static DataField gERJT_ID = new DataField("ERJT_ID", DataFieldType.String);

        private static DataField gUSR_DOCNUMBER_CPF = new DataField("USR_DOCNUMBER_CPF", DataFieldType.Number);

        private static DataField gUSR_DOCNUMBER_RG = new DataField("USR_DOCNUMBER_RG", DataFieldType.String);

        private static DataField gSOLICITATION_DATE = new DataField("SOLICITATION_DATE", DataFieldType.Date);

        private static DataField gACTION = new DataField("ACTION", DataFieldType.String);

        private static DataField gHLR_EXTCODE = new DataField("HLR_EXTCODE", DataFieldType.Number);
        #endregion

        #region Propriedades
        /// <summary>
        /// Each property returns its constant's text, so gEnable returns "Enable".
        /// </summary>
        public static string gPrefixFile
        {
            get { return _PrefixFile; }
        }

        public static string gExtensionFile
        {
            get { return _ExtensionFile; }
        }

        public static string gRegisterFileName
        {
            get { return _RegisterFileName; }
        }

        public static string gEnable
        {
            get { return _Enable; }
        }

        public static string gLastProcess
        {
            get { return _LastProcess; }
        }

        public static string gSchedulePeriodicity
        {
            get { return _SchedulePeriodicity; }
        }

        public static string gScheduleParameter
        {
            get { return _ScheduleParameter; }
        }

        public static string gScheduleTime
        {
            get { return _ScheduleTime; }
        }

        public static string gFileFilterUser
        {
            get { return _FileFilterUser; }
        }

        public static string gInputFolder
        {
            get { return _InputFolder; }
        }

        public static string gOutputFolder
        {
            get { return _OutputFolder; }
        }

        public static string gMaxQtyExport
        {
            get { return _MaxQtyExport; }
        }

        public static string gPendingProcessFolder
        {
            get { return _PendingProcessFolder; }
        }

        public static string gDoneProcessFolder
        {
            get { return _DoneProcessFolder; }
        }

        public static string gErrorProcessFolder
        {
            get { return _ErrorProcessFolder; }
        }

        public static string gHLRIdSale
        {
            get { return _HLRIdSale; }
        }

        public static string gHLRIdPermanentSale
        {
            get { return _HLRIdPermanentSale; }
        }

        public static string gProviderIdZalriTro
        {
            get { return _ProviderIdZalriTro; }
        }

        public static string gCancellationForTechnicalProblems
        {
            get { return _CancellationForTechnicalProblems; }
        }

        public static string gCancellationForSpontaneous
        {
            get { return _CancellationForSpontaneous; }
        }

        public static string gCancellationForClone
        {
            get { return _CancellationForClone; }
        }

        public static string gCancellationForIssuer
        {
            get { return _CancellationForIssuer; }
        }

        public static string gCancellationForDeath
        {
            get { return _CancellationForDeath; }
        }

        public static string gCancellationForLoss
        {
            get { return _CancellationForLoss; }
        }

        /// <summary>
        /// These return the shared DataField instances declared above; for example,
        /// _USR_DOCNUMBER_CPF returns the field named USR_DOCNUMBER_CPF, typed as Number.
        /// </summary>
        public static DataField _RegisterType
        {
            get { return gRegisterType; }
        }

        public static DataField _ERCM_ID
        {
            get { return gERCM_ID; }
        }

        public static DataField _SIGNATURE
        {
            get { return gSIGNATURE; }
        }

        public static DataField _REC_STATUS
        {
            get { return gREC_STATUS; }
        }

        public static DataField _REC_DATE
        {
            get { return gREC_DATE; }
        }

        public static DataField _ERJT_ID
        {
            get { return gERJT_ID; }
        }

        public static DataField _USR_DOCNUMBER_CPF
        {
            get { return gUSR_DOCNUMBER_CPF; }
        }

        public static DataField _USR_DOCNUMBER_RG
        {
            get { return gUSR_DOCNUMBER_RG; }
        }

        public static DataField _SOLICITATION_DATE
        {
            get { return gSOLICITATION_DATE; }
        }

        public static DataField _ACTION
        {
            get { return gACTION; }
        }

        public static DataField _HLR_EXTCODE
        {
            get { return gHLR_EXTCODE; }
        }
        #endregion        

        #region Metodos
        /// <summary>
        /// Builds a new list on each call, but its elements are the shared static options. It holds
        /// only hours, days, weeks, fortnights and months, which are ids "1" to "5", so these are
        /// the only ids CaculateDateNextProcess accepts.
        /// </summary>
        public static List<ObjectMeldaNex> ReturnSchedulePeriodicityList()
        {
            return new List<ObjectMeldaNex>() { _Hours, _Days, _Wekely, _Fortnightly, _Months };
        }
        #endregion

        private static List<string> _SectionList = new List<string>() {"UserExport", "ImportQualificationUser", "ImportDeniedUser",
                                                                       "ImportOperation", "ExternalCardExport", "CardTemplateExport",
                                                                       "ImportReturnCard", "RejectExportOperation", "RejectExportInternalNumber",
                                                                       "RejectImportExternalCard","RejectExportDenied"};
        /// <summary>
        /// Returns the same list instance every time, so an item one caller adds or removes is seen
        /// by all later callers.
        /// </summary>
        public static List<string> gSessionList
        {
            get{ return _SectionList; }
        }

        private static List<string> _ListTypeFile = new List<string>() { "Desconhecido", "Operação", "Numero Interno", "Rejeição Numero Externo", "Qualificação", "Negado" };
        
        /// <summary>
        /// Shared list instance, like gSessionList.
        /// </summary>
        public static List<string> gListTypeFile
        {
            get { return _ListTypeFile; }
        }

        /// <summary>
        /// Every periodicity except hours keeps the calendar date of pDateTime, sets its time of
        /// day to pTime, then adds pParameter units. Hours ignores pTime. Parse failures are
        /// rethrown as a plain Exception with a Portuguese message that includes the bad input.
        /// </summary>
        public static DateTime CaculateDateNextProcess(DateTime pDateTime, string pPeriodicityId, string pParameter, string pTime) 
        {
            DateTime lDateTimeNextProcess;
            try
            {
                // pTime must be "HH:mm" in 24-hour form, such as "08:30". With a null provider,
                // both ToString and ParseExact use the current culture, so the date separator
                // written matches the one expected. A value with seconds, such as "08:30:00",
                // fails and is reported below.
                lDateTimeNextProcess = DateTime.ParseExact(pDateTime.ToString("dd/MM/yyyy") + " " + pTime, "dd/MM/yyyy HH:mm", null);
            }
            catch (Exception ex)
            {
                throw new Exception("Erro na converção da data: " + pDateTime.ToString("dd/MM/yyyy") + " " + pTime + ". [" + ex.Message + "]");
            }            
            
            // Find compares gId with pPeriodicityId as strings, so "01" or " 1" do not match. An
            // unknown id throws before pParameter is read.
            ObjectMeldaNex lObjectMeldaNex = ReturnSchedulePeriodicityList().Find(o => o.gId == pPeriodicityId);
            if (lObjectMeldaNex == null)
            {
                throw new Exception("Parametro SchedulePeriodicity não definido: " + pPeriodicityId + ".");
            }            

            try 
            {
                // The found option is one of the static instances, so these reference comparisons
                // select the branch for its periodicity.
                if (lObjectMeldaNex == _Hours)
                {
                    // Hours start from pDateTime truncated to the whole hour, not from pTime. For
                    // example, 14:37 with pParameter "2" gives 16:00 the same day. A fraction
                    // written in the current culture's format, meaning half an hour, gives 14:30,
                    // because Double.Parse accepts fractions.
                    lDateTimeNextProcess = DateTime.ParseExact(pDateTime.ToString("dd/MM/yyyy HH"), "dd/MM/yyyy HH", null);
                    lDateTimeNextProcess = lDateTimeNextProcess.AddHours(Double.Parse(pParameter));
                }
                else if (lObjectMeldaNex == _Days)
                {
                    // Days take pTime on pDateTime's date and add the count. For example, pTime
                    // "08:30" with pParameter "1" gives 08:30 the next day.
                    lDateTimeNextProcess = lDateTimeNextProcess.AddDays(Double.Parse(pParameter));
                }
                else if (lObjectMeldaNex == _Wekely)
                {
                    // A week counts as 7 days, so "2" adds 14 days.
                    lDateTimeNextProcess = lDateTimeNextProcess.AddDays(Double.Parse(pParameter) * 7);
                }
                else if (lObjectMeldaNex == _Fortnightly)
                {
                    // A fortnight is a fixed 15 days, not half a month, so "2" adds 30 days.
                    lDateTimeNextProcess = lDateTimeNextProcess.AddDays(Double.Parse(pParameter) * 15);
                }
                else if (lObjectMeldaNex == _Months)
                {
                    // Months use Int32.Parse, so a fractional count throws here. AddMonths clamps
                    // the day to the target month's length, so the 31st plus one month lands on
                    // the 30th of a 30-day month.
                    lDateTimeNextProcess = lDateTimeNextProcess.AddMonths(Int32.Parse(pParameter));
                }
                else if (lObjectMeldaNex == _Bimester)
                {
                    lDateTimeNextProcess = lDateTimeNextProcess.AddMonths(Int32.Parse(pParameter) * 2);
                }
                else if (lObjectMeldaNex == _Quarter)
                {
                    lDateTimeNextProcess = lDateTimeNextProcess.AddMonths(Int32.Parse(pParameter) * 3);
                }
                else if (lObjectMeldaNex == _Trimeter)
                {
                    lDateTimeNextProcess = lDateTimeNextProcess.AddMonths(Int32.Parse(pParameter) * 4);
                }
                else if (lObjectMeldaNex == _Semester)
                {
                    lDateTimeNextProcess = lDateTimeNextProcess.AddMonths(Int32.Parse(pParameter) * 6);
                }
            }
            catch (Exception ex) 
            {
                // Any failure from the branches is rethrown with the parameter text and the inner
                // message. This includes a parse error, or a result outside the DateTime range
                // thrown by AddHours, AddDays or AddMonths.
                throw new Exception("Erro na converção do parametro ScheduleParameter: " + pParameter + ". [" + ex.Message + "]"); 
            }            

            return lDateTimeNextProcess;
        }
    }
}
