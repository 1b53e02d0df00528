/*
 * Maintains the link rows between POS locations and products in POS_LOCATIONSXPRODUCTS. Delete
 * removes every link of one location at once by its PL_CODE. Insert writes each supplied field as
 * a column, and Update builds its WHERE clause from whichever key fields the caller passes. All
 * three run on the caller's transaction and return errors inside the OperationResult instead of
 * throwing them.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Text;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	public class PosLocationsXPosProductsDo
	{
		public static OperationResult Delete(Transaction pTransaction, DataFieldCollection pPos_LocationsValues)
		{
			SqlQuery m_SqlQuery;
			OperationResult o_Result = new OperationResult(PosLocationsTd.TableName, "Pos_Locations");
			StringBuilder m_Sql = new StringBuilder();
			try
			{
				// The only condition is the location code, so every product linked to that
				// location is deleted, not a single pair.
				m_Sql.Append("\r\n" +
                                                      "DELETE FROM \r\n" +
                                                      "    POS_LOCATIONSXPRODUCTS\r\n" +
                                                      "WHERE\r\n" +
                                                      "    PL_CODE = >> PL_CODE\r\n" +
                                                      "    \r\n\t\t\t\t\t" +
                                                      "");
                
				m_SqlQuery = new SqlQuery(pTransaction, m_Sql.ToString());
 
                // The code is read with the PosLocationsTd field, so a location's own value
                // collection can be passed; it is sent as a decimal under the link table's column
                // name.
                m_SqlQuery.AddParameter(PosLocationsXPosProductsTd._PL_CODE.Name, pPos_LocationsValues[PosLocationsTd._PL_CODE].DBToDecimal());

				o_Result.Trace("PosLocationsXPosProductsDo: Executando o Delete");
				m_SqlQuery.ExecuteNonQuery();
			}
			catch (Exception exc)
			{
				o_Result.OperationException = new SerializableException(exc);
			}
			return o_Result;
		}

		public static OperationResult Insert(Transaction pTransaction, DataFieldCollection pValues)
		{
			InsertCommand m_Command;
			OperationResult o_Result = new OperationResult(PosLocationsXPosProductsTd.TableName, PosLocationsXPosProductsTd.TableName);

			// A conversion failure leaves the result invalid, and then no command is built or run.
			GenericDataObject.ValidateConversion(pValues, o_Result);
			if (o_Result.IsValid)
			{
				try 
				{
					m_Command = new InsertCommand(PosLocationsXPosProductsTd.TableName);
					
					o_Result.Trace("PosLocationsXPosProductsDo: Adicionando campos ao objeto de insert");
					// No TableFields filter is applied here: every entry in pValues becomes a
					// column, so the collection must hold only columns of the link table.
					foreach (DataField m_Field in pValues.Keys)
					{
						m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
					}
					
					o_Result.Trace("PosLocationsXPosProductsDo: Executando o Insert");
					m_Command.Execute(pTransaction);
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}

		public static OperationResult Update(Transaction pTransaction, DataFieldCollection pValues)
		{
			bool ownTransaction = pTransaction == null;
			string condition = string.Empty;
			// Instanciando OperationResult.
			UpdateCommand m_Command;
			OperationResult o_Result = new OperationResult(PosLocationsXPosProductsTd.TableName, "PosLocationsXPosProductsDo");

			if (o_Result.IsValid)
			{
				try
				{
					m_Command = new UpdateCommand(PosLocationsXPosProductsTd.TableName);

					o_Result.Trace("PosLocationsXPosProductsDo: Adicionando campos ao objeto de update");
					foreach (DataField m_Field in pValues.Keys)
					{
						// Each key field adds one equality, joined by AND; with PL_CODE and a
						// second key K, the condition becomes "PL_CODE = >>PL_CODE AND K = >>K",
						// and each key value is sent as a decimal.
						if (PosLocationsXPosProductsTd.PKFields.Contains(m_Field))
						{
							if (string.IsNullOrEmpty(condition))
								condition = string.Concat(m_Field.Name, " = >>", m_Field.Name); 
							else
								condition += string.Concat(" AND ", m_Field.Name, " = >>", m_Field.Name);
                            m_Command.Conditions.Add(m_Field.Name, pValues[m_Field].DBToDecimal());
                        }
                        else
                        {
                            // Every non-key entry is set as a column, whether or not the table
                            // defines it.
                            m_Command.Fields.Add(m_Field.Name, pValues[m_Field], (ItemType)((int)m_Field.DBType));
						}
					}

					// The condition is assigned only after the loop, once every key field has been
					// seen; with no key field in pValues it stays empty.
					m_Command.Condition = condition;

					o_Result.Trace("PosLocationsXPosProductsDo: Executando o Update");
					m_Command.Execute(pTransaction);
				}
				catch (Exception exc)
				{
					o_Result.OperationException = new SerializableException(exc);
				}
			}
			return o_Result;
		}
	}
}
