/*
 * Describes the CEPCADASTRO table with static DataField descriptors, TableName and a PKFields list
 * whose single entry is the CC_ID field. CC_ID is typed String, and every other column is typed
 * Varchar.
 */
using System;



using System.Collections.Generic;
namespace CYREVIA.Mercury.DataObjects.TableDefinitions
{
	
	public static class CepCadastroTd
	{
		
		private static DataField gCC_ID = new DataField("CC_ID",DataFieldType.String);
		private static DataField gCC_LOCALIDADE = new DataField("CC_LOCALIDADE",DataFieldType.Varchar);
		private static DataField gCC_ENDERECO = new DataField("CC_ENDERECO",DataFieldType.Varchar);
		private static DataField gCC_BAIRRO = new DataField("CC_BAIRRO",DataFieldType.Varchar);
		private static DataField gCC_UF = new DataField("CC_UF",DataFieldType.Varchar);
		private static DataField gCC_CEP = new DataField("CC_CEP",DataFieldType.Varchar);
		private static DataField gCC_COMPLEMENTO = new DataField("CC_COMPLEMENTO",DataFieldType.Varchar);
		private static DataField gCC_REGUSER = new DataField("CC_REGUSER",DataFieldType.Varchar);
		
		/// <summary>
		/// Static initializers run in textual order, so gCC_ID must stay declared above this list;
		/// declared below it, the list would capture null. readonly fixes only the reference, and
		/// the list itself remains mutable.
		/// </summary>
		private static readonly List<DataField> _PKFields = new List<DataField>() 
		{
			gCC_ID
		};
		
		public static string TableName
		{
			get { return "CEPCADASTRO"; }
		}
		
		public static DataField _CC_ID
		{
			get { return gCC_ID; }
		}
		
		public static DataField _CC_LOCALIDADE
		{
			get { return gCC_LOCALIDADE; }
		}
		
		public static DataField _CC_ENDERECO
		{
			get { return gCC_ENDERECO; }
		}
		
		public static DataField _CC_BAIRRO
		{
			get { return gCC_BAIRRO; }
		}
		
		public static DataField _CC_UF
		{
			get { return gCC_UF; }
		}
		
		public static DataField _CC_CEP
		{
			get { return gCC_CEP; }
		}
		
		public static DataField _CC_COMPLEMENTO
		{
			get { return gCC_COMPLEMENTO; }
		}
		
		public static DataField _CC_REGUSER
		{
			get { return gCC_REGUSER; }
		}
		
		/// <summary>
		/// Returns the one shared list instance, so a caller that adds or removes entries changes
		/// it for every later caller.
		/// </summary>
		public static List<DataField> PKFields
		{
			get { return _PKFields; }
		}
	}
}
