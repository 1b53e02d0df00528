/*
 * Describes the PreInsertUsers table as static metadata and maps its columns onto the user tables.
 * Thirty-seven columns are each built once as a DataField and exposed through read-only
 * properties. ReturnTableFieldCollection returns a new list of thirty-five of them, and
 * ReturnTableFieldCollectionAssociatedUser returns new pairs linking nineteen of them to fields of
 * UserTd, UserDocumentsTd, UserEmailsTd, UserTelephonesTd and UserAddressesTd. Both methods read
 * the static fields only when called, after type initialization has assigned them all. PKFields
 * and TableFieldCollection instead return one shared list each.
 */
using System;
using System.Collections.Generic;

namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
  public static class PreInsertUsersTd
	{

		#region TableElements

		/// <summary>
		/// Returns a new list on every call, so callers may modify it freely. Each entry is a
		/// two-element array: index 0 is the target column in a user table (UserTd,
		/// UserDocumentsTd, UserEmailsTd, UserTelephonesTd or UserAddressesTd), and index 1 is the source
		/// PreInsertUsers column. Keep that order when adding pairs.
		/// </summary>
		public static List<DataField[]> ReturnTableFieldCollectionAssociatedUser()
		{
			// Nineteen pairs are added below in a fixed order, and callers receive them in that
			// order.
			List<DataField[]> fieldsList = new List<DataField[]>();
			DataField[] f = null;

			// Each pair gets its own new two-element array; reusing one array across several Add
			// calls would leave every entry pointing at the same, last-written pair.
			f = new DataField[2];
			f[1] = gPIU_NAME;
			f[0] = UserTd._USR_NAME;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_BIRTHDATE;
			f[0] = UserTd._USR_BIRTHDATE;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_NAMEMOTHER;
			f[0] = UserTd._USR_NAMEMOTHER;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_NAMEFATHER;
			f[0] = UserTd._USR_NAMEFATHER;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_GENDER;
			f[0] = UserTd._USR_GENDER;
			fieldsList.Add(f);
			f = new DataField[2];
			// CS_ID is a source column without the PIU_ prefix and maps to UserTd._CS_ID, a column
			// of the same name on the target side.
			f[1] = gCS_ID;
			f[0] = UserTd._CS_ID;
			fieldsList.Add(f);
			f = new DataField[2];
			// PIU_DOCUMENT and PIU_DOCUMENT2 both map to UserDocumentsTd._USRDOC_NUMBER, so
			// targets are not unique across pairs; a lookup keyed by target column would keep only
			// one of the two.
			f[1] = gPIU_DOCUMENT;
			f[0] = UserDocumentsTd._USRDOC_NUMBER;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_DOCUMENT2;
			f[0] = UserDocumentsTd._USRDOC_NUMBER;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_EMAIL;
			f[0] = UserEmailsTd._USREM_ACCOUNT;
			fieldsList.Add(f);
			f = new DataField[2];
			// ST_CODE goes to UserAddressesTd, the next two pairs go to UserTelephonesTd, then the
			// address pairs return to UserAddressesTd, so pairs for one target table are not
			// always adjacent.
			f[1] = gST_CODE;
			f[0] = UserAddressesTd._ST_CODE;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_AREA_CODE;
			f[0] = UserTelephonesTd._USRTEL_AREACODE;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_PHONE_NUMBER;
			f[0] = UserTelephonesTd._USRTEL_NUMBER;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_ADDRESS;
			f[0] = UserAddressesTd._USRADD_ADDRESS;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_ADDNBR;
			f[0] = UserAddressesTd._USRADD_ADDNBR;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_ADDCOMP;
			f[0] = UserAddressesTd._USRADD_ADDCOMP;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_DISTRICT;
			f[0] = UserAddressesTd._USRADD_DISTRICT;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_CITY;
			f[0] = UserAddressesTd._USRADD_CITY;
			fieldsList.Add(f);
			f = new DataField[2];
			f[1] = gPIU_ZIP;
			f[0] = UserAddressesTd._USRADD_ZIP;
			fieldsList.Add(f);
			f = new DataField[2];
			// The comment pair returns to UserTd after the address pairs, so grouping by target
			// table needs an explicit sort rather than list position.
			f[1] = gPIU_COMMENT;
			f[0] = UserTd._USR_COMMENT;
			fieldsList.Add(f);

			// PIU_ID, UT_ID, the eight PIU_KEY columns, PIU_CADDATE, LOG_ID, CIT_ID, EDUSR_NAME,
			// CARD and the status and registration columns get no pair, so a caller copying only
			// these pairs copies none of them.
			return fieldsList;
		}


		/// <summary>
		/// Builds a new list on each call in the order written; it holds thirty-five columns,
		/// leaving out EDUSR_NAME and CARD, which have properties below but are not listed here.
		/// </summary>
		public static List<DataField> ReturnTableFieldCollection()
		{
			List<DataField> fieldsList = new List<DataField>() 
			{
				gPIU_ID, 
				gUT_ID, 
				gST_CODE, 
				gPIU_NAME, 
				gPIU_DOCUMENT, 
				gPIU_DOCUMENT2, 
				gPIU_BIRTHDATE, 
				gPIU_NAMEMOTHER, 
				gPIU_NAMEFATHER, 
				gPIU_EMAIL, 
				gPIU_AREA_CODE, 
				gPIU_PHONE_NUMBER, 
				gPIU_ADDRESS, 
				gPIU_ADDNBR, 
				gPIU_ADDCOMP, 
				gPIU_DISTRICT, 
				gPIU_CITY, 
				gPIU_ZIP, 
				gPIU_KEY1, 
				gPIU_KEY2, 
				gPIU_KEY3, 
				gPIU_KEY4, 
				gPIU_KEY5, 
				gPIU_KEY6, 
				gPIU_KEY7, 
				gPIU_KEY8, 
				gPIU_COMMENT, 
				gCS_ID, 
				gPIU_GENDER, 
				gPIU_CADDATE, 
				gLOG_ID, 
				gCIT_ID, 
				gPIU_STATUS, 
				gPIU_REGDATE, 
				gPIU_REGUSER, 
			};

			return fieldsList;
		}

		

		#endregion

		#region TableArgs

		/// <summary>
		/// Returns the same text as the PIU_ID column name.
		/// </summary>
		public static string SequenceName
		{
			get { return "PIU_ID"; }
		}
		/// <summary>
		/// The name is mixed case, unlike the upper-case names returned by the other table
		/// definitions in this namespace.
		/// </summary>
		public static string TableName
		{
			get { return "PreInsertUsers"; }
		}
		/// <summary>
		/// Each column below is a private static DataField created once at type initialization and
		/// exposed through a read-only property that returns that same instance.
		/// </summary>
		private static DataField gPIU_ID = new DataField("PIU_ID", DataFieldType.Integer);
			public static DataField _PIU_ID
		{
    	get { return gPIU_ID; }
		}
		private static DataField gUT_ID = new DataField("UT_ID", DataFieldType.Integer);
			public static DataField _UT_ID
		{
    	get { return gUT_ID; }
		}
		private static DataField gST_CODE = new DataField("ST_CODE", DataFieldType.Varchar);
			public static DataField _ST_CODE
		{
    	get { return gST_CODE; }
		}
		private static DataField gPIU_NAME = new DataField("PIU_NAME", DataFieldType.Varchar);
			public static DataField _PIU_NAME
		{
    	get { return gPIU_NAME; }
		}
		/// <summary>
		/// EDUSR_NAME has a property but appears neither in ReturnTableFieldCollection nor in the
		/// user mapping.
		/// </summary>
		private static DataField gEDUSR_NAME = new DataField("EDUSR_NAME", DataFieldType.Varchar);
			public static DataField _EDUSR_NAME
		{
    	get { return gEDUSR_NAME; }
		}
		private static DataField gPIU_DOCUMENT = new DataField("PIU_DOCUMENT", DataFieldType.Varchar);
			public static DataField _PIU_DOCUMENT
		{
    	get { return gPIU_DOCUMENT; }
		}
		private static DataField gPIU_DOCUMENT2 = new DataField("PIU_DOCUMENT2", DataFieldType.Varchar);
			public static DataField _PIU_DOCUMENT2
		{
    	get { return gPIU_DOCUMENT2; }
		}
		private static DataField gPIU_BIRTHDATE = new DataField("PIU_BIRTHDATE", DataFieldType.DateTime);
			public static DataField _PIU_BIRTHDATE
		{
    	get { return gPIU_BIRTHDATE; }
		}
		private static DataField gPIU_NAMEMOTHER = new DataField("PIU_NAMEMOTHER", DataFieldType.Varchar);
			public static DataField _PIU_NAMEMOTHER
		{
    	get { return gPIU_NAMEMOTHER; }
		}
		private static DataField gPIU_NAMEFATHER = new DataField("PIU_NAMEFATHER", DataFieldType.Varchar);
			public static DataField _PIU_NAMEFATHER
		{
    	get { return gPIU_NAMEFATHER; }
		}
		private static DataField gPIU_EMAIL = new DataField("PIU_EMAIL", DataFieldType.Varchar);
			public static DataField _PIU_EMAIL
		{
    	get { return gPIU_EMAIL; }
		}
		/// <summary>
		/// PIU_AREA_CODE is the only Integer among the contact and address columns;
		/// PIU_PHONE_NUMBER, PIU_ADDNBR and PIU_ZIP are Varchar.
		/// </summary>
		private static DataField gPIU_AREA_CODE = new DataField("PIU_AREA_CODE", DataFieldType.Integer);
			public static DataField _PIU_AREA_CODE
		{
    	get { return gPIU_AREA_CODE; }
		}
		private static DataField gPIU_PHONE_NUMBER = new DataField("PIU_PHONE_NUMBER", DataFieldType.Varchar);
			public static DataField _PIU_PHONE_NUMBER
		{
    	get { return gPIU_PHONE_NUMBER; }
		}
		private static DataField gPIU_ADDRESS = new DataField("PIU_ADDRESS", DataFieldType.Varchar);
			public static DataField _PIU_ADDRESS
		{
    	get { return gPIU_ADDRESS; }
		}
		private static DataField gPIU_ADDNBR = new DataField("PIU_ADDNBR", DataFieldType.Varchar);
			public static DataField _PIU_ADDNBR
		{
    	get { return gPIU_ADDNBR; }
		}
		private static DataField gPIU_ADDCOMP = new DataField("PIU_ADDCOMP", DataFieldType.Varchar);
			public static DataField _PIU_ADDCOMP
		{
    	get { return gPIU_ADDCOMP; }
		}
		private static DataField gPIU_DISTRICT = new DataField("PIU_DISTRICT", DataFieldType.Varchar);
			public static DataField _PIU_DISTRICT
		{
    	get { return gPIU_DISTRICT; }
		}
		private static DataField gPIU_CITY = new DataField("PIU_CITY", DataFieldType.Varchar);
			public static DataField _PIU_CITY
		{
    	get { return gPIU_CITY; }
		}
		private static DataField gPIU_ZIP = new DataField("PIU_ZIP", DataFieldType.Varchar);
			public static DataField _PIU_ZIP
		{
    	get { return gPIU_ZIP; }
		}
		/// <summary>
		/// The eight PIU_KEY columns are Varchar, are included in ReturnTableFieldCollection, and
		/// have no pair in the user mapping.
		/// </summary>
		private static DataField gPIU_KEY1 = new DataField("PIU_KEY1", DataFieldType.Varchar);
			public static DataField _PIU_KEY1
		{
    	get { return gPIU_KEY1; }
		}
		private static DataField gPIU_KEY2 = new DataField("PIU_KEY2", DataFieldType.Varchar);
			public static DataField _PIU_KEY2
		{
    	get { return gPIU_KEY2; }
		}
		private static DataField gPIU_KEY3 = new DataField("PIU_KEY3", DataFieldType.Varchar);
			public static DataField _PIU_KEY3
		{
    	get { return gPIU_KEY3; }
		}
		private static DataField gPIU_KEY4 = new DataField("PIU_KEY4", DataFieldType.Varchar);
			public static DataField _PIU_KEY4
		{
    	get { return gPIU_KEY4; }
		}
		private static DataField gPIU_KEY5 = new DataField("PIU_KEY5", DataFieldType.Varchar);
			public static DataField _PIU_KEY5
		{
    	get { return gPIU_KEY5; }
		}
		private static DataField gPIU_KEY6 = new DataField("PIU_KEY6", DataFieldType.Varchar);
			public static DataField _PIU_KEY6
		{
    	get { return gPIU_KEY6; }
		}
		private static DataField gPIU_KEY7 = new DataField("PIU_KEY7", DataFieldType.Varchar);
			public static DataField _PIU_KEY7
		{
    	get { return gPIU_KEY7; }
		}
		private static DataField gPIU_KEY8 = new DataField("PIU_KEY8", DataFieldType.Varchar);
			public static DataField _PIU_KEY8
		{
    	get { return gPIU_KEY8; }
		}

		private static DataField gPIU_COMMENT = new DataField("PIU_COMMENT", DataFieldType.Varchar);
			public static DataField _PIU_COMMENT
		{
    	get { return gPIU_COMMENT; }
		}	
		private static DataField gCS_ID = new DataField("CS_ID", DataFieldType.Integer);
			public static DataField _CS_ID
		{
    	get { return gCS_ID; }
		}
		private static DataField gPIU_GENDER = new DataField("PIU_GENDER", DataFieldType.Varchar);
			public static DataField _PIU_GENDER
		{
    	get { return gPIU_GENDER; }
		}
		private static DataField gPIU_CADDATE = new DataField("PIU_CADDATE", DataFieldType.DateTime);
		public static DataField _PIU_CADDATE
		{
    		get { return gPIU_CADDATE; }
		}
		/// <summary>
		/// LOG_ID and CIT_ID are Integer columns without the PIU_ prefix; neither is mapped to a
		/// user table field.
		/// </summary>
		private static DataField gLOG_ID = new DataField("LOG_ID", DataFieldType.Integer);
			public static DataField _LOG_ID
		{
    	get { return gLOG_ID; }
		}
		private static DataField gCIT_ID = new DataField("CIT_ID", DataFieldType.Integer);
			public static DataField _CIT_ID
		{
    	get { return gCIT_ID; }
		}
		private static DataField gPIU_STATUS = new DataField("PIU_STATUS", DataFieldType.Varchar);
			public static DataField _PIU_STATUS 
		{
    		get { return gPIU_STATUS; }
		}
		private static DataField gPIU_REGDATE = new DataField("PIU_REGDATE", DataFieldType.DateTime);
		public static DataField _PIU_REGDATE 
		{
    		get { return gPIU_REGDATE; }
		}
		private static DataField gPIU_REGUSER = new DataField("PIU_REGUSER", DataFieldType.Varchar);
		public static DataField _PIU_REGUSER 
		{
    		get { return gPIU_REGUSER; }
		}	
		
		/// <summary>
		/// CARD is the last column declared and, like EDUSR_NAME, is absent from both
		/// ReturnTableFieldCollection and the user mapping.
		/// </summary>
		private static DataField gCARD = new DataField("CARD", DataFieldType.Varchar);
		public static DataField _CARD
		{
			get{return gCARD;}

		}
		/// <summary>
		/// Static field initializers run in textual order, so this list must stay below gPIU_ID or
		/// it would capture the field before assignment. PKFields returns this one instance to
		/// every caller, so a caller that adds to it changes the key seen by all others.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>
		{			
			gPIU_ID, 
		};

	
		public static List<DataField> PKFields
		{
			get { return _PKFields; }
		}
		/// <summary>
		/// Created empty and returned as the same instance on every read, so anything one caller
		/// adds is seen by all; ReturnTableFieldCollection builds its own separate list instead.
		/// </summary>
		private static List<DataField> gTableFieldCollection = new List<DataField>();

		public static List<DataField> TableFieldCollection
		{
			get { return gTableFieldCollection; }
		}

	
		#endregion

  }

}
