/*
 * Keeps a per-unit calendar of bookable hour slots in DATASCHEDULEDHOURS, filling it from the
 * unit's template and reporting free places. ReturnScheduledHours first inserts slot rows for
 * template hours a day lacks, through BuildCalendaToDate. It then reads the whole window back and
 * pivots it into one row per hour and one column per day. The other methods work on single slots:
 * they resolve an hour text to its SHO_ID, find the slot for a day and unit, and change its booked
 * count or the users linked to it in DATASCHEDHOURSXPREUSERS. Each call gets a new database object
 * from DataBase.Instance.CreateDatabase, and the static methods share no state besides the SQL
 * constants.
 */
using System;
using System.Data;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library;
using CYREVIA.Mercury.Utility;
using System.Globalization;
 
namespace CYREVIA.Mercury.Library.Class
{
    public class DataScheduledHours
    {

        /// <summary>
        /// Template hours of a unit with each hour's text, SHO_ID and maximum places (TSH_QTMAX);
        /// both BuildCalendaToDate overloads read exactly these columns.
        /// </summary>
        private const string QUERYTEMPLATEXSCHEDULEDHOURS =
          "SELECT " +
          "SHO_HOUR, SCHEDULEDHOURS.SHO_ID, UT_ID, TSH_QTMAX " +
          "FROM TEMPLATEXSCHEDULEDHOURS " +
          "JOIN SCHEDULEDHOURS ON TEMPLATEXSCHEDULEDHOURS.SHO_ID = SCHEDULEDHOURS.SHO_ID " +
          "WHERE UT_ID = >>UT_ID";

        /// <summary>
        /// Slot rows already present for a unit within one day's range; ReturnScheduledHours
        /// compares their count and SHO_IDs with the template.
        /// </summary>
        private const string QUERYDATASCHEDULEDHOURS =
            "SELECT " +
            "SCHEDULEDHOURS.SHO_ID, SHO_HOUR " +
            "FROM DATASCHEDULEDHOURS " +
            "JOIN SCHEDULEDHOURS ON DATASCHEDULEDHOURS.SHO_ID = SCHEDULEDHOURS.SHO_ID " +
            "WHERE DSH_DATE between >>DSH_DATE1 and >>DSH_DATE2 AND DATASCHEDULEDHOURS.UT_ID = >>UT_ID";

        /// <summary>
        /// Slot rows for the whole window, ordered by SHO_ID and then date; the pivot loop in
        /// ReturnScheduledHours relies on this order so each hour's rows arrive together and with
        /// rising dates.
        /// </summary>
        private const string QUERYDATASCHEDULEDHOURSDATA =
            "SELECT " +
            "DATASCHEDULEDHOURS.DSH_ID, " +
            "DATASCHEDULEDHOURS.DSH_DATE, " +
            "DATASCHEDULEDHOURS.SHO_ID, " +
            "DATASCHEDULEDHOURS.DSH_QTMAX, " +
            "DATASCHEDULEDHOURS.DSH_QTCAD, " +
            "SH.SHO_HOUR " +
            "FROM DATASCHEDULEDHOURS " +
            " JOIN SCHEDULEDHOURS SH ON DATASCHEDULEDHOURS.SHO_ID = SH.SHO_ID " +
            "WHERE " +
            "DATASCHEDULEDHOURS.UT_ID = >>UT_ID AND " +
            "DATASCHEDULEDHOURS.DSH_DATE >= >>DSH_DATE1 AND " +
            "DATASCHEDULEDHOURS.DSH_DATE <= >>DSH_DATE2 " +
            "ORDER BY DATASCHEDULEDHOURS.SHO_ID, DSH_DATE";

        /// <summary>
        /// Resolves an hour text to its SHO_ID; the query text is the same as
        /// QUERYSCHEDULEDHOURSDATA.
        /// </summary>
        private const string QUERYSCHEDULEDHOURS = 
            "SELECT SHO_ID FROM " +
             "SCHEDULEDHOURS WHERE SHO_HOUR = >>SHO_HOUR";

        /// <summary>
        /// Slot id for one hour, unit and day range, which AddUserToHour uses to attach a user to
        /// that slot.
        /// </summary>
        private const string QUERYDATASCHEDULEDHOURSDATA2 = 
            "SELECT DSH_ID FROM DATASCHEDULEDHOURS " +
            "WHERE SHO_ID = >>SHO_ID AND DSH_DATE BETWEEN >>DSH_DATE_INIT AND >>DSH_DATE_END AND UT_ID=>>UT_ID";

        /// <summary>
        /// Slot ids a user is linked to; the inner join keeps only links whose slot row still
        /// exists.
        /// </summary>
        private const string QUERYDATASCHEDHOURSXPREUSERS =
            "SELECT DATASCHEDHOURSXPREUSERS.DSH_ID FROM DATASCHEDHOURSXPREUSERS " +
            "JOIN DATASCHEDULEDHOURS ON DATASCHEDHOURSXPREUSERS.DSH_ID = DATASCHEDULEDHOURS.DSH_ID " +
            "WHERE PIU_ID = >>PIU_ID";

        private const string QUERYSCHEDULEDHOURSDATA = 
            "SELECT SHO_ID FROM SCHEDULEDHOURS WHERE SHO_HOUR = >>SHO_HOUR ";

        /// <summary>
        /// Capacity and booked count of one hour's slot for a unit and day range.
        /// </summary>
        private const string QUERYDATASCHEDULEDHOURS2 =
            "SELECT DSH_QTMAX,DSH_QTCAD FROM DATASCHEDULEDHOURS WHERE SHO_ID = >>SHO_ID AND DSH_DATE BETWEEN >>DATA1 AND >>DATA2  AND UT_ID=>>UT_ID";


        public static DataTable ReturnScheduledHours(decimal UT_ID)
        {
            //resgata o número de dias suportados pela agenda.
            int CALENDAR_DAYS = Convert.ToInt32(Settings.ReturnSPValue("CALENDAR_DAYS_" + UT_ID, "VTWEB"));

            //consulta os horários referente ao template
            SelectCommand qTemplate = new SelectCommand(QUERYTEMPLATEXSCHEDULEDHOURS);
            qTemplate.Fields.Add("UT_ID", UT_ID);
            DataTable dtTemplate = qTemplate.ReturnData(DataBase.Instance.CreateDatabase());

            // Day i runs from 0 (today) to CALENDAR_DAYS - 1; for each day the existing slots are
            // compared with the template and only missing hours are inserted.
            for (int i = 0; i < CALENDAR_DAYS; i++)
            {
                // The round trip through the short date string drops the time of day, so DATE1 is
                // midnight and DATE2 is 23:59:59 of the same day; both format and parse use the
                // current culture.
                DateTime DATE1 = Convert.ToDateTime(DateTime.Now.AddDays(i).ToShortDateString());
                DateTime DATE2 = DATE1.AddHours(23).AddMinutes(59).AddSeconds(59);
           
                SelectCommand qData = new SelectCommand(QUERYDATASCHEDULEDHOURS);
                qData.Fields.Add("DSH_DATE1", DATE1);
                qData.Fields.Add("DSH_DATE2", DATE2);
                qData.Fields.Add("UT_ID", UT_ID);

                DataTable dtData = qData.ReturnData(DataBase.Instance.CreateDatabase());

                // A day without any slot gets the whole template. The inserted DSH_DATE is
                // DateTime.Now plus i days, so it carries the current time of day, which still
                // falls inside DATE1..DATE2.
                if (dtData.Rows.Count == 0)
                {
                    BuildCalendaToDate(DateTime.Now.AddDays(i), UT_ID, dtTemplate);
                    GC.Collect();
                }
                else
                {
                    // When the counts match, the day is left alone even if the SHO_IDs differ.
                    // Otherwise the template is copied and hours already present are removed,
                    // walking backwards so RemoveAt does not shift rows not yet checked. Example:
                    // template SHO_IDs 1, 2, 3 and existing slots 1, 3 leave only 2 to insert.
                    if (!(dtData.Rows.Count == dtTemplate.Rows.Count))
                    {
                        DataTable result = dtTemplate.Copy();

                        for (int iCount = result.Rows.Count - 1; iCount >= 0; iCount--)
                        {
                            // The SHO_ID is pasted into the filter text, so it has to be numeric
                            // for DataTable.Select to parse the expression.
                            if (dtData.Select("SHO_ID = " + result.Rows[iCount]["SHO_ID"]).Length > 0)
                                result.Rows.RemoveAt(iCount);
                        }

                        BuildCalendaToDate(DateTime.Now.AddDays(i), UT_ID, result);
                        GC.Collect();
                    }
                }
            }

            //Preenche datatable de resultado final
            SelectCommand qData2 = new SelectCommand(QUERYDATASCHEDULEDHOURSDATA);
            qData2.Fields.Add("UT_ID", UT_ID);
            // The window starts at today's midnight but ends at the current time on the last day,
            // not at that day's 23:59:59.
            qData2.Fields.Add("DSH_DATE1", Convert.ToDateTime(DateTime.Now.ToShortDateString()));
            qData2.Fields.Add("DSH_DATE2", DateTime.Now.AddDays(CALENDAR_DAYS-1));
            DataTable dtData2 = qData2.ReturnData(DataBase.Instance.CreateDatabase());

            // Result layout: column 0 holds a DSH_ID, column 1 the hour text, and columns 2 onward
            // one per day starting today, headed dd/MM/yyyy. Example: CALENDAR_DAYS = 3 gives five
            // columns, matching the CALENDAR_DAYS + 2 slots of odados.
            DataTable DTRESULT = new DataTable();
            DTRESULT.Columns.Add("DSH_ID");
            DTRESULT.Columns.Add("Horário");

            DateTime data = DateTime.Now;


            for (int i = 0; i < CALENDAR_DAYS; ++i)
            {
                DTRESULT.Columns.Add(data.AddDays(i).ToString("dd/MM/yyyy"));
            }



            object[] odados = new object[CALENDAR_DAYS + 2];

            string hora = string.Empty;
            data = DateTime.Now;
            int indexdata = 0;
            bool firstRow = true;

            // Rows are grouped into one output row per run of equal SHO_HOUR values. When the hour
            // changes, the finished array is written with its hour and a new array starts with the
            // day offset reset to 0. The first row only clears firstRow, so no empty row is
            // written before it.
            foreach (DataRow dr in dtData2.Rows)
            {
                if (hora != dr["SHO_HOUR"].ToString() && !firstRow)
                {
                    odados[1] = hora;
                    DTRESULT.Rows.Add(odados);
                    indexdata = 0;
                    
                    odados = new object[CALENDAR_DAYS + 2];
                    data = DateTime.Now;
                }
                else
                {
                    if (firstRow)
                    {
                        firstRow = false;
                    }
                }
                // Advances the day offset until today plus indexdata matches the row's date.
                // Within one hour indexdata is never reset, which works because that hour's rows
                // come in rising date order. Example: a row dated the day after tomorrow ends at
                // indexdata 2 and lands in slot 4, the third day column.
                while (Convert.ToDateTime(dr["DSH_DATE"]).ToString("ddMMyyyy") != data.AddDays(indexdata).ToString("ddMMyyyy"))
                {
                    indexdata++;
                }

                // Each row overwrites column 0, so it ends up with the DSH_ID of the last row seen
                // for the hour.
                odados[0] = dr["DSH_ID"].ToString();
                // Each day cell holds the free places, maximum minus booked: 10 and 3 give 7. Days
                // without a slot row stay null.
                odados[indexdata + 2] = 
                    Convert.ToInt32(dr["DSH_QTMAX"].ToString()) -
                    Convert.ToInt32(dr["DSH_QTCAD"].ToString());
                hora = dr["SHO_HOUR"].ToString();
            }
            // Writes the last group, which the loop never flushes; with no rows at all this still
            // adds one row with an empty hour and null cells.
            odados[1] = hora;
            DTRESULT.Rows.Add(odados);

            return DTRESULT;
        }


        /// <summary>
        /// Inserts one slot row dated dateTime for every template hour of the unit, with the
        /// template's capacity, a booked count of 0, status A and register user CALENDARWEB. Each
        /// row takes its DSH_ID from DataBase.Max.NextValue just before its own insert.
        /// </summary>
        public static void BuildCalendaToDate(DateTime dateTime, decimal UT_ID)
        {
            //pega as horas da template atual
            SelectCommand qTemplate = new SelectCommand(QUERYTEMPLATEXSCHEDULEDHOURS);
            qTemplate.Fields.Add("UT_ID", UT_ID);
            DataTable dtTemplate = qTemplate.ReturnData(DataBase.Instance.CreateDatabase());

            foreach (DataRow drTemplate in dtTemplate.Rows)
            {
                decimal newid = DataBase.Max.NextValue("DATASCHEDULEDHOURS", "DSH_ID");
                InsertCommand qInsert = new InsertCommand("DATASCHEDULEDHOURS");

                qInsert.Fields.Add("DSH_ID", newid);
                qInsert.Fields.Add("DSH_DATE", dateTime);
                qInsert.Fields.Add("SHO_ID", drTemplate["SHO_ID"]);
                qInsert.Fields.Add("DSH_QTMAX", drTemplate["TSH_QTMAX"]);
                qInsert.Fields.Add("DSH_QTCAD", 0);
                qInsert.Fields.Add("UT_ID", UT_ID);
                qInsert.Fields.Add("DSH_REGDATE", DateTime.Now);
                qInsert.Fields.Add("DSH_REGUSER", "CALENDARWEB");
                qInsert.Fields.Add("DSH_STATUS", "A");
                qInsert.Fields.Add("DSH_HOUR", drTemplate["SHO_HOUR"].ToString());
                qInsert.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Same insert as the other overload, but for the rows of dt. These need SHO_ID, TSH_QTMAX
        /// and SHO_HOUR columns as QUERYTEMPLATEXSCHEDULEDHOURS returns them, and
        /// ReturnScheduledHours passes the template minus the hours the day already has.
        /// </summary>
        public static void BuildCalendaToDate(DateTime dateTime, decimal UT_ID, DataTable dt)
        {
            foreach (DataRow drTemplate in dt.Rows)
            {
                decimal newid = DataBase.Max.NextValue("DATASCHEDULEDHOURS", "DSH_ID");
                InsertCommand qInsert = new InsertCommand("DATASCHEDULEDHOURS");

                qInsert.Fields.Add("DSH_ID", newid);
                qInsert.Fields.Add("DSH_DATE", dateTime);
                qInsert.Fields.Add("SHO_ID", drTemplate["SHO_ID"]);
                qInsert.Fields.Add("DSH_QTMAX", drTemplate["TSH_QTMAX"]);
                qInsert.Fields.Add("DSH_QTCAD", 0);
                qInsert.Fields.Add("UT_ID", UT_ID);
                qInsert.Fields.Add("DSH_REGDATE", DateTime.Now);
                qInsert.Fields.Add("DSH_REGUSER", "CALENDARWEB");
                qInsert.Fields.Add("DSH_STATUS", "A");
                qInsert.Fields.Add("DSH_HOUR", drTemplate["SHO_HOUR"].ToString());
                qInsert.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        /// <summary>
        /// Adds one booking to the slot for the given hour, day and unit by raising the stored
        /// count by one in a single update.
        /// </summary>
        public static void UpdateNumberOfCads(string SHO_HOUR, string DATA, decimal UT_ID)
        {
            // The hour text is resolved to an SHO_ID first; the update then touches every slot of
            // that hour, unit and day.
            SelectCommand qSelect = new SelectCommand(QUERYSCHEDULEDHOURS);
            qSelect.Fields.Add("SHO_HOUR", SHO_HOUR);

            object ISHO_ID = qSelect.ReturnScalar(DataBase.Instance.CreateDatabase());

            // The start of the day is parsed with the invariant culture, and the end of the day
            // is derived from it.
            DateTime DATE1 = Convert.ToDateTime(DATA, CultureInfo.InvariantCulture);
            DateTime DATE2 = DATE1.AddHours(23).AddMinutes(59).AddSeconds(59);

            // A null count in the database counts as 0, so the new value is 1.
            SqlQuery qUpdate = new SqlQuery(DataBase.Instance.CreateDatabase(),"UPDATE DATASCHEDULEDHOURS SET DSH_QTCAD = COALESCE(DSH_QTCAD, 0) + 1 WHERE SHO_ID = >>SHO_ID AND DSH_DATE between >>DSH_DATE1 and >>DSH_DATE2 AND UT_ID=>>UT_ID");
            qUpdate.AddParameter("SHO_ID", ISHO_ID);
            qUpdate.AddParameter("DSH_DATE1", DATE1);
            qUpdate.AddParameter("DSH_DATE2", DATE2);
            qUpdate.AddParameter("UT_ID", UT_ID);
            qUpdate.ExecuteNonQuery();
        }

        /// <summary>
        /// Lowers the booked count of one slot, matched by its id and unit. Without COALESCE a null
        /// count stays null, since null minus one is null in SQL.
        /// </summary>
        public static void SubtractNumberOfCads(decimal DSH_ID, decimal UT_ID)
        {
            SqlQuery qUpdate = new SqlQuery(DataBase.Instance.CreateDatabase(),"UPDATE DATASCHEDULEDHOURS SET DSH_QTCAD = DSH_QTCAD - 1 WHERE DSH_ID=>>DSH_ID AND UT_ID=>>UT_ID");
            qUpdate.AddParameter("DSH_ID", DSH_ID);
            qUpdate.AddParameter("UT_ID", UT_ID);
            qUpdate.ExecuteNonQuery();
        }

        /// <summary>
        /// Links a user to the slot of an hour on a day for a unit. The new DPU_ID is drawn before
        /// the slot lookup, and the booked count is not changed here.
        /// </summary>
        public static void AddUserToHour(decimal PIU_ID, string SHO_HOUR, string DATA, string REGUSER, decimal UT_ID)
        {
            DateTime DATE1 = Convert.ToDateTime(DATA, CultureInfo.InvariantCulture);

            SelectCommand qSelect = new SelectCommand(QUERYSCHEDULEDHOURS);
            qSelect.Fields.Add("SHO_HOUR", SHO_HOUR);
            object ISHO_ID = qSelect.ReturnScalar(DataBase.Instance.CreateDatabase());

            decimal newid = DataBase.Max.NextValue("DATASCHEDHOURSXPREUSERS", "DPU_ID");

            SelectCommand qScheduled = new SelectCommand(QUERYDATASCHEDULEDHOURSDATA2);
            qScheduled.Fields.Add("SHO_ID", ISHO_ID);
            // The bounds cover the whole calendar day of DATA, whatever time of day it carried.
            qScheduled.Fields.Add("DSH_DATE_INIT", new DateTime(DATE1.Year, DATE1.Month, DATE1.Day, 0, 0, 0));
            qScheduled.Fields.Add("DSH_DATE_END", new DateTime(DATE1.Year, DATE1.Month, DATE1.Day, 23, 59, 59));
            qScheduled.Fields.Add("UT_ID", UT_ID);
            object DSH_ID = qScheduled.ReturnScalar(DataBase.Instance.CreateDatabase());

            InsertCommand qInsert = new InsertCommand("DATASCHEDHOURSXPREUSERS");
            qInsert.Fields.Add("DPU_ID", newid);
            qInsert.Fields.Add("DSH_ID", DSH_ID);
            qInsert.Fields.Add("PIU_ID", PIU_ID);
            qInsert.Fields.Add("DPU_REGDATE", DateTime.Now);
            qInsert.Fields.Add("DPU_REGUSER", REGUSER);
            qInsert.Fields.Add("DPU_STATUS", "A");
            qInsert.Execute(DataBase.Instance.CreateDatabase());
            
        }

        /// <summary>
        /// Reads a slot id linked to the user before deleting, because after the delete the link
        /// can no longer be found. The delete removes every link of PIU_ID, while only one slot id
        /// is returned.
        /// </summary>
        public static decimal RemoveUserToHour(decimal PIU_ID)
        {
            SelectCommand qSelect = new SelectCommand(QUERYDATASCHEDHOURSXPREUSERS);
            qSelect.Fields.Add("PIU_ID", PIU_ID);

            decimal DSH_ID = Convert.ToDecimal(qSelect.ReturnScalar(DataBase.Instance.CreateDatabase()));

            SqlQuery qRemove = new SqlQuery(DataBase.Instance.CreateDatabase(),"DELETE FROM DATASCHEDHOURSXPREUSERS WHERE PIU_ID = >>PIU_ID");
            qRemove.AddParameter("PIU_ID", PIU_ID);
            qRemove.ExecuteNonQuery();
            
            return DSH_ID;
        }

        /// <summary>
        /// Returns free places for an hour on a day for a unit, maximum minus booked from the
        /// matching slot row; QTMAX 10 and QTCAD 4 give 6. DATA is the range start as given, so if
        /// it has a time of day, slots earlier that day fall outside the range.
        /// </summary>
        public static decimal ReturnQuantUsers(string SHO_HOUR, DateTime DATA, decimal UT_ID)
        {
            decimal QTMAX = 0;
            decimal QTCAD = 0;

            SelectCommand qSelect = new SelectCommand(QUERYSCHEDULEDHOURSDATA);
            qSelect.Fields.Add("SHO_HOUR", SHO_HOUR, ItemType.String);
            object ISHO_ID = qSelect.ReturnScalar(DataBase.Instance.CreateDatabase());

            DateTime DATE1 = DATA;
            DateTime DATE2 = DATA.AddHours(23).AddMinutes(59).AddSeconds(59);

            qSelect = new SelectCommand(QUERYDATASCHEDULEDHOURS2);
            qSelect.Fields.Add("SHO_ID", ISHO_ID, ItemType.Decimal);
            qSelect.Fields.Add("DATA1", DATE1);
            qSelect.Fields.Add("DATA2", DATE2);
            qSelect.Fields.Add("UT_ID", UT_ID, ItemType.Decimal);
            DataRow row = qSelect.ReturnDataRow(DataBase.Instance.CreateDatabase());
            QTMAX = Convert.ToDecimal(row["DSH_QTMAX"].ToString());
            QTCAD = Convert.ToDecimal(row["DSH_QTCAD"].ToString());

            return QTMAX - QTCAD;
        }

        /// <summary>
        /// True when the hour's slot query runs without an exception, and false on any exception,
        /// including a DATA shorter than ten characters. Only the first ten characters of DATA are
        /// used as the day.
        /// </summary>
        public static bool HaveHourToDay(string SHO_HOUR, string DATA, decimal UT_ID)
        {
            try
            {
                CYREVIA.Framework.DataBase.DataBase db = DataBase.Instance.CreateDatabase();
                SelectCommand qScheduledHours = new SelectCommand(QUERYSCHEDULEDHOURS);
                qScheduledHours.Fields.Add("SHO_HOUR", SHO_HOUR);
                object SHO_ID = qScheduledHours.ReturnScalar(db);

                string day = DATA.Substring(0, 10);
                // The day text goes straight into the SQL literals of SELECT_DATASCHEDULEDHOURS,
                // so only digits and the separators / - . are allowed; any other character returns
                // false before a query is built.
                foreach (char c in day)
                {
                    if ((c < '0' || c > '9') && c != '/' && c != '-' && c != '.')
                        return false;
                }

                qScheduledHours = new SelectCommand(SELECT_DATASCHEDULEDHOURS.Replace("{0}", day));
                qScheduledHours.Fields.Add("UT_ID", UT_ID);
                qScheduledHours.Fields.Add("SHO_ID", SHO_ID);
                DataRow row = qScheduledHours.ReturnDataRow(db);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// True when the scalar of the joined query, converted to an int, is positive. The day
        /// range covers the whole calendar day of DATA, parsed with the invariant culture.
        /// </summary>
        public static bool ExistsHour(string SHO_HOUR, decimal UT_ID, string DATA)
        {
            DateTime DATE1 = Convert.ToDateTime(DATA, CultureInfo.InvariantCulture);

            SelectCommand qScheduledHours = new SelectCommand(SELECT_DATASCHEDULEDHOURS_2);
            qScheduledHours.Fields.Add("UT_ID", UT_ID);
            qScheduledHours.Fields.Add("SHO_HOUR", SHO_HOUR);
            qScheduledHours.Fields.Add("DSH_DATE_INIT", new DateTime(DATE1.Year, DATE1.Month, DATE1.Day, 0, 0, 0));
            qScheduledHours.Fields.Add("DSH_DATE_END", new DateTime(DATE1.Year, DATE1.Month, DATE1.Day, 23, 59, 59));
            int num = Convert.ToInt32(qScheduledHours.ReturnScalar(DataBase.Instance.CreateDatabase()));
            if (num > 0)
                return true;
            else
                return false;
        }

        #region Scope Data

        /// <summary>
        /// {0} is replaced by the day text in both bounds, giving that day from 00:00:00 to
        /// 23:59:59 as string literals.
        /// </summary>
        private const string SELECT_DATASCHEDULEDHOURS = "SELECT DSH_QTMAX,DSH_QTCAD FROM DATASCHEDULEDHOURS WHERE SHO_ID = >>SHO_ID AND DSH_DATE BETWEEN '{0} 00:00:00' AND '{0} 23:59:59' AND UT_ID= >>UT_ID";
        /// <summary>
        /// Slot rows joined with their hour, filtered by hour text, unit and a day range that are
        /// passed as parameters.
        /// </summary>
        private const string SELECT_DATASCHEDULEDHOURS_2 = "SELECT * FROM DATASCHEDULEDHOURS JOIN SCHEDULEDHOURS ON DATASCHEDULEDHOURS.SHO_ID =  SCHEDULEDHOURS.SHO_ID WHERE SCHEDULEDHOURS.SHO_HOUR = >>SHO_HOUR AND DATASCHEDULEDHOURS.UT_ID = >>UT_ID AND DSH_DATE BETWEEN >>DSH_DATE_INIT AND >>DSH_DATE_END";

        #endregion
    }
}
