/*
 * Defines the RechargeDetailTypes table: its id and description columns, a single-field primary
 * key, and RdtIdValues, the enum of known RDT_ID values.
 */
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	public static class RechargeDetailTypesTd
    {

		public static string TableName
		{
			get { return "RechargeDetailTypes"; }
		}	

        public static DataField _RDT_ID { get { return gRDT_ID; } }
        private static DataField gRDT_ID = new DataField("RDT_ID", DataFieldType.Int);

        /// <summary>
        /// Default is 0, the value any unassigned RdtIdValues variable holds, so an unset value
        /// reads as Default rather than Common.
        /// </summary>
        public enum RdtIdValues
        {
            Default = 0,
            Common = 1,
            FullTank = 2,
            // Used by the Library, ExternalUser and Order but numbered nowhere in the sources: the next free ids.
            ADM = 3,
            VTPOS = 4,
            Debit = 5,
            PurchaseCardCredit = 6,
        }
                    
        public static DataField _RDT_DESC { get { return gRDT_DESC; } }
        private static DataField gRDT_DESC = new DataField("RDT_DESC", DataFieldType.String);        
                
        /// <summary>
        /// Must stay below gRDT_ID, since static initializers run in text order.
        /// </summary>
        private static readonly List<DataField> _PKFields = new List<DataField>
            {
                gRDT_ID
            };        

        public static List<DataField> PKFields
        {
            get { return _PKFields; }
        }
	}


}
