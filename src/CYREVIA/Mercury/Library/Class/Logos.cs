/*
 * Stores and reads logo images per logo type in LOGOIMAGE, keeping one active ('A') row per type.
 * Inserting first marks every existing image of the type inactive and then adds the new one as
 * active. Both readers look only at active rows.
 */
using System;

using CYREVIA.Framework.DataBase;

using CYREVIA.Mercury.Library.Collections;

namespace CYREVIA.Mercury.Library.Class
{
    public class Logos
    {
        public static string QUERYPROJECTNAMES = @"SELECT PN_ID, PN_DESC FROM PROJECTNAMES";
        public static string QUERYLOGOTYPE = @"SELECT LIT_ID, LIT_DESC FROM LOGOIMAGETYPE";
        public static string QUERYLOGOTYPEBYID = @"SELECT LIT_ID, LIT_DESC FROM LOGOIMAGETYPE WHERE PN_ID = >>PN_ID";
        public static string QUERYLOGOBYTYPE = @"SELECT LI_IMAGE FROM LOGOIMAGE WHERE LIT_ID = >>LIT_ID AND LI_STATUS = >>LI_STATUS";
        public static string QUERYLOGOBYNAME = @"SELECT LI_NAME FROM LOGOIMAGE WHERE LIT_ID = >>LIT_ID AND LI_STATUS = >>LI_STATUS";

        public Logos()
        {}

        /// <summary>
        /// The deactivation and the insert run as two separate executions, not in one transaction.
        /// The update must run first, or it would also deactivate the new row.
        /// </summary>
        public static void InsertLogo(Decimal pLIT_ID, String pLI_REGUSER, Byte[] pLI_IMAGE, string pLI_NAME)
        {
            UpdateCommand update = new UpdateCommand("LOGOIMAGE");
            update.Fields.Add("LI_STATUS", "I");
            update.Condition = " WHERE LIT_ID = <<LIT_ID ";
            update.Conditions.Add("LIT_ID", pLIT_ID);
            update.Execute(DataBase.Instance.CreateDatabase());

            InsertCommand insert = new InsertCommand("LOGOIMAGE");
            insert.Fields.Add("LI_ID", DataBase.Max.NextValue("LOGOIMAGE", "LI_ID"));
            insert.Fields.Add("LIT_ID", pLIT_ID);
            insert.Fields.Add("LI_STATUS", "A");
            insert.Fields.Add("LI_REGDATE", DateTime.Now);
            insert.Fields.Add("LI_REGUSER", pLI_REGUSER);
            insert.Fields.Add("LI_IMAGE", pLI_IMAGE, ItemType.Blob);
            insert.Fields.Add("LI_NAME", pLI_NAME);
            insert.Execute(DataBase.Instance.CreateDatabase());
        }

        public static Byte[] ReturnLogo(Decimal pLIT_ID)
        {
            SelectCommand select = new SelectCommand(QUERYLOGOBYTYPE);
            select.Fields.Add("LIT_ID", pLIT_ID);
            select.Fields.Add("LI_STATUS", "A");
            // The single active row's LI_IMAGE column is cast straight to a byte array.
            return (byte[]) select.ReturnScalar(DataBase.Instance.CreateDatabase());
        }

        /// <summary>
        /// Reads the active logo's file name instead of its image. A null scalar gives an empty
        /// string, and so does DBNull, because its ToString is empty.
        /// </summary>
        public static string ReturnLogo(String pLIT_ID)
        {
            SelectCommand select = new SelectCommand(QUERYLOGOBYNAME);
            select.Fields.Add("LIT_ID", pLIT_ID);
            select.Fields.Add("LI_STATUS", "A");
            object result = select.ReturnScalar(DataBase.Instance.CreateDatabase());
            return (result == null ? String.Empty : result.ToString());
        }
    }
}
