/*
 * Describes the Pos_DeviceXPaymentModes table, which links a PD_CODE to a PPM_CODE and stores
 * per-link amount bounds, a numeric certificate column and a registration stamp. The two link
 * columns form the composite primary key. The same two columns, in the same order, make up the
 * foreign key list, so PKFields and FKFields are separate lists holding the same DataField
 * objects. The sequence name is PD_CODE, which is also the first key column.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PosDeviceXPosPaymentModesTd
    {
        #region ALL
        public static string TableName
        {
            get
            {
                return "Pos_DeviceXPaymentModes";
            }
        }


        #endregion

        #region NEXTCODES

        public static string SequenceName
        {
            get { return "PD_CODE"; }
        }

        #endregion NEXTCODES

        #region FIELDS

        private static DataField gPD_CODE = new DataField("PD_CODE", DataFieldType.Number);
        public static DataField _PD_CODE { get { return gPD_CODE; } }

        private static DataField gPPM_CODE = new DataField("PPM_CODE", DataFieldType.Number);
        public static DataField _PPM_CODE { get { return gPPM_CODE; } }

        /// <summary>
        /// The minimum and maximum amounts are both Number columns, and this metadata does not tie
        /// one to the other.
        /// </summary>
        private static DataField gPDPM_AMNTMIN = new DataField("PDPM_AMNTMIN", DataFieldType.Number);
        public static DataField _PDPM_AMNTMIN { get { return gPDPM_AMNTMIN; } }

        private static DataField gPDPM_AMNTMAX = new DataField("PDPM_AMNTMAX", DataFieldType.Number);
        public static DataField _PDPM_AMNTMAX { get { return gPDPM_AMNTMAX; } }

        private static DataField gPDPM_CERTIFICATE = new DataField("PDPM_CERTIFICATE", DataFieldType.Number);
        public static DataField _PDPM_CERTIFICATE { get { return gPDPM_CERTIFICATE; } }

        private static DataField gPDPM_REGDATE = new DataField("PDPM_REGDATE", DataFieldType.Date);
        public static DataField _PDPM_REGDATE { get { return gPDPM_REGDATE; } }

        private static DataField gPDPM_REGUSER = new DataField("PDPM_REGUSER", DataFieldType.Varchar);
        public static DataField _PDPM_REGUSER { get { return gPDPM_REGUSER; } }

        #endregion

        #region SCHEMA
        //Lista de campos de la tabla
        static private List<DataField> gTableFields = new List<DataField>
        {
                gPD_CODE,
                gPPM_CODE,
                gPDPM_AMNTMIN,
                gPDPM_AMNTMAX,
                gPDPM_CERTIFICATE,
                gPDPM_REGDATE,
                gPDPM_REGUSER               

        };

        /// <summary>
        /// Keeps declaration order, so the two key columns come first, followed by the amounts, the
        /// certificate and the registration stamp.
        /// </summary>
        public static List<DataField> TableFields
        {
            get { return gTableFields; }
        }

        #endregion

        #region PK

        /// <summary>
        /// A row is identified by PD_CODE and PPM_CODE together, in that order.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
        {
                gPD_CODE,
                gPPM_CODE
        };
        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }

        #endregion

        #region FK

        /// <summary>
        /// A separate list instance from _PKFields with the same entries: adding to or removing
        /// from one leaves the other unchanged, though both point at the same DataField objects.
        /// </summary>
        private static readonly List<DataField> _FKFields = new List<DataField>
        {
                gPD_CODE,
                gPPM_CODE

        };

        public static List<DataField> FKFields
        {
            get { return _FKFields; }
        }

        #endregion FK

    }
}
