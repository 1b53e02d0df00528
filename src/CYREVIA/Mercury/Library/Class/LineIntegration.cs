/*
 * Reads and writes integration rules in LINEINTEGRATION, each linking an origin (master line,
 * another rule, line group or integration group, picked by LI_ORIG_TYPE) to a destination, with
 * directions, sections, a value and a time. Instances are filled by the id constructor, which runs
 * QUERYCONSTRUCTOR and hands the row to ReflectRow, or by Build, which turns DBNull into 0 or "".
 * Add, Update and the duplicate queries share one convention: 0 is an unset reference, written as
 * NULL, skipped, or matched through COALESCE(…, 0). Delete rewrites only status and audit columns,
 * and static members return display tables and keep a rule's INTEGRATIONCLEARING split.
 */
using System;
using System.ComponentModel;
using System.Data;
using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Base;
using ItemType = CYREVIA.Framework.DataBase.ItemType;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Each instance mirrors one LINEINTEGRATION row plus display text. QUERYCONSTRUCTOR resolves
    /// origin codes L, I, G and N and destination codes L and G into LM_DETAILS and
    /// LM_DETAILS_DEST.
    /// </summary>
    [Serializable]
    [ClassDetails("Linha de Integração")]
    public sealed class LineIntegration : Library.Base.Object
    {
        #region Contants
        /// <summary>
        /// Lists active rules ordered by id, with the description produced by the
        /// GET_DESCINTEGRATION database function.
        /// </summary>
        public const string CONST_LineIntegration_Desc_Function = "SELECT LI.LI_ID,\r\n                                                                           GET_DESCINTEGRATION(17001,LI.LI_ID) LI_DESC \r\n                                                                      FROM LINEINTEGRATION LI\r\n                                                                     WHERE LI.LI_STATUS = 'A'\r\n                                                                     ORDER BY LI.LI_ID";


        /// <summary>
        /// Query modelo que traz a localizacão reduzida das integrações.
        /// </summary>
        /// <remarks>Necessita de clausula where de reforço para funcionar.</remarks>
        public const string CONST_LineIntegration_Reduced_Info = @"SELECT LI_ID, LI_ORIG_TYPE, 
                                                                                LI_INTEG_VALUE, LI_INTEG_TIME, LI_DEST_TYPE,
                                                                            CASE WHEN LI_ORIG_TYPE = 'L' THEN
                                                                                  (SELECT LM_DESCSHORT FROM LINEMT WHERE LM_ID = LI_ORIG_LMID)
                                                                                 WHEN LI_ORIG_TYPE = 'N' THEN
                                                                                  TO_CHAR((SELECT LIG_DESC FROM lineintegrationgroups WHERE LIG_ID = LI_ORIG_LIG_ID))
                                                                                 WHEN LI_ORIG_TYPE = 'G' THEN
                                                                                  TO_CHAR((SELECT LG_DESC FROM LINEGROUPS WHERE LG_ID = LI_ORIG_LGID))
                                                                                 else
                                                                                  CAST(LI_ORIG_LIID AS VARCHAR(10))
                                                                               END AS LM_DETAILS,       
                                                                            CASE WHEN LI_DEST_TYPE = 'I' THEN
                                                                                  (SELECT LM_DESCSHORT FROM LINEMT WHERE LM_ID = LI_DEST_LMID)
                                                                                  WHEN LI_DEST_TYPE = 'G' THEN
                                                                                  TO_CHAR((SELECT LG_DESC FROM LINEGROUPS WHERE LG_ID = LI_DEST_LGID))
                                                                                 ELSE
                                                                                  CAST(LI_DEST_LMID AS VARCHAR(10))
                                                                                END AS LM_DETAILS_DEST,
                                                                            (SELECT id.idr_desc
                                                                                  FROM INTEGRATIONDIRECTIONS id
                                                                                        WHERE ID.IDR_ID = LI_ORIG_DIR) AS LI_ORG_DESC,
                 
                                                                            (SELECT id.idr_desc
                                                                                  FROM INTEGRATIONDIRECTIONS id
                                                                                        WHERE ID.IDR_ID = LI_DEST_DIR) AS LI_DEST_DESC
                                                                    FROM  LINEINTEGRATION LI
                                                                            LEFT JOIN LINEMT LM 
                                                                                    ON (LM.LM_ID = LI.LI_ORIG_LMID)
                                                                            LEFT JOIN INTEGRATIONDIRECTIONS IDR 
                                                                                    ON (IDR.IDR_ID = LI.LI_ORIG_DIR)
                                                                            LEFT JOIN LINEMT LMD 
                                                                                    ON (LMD.LM_ID = LI.LI_DEST_LMID)
                                                                            LEFT JOIN INTEGRATIONDIRECTIONS IDRD 
                                                                                    ON (IDRD.IDR_ID = LI.LI_DEST_DIR)
                                                                    WHERE LI_STATUS = 'A'
                                                                        {0}";


        /// <summary>
        /// Same result columns as the reduced query, but the descriptions come from joins rather
        /// than one subquery per row.
        /// </summary>
        public const string CONST_LineIntegration_Reduced_Info_V2 =
            @"SELECT LI.LI_ID, LI.LI_ORIG_TYPE, 
                                                                                LI.LI_INTEG_VALUE, LI.LI_INTEG_TIME, LI.LI_DEST_TYPE,
                                                                            CASE WHEN LI.LI_ORIG_TYPE = 'L' THEN
                                                                                  LM.LM_DESCSHORT
                                                                                 WHEN LI.LI_ORIG_TYPE = 'N' THEN
                                                                                  TO_CHAR(LIGO.LIG_DESC)
                                                                                 WHEN LI.LI_ORIG_TYPE = 'G' THEN
                                                                                  TO_CHAR(LGO.LG_DESC)
                                                                                 else
                                                                                  CAST(LIO.LI_ID AS VARCHAR(10))
                                                                               END AS LM_DETAILS,       
                                                                            CASE WHEN LI.LI_DEST_TYPE = 'I' THEN
                                                                                  (LMD.LM_DESCSHORT)
                                                                                  WHEN LI.LI_DEST_TYPE = 'G' THEN
                                                                                  TO_CHAR(LGD.LG_DESC)
                                                                                 ELSE
                                                                                  CAST(LI.LI_DEST_LMID AS VARCHAR(10))
                                                                                END AS LM_DETAILS_DEST,
                                                                            (SELECT id.idr_desc
                                                                                  FROM INTEGRATIONDIRECTIONS id
                                                                                        WHERE ID.IDR_ID = LI.LI_ORIG_DIR) AS LI_ORG_DESC,
                 
                                                                            (SELECT id.idr_desc
                                                                                  FROM INTEGRATIONDIRECTIONS id
                                                                                        WHERE ID.IDR_ID = LI.LI_DEST_DIR) AS LI_DEST_DESC
                                                                    FROM  LINEINTEGRATION LI
                                                                            LEFT JOIN LINEMT LM 
                                                                                    ON (LM.LM_ID = LI.LI_ORIG_LMID)
                                                                            LEFT JOIN LINEINTEGRATION LIO 
                                                                                    ON (LIO.LI_ID = LI.LI_ORIG_LIID)     
                                                                            LEFT JOIN LINEINTEGRATIONGROUPS LIGO 
                                                                                    ON (LIGO.LIG_ID = LI.LI_ORIG_LIG_ID)
                                                                            LEFT JOIN LINEGROUPS LGO 
                                                                                    ON (LGO.LG_ID = LI.LI_ORIG_LGID) 
                                                                            LEFT JOIN INTEGRATIONDIRECTIONS IDR 
                                                                                    ON (IDR.IDR_ID = LI.LI_ORIG_DIR)
                                                                            LEFT JOIN LINEMT LMD 
                                                                                    ON (LMD.LM_ID = LI.LI_DEST_LMID)
                                                                            LEFT JOIN LINEINTEGRATION LID 
                                                                                    ON (LID.LI_ID = LI.LI_DEST_LIID) 
                                                                            LEFT JOIN LINEGROUPS LGD 
                                                                                    ON (LGD.LG_ID = LI.LI_DEST_LGID)        
                                                                            LEFT JOIN INTEGRATIONDIRECTIONS IDRD 
                                                                                    ON (IDRD.IDR_ID = LI.LI_DEST_DIR)
                                                                    WHERE LI.LI_STATUS = 'A'
                                                                        {0}";
        #endregion

        #region Instance Variables

        /// <summary>
        /// Id fields are decimal, and 0 stands for "no reference" throughout.
        /// </summary>
        private decimal _LI_ID;
        /// <summary>
        /// Origin type code. Add uses it to pick its duplicate query, and the SELECT texts use it
        /// to pick which reference column to describe.
        /// </summary>
        private string _LI_ORIG_TYPE;
        /// <summary>
        /// Origin that is another rule, by LI_ID. The UNION queries join it back to LINEINTEGRATION
        /// to reach that rule's own lines.
        /// </summary>
        private decimal _LI_ORIG_LIID;
        /// <summary>
        /// Origin master line, joined to LINEMT.LM_ID by the SELECT texts.
        /// </summary>
        private decimal _LI_ORIG_LMID;
        /// <summary>
        /// Origin line group, joined to LINEGROUPS.LG_ID.
        /// </summary>
        private decimal _LI_ORIG_LGID;
        /// <summary>
        /// Origin integration group, joined to LINEINTEGRATIONGROUPS.LIG_ID.
        /// </summary>
        private decimal _LI_ORIG_LIG_ID;
        /// <summary>
        /// Origin direction, described through INTEGRATIONDIRECTIONS.IDR_ID. Unlike the reference
        /// ids, it is written even when 0.
        /// </summary>
        private decimal _LI_ORIG_DIR;
        /// <summary>
        /// Destination type code, which the SELECT texts use to choose the text of LM_DETAILS_DEST.
        /// </summary>
        private string _LI_DEST_TYPE;
        /// <summary>
        /// Destination rule id. Add writes it as NULL when 0, and Update skips it when 0.
        /// </summary>
        private decimal _LI_DEST_LIID;
        /// <summary>
        /// Destination master line. Build takes it as a plain decimal, so it never passes through
        /// the DBNull test.
        /// </summary>
        private decimal _LI_DEST_LMID;
        /// <summary>
        /// Destination line group. The duplicate queries compare it through COALESCE, so 0 here
        /// equals a NULL column.
        /// </summary>
        private decimal _LI_DEST_LGID;
        /// <summary>
        /// Destination direction, typed decimal in Build and always written by Add and Update.
        /// </summary>
        private decimal _LI_DEST_DIR;
        /// <summary>
        /// Integration value. Update writes it only when it is 0 or more.
        /// </summary>
        private decimal _LI_INTEG_VALUE;
        /// <summary>
        /// Integration time, written by Add and Update without any guard.
        /// </summary>
        private decimal _LI_INTEG_TIME;
        /// <summary>
        /// Integration type code, taken already typed as decimal by Build.
        /// </summary>
        private decimal _LI_INTEG_TYPE;
        /// <summary>
        /// Status code. The duplicate checks and the reduced-info queries keep only rows with 'A'.
        /// </summary>
        private string _LI_STATUS;
        /// <summary>
        /// Registration date, written by Add, Update and Delete alike.
        /// </summary>
        private DateTime _LI_REGDATE;
        /// <summary>
        /// Registration user, written together with LI_REGDATE by every write.
        /// </summary>
        private string _LI_REGUSER;

        /// <summary>
        /// Display text for the origin, produced only by the SELECT texts.
        /// </summary>
        private string _LM_DETAILS;
        /// <summary>
        /// Display text for the destination, produced the same way.
        /// </summary>
        private string _LM_DETAILS_DEST;
        /// <summary>
        /// Origin direction text, from INTEGRATIONDIRECTIONS.IDR_DESC.
        /// </summary>
        private string _LI_ORG_DESC;
        /// <summary>
        /// Destination direction text, from INTEGRATIONDIRECTIONS.IDR_DESC.
        /// </summary>
        private string _LI_DEST_DESC;

        /// <summary>
        /// Origin section id, looked up in GPSBARRIERSXLINEDETAILS.GBLD_ID by QUERYCONSTRUCTOR.
        /// </summary>
        private decimal _LI_ORIG_SECTION;
        /// <summary>
        /// Destination section id, looked up the same way.
        /// </summary>
        private decimal _LI_DEST_SECTION;

        /// <summary>
        /// Origin section text (GBLD_LONGDESC), read from QUERYCONSTRUCTOR and never written.
        /// </summary>
        private string _LI_ORIG_SECTIOND;
        /// <summary>
        /// Destination section text (GBLD_LONGDESC), read the same way.
        /// </summary>
        private string _LI_DEST_SECTIOND;

        // CONSULTAS
        const string QUERYCONSTRUCTOR = @"SELECT
                                                    LI_ID,
                                                    LI_ORIG_TYPE,
                                                    LI_ORIG_LIID,
                                                    LI_ORIG_LMID,
                                                    LI_ORIG_LGID,
                                                    LI_ORIG_LIG_ID,
                                                    LI_ORIG_DIR,
                                                    LI_DEST_TYPE,
                                                    LI_DEST_LIID,
                                                    LI_DEST_LMID,
                                                    LI_DEST_LGID,
                                                    LI_DEST_DIR,
                                                    LI_INTEG_VALUE,
                                                    LI_INTEG_TIME,
                                                    LI_INTEG_TYPE,
                                                    LI_STATUS,
                                                    LI_REGDATE,
                                                    LI_REGUSER,
                                                    (SELECT GBLD_LONGDESC FROM GPSBARRIERSXLINEDETAILS GBLDS WHERE GBLDS.GBLD_ID = LI_ORIG_SECTION) LI_ORIG_SECTIOND,
                                                    LI_ORIG_SECTION,
                                                    (SELECT GBLD_LONGDESC FROM GPSBARRIERSXLINEDETAILS GBLDS WHERE GBLDS.GBLD_ID = LI_DEST_SECTION ) LI_DEST_SECTIOND,
                                                    LI_DEST_SECTION,
                                                    CASE
                                                        WHEN LI_ORIG_TYPE = 'L' THEN
                                                            (SELECT LM_DESCSHORT FROM LINEMT WHERE LM_ID = LI_ORIG_LMID)
                                                        WHEN LI_ORIG_TYPE = 'I' THEN
                                                            CAST(LI_ORIG_LIID AS VARCHAR(10))
                                                        WHEN LI_ORIG_TYPE = 'G' THEN
                                                            (SELECT LG.LG_DESC FROM LINEGROUPS LG WHERE LG.LG_ID = LI_ORIG_LGID)
                                                        WHEN LI_ORIG_TYPE = 'N' THEN
                                                            (SELECT LIG.LIG_DESC FROM LINEINTEGRATIONGROUPS LIG WHERE LIG.LIG_ID = LI_ORIG_LIG_ID)
                                                    END AS LM_DETAILS,
                                                    CASE
                                                        WHEN LI_DEST_TYPE = 'L' THEN
                                                            (SELECT LM_DESCSHORT FROM LINEMT WHERE LM_ID = LI_DEST_LMID)
                                                        WHEN LI_DEST_TYPE = 'G' THEN
                                                            (SELECT LG.LG_DESC FROM LINEGROUPS LG WHERE LG.LG_ID = LI_DEST_LGID)
                                                    END AS LM_DETAILS_DEST,
                                                    (SELECT ID.IDR_DESC
                                                    FROM INTEGRATIONDIRECTIONS ID
                                                    WHERE ID.IDR_ID = LI_ORIG_DIR) AS LI_ORG_DESC,
                                                    (SELECT ID.IDR_DESC
                                                    FROM INTEGRATIONDIRECTIONS ID
                                                    WHERE ID.IDR_ID = LI_DEST_DIR) AS LI_DEST_DESC
                                                FROM
                                                    LINEINTEGRATION LI
                                                        LEFT JOIN LINEMT LM ON LM.LM_ID = LI.LI_ORIG_LMID
                                                        LEFT JOIN INTEGRATIONDIRECTIONS IDR ON IDR.IDR_ID = LI.LI_ORIG_DIR
                                                        LEFT JOIN LINEMT LMD ON LMD.LM_ID = LI.LI_DEST_LMID
                                                        LEFT JOIN INTEGRATIONDIRECTIONS IDRD ON IDRD.IDR_ID = LI.LI_DEST_DIR
                                                WHERE LI_ID = >>LI_ID";

        /// <summary>
        /// Counts the clearing rows of one rule. AddIntegrationClearing turns this scalar into its
        /// choice between insert and update.
        /// </summary>
        const string SELECT_INTEGRATIONCLEARING = "SELECT COUNT(1) FROM INTEGRATIONCLEARING WHERE LI_ID = >>LI_ID";

        /// <summary>
        /// The right join keeps rules that have no clearing row yet, so the split columns come back
        /// null for them.
        /// </summary>
        const string SELECT_RETURNLINEINTEGRATIONDETAILS =
              @"  SELECT Y.ITG_SOURCE, Y.ITG_DEST, Y.ITG_DEST_MINVALUE, TT.LI_ID, TT.TEMPDESC, TT.LM_DESC, TT.LM_DESC2 FROM INTEGRATIONCLEARING Y
                              RIGHT JOIN (SELECT  LINEINTEGRATION.LI_ID ,'' AS TEMPDESC, A.LM_DESC, B.LM_DESC AS LM_DESC2  FROM LINEINTEGRATION 
                            JOIN LINEMT A ON LINEINTEGRATION.LI_ORIG_LMID = A.LM_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LI_ORIG_LMID IS NOT NULL
                            UNION
                            SELECT LINEINTEGRATION.LI_ID ,C.LM_DESC AS TEMPDESC,D.LM_DESC, B.LM_DESC AS LM_DESC2  FROM LINEINTEGRATION
                            JOIN LINEINTEGRATION A ON LINEINTEGRATION.LI_ORIG_LIID = A.LI_ID
                            JOIN LINEMT C ON A.LI_ORIG_LMID = C.LM_ID
                            JOIN LINEMT D ON A.LI_DEST_LMID = D.LM_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LINEINTEGRATION.LI_ORIG_LMID IS NULL
                              AND A.LI_ORIG_LMID IS NOT NULL
                            UNION
                            SELECT LINEINTEGRATION.LI_ID ,'' AS TEMPDESC,'INTEGRAÇÃO ' || TO_CHAR(LINEINTEGRATION.LI_ORIG_LIID), B.LM_DESC AS LM_DESC2  FROM LINEINTEGRATION
                            JOIN LINEINTEGRATION A ON LINEINTEGRATION.LI_ORIG_LIID = A.LI_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LINEINTEGRATION.LI_ORIG_LMID IS NULL
                              AND A.LI_ORIG_LMID IS NULL) TT
                              ON Y.LI_ID = TT.LI_ID
                              
                              WHERE TT.LI_ID = >>LI_ID";


        /// <summary>
        /// Three cases are unioned: origin is a master line; origin is another rule whose own
        /// origin is a line, shown through that rule's lines; origin is a rule with no line, shown
        /// as a label plus its id.
        /// </summary>
        const string SELECT_RETURNLINESINTEGRATION =
              @"SELECT  LINEINTEGRATION.LI_ID ,'', A.LM_DESC, B.LM_DESC  FROM LINEINTEGRATION 
                            JOIN LINEMT A ON LINEINTEGRATION.LI_ORIG_LMID = A.LM_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LI_ORIG_LMID IS NOT NULL
                            UNION
                            SELECT LINEINTEGRATION.LI_ID ,C.LM_DESC,D.LM_DESC, B.LM_DESC  FROM LINEINTEGRATION
                            JOIN LINEINTEGRATION A ON LINEINTEGRATION.LI_ORIG_LIID = A.LI_ID
                            JOIN LINEMT C ON A.LI_ORIG_LMID = C.LM_ID
                            JOIN LINEMT D ON A.LI_DEST_LMID = D.LM_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LINEINTEGRATION.LI_ORIG_LMID IS NULL
                              AND A.LI_ORIG_LMID IS NOT NULL
                            UNION
                            SELECT LINEINTEGRATION.LI_ID ,'','INTEGRAÇÃO ' || TO_CHAR(LINEINTEGRATION.LI_ORIG_LIID), B.LM_DESC  FROM LINEINTEGRATION
                            JOIN LINEINTEGRATION A ON LINEINTEGRATION.LI_ORIG_LIID = A.LI_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LINEINTEGRATION.LI_ORIG_LMID IS NULL
                              AND A.LI_ORIG_LMID IS NULL";

        /// <summary>
        /// Kept in step with SELECT_RETURNLINESINTEGRATION, from which it differs only in how the
        /// third branch joins the label text to the rule id.
        /// </summary>
        const string SELECT_SQL_RETURNLINESINTEGRATION =
              @"SELECT  LINEINTEGRATION.LI_ID ,'', A.LM_DESC, B.LM_DESC  FROM LINEINTEGRATION 
                            JOIN LINEMT A ON LINEINTEGRATION.LI_ORIG_LMID = A.LM_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LI_ORIG_LMID IS NOT NULL
                            UNION
                            SELECT LINEINTEGRATION.LI_ID ,C.LM_DESC,D.LM_DESC, B.LM_DESC  FROM LINEINTEGRATION
                            JOIN LINEINTEGRATION A ON LINEINTEGRATION.LI_ORIG_LIID = A.LI_ID
                            JOIN LINEMT C ON A.LI_ORIG_LMID = C.LM_ID
                            JOIN LINEMT D ON A.LI_DEST_LMID = D.LM_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LINEINTEGRATION.LI_ORIG_LMID IS NULL
                              AND A.LI_ORIG_LMID IS NOT NULL
                            UNION
                            SELECT LINEINTEGRATION.LI_ID ,'','INTEGRAÇÃO ' + cast(LINEINTEGRATION.LI_ORIG_LIID as varchar), B.LM_DESC  FROM LINEINTEGRATION
                            JOIN LINEINTEGRATION A ON LINEINTEGRATION.LI_ORIG_LIID = A.LI_ID
                            JOIN LINEMT B ON LINEINTEGRATION.LI_DEST_LMID = B.LM_ID
                            WHERE LINEINTEGRATION.LI_ORIG_LMID IS NULL
                              AND A.LI_ORIG_LMID IS NULL";

        /// <summary>
        /// Duplicate check for a master-line origin. COALESCE maps a NULL destination column to 0,
        /// so a stored rule with LI_DEST_LGID NULL matches a new one whose LI_DEST_LGID is 0.
        /// </summary>
        const string SELECT_LINEINTEGRATION_LI_ORIG_LMID = "select * from LINEINTEGRATION where LI_ORIG_LMID = >>LI_ORIG_LMID and COALESCE(LI_DEST_LMID, 0) = >>LI_DEST_LMID AND COALESCE(LI_DEST_LGID, 0) = >>LI_DEST_LGID AND LI_ORIG_DIR =>>LI_ORIG_DIR AND LI_DEST_DIR = >>LI_DEST_DIR and LI_STATUS = 'A'";
        /// <summary>
        /// Same duplicate check, keyed on an origin rule id instead of a master line.
        /// </summary>
        const string SELECT_LINEINTEGRATION_LI_ORIG_LIID = "select * from LINEINTEGRATION where LI_ORIG_LIID = >>LI_ORIG_LIID and COALESCE(LI_DEST_LMID, 0) = >>LI_DEST_LMID AND COALESCE(LI_DEST_LGID, 0) = >>LI_DEST_LGID AND LI_ORIG_DIR =>>LI_ORIG_DIR AND LI_DEST_DIR = >>LI_DEST_DIR and LI_STATUS = 'A'";
        /// <summary>
        /// Same duplicate check, keyed on an origin line group.
        /// </summary>
        const string SELECT_LINEINTEGRATION_LI_ORIG_LGID = "select * from LINEINTEGRATION where LI_ORIG_LGID = >>LI_ORIG_LGID and COALESCE(LI_DEST_LMID, 0) = >>LI_DEST_LMID and COALESCE(LI_DEST_LGID, 0) = >>LI_DEST_LGID AND LI_ORIG_DIR =>>LI_ORIG_DIR AND LI_DEST_DIR = >>LI_DEST_DIR and LI_STATUS = 'A'";
        const string SELECT_LINEINTEGRATION_LI_ORIG_LIG_ID = "select * from LINEINTEGRATION where LI_ORIG_LIG_ID = >>LI_ORIG_LIG_ID and COALESCE(LI_DEST_LMID, 0) = >>LI_DEST_LMID and COALESCE(LI_DEST_LGID, 0) = >>LI_DEST_LGID AND LI_ORIG_DIR =>>LI_ORIG_DIR AND LI_DEST_DIR = >>LI_DEST_DIR and LI_STATUS = 'A'";

        #endregion

        #region Constructors

        /// <summary>
        /// Loads one rule by id and fills the properties from the returned row.
        /// </summary>
        public LineIntegration(decimal pLi_id)
        {
            // The query returns the stored columns plus text resolved from the origin and
            // destination types, the directions and the sections.
            SelectCommand select = new SelectCommand(QUERYCONSTRUCTOR);

            // Fills the >>LI_ID placeholder of the query text.
            select.Fields.Add("LI_ID", pLi_id);
            // LI_ID is the primary key, so at most one row comes back for the id.
            System.Data.DataRow dr = select.ReturnDataRow(DataBase.Instance.CreateDatabase());

            // Build is not called on this path, so its DBNull-to-0 rules do not apply to this row.
            ReflectRow(dr);
        }
        /// <summary>
        /// The group ids are not taken here, so Build receives DBNull for the origin group,
        /// destination group and integration group.
        /// </summary>
        public LineIntegration(decimal pLi_id, string pLi_orig_type, object pLi_orig_liid, object pLi_orig_lmid, object pLi_orig_dir, string pLi_dest_type, object pLi_dest_liid, decimal pLi_dest_lmid, decimal pLi_dest_dir, object pLi_integ_value, object pLi_integ_time, decimal pLi_integ_type, string pLi_status, DateTime pLi_regdate, string pLi_reguser, object pLm_details, object pLm_details_dest, object pLi_org_desc, object pLi_dest_desc, object pLi_orig_section, object pLi_orig_sectiond, object pLi_dest_sectiond, object pLi_dest_section)
        {
            // Arguments pass straight through in Build's order. pLi_dest_lmid and pLi_dest_dir are
            // typed decimal, so those two can never be DBNull here.
            this.Build(pLi_id, pLi_orig_type, pLi_orig_liid, pLi_orig_lmid, pLi_orig_dir, pLi_dest_type, pLi_dest_liid, pLi_dest_lmid, pLi_dest_dir, pLi_integ_value, pLi_integ_time, pLi_integ_type, pLi_status, pLi_regdate, pLi_reguser, pLm_details, pLm_details_dest, pLi_org_desc, pLi_dest_desc, pLi_orig_section, pLi_orig_sectiond, pLi_dest_sectiond, pLi_dest_section, System.DBNull.Value, System.DBNull.Value, System.DBNull.Value);
        }

        /// <summary>
        /// Fields keep their defaults: ids 0, strings null and dates DateTime.MinValue. With
        /// LI_ORIG_TYPE still null, Add takes its integration-group branch and writes NULL for
        /// every reference id.
        /// </summary>
        public LineIntegration()
        {
        }

        /// <summary>
        /// Parameters typed object may be DBNull, which becomes 0 or "" as each line shows.
        /// </summary>
        public void Build(decimal pLi_id, string pLi_orig_type, object pLi_orig_liid, object pLi_orig_lmid, object pLi_orig_dir, string pLi_dest_type, object pLi_dest_liid, decimal pLi_dest_lmid, decimal pLi_dest_dir, object pLi_integ_value, object pLi_integ_time, decimal pLi_integ_type, string pLi_status, DateTime pLi_regdate, string pLi_reguser, object pLm_details, object pLm_details_dest, object pLi_org_desc, object pLi_dest_desc, object pLi_orig_section, object pLi_orig_sectiond, object pLi_dest_sectiond, object pLi_dest_section, object pLi_orig_lgid, object pLi_Dest_lgid, object pLi_orig_lig_id)
        {
            // The id and the type codes are copied unchanged, and a null type code passes through
            // as null.
            this.LI_ID = pLi_id;
            this.LI_ORIG_TYPE = pLi_orig_type;

            // An origin or destination reference that is DBNull becomes 0; Add and Update treat 0
            // as "not set" and write NULL or skip the column.
            this.LI_ORIG_LIID = pLi_orig_liid == System.DBNull.Value ? 0 : (Decimal)pLi_orig_liid;
            // Unboxing with (Decimal) needs the object to hold a decimal. A boxed int 5 throws
            // InvalidCastException instead of giving 5m.
            this.LI_ORIG_LMID = pLi_orig_lmid == System.DBNull.Value ? 0 : (Decimal)pLi_orig_lmid;
            // From the long constructor this argument is always DBNull, so LI_ORIG_LGID ends as 0
            // on that path.
            this.LI_ORIG_LGID = pLi_orig_lgid == System.DBNull.Value ? 0 : (Decimal)pLi_orig_lgid;
            // Likewise DBNull from the long constructor, giving LI_ORIG_LIG_ID 0.
            this.LI_ORIG_LIG_ID = pLi_orig_lig_id == System.DBNull.Value ? 0 : (Decimal)pLi_orig_lig_id;

            // A missing direction becomes 0, and Add and Update write that 0 as a number rather
            // than NULL.
            this.LI_ORIG_DIR = pLi_orig_dir == System.DBNull.Value ? 0 : (Decimal)pLi_orig_dir;
            // The destination type is stored as given, with no check against the origin type.
            this.LI_DEST_TYPE = pLi_dest_type;

            // Destination rule id: DBNull becomes 0, which Add then writes as NULL.
            this.LI_DEST_LIID = pLi_dest_liid == System.DBNull.Value ? 0 : (Decimal)pLi_dest_liid;
            // Already a decimal, so it is taken without a DBNull test.
            this.LI_DEST_LMID = pLi_dest_lmid;
            // From the long constructor this is DBNull, so LI_DEST_LGID becomes 0 and the
            // duplicate queries compare it with COALESCE(LI_DEST_LGID, 0).
            this.LI_DEST_LGID = pLi_Dest_lgid == System.DBNull.Value ? 0 : (Decimal)pLi_Dest_lgid;
            // Already a decimal, copied directly.
            this.LI_DEST_DIR = pLi_dest_dir;

            // A DBNull value becomes 0, which Update still writes because it is not negative.
            this.LI_INTEG_VALUE = pLi_integ_value == System.DBNull.Value ? 0 : (Decimal)pLi_integ_value;
            // A DBNull time becomes 0 and is written as 0 by both Add and Update.
            this.LI_INTEG_TIME = pLi_integ_time == System.DBNull.Value ? 0 : (Decimal)pLi_integ_time;

            // Type, status, date and user arrive already typed and are copied unchanged.
            this.LI_INTEG_TYPE = pLi_integ_type;
            this.LI_STATUS = pLi_status;
            this.LI_REGDATE = pLi_regdate;
            this.LI_REGUSER = pLi_reguser;

            // Only DBNull maps to "". A C# null is not DBNull, so it reaches ToString and throws
            // NullReferenceException. Any other object becomes its text, for example a decimal 12
            // gives "12".
            this.LM_DETAILS = pLm_details == System.DBNull.Value ? "" : pLm_details.ToString();
            this.LM_DETAILS_DEST = pLm_details_dest == System.DBNull.Value ? "" : pLm_details_dest.ToString();
            this.LI_ORG_DESC = pLi_org_desc == System.DBNull.Value ? "" : pLi_org_desc.ToString();
            this.LI_DEST_DESC = pLi_dest_desc == System.DBNull.Value ? "" : pLi_dest_desc.ToString();

            // Section ids go through Convert.ToDecimal rather than a cast, so they may arrive in
            // any numeric type.
            this.LI_ORIG_SECTION = pLi_orig_section == System.DBNull.Value ? 0 : Convert.ToDecimal(pLi_orig_section);
            // Same conversion for the destination section: DBNull gives 0, and any numeric type is
            // accepted.
            this.LI_DEST_SECTION = pLi_dest_section == System.DBNull.Value ? 0 : Convert.ToDecimal(pLi_dest_section);

            // Section texts follow the description rule: DBNull gives "", and anything else goes
            // through ToString.
            this.LI_ORIG_SECTIOND = pLi_orig_sectiond == System.DBNull.Value ? "" : pLi_orig_sectiond.ToString();
            this.LI_DEST_SECTIOND = pLi_dest_sectiond == System.DBNull.Value ? "" : pLi_dest_sectiond.ToString();

            // The row is built from the raw arguments, not the normalized fields, so DBNull values
            // stay DBNull here while the properties hold 0 or "".
            this.BuildRow(this.Row, new object[] { pLi_id, pLi_orig_type, pLi_orig_liid, pLi_orig_lmid, pLi_orig_dir, pLi_dest_type, pLi_dest_liid, pLi_dest_lmid, pLi_dest_dir, pLi_integ_value, pLi_integ_time, pLi_integ_type, pLi_status, pLi_regdate, pLi_reguser, pLm_details, pLm_details_dest, pLi_org_desc, pLi_dest_desc, pLi_orig_section, pLi_orig_sectiond, pLi_dest_sectiond, pLi_dest_section });
        }
        #endregion

        #region Methods
        /// <summary>
        /// Inserts this rule as a new row once no active duplicate exists. LI_ID is drawn fresh, so
        /// any id set before the call is replaced.
        /// </summary>
        public void Add()
        {
            DataSet ds;
            // Assigned in every branch of the chain below, so it is always set before use.
            SelectCommand Select;

            // The duplicate check is chosen by origin type: "L" matches on master line, "I" on
            // another integration, "G" on line group, and any other type falls through to the
            // integration group query.
            if (this.LI_ORIG_TYPE == "L")
            {
                // ReturnData is later called with no database argument, so this command receives
                // its connection here.
                Select = new SelectCommand(DataBase.Instance.CreateDatabase(), SELECT_LINEINTEGRATION_LI_ORIG_LMID);
                // With type L only the master line id is matched, and the other origin ids play no
                // part.
                Select.Fields.Add("LI_ORIG_LMID", this.LI_ORIG_LMID);
            }

            else if (this.LI_ORIG_TYPE == "I")
            {
                Select = new SelectCommand(DataBase.Instance.CreateDatabase(), SELECT_LINEINTEGRATION_LI_ORIG_LIID);
                Select.Fields.Add("LI_ORIG_LIID", this.LI_ORIG_LIID);
            }

            else if (this.LI_ORIG_TYPE == "G")
            {
                Select = new SelectCommand(DataBase.Instance.CreateDatabase(), SELECT_LINEINTEGRATION_LI_ORIG_LGID);

                // With type G the origin line group id is the key of the check.
                Select.Fields.Add("LI_ORIG_LGID", this.LI_ORIG_LGID);
            }

            else
            {
                Select = new SelectCommand(DataBase.Instance.CreateDatabase(), SELECT_LINEINTEGRATION_LI_ORIG_LIG_ID);

                // N, or any other code, lands here. When LI_ORIG_LIG_ID is 0 the query compares
                // the column with 0, so rows holding NULL there do not match.
                Select.Fields.Add("LI_ORIG_LIG_ID", this.LI_ORIG_LIG_ID);
            }

            // Every duplicate query also matches on destination line, destination group and both
            // directions, so two rules count as duplicates only when all of these agree.
            Select.Fields.Add("LI_DEST_LMID", this.LI_DEST_LMID);
            Select.Fields.Add("LI_DEST_LGID", this.LI_DEST_LGID);
            // Directions are compared without COALESCE, so a row storing a NULL direction never
            // matches.
            Select.Fields.Add("LI_DEST_DIR", this.LI_DEST_DIR);
            Select.Fields.Add("LI_ORIG_DIR", this.LI_ORIG_DIR);

            // Any active row returned means the rule already exists, and the insert is refused
            // with an exception instead.
            ds = Select.ReturnData();

            // The queries keep only status 'A', so a rule deactivated through Delete can be added
            // again with the same values.
            if (ds.Tables[0].Rows.Count == 0)
            {
                // Errors from drawing the id or from the insert are wrapped with a fixed message.
                // The duplicate refusal sits outside this try and is not wrapped.
                try
                {
                    // New ids are taken below 65535, so the key range for integration rules tops
                    // out there.
                    this.LI_ID = DataBase.Max.NextValue("LINEINTEGRATION", "LI_ID", "<", "65535");
                    InsertCommand Insert = new InsertCommand("LINEINTEGRATION");

                    // The drawn id is also kept on this object, so it is readable after Add
                    // returns.
                    Insert.Fields.Add("LI_ID", this.LI_ID);
                    Insert.Fields.Add("LI_ORIG_TYPE", this.LI_ORIG_TYPE, ItemType.Text);

                    // A zero id is written as NULL, so only the reference that matches the origin
                    // type carries a value in the row.
                    Insert.Fields.Add("LI_ORIG_LIID", (this.LI_ORIG_LIID.ToString()=="0")? null : (object)this.LI_ORIG_LIID);
                    // The zero test compares text. 0m prints "0" and becomes NULL, while a zero
                    // with scale such as 0.0m prints with a decimal part and is written as a
                    // number.
                    Insert.Fields.Add("LI_ORIG_LMID", (this.LI_ORIG_LMID.ToString() == "0") ? null : (object)this.LI_ORIG_LMID);
                    Insert.Fields.Add("LI_ORIG_LGID", (this.LI_ORIG_LGID.ToString() == "0") ? null : (object)this.LI_ORIG_LGID);
                    // Integration group id under the same text-based zero-to-NULL rule.
                    Insert.Fields.Add("LI_ORIG_LIG_ID", (this.LI_ORIG_LIG_ID.ToString() == "0") ? null : (object)this.LI_ORIG_LIG_ID);
                    // Directions are written even when 0, unlike the reference ids above.
                    Insert.Fields.Add("LI_ORIG_DIR", this.LI_ORIG_DIR);

                    Insert.Fields.Add("LI_DEST_TYPE", this.LI_DEST_TYPE, ItemType.Text);

                    // Destination references follow the same zero-to-NULL rule, which lines up
                    // with the COALESCE(…, 0) of the duplicate queries.
                    Insert.Fields.Add("LI_DEST_LIID", (this.LI_DEST_LIID.ToString() == "0") ? null : (object)this.LI_DEST_LIID);
                    Insert.Fields.Add("LI_DEST_LMID", (this.LI_DEST_LMID.ToString() == "0") ? null : (object)this.LI_DEST_LMID);
                    Insert.Fields.Add("LI_DEST_LGID", (this.LI_DEST_LGID.ToString() == "0") ? null : (object)this.LI_DEST_LGID);
                    Insert.Fields.Add("LI_DEST_DIR", this.LI_DEST_DIR);

                    // Value and time are written as they stand, 0 included.
                    Insert.Fields.Add("LI_INTEG_VALUE", this.LI_INTEG_VALUE);
                    Insert.Fields.Add("LI_INTEG_TIME", this.LI_INTEG_TIME);

                    Insert.Fields.Add("LI_INTEG_TYPE", this.LI_INTEG_TYPE);
                    // Status is written as given. The duplicate check ran against 'A' rows
                    // regardless of the status this new row carries.
                    Insert.Fields.Add("LI_STATUS", this.LI_STATUS, ItemType.Text);
                    Insert.Fields.Add("LI_REGDATE", this.LI_REGDATE, ItemType.Date);
                    Insert.Fields.Add("LI_REGUSER", this.LI_REGUSER, ItemType.Text);

                    // Section ids are written even when 0, so an unset section is stored as 0
                    // rather than NULL.
                    Insert.Fields.Add("LI_ORIG_SECTION", this.LI_ORIG_SECTION);
                    Insert.Fields.Add("LI_DEST_SECTION", this.LI_DEST_SECTION);

                    // The duplicate check and the insert run on separate connections, so nothing
                    // in this method holds the check true until the insert runs.
                    Insert.Execute(DataBase.Instance.CreateDatabase());
                }
                catch (Exception err)
                {
                    // The inner exception carries the original database error, and the outer
                    // message is fixed.
                    throw new Exception("Erro ao inserir uma Linha de Integração", err);
                }

            }
            else
            {
                // Raised outside the try, so it reaches the caller as it is, with no inner
                // exception.
                throw new Exception("Esta Integração já existe em sistema");
            }
        }
        /// <summary>
        /// Writes this object's values over the row with the same LI_ID. It does not run Add's
        /// duplicate check.
        /// </summary>
        public void Update()
        {
            try
            {
                UpdateCommand Update = new UpdateCommand("LINEINTEGRATION");

                // Type codes are written without condition, so a type change reaches the row even
                // when the new reference id is 0.
                Update.Fields.Add("LI_ORIG_TYPE", this.LI_ORIG_TYPE, ItemType.Text);
                // Zero ids are skipped rather than written, so Update never clears a reference
                // back to NULL; switching the origin type leaves the old column's value in place.
                if (this.LI_ORIG_LIID != 0) Update.Fields.Add("LI_ORIG_LIID", this.LI_ORIG_LIID);
                if (this.LI_DEST_LIID != 0) Update.Fields.Add("LI_DEST_LIID", this.LI_DEST_LIID);
                // Example: a rule moved from origin L (LMID 12) to G (LGID 4) keeps LI_ORIG_LMID
                // 12 in the row beside the new LI_ORIG_LGID 4.
                if (this.LI_ORIG_LMID != 0) Update.Fields.Add("LI_ORIG_LMID", this.LI_ORIG_LMID);
                // A destination line of 0 is skipped, so a stored destination line stays when the
                // destination becomes a group.
                if (this.LI_DEST_LMID != 0) Update.Fields.Add("LI_DEST_LMID", this.LI_DEST_LMID);
                if (this.LI_ORIG_LGID != 0) Update.Fields.Add("LI_ORIG_LGID", this.LI_ORIG_LGID);
                if (this.LI_DEST_LGID != 0) Update.Fields.Add("LI_DEST_LGID", this.LI_DEST_LGID);
                if (this.LI_ORIG_LIG_ID != 0) Update.Fields.Add("LI_ORIG_LIG_ID", this.LI_ORIG_LIG_ID);
                // A negative integration value leaves the stored value unchanged, while zero is
                // still written.
                if (this.LI_INTEG_VALUE >= 0) Update.Fields.Add("LI_INTEG_VALUE", this.LI_INTEG_VALUE);
                // From here on every column is written as it stands, zero and null values
                // included.
                Update.Fields.Add("LI_ORIG_DIR", this.LI_ORIG_DIR);
                Update.Fields.Add("LI_DEST_TYPE", this.LI_DEST_TYPE, ItemType.Text);
                Update.Fields.Add("LI_DEST_DIR", this.LI_DEST_DIR);
                // Time has no guard like the one on LI_INTEG_VALUE, so a negative time is stored.
                Update.Fields.Add("LI_INTEG_TIME", this.LI_INTEG_TIME);
                Update.Fields.Add("LI_INTEG_TYPE", this.LI_INTEG_TYPE);
                Update.Fields.Add("LI_STATUS", this.LI_STATUS, ItemType.Text);
                Update.Fields.Add("LI_REGDATE", this.LI_REGDATE, ItemType.Date);
                Update.Fields.Add("LI_REGUSER", this.LI_REGUSER, ItemType.Text);
                // Section ids are always written, so setting one to 0 stores 0 rather than keeping
                // the old id.
                Update.Fields.Add("LI_ORIG_SECTION", this.LI_ORIG_SECTION);
                Update.Fields.Add("LI_DEST_SECTION", this.LI_DEST_SECTION);

                // Only the row with this object's LI_ID is changed.
                Update.Condition = "WHERE LI_ID = <<LI_ID";
                // The condition value binds the <<LI_ID marker, apart from the SET fields added
                // above.
                Update.Conditions.Add("LI_ID", this.LI_ID);

                Update.Execute(DataBase.Instance.CreateDatabase());
            }
            catch (Exception err)
            {
                // The original error is kept as the inner exception under a fixed message.
                throw new Exception("Erro ao atualizar uma Linha de Integração", err);
            }
        }
        /// <summary>
        /// Rows are never removed: the rule keeps its row and only status, date and user are
        /// written, so the caller sets LI_STATUS to the inactive code before calling.
        /// </summary>
        public void Delete()
        {
            try
            {

                UpdateCommand Update = new UpdateCommand("LINEINTEGRATION");

                // Only these three columns are set; references, value, time, directions and
                // sections stay as stored.
                Update.Fields.Add("LI_STATUS", this.LI_STATUS, ItemType.Text);
                Update.Fields.Add("LI_REGDATE", this.LI_REGDATE, ItemType.Date);
                Update.Fields.Add("LI_REGUSER", this.LI_REGUSER, ItemType.Text);

                Update.Condition = "WHERE LI_ID = <<LI_ID";
                Update.Conditions.Add("LI_ID", this.LI_ID);

                // This write happens before the detail records are touched, and the method opens
                // no transaction, so a later failure leaves the rule row already changed.
                Update.Execute(DataBase.Instance.CreateDatabase());

                // The related detail records are given the same status, date and user, and both
                // writes sit under one catch, so a failure there surfaces as a failure of the
                // whole deactivation.
                LineIntegrationdt cLinedt = new LineIntegrationdt();

                // The detail object carries only the rule id and the three audit values copied
                // from this rule.
                cLinedt.LI_ID = LI_ID;
                cLinedt.LID_STATUS = LI_STATUS;
                cLinedt.LID_REGDATE = LI_REGDATE;
                cLinedt.LID_REGUSER = LI_REGUSER;

                cLinedt.Delete();
            }
            catch (Exception err)
            {
                throw new Exception("Erro ao excluir uma Linha de Integração", err);
            }
        }
        public static Library.Interface.IObject[] List()
        {
            try
            {
                return Library.Base.Object.List(typeof(Library.Class.TransportProviders), "SELECT LM_ID, LM_DESC FROM LINEINTEGRATION WHERE LM_STATUS = 'A' ORDER BY LM_DESC");
            }
            catch (Exception err)
            {
                // Any failure is rethrown with a fixed message and the original as the inner
                // exception.
                throw new Exception("Erro ao retornar a lista de Linhas", err);
            }
        }
        /// <summary>
        /// Oracle and other databases get different texts because the last branch builds its label
        /// with "||" and TO_CHAR on Oracle and with "+" and cast elsewhere.
        /// </summary>
        public static DataTable ReturnLinesIntegration()
        {
            // Select is assigned in exactly one branch below.
            SelectCommand Select;
            // CreateDatabase is called here only to read DataBaseType, and the query runs on a
            // second call below.
            if (DataBase.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle)
                Select = new SelectCommand(SELECT_RETURNLINESINTEGRATION);
            else Select = new SelectCommand(SELECT_SQL_RETURNLINESINTEGRATION);
            // Returns every matching rule, active or not, since none of the three branches filters
            // on LI_STATUS.
            return Select.ReturnData(DataBase.Instance.CreateDatabase());
        }
        /// <summary>
        /// Returns one row: the rule's line texts from the same three UNION cases, with its
        /// clearing split (ITG_SOURCE, ITG_DEST, ITG_DEST_MINVALUE) beside them.
        /// </summary>
        public static DataRow ReturnLineIntegrationDetails(decimal pLI_ID)
        {
            SelectCommand Select = new SelectCommand(SELECT_RETURNLINEINTEGRATIONDETAILS);
            Select.Fields.Add("LI_ID", pLI_ID);
            // A rule that has no clearing row still returns a row, with null split columns.
            return Select.ReturnDataRow(DataBase.Instance.CreateDatabase());
        }
        /// <summary>
        /// Clearing holds one row per rule: if none exists for the rule, a new row is inserted;
        /// otherwise the existing rows for the rule are updated.
        /// </summary>
        public static void AddIntegrationClearing(decimal pLI_ID, decimal pITG_SOURCE, decimal pITG_DEST, string pREGUSER)
        {
            // Counts the existing clearing rows of this rule.
            SelectCommand Select = new SelectCommand(SELECT_INTEGRATIONCLEARING);
            Select.Fields.Add("LI_ID", pLI_ID);
            // ReturnScalar gives the COUNT as an object, whose text is tested below. For example,
            // a count of 0 prints "0" and leads to the insert.
            object vResult = Select.ReturnScalar(DataBase.Instance.CreateDatabase());
            // The next id is taken even when the update branch runs and it goes unused.
            decimal vITG_ID = DataBase.Max.NextValue("INTEGRATIONCLEARING", "ITG_ID");

            // The count is compared as text, so only an exact "0" leads to an insert.
            if (vResult.ToString() == "0")
            {
                // A new clearing row starts with status A and the local time from DateTime.Now.
                InsertCommand Insert = new InsertCommand("INTEGRATIONCLEARING");

                // The id drawn above is used only on this branch.
                Insert.Fields.Add("ITG_ID", vITG_ID);
                Insert.Fields.Add("LI_ID", pLI_ID);
                Insert.Fields.Add("ITG_SOURCE", pITG_SOURCE);
                Insert.Fields.Add("ITG_DEST", pITG_DEST);
                Insert.Fields.Add("ITG_REGUSER", pREGUSER, ItemType.Text);
                Insert.Fields.Add("ITG_REGDATE", DateTime.Now, ItemType.Date);
                Insert.Fields.Add("ITG_STATUS", "A", ItemType.Text);

                Insert.Execute(DataBase.Instance.CreateDatabase());
            }
            else
            {
                // Source, destination and audit values change, while ITG_ID, ITG_STATUS and
                // ITG_DEST_MINVALUE keep their stored values.
                UpdateCommand Update = new UpdateCommand("INTEGRATIONCLEARING");
                Update.Fields.Add("ITG_SOURCE", pITG_SOURCE);
                Update.Fields.Add("ITG_DEST", pITG_DEST);
                Update.Fields.Add("ITG_REGUSER", pREGUSER, ItemType.Text);
                Update.Fields.Add("ITG_REGDATE", DateTime.Now, ItemType.Date);

                // The condition is on LI_ID, so if the count was 2, both rows receive the same
                // source and destination.
                Update.Condition = "WHERE LI_ID = <<LI_ID";
                Update.Conditions.Add("LI_ID", pLI_ID);

                Update.Execute(DataBase.Instance.CreateDatabase());
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Primary key, assigned by Add and read only in the interface.
        /// </summary>
        [Hidden(false, false, true), Attributes.ReadOnly,
        PropertyDetails("Id", VarType.Decimal, -1),
        PrimaryKey]
        public decimal LI_ID
        {
            get { return _LI_ID; }
            set { _LI_ID = value; }
        }
        /// <summary>
        /// A single-character code that selects which origin reference column is used.
        /// </summary>
        [PropertyDetails("Tipo Origem", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineIntegrationTypesCollection", "DESC", "CODE", true, "Selecione")]
        public string LI_ORIG_TYPE
        {
            get { return _LI_ORIG_TYPE; }
            set { _LI_ORIG_TYPE = value; }
        }
        [PropertyDetails("Linha/Integração Origem", VarType.Decimal, -1)]
        public decimal LI_ORIG_LIID
        {
            get { return _LI_ORIG_LIID; }
            set { _LI_ORIG_LIID = value; }
        }
        /// <summary>
        /// The combo lists LinemtCollection by LM_DESC and stores LM_ID. The type L duplicate check
        /// and the first UNION branch use this value.
        /// </summary>
        [PropertyDetails("Linha Origem Master", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LinemtCollection", "LM_DESC", "LM_ID", true, "Selecione")]
        public decimal LI_ORIG_LMID
        {
            get { return _LI_ORIG_LMID; }
            set { _LI_ORIG_LMID = value; }
        }
        /// <summary>
        /// No combo is attached, so the id is entered as a number. The type G duplicate check keys
        /// on it.
        /// </summary>
        [PropertyDetails("Grupo de Linha", VarType.Decimal, -1)]
        public decimal LI_ORIG_LGID
        {
            get { return _LI_ORIG_LGID; }
            set { _LI_ORIG_LGID = value; }
        }
        [PropertyDetails("Grupo de Integração", VarType.Decimal, -1)]
        public decimal LI_ORIG_LIG_ID
        {
            get { return _LI_ORIG_LIG_ID; }
            set { _LI_ORIG_LIG_ID = value; }
        }
        /// <summary>
        /// Chosen by LDR_DESC with LDR_ID stored. The value is part of every duplicate check.
        /// </summary>
        [PropertyDetails("Sentido Origem", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineDirectionsCollection", "LDR_DESC", "LDR_ID", true, "Selecione")]
        public decimal LI_ORIG_DIR
        {
            get { return _LI_ORIG_DIR; }
            set { _LI_ORIG_DIR = value; }
        }
        /// <summary>
        /// Length 1 with no combo. Add and Update store it with ItemType.Text.
        /// </summary>
        [PropertyDetails("Tipo Destino", VarType.String, 1)]
        public string LI_DEST_TYPE
        {
            get { return _LI_DEST_TYPE; }
            set { _LI_DEST_TYPE = value; }
        }
        /// <summary>
        /// Destination rule id, written only when it is non-zero.
        /// </summary>
        [PropertyDetails("Linha/Integração Destino", VarType.Decimal, -1)]
        public decimal LI_DEST_LIID
        {
            get { return _LI_DEST_LIID; }
            set { _LI_DEST_LIID = value; }
        }
        /// <summary>
        /// The combo stores LM_ID. The duplicate checks compare this value with
        /// COALESCE(LI_DEST_LMID, 0).
        /// </summary>
        [PropertyDetails("Linha Destino Master", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LinemtCollection", "LM_DESC", "LM_ID", true, "Selecione")]
        public decimal LI_DEST_LMID
        {
            get { return _LI_DEST_LMID; }
            set { _LI_DEST_LMID = value; }
        }
        /// <summary>
        /// Destination line group, compared through COALESCE(LI_DEST_LGID, 0) in the duplicate
        /// checks.
        /// </summary>
        [PropertyDetails("Grupo de Linha Destino", VarType.Decimal, -1)]
        public decimal LI_DEST_LGID
        {
            get { return _LI_DEST_LGID; }
            set { _LI_DEST_LGID = value; }
        }
        /// <summary>
        /// Chosen from LineDirectionsCollection like the origin direction, and also part of every
        /// duplicate check.
        /// </summary>
        [PropertyDetails("Sentindo Destino", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineDirectionsCollection", "LDR_DESC", "LDR_ID", true, "Selecione")]
        public decimal LI_DEST_DIR
        {
            get { return _LI_DEST_DIR; }
            set { _LI_DEST_DIR = value; }
        }
        /// <summary>
        /// Both reduced-info queries return it beside LI_INTEG_TIME.
        /// </summary>
        [PropertyDetails("Valor Integração", VarType.Decimal, -1)]
        public decimal LI_INTEG_VALUE
        {
            get { return _LI_INTEG_VALUE; }
            set { _LI_INTEG_VALUE = value; }
        }
        /// <summary>
        /// Build turns DBNull into 0, and Add and Update write the value unguarded.
        /// </summary>
        [PropertyDetails("Tempo Integração", VarType.Decimal, -1)]
        public decimal LI_INTEG_TIME
        {
            get { return _LI_INTEG_TIME; }
            set { _LI_INTEG_TIME = value; }
        }
        /// <summary>
        /// Chosen by DESC with CODE stored. Build takes it already as a decimal.
        /// </summary>
        [PropertyDetails("Tipo Integração", VarType.Decimal, -1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.LineIntegrationDataType", "DESC", "CODE")]
        public decimal LI_INTEG_TYPE
        {
            get { return _LI_INTEG_TYPE; }
            set { _LI_INTEG_TYPE = value; }
        }
        /// <summary>
        /// The duplicate checks, the reduced-info queries and CONST_LineIntegration_Desc_Function
        /// keep only rows with 'A'.
        /// </summary>
        [PropertyDetails("Status", VarType.String, 1, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.BaseStatusCollection", "DESC", "CODE")]
        public string LI_STATUS
        {
            get { return _LI_STATUS; }
            set { _LI_STATUS = value; }
        }
        /// <summary>
        /// Hidden and defaulted through REGDATE. Add, Update and Delete all write it with
        /// ItemType.Date.
        /// </summary>
        [Hidden(false, true, true),
        PropertyDetails("Data Registro", VarType.DateTime, -1, InterfaceType.Date),
        DefaultValue("REGDATE")]
        public DateTime LI_REGDATE
        {
            get { return _LI_REGDATE; }
            set { _LI_REGDATE = value; }
        }
        /// <summary>
        /// Up to 20 characters in the interface, and written by every Add, Update and Delete.
        /// </summary>
        [PropertyDetails("Usuário", VarType.String, 20),
        Hidden(false, true, true),
        DefaultValue("REGUSER")]
        public string LI_REGUSER
        {
            get { return _LI_REGUSER; }
            set { _LI_REGUSER = value; }
        }

        /// <summary>
        /// Filled only from query results and never written back to the table.
        /// </summary>
        public string LM_DETAILS
        {
            get { return _LM_DETAILS; }
            set { _LM_DETAILS = value; }
        }
        /// <summary>
        /// Destination text from the SELECT texts. Build turns DBNull into "".
        /// </summary>
        public string LM_DETAILS_DEST
        {
            get { return _LM_DETAILS_DEST; }
            set { _LM_DETAILS_DEST = value; }
        }
        /// <summary>
        /// Origin direction text, IDR_DESC for LI_ORIG_DIR.
        /// </summary>
        public string LI_ORG_DESC
        {
            get { return _LI_ORG_DESC; }
            set { _LI_ORG_DESC = value; }
        }
        /// <summary>
        /// Destination direction text, IDR_DESC for LI_DEST_DIR.
        /// </summary>
        public string LI_DEST_DESC
        {
            get { return _LI_DEST_DESC; }
            set { _LI_DEST_DESC = value; }
        }
        /// <summary>
        /// The combo stores GBLD_ID, and QUERYCONSTRUCTOR resolves the text of this id into
        /// LI_ORIG_SECTIOND.
        /// </summary>
        [PropertyDetails("Seção Origem", VarType.Decimal, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.GpsbarriersxlinedetailsCollection", "GBLD_LONGDESC", "GBLD_ID")]
        public decimal LI_ORIG_SECTION
        {
            get { return _LI_ORIG_SECTION; }
            set { _LI_ORIG_SECTION = value; }
        }
        /// <summary>
        /// Same as the origin section, with its text returned in LI_DEST_SECTIOND.
        /// </summary>
        [PropertyDetails("Seção Destino", VarType.Decimal, 10, InterfaceType.ComboBox, "CYREVIA.Mercury.Library.Collections.GpsbarriersxlinedetailsCollection", "GBLD_LONGDESC", "GBLD_ID")]
        public decimal LI_DEST_SECTION
        {
            get { return _LI_DEST_SECTION; }
            set { _LI_DEST_SECTION = value; }
        }
        /// <summary>
        /// Text of the origin section, read only from QUERYCONSTRUCTOR results and never written by
        /// Add or Update.
        /// </summary>
        public string LI_ORIG_SECTIOND
        {
            get { return _LI_ORIG_SECTIOND; }
            set { _LI_ORIG_SECTIOND = value; }
        }
        /// <summary>
        /// Text of the destination section, filled the same way.
        /// </summary>
        public string LI_DEST_SECTIOND
        {
            get { return _LI_DEST_SECTIOND; }
            set { _LI_DEST_SECTIOND = value; }
        }
        #endregion
    }
}
