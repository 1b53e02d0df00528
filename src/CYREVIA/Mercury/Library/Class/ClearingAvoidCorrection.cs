/*
 * Supports correcting the transport provider assigned to device log files held in the
 * clearing-avoid queue. The SQL constants fetch the queued files with REASON 3, the active
 * correction history, the lines served in a file, and the usage data file linked to a device log
 * file. ListTransportProviders returns the active providers, optionally excluding a sanitized id
 * list. UpdateCorretion runs one transaction that stamps the correction, removes the file from
 * CLEARINGAVOID unless the new provider equals a configured one, ensures the vehicle exists under
 * the new provider, and repoints DEVICELOGMT and USAGEDATAFILE. Any failure rolls the whole
 * transaction back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYREVIA.Framework.DataBase;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public class ClearingAvoidCorrection : Base.Object 
    {
        /// <summary>
        /// Returns a row only when the given vehicle id already exists under the given provider;
        /// UpdateCorretion uses it before inserting a vehicle.
        /// </summary>
        public static string CONST_VehicleAlreadyExists = @"SELECT VEH_ID
                                                              FROM VEHICLES
                                                             WHERE TP_ID = >>TP_ID
                                                               AND VEH_ID = >>VEH_ID";

        /// <summary>
        /// The {0} slot receives extra filter text placed right after REASON = 3, so it must be
        /// empty or begin with AND. Results are ordered newest connection first.
        /// </summary>
        public const string CONST_GetFiles = @" SELECT DLF.DLF_ID
                                                     , DLF.PB_ID
                                                     , UPPER(DLF.DLF_FILENAME) AS DLF_FILENAME
                                                     , DLF.DLF_DTCONN
                                                     , TP.TP_ID
                                                     , TP.TP_NAMEONCARD
                                                  FROM CLEARINGAVOID CLRA
                                                 INNER JOIN DEVICELOGFILES DLF 
                                                  ON CLRA.DLF_ID = DLF.DLF_ID
                                                   AND CLRA.PB_ID = DLF.PB_ID  
                                                  INNER JOIN DEVICELOGMT DLMT 
                                                    ON DLMT.PB_ID = DLF.PB_ID
                                                   AND DLMT.DLF_ID = DLF.DLF_ID                                                
                                                 INNER JOIN TRANSPORTPROVIDERS TP
                                                    ON TP.TP_ID = DLMT.TP_ID
                                                 WHERE REASON = 3 
                                                    {0}
                                                 ORDER BY DLF.DLF_DTCONN DESC
                                                     , DLF.DLF_ID
                                                     , DLF.PB_ID";

        /// <summary>
        /// The LEFT JOIN keeps correction rows that have no corrected provider yet; their
        /// TP_ID_CORR and TP_NAMEONCARD_CORR columns come back null. Only rows with status 'A' are
        /// listed, newest entry first.
        /// </summary>
        public const string CONST_GetFilesHistory = @" SELECT DLF.DLF_ID
                                                             , DLF.PB_ID
                                                             , UPPER(DLF.DLF_FILENAME) AS DLF_FILENAME
                                                             , CLRAC.CLRAC_DATEIN
                                                             , CLRAC.CLRAC_DATEOUT
                                                             , TP_ORIG.TP_ID AS TP_ID_ORIG
                                                             , TP_ORIG.TP_NAMEONCARD AS TP_NAMEONCARD_ORIG
                                                             , TP_CORR.TP_ID AS TP_ID_CORR
                                                             , TP_CORR.TP_NAMEONCARD AS TP_NAMEONCARD_CORR
                                                          FROM CLEARINGAVOIDCORRECTION CLRAC
                                                         INNER JOIN DEVICELOGFILES DLF 
                                                            ON CLRAC.DLF_ID = DLF.DLF_ID
                                                           AND CLRAC.PB_ID = DLF.PB_ID                                                                                     
                                                         INNER JOIN TRANSPORTPROVIDERS TP_ORIG
                                                            ON TP_ORIG.TP_ID = CLRAC.TP_ID_ORIGINAL
                                                          LEFT JOIN TRANSPORTPROVIDERS TP_CORR
                                                            ON TP_CORR.TP_ID = CLRAC.TP_ID_CORRECTED             
                                                         WHERE CLRAC.CLRAC_STATUS = 'A'
                                                               {0}
                                                         ORDER BY CLRAC.CLRAC_DATEIN DESC
                                                             , DLF.DLF_ID
                                                             , DLF.PB_ID";

        /// <summary>
        /// Lists each distinct short line description among the trips referenced by one device log
        /// file's detail rows.
        /// </summary>
        public const string CONST_GetLines = @" SELECT DISTINCT
                                                       LD.LD_DESCSHORT                                                                    
                                                  FROM TRIPMT TMT
                                                 INNER JOIN DEVICELOGDT DLDT 
                                                    ON TMT.TMT_ID = DLDT.TMT_ID
                                                   AND TMT.DVS_ID = DLDT.DVS_ID
                                                   AND TMT.DVT_ID = DLDT.DVT_ID
                                                 INNER JOIN LINEDETAILS LD 
                                                    ON TMT.LD_ID = LD.LD_ID    
                                                 WHERE DLDT.PB_ID = >>PB_ID
                                                   AND DLDT.DLF_ID = >>DLF_ID";

        /// <summary>
        /// Matches the usage data file by file name within the same PB_ID. &gt;&gt;PB_ID appears
        /// twice and is bound by a single field.
        /// </summary>
        public const string CONST_GetFile = @" SELECT UDF_ID 
                                                    , VEH_ID
                                                 FROM USAGEDATAFILE
                                                WHERE PB_ID = >>PB_ID
                                                  AND UDF_FILENAME IN ( SELECT DLF_FILENAME 
                                                                          FROM DEVICELOGFILES DLF
                                                                         WHERE DLF.PB_ID = >>PB_ID
                                                                           AND DLF.DLF_ID = >>DLF_ID)";

        /// <summary>
        /// Returns active providers sorted by the name printed on card.
        /// </summary>
        public static Interface.IObject[] ListTransportProviders()
        {
            try
            {
                return List(typeof(TransportProviders), 
                    "SELECT TP_ID, TP_DESC, TP_NAMEONCARD FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' ORDER BY TP_NAMEONCARD");
            }
            catch (Exception pException)
            {
                throw new Exception("Erro ao retornar a lista de empresas", pException);
            }
        }

        /// <summary>
        /// The excluded ids are sanitized before being concatenated into NOT IN, so only integer
        /// text reaches the SQL. A null, empty or wholly invalid input falls back to the unfiltered
        /// list.
        /// </summary>
        public static Interface.IObject[] ListTransportProviders(string pNOT_TP_ID)
        {
            try
            {
                string lIdList = SanitizeIdList(pNOT_TP_ID);
                if (string.IsNullOrEmpty(lIdList)) return ListTransportProviders();
                return List(typeof(TransportProviders),
                    "SELECT TP_ID, TP_DESC, TP_NAMEONCARD FROM TRANSPORTPROVIDERS WHERE TP_STATUS = 'A' AND TP_ID NOT IN (" + lIdList + ") ORDER BY TP_NAMEONCARD");
            }
            catch (Exception pException)
            {
                throw new Exception("Erro ao retornar a lista de empresas", pException);
            }
        }

        /// <summary>
        /// Keeps only the parts that parse as integers, for example " 3, x,5" becomes "3,5". If no
        /// part parses, it returns an empty string, and the caller then excludes no provider.
        /// </summary>
        private static string SanitizeIdList(string pIdList)
        {
            // Null comes back as null and empty as empty; the caller treats both as no exclusion.
            if (string.IsNullOrEmpty(pIdList)) return pIdList;

            List<string> lIds = new List<string>();
            foreach (string lPart in pIdList.Split(','))
            {
                decimal lId;
                // NumberStyles.Integer accepts surrounding spaces and a sign but no decimal point,
                // so "1.5" is dropped. Re-formatting with the invariant culture normalizes "+007"
                // to "7".
                if (decimal.TryParse(lPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out lId))
                    lIds.Add(lId.ToString(CultureInfo.InvariantCulture));
            }
            return string.Join(",", lIds);
        }

        /// <summary>
        /// Every step shares one transaction, so the correction stamp, queue removal, vehicle
        /// insert and provider repointing either all persist or none do.
        /// </summary>
        public void UpdateCorretion(int pPB_ID, int pDLF_ID, int p_TP_ID_CORRECTED, string pRegUser)
        {
            InsertCommand lInsert = null;
            UpdateCommand lUpdate = null;
            SelectCommand lSelect = null;

            Transaction lTransaction = null;
            try
            {
                lTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                // The update is keyed only on PB_ID and DLF_ID, so every correction row for that
                // file gets the new provider and the current time as its exit and registration
                // date.
                lUpdate = new UpdateCommand("CLEARINGAVOIDCORRECTION");
                lUpdate.Fields.Add("TP_ID_CORRECTED", p_TP_ID_CORRECTED, ItemType.Number);
                lUpdate.Fields.Add("CLRAC_DATEOUT", DateTime.Now, ItemType.Date);
                lUpdate.Fields.Add("CLRAC_REGDATE", DateTime.Now, ItemType.Date);
                lUpdate.Fields.Add("CLRAC_REGUSER", pRegUser, ItemType.String);
                lUpdate.Conditions.Add("PB_ID", pPB_ID, ItemType.Number);
                lUpdate.Conditions.Add("DLF_ID", pDLF_ID, ItemType.Number);
                lUpdate.Condition = "WHERE PB_ID = >>PB_ID and DLF_ID = >>DLF_ID";
                lUpdate.Execute(lTransaction);

                // Compares the new provider id as text with the TP_ID_CLEARINGAVOID setting for
                // VTWEB. With the setting "12", correcting to 12 keeps the file queued, while
                // correcting to 15 deletes its queue rows. A setting of "012" would never match
                // 12.
                if (p_TP_ID_CORRECTED.ToString() != Settings.ReturnSPValue("TP_ID_CLEARINGAVOID", "VTWEB"))
                {
                    SqlQuery lQuery = new SqlQuery(lTransaction, "DELETE FROM CLEARINGAVOID WHERE PB_ID = >>PB_ID AND DLF_ID = >>DLF_ID");
                    lQuery.AddParameter("PB_ID", pPB_ID);
                    lQuery.AddParameter("DLF_ID", pDLF_ID);
                    lQuery.ExecuteNonQuery();
                }

                lSelect = new SelectCommand(CONST_GetFile);

                lSelect.Fields.Add("PB_ID", pPB_ID, ItemType.Number);
                lSelect.Fields.Add("DLF_ID", pDLF_ID, ItemType.Number);

                // If no usage data file matches, the vehicle and provider steps are skipped. The
                // correction stamp and any queue deletion still commit.
                System.Data.DataTable lDataTable = lSelect.ReturnData(lTransaction);

                if (lDataTable.Rows.Count > 0)
                {
                    lSelect = new SelectCommand(CONST_VehicleAlreadyExists);
                    lSelect.Fields.Add("TP_ID", p_TP_ID_CORRECTED, ItemType.Number);
                    // Only the first matching usage file is used when several share the file name.
                    lSelect.Fields.Add("VEH_ID",Convert.ToDecimal(lDataTable.Rows[0]["VEH_ID"]), ItemType.Number);

                    System.Data.DataTable lTable = lSelect.ReturnData(lTransaction);
                    if (lTable.Rows.Count == 0)
                    {
                        // The new vehicle takes the source VEH_ID as its id, description and
                        // plate, all passed as the same decimal value.
                        lInsert = new InsertCommand("VEHICLES");
                        lInsert.Fields.Add("TP_ID", p_TP_ID_CORRECTED, ItemType.Number);
                        lInsert.Fields.Add("VEH_ID", Convert.ToDecimal(lDataTable.Rows[0]["VEH_ID"]), ItemType.String);
                        lInsert.Fields.Add("VEH_DESC", Convert.ToDecimal(lDataTable.Rows[0]["VEH_ID"]), ItemType.String);
                        lInsert.Fields.Add("VEH_PLATE", Convert.ToDecimal(lDataTable.Rows[0]["VEH_ID"]), ItemType.String);
                        lInsert.Fields.Add("VEH_STATUS", "A", ItemType.String);
                        lInsert.Fields.Add("VEH_REGDATE", DateTime.Now, ItemType.Date);
                        lInsert.Fields.Add("VEH_REGUSER", pRegUser, ItemType.String);
                        lInsert.Execute(lTransaction);
                    }

                    // Repointing DEVICELOGMT makes the file's provider in CONST_GetFiles show the
                    // corrected one.
                    lUpdate = new UpdateCommand("DEVICELOGMT");
                    lUpdate.Fields.Add("TP_ID", p_TP_ID_CORRECTED, ItemType.Number);
                    lUpdate.Conditions.Add("PB_ID", pPB_ID, ItemType.Number);
                    lUpdate.Conditions.Add("DLF_ID", pDLF_ID, ItemType.Number);
                    lUpdate.Condition = "WHERE PB_ID = >>PB_ID AND DLF_ID = >>DLF_ID";
                    lUpdate.Execute(lTransaction);

                    // The usage file is updated by the UDF_ID found above, not by file name.
                    lUpdate = new UpdateCommand("USAGEDATAFILE");
                    lUpdate.Fields.Add("TP_ID", p_TP_ID_CORRECTED, ItemType.Number);
                    lUpdate.Conditions.Add("UDF_ID", Convert.ToDecimal(lDataTable.Rows[0]["UDF_ID"]), ItemType.Number);
                    lUpdate.Condition = "WHERE UDF_ID = >>UDF_ID";
                    lUpdate.Execute(lTransaction);
                }

                // Commit happens only after every step has succeeded; an exception skips it and
                // reaches the rollback.
                lTransaction.Commit();
            }
            catch (Exception pException)
            {
                if (lTransaction != null) lTransaction.Rollback();
                // Failures are wrapped in CYREVIAException with the original as the inner
                // exception.
                throw new CYREVIAException("Erro ao atualizar CLEARINGAVOIDCORRECTION", pException);
            }
        }
    }
}
