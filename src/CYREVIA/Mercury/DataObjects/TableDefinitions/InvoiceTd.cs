/*
 * Describes the INVOICE table for the data layer: column names and types as static DataFields with
 * accessors, a sequence name, the code sets an invoice row uses, and shared lists of insert
 * columns and the key column. The InvoiceStatus enum, the InvoiceStatusCode integers and the
 * InvoiceStatusText labels describe the same three states by member name, so a change to one must
 * be made in all three.
 */
using CYREVIA.Mercury.DataObjects.DataObjects;
using System.Collections.Generic;
using System;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
    public static class InvoiceTd
    {
        //Table Name	and Alias
        public static string TableName { get { return "INVOICE"; } }
        public static string TableAlias { get { return "INV"; } }

        //SequenceName;
        public static string SequenceName { get { return "INV_ID"; } }

        //Fields
        private static DataField gINV_ID = new DataField("INV_ID", DataFieldType.Integer);
        private static DataField gOD_ID = new DataField("OD_ID", DataFieldType.Integer);
        private static DataField gINV_ROMRECEIPTNBR = new DataField("INV_ROMRECEIPTNBR", DataFieldType.Integer);
        private static DataField gINV_INVOICESTATUS = new DataField("INV_INVOICESTATUS", DataFieldType.Integer);
        private static DataField gINV_FILEPATH = new DataField("INV_FILEPATH", DataFieldType.String);
        private static DataField gINV_STATUS = new DataField("INV_STATUS", DataFieldType.String);
        private static DataField gINV_REGDATE = new DataField("INV_REGDATE", DataFieldType.DateTime);
        private static DataField gINV_EMISSIONDATE = new DataField("INV_EMISSIONDATE", DataFieldType.DateTime);
        private static DataField gINV_REGUSER = new DataField("INV_REGUSER", DataFieldType.String);
        private static DataField gINV_EXTERNALHANDLEID = new DataField("INV_EXTERNALHANDLEID", DataFieldType.Integer);
        private static DataField gINV_EXTERNALRECEIPTNBR = new DataField("INV_EXTERNALRECEIPTNBR", DataFieldType.Integer);
        private static DataField gINV_EXTERNALBATCHNBR = new DataField("INV_EXTERNALBATCHNBR", DataFieldType.Integer);
        private static DataField gINV_TXDATA = new DataField("INV_TXDATA", DataFieldType.String);
        /// <summary>
        /// These four range fields, and EMISSIONDATE, TXDATA and ORDERID, are not in TableFields,
        /// so any column list built from it leaves them out; they are reachable only through their
        /// accessors.
        /// </summary>
        private static DataField gINV_REGDATE_MIN = new DataField("INV_REGDATE_MIN", DataFieldType.DateTime);
        private static DataField gINV_REGDATE_MAX = new DataField("INV_REGDATE_MAX", DataFieldType.DateTime);
        private static DataField gINV_EMISSIONDATE_MIN = new DataField("INV_EMISSIONDATE_MIN", DataFieldType.DateTime);
        private static DataField gINV_EMISSIONDATE_MAX = new DataField("INV_EMISSIONDATE_MAX", DataFieldType.DateTime);
        private static DataField gINV_ORDERID = new DataField("INV_ORDERID", DataFieldType.Integer);

        //Status Code
        public enum Status
        {
            /// <summary>
            /// The members are char literals, so Active is 65 and Inactive is 73 as integers. Code
            /// that needs the letter must cast to char, because ToString returns the member name
            /// "Active".
            /// </summary>
            Active = 'A', Inactive = 'I'
        }
        public enum InvoiceStatus
        {
            /// <summary>
            /// The codes go up in steps of two (0, 2, 4). Casting 1 or 3 to this enum gives an
            /// unnamed value, not an error.
            /// </summary>
            Waiting = 0, Authorized = 2, Rejected = 4
        }
        public static class InvoiceStatusCode
        {
            /// <summary>
            /// These are the InvoiceStatus numbers as plain ints, for comparing with integer values
            /// without a cast. They are writable static fields, not constants, so an assignment
            /// anywhere changes them for the whole process.
            /// </summary>
            public static int Waiting = 0; public static int Authorized = 2; public static int Rejected = 4;
        }
        public static class InvoiceStatusText
        {
            /// <summary>
            /// Each label pairs with a status by member name only. Nothing here maps a numeric code
            /// to its text.
            /// </summary>
            public static string Waiting = "Aguardando";
            public static string Authorized = "Autorizada";
            public static string Rejected = "Rejeitada";
        }
        public enum RejectCode
        {
            /// <summary>
            /// NoError is the character '0', integer value 48, not the number 0. As a result,
            /// default(RejectCode) is not NoError.
            /// </summary>
            NoError = '0',
            // The application failed before the invoice service answered (GenerateInvoice).
            PreException = 'E'
        }

        //Public field accessors for every respective table field. Use only for SqlWhere clauses etc..
        public static DataField _INV_ID { get { return gINV_ID; } }
        public static DataField _OD_ID { get { return gOD_ID; } }
        public static DataField _INV_ROMRECEIPTNBR { get { return gINV_ROMRECEIPTNBR; } }
        public static DataField _INV_INVOICESTATUS { get { return gINV_INVOICESTATUS; } }
        public static DataField _INV_FILEPATH { get { return gINV_FILEPATH; } }
        public static DataField _INV_STATUS { get { return gINV_STATUS; } }
        public static DataField _INV_REGDATE { get { return gINV_REGDATE; } }
        public static DataField _INV_EMISSIONDATE { get { return gINV_EMISSIONDATE; } }
        public static DataField _INV_REGUSER { get { return gINV_REGUSER; } }
        public static DataField _INV_EXTERNALHANDLEID { get { return gINV_EXTERNALHANDLEID; } }
        public static DataField _INV_EXTERNALRECEIPTNBR { get { return gINV_EXTERNALRECEIPTNBR; } }
        public static DataField _INV_EXTERNALBATCHNBR { get { return gINV_EXTERNALBATCHNBR; } }
        public static DataField _INV_TXDATA { get { return gINV_TXDATA; } }
        public static DataField _INV_REGDATE_MIN { get { return gINV_REGDATE_MIN; } }
        public static DataField _INV_REGDATE_MAX { get { return gINV_REGDATE_MAX; } }
        public static DataField _INV_EMISSIONDATE_MIN { get { return gINV_EMISSIONDATE_MIN; } }
        public static DataField _INV_EMISSIONDATE_MAX { get { return gINV_EMISSIONDATE_MAX; } }
        public static DataField _INV_ORDERID { get { return gINV_ORDERID; } }

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        private static List<DataField> gTableFields = new List<DataField>() { gINV_ID, gOD_ID, gINV_ROMRECEIPTNBR, gINV_INVOICESTATUS, gINV_FILEPATH, 
            gINV_STATUS, gINV_REGDATE, gINV_REGUSER, gINV_EXTERNALHANDLEID, gINV_EXTERNALRECEIPTNBR, gINV_EXTERNALBATCHNBR };

        //Table Fields in proper insert order. Can be used for setting default query order etc.
        public static List<DataField> TableFields { get { return gTableFields; } }

        /// <summary>
        /// INV_ID alone is the key. SequenceName returns the same text as this key column's name.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
            gINV_ID,
        };

        //PK Field List
        public static List<DataField> PKFields { get { return _PKFields; } }
    }
}
