/*
 * Holds one active application as a display label plus a combined issuer+application number, and
 * lists them from APPLICATIONS. Both List methods build a query text for the current database
 * type, Oracle or SQL Server, and hand it to Base.Object.List with this type; the overload with a
 * user type id keeps only applications linked to that user type for the same issuer. The combined
 * number has the 3+5 digit shape that ApplicationXCardType.Add and Update split back into issuer
 * and application.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using System.Security.Cryptography;
using System.Xml.Serialization;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Attributes;
using CYREVIA.Mercury.Library.Collections;
using DB = CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Framework.Exceptions;

namespace CYREVIA.Mercury.Library.Class
{
    [Serializable()]
    public sealed class ApplicationXIss : Base.Object
    {
        /// <summary>
        /// Label of the form issuer | application | short description | issuer short description.
        /// </summary>
        string _APP_NAMES;
        /// <summary>
        /// Issuer padded to 3 digits followed by application padded to 5, as a decimal, e.g.
        /// 1200345 for issuer 12, application 345.
        /// </summary>
        decimal _APP_ID_ORIG;

        public string APP_NAMES
        {
            get { return _APP_NAMES; }
            set { _APP_NAMES = value; }
        }

        public decimal APP_ID_ORIG
        {
            get { return _APP_ID_ORIG; }
            set { _APP_ID_ORIG = value; }
        }

        public ApplicationXIss(string pAppNames, decimal pAppOriginalID)
        {
            Build(pAppNames, pAppOriginalID);
        }

        public ApplicationXIss() 
        { }

        public void Build(string pAppNames, decimal pAppOriginalID)
        {
            this._APP_NAMES = pAppNames;
            this._APP_ID_ORIG = pAppOriginalID;
            // The base Row receives the values in the same order the List queries select them:
            // APP_NAMES, then APP_ID_ORIG.
            this.BuildRow(this.Row, new object[] { pAppNames, pAppOriginalID });
        }

        public static IObject[] List()
        {


            // Only rows with APP_STATUS 'A' are listed. For ISS_ID 12 and APP_ID 345 the label
            // starts "012 | 00345 | " and APP_ID_ORIG is 1200345. The Oracle text sorts by
            // APP_DESCSHORT only, the SQL Server text by ISS_ID, APP_ID, then APP_DESCSHORT, so
            // list order depends on the database.
            object[] comandos = new object[]{DB.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? 
                    "SELECT lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000')||' | '|| lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000') || ' | ' || CAST(APP_DESCSHORT AS VARCHAR2(20)) ||' | '|| (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID_ORIG   \r\n                    FROM APPLICATIONS \r\n                    WHERE APP_STATUS = 'A'  \r\n                    ORDER BY APP_DESCSHORT":
                    "SELECT Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + ' | ' + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) + ' | ' + CAST(APP_DESCSHORT AS VARCHAR(20)) + ' | ' + (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID_ORIG   \r\n                    FROM APPLICATIONS \r\n                    WHERE APP_STATUS = 'A' \r\n                    ORDER BY ISS_ID,APP_ID,APP_DESCSHORT"};
            // The array holds one query text, chosen when List runs.
            return Base.Object.List(typeof(ApplicationXIss), comandos);
        }

        public static IObject[] List(decimal pUT_ID) {

            // Same columns and ordering as List(); the extra IN filter keeps an application only
            // when USERTYPESXAPPLICATIONS links its APP_ID to pUT_ID under the same ISS_ID as the
            // outer row, and pUT_ID is written into the text as its decimal string.
            object[] comandos = new object[]{DB.Instance.CreateDatabase().DataBaseType == DataBaseType.Oracle ? 
                    "SELECT lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000')||' | '|| lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000') || ' | ' || CAST(APP_DESCSHORT AS VARCHAR2(20)) ||' | '|| (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(lpad(CAST(ISS_ID AS VARCHAR2(20)),3,'000') || lpad(CAST(APP_ID AS VARCHAR2(20)),5,'00000')as decimal) AS APP_ID_ORIG   \r\n                    FROM APPLICATIONS \r\n                    WHERE APP_STATUS = 'A'\r\n                        AND APP_ID IN (SELECT APP_ID \r\n                                            FROM USERTYPESXAPPLICATIONS\r\n                                            WHERE UT_ID = " + pUT_ID + " AND ISS_ID = APPLICATIONS.ISS_ID)\r\n                    ORDER BY APP_DESCSHORT"
                    :"SELECT Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + ' | ' + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) + ' | ' + CAST(APP_DESCSHORT AS VARCHAR(20)) + ' | ' + (SELECT ISSUERS.ISS_DESCSHORT FROM ISSUERS WHERE ISSUERS.ISS_ID=APPLICATIONS.ISS_ID)  AS APP_NAMES,Cast(Replicate('0',3-LEN(ISS_ID)) + CAST(ISS_ID AS VARCHAR(20)) + Replicate('0',5-LEN(APP_ID)) + CAST(APP_ID AS VARCHAR(20)) as decimal) AS APP_ID_ORIG   \r\n                    FROM APPLICATIONS \r\n                    WHERE APP_STATUS = 'A' \r\n                        AND APP_ID IN (SELECT APP_ID \r\n                                            FROM USERTYPESXAPPLICATIONS\r\n                                            WHERE UT_ID = " + pUT_ID + " AND ISS_ID = APPLICATIONS.ISS_ID)\r\n                    ORDER BY ISS_ID,APP_ID,APP_DESCSHORT"};
            return Base.Object.List(typeof(ApplicationXIss), comandos);
            
        }
    }
}
