/*
 * Builds and runs SQL queries against the integration run, detail, trip and log tables, and
 * inserts, updates and cancels integration run rows. Each list method starts from a fixed base
 * query text and adds one " AND" condition per filter entry, written with a ">>Name" marker. It
 * stores the matching value in a FieldList under the same Name, then appends ORDER BY (and in one
 * case GROUP BY) and runs a SelectCommand. Paged variants pass page and row count on to
 * ReturnData, while the unpaged ones fetch every matching row. Inside their try blocks the public
 * methods catch exceptions and place them, wrapped, in the OperationResult instead of throwing.
 * Insert returns the new run key in ReturnObject.
 */
using System;
using System.Data;
using System.Data.OracleClient;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.DataObjectsQd;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
	/// <summary>
	/// Holds no fields, so every method works only on its arguments and on a FieldList or parameter
	/// list it creates itself, and calls share no state.
	/// </summary>
	[Serializable]
	public static class SAPIntegration
	{
		/// <summary>
		/// Turns a comma-separated value string into numbered placeholders for an SQL IN list,
		/// adding one FieldList entry per item. Example: pName "TP_ID" with pValues "3, 7" adds
		/// TP_ID0="3" and TP_ID1="7" and returns "&gt;&gt;TP_ID0, &gt;&gt;TP_ID1". An empty string
		/// still yields one entry with an empty value, and repeated values become separate entries.
		/// </summary>
		private static string BuildInList(string pName, string pValues, FieldList pFieldList)
		{
			// Items are trimmed only when stored, so " 7" is bound as "7"; every item stays a
			// string whatever the column type.
			string[] lItems = pValues.Split(',');
			string[] lNames = new string[lItems.Length];

			for (int i = 0; i < lItems.Length; i++)
			{
				// The index suffix keeps each marker unique when several values come from one
				// filter, and the marker name must match the key added on the next line.
				lNames[i] = ">>" + pName + i;
				pFieldList.Add(pName + i, lItems[i].Trim());
			}

			return String.Join(", ", lNames);
		}

		/// <summary>
		/// Unpaged list of integration runs: all matching rows come back in one call.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
		{
			SelectCommand lCommand;
			FieldList lFieldList = new FieldList();
			string lQuery;
			OperationResult lResult = new OperationResult();

			try
			{
				// The base text must already accept a following " AND ..." condition; with an
				// empty filter collection only the ORDER BY is added.
				lQuery = SAPIntegrationQd.qList;

				foreach (DataField lDataField in pFilters.Keys)
				{
					// The filter's type picks the comparison: strings by exact equality, dates by
					// calendar day with TRUNC on both sides, anything else as a substring match.
					if (lDataField.DBType == DataFieldType.String)
					{
						lQuery += " AND " + lDataField.Name + " = " + ">>" + lDataField.Name;
						lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
					else if (lDataField.DBType == DataFieldType.DateTime)
					{
						lQuery += " AND " + "TRUNC(" + lDataField.Name + ") = " + " TRUNC( >>" + lDataField.Name + " ) ";
						lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
					else
					{
						// Other types are matched as text with LIKE, so a filter value 12 becomes
						// the pattern %12%, which also matches 112 or 120. The value is
						// upper-cased here, but the column is not.
						lQuery += " AND " + lDataField.Name + " LIKE '%' || >>" + lDataField.Name + " || '%'";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToString().ToUpper());
					}
				}

				// Highest run key first.
				lQuery += " ORDER BY " + SAPIntegrationMtTd._SIMT_ID.Name + " DESC";

				lCommand = new SelectCommand(lQuery);
				lCommand.Fields.AddRange(lFieldList);
				// CreateDatabase is called inside the try, so a failure there is also reported
				// through OperationException.
				lResult.ReturnObject = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}

		/// <summary>
		/// Paged counterpart of List with the same filter rules; pPage and pRowCount are passed
		/// unchanged to ReturnData.
		/// </summary>
		public static OperationResult List(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
		{
			SelectCommand lCommand;
			FieldList lFieldList = new FieldList();
			string lQuery;
			OperationResult lResult = new OperationResult();

			try
			{
				lQuery = SAPIntegrationQd.qList;

				foreach (DataField lDataField in pFilters.Keys)
				{
					if (lDataField.DBType == DataFieldType.String)
					{
						lQuery += " AND " + lDataField.Name + " = " + ">>" + lDataField.Name;
						lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
					else if (lDataField.DBType == DataFieldType.DateTime)
					{
						lQuery += " AND " + "trunc(" + lDataField.Name + ") = " + " Trunc( >>" + lDataField.Name + " ) ";
						// Date filter values are converted with DBToDateTime before they are
						// bound.
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToDateTime());
					}
					else
					{
						lQuery += " AND " + lDataField.Name + " LIKE '%' || >>" + lDataField.Name + " || '%'";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToString().ToUpper());
					}
				}

				lQuery += " ORDER BY " + SAPIntegrationMtTd._SIMT_ID.Name + " DESC";

				lCommand = new SelectCommand(lQuery);
				lCommand.Fields.AddRange(lFieldList);
				lResult.ReturnObject = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}

		/// <summary>
		/// Lists detail rows of integration runs with paging, using the filter rules of List plus a
		/// special case for the run key.
		/// </summary>
		public static OperationResult ListDetails(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
		{
			SelectCommand lCommand;
			FieldList lFieldList = new FieldList();
			string lQuery;
			OperationResult lResult = new OperationResult();

			try
			{
				lQuery = SAPIntegrationQd.qListDetails;

				foreach (DataField lDataField in pFilters.Keys)
				{
					// SIMT_ID (a Number field) takes this branch too: unqualified, it is ambiguous
					// between the run and its details.
					if (lDataField.DBType == DataFieldType.String || lDataField.Name == SAPIntegrationDtTd._SIMT_ID.Name)
					{
						if (lDataField.Name == SAPIntegrationDtTd._SIMT_ID.Name)
						{
							// Only the condition text is qualified with the detail table alias;
							// the marker and the FieldList key keep the bare name, so they still
							// pair up.
							lQuery += " AND " + SAPIntegrationDtTd.TableAlias + "." + lDataField.Name + " = " + ">>" + lDataField.Name;
						}
						else
						{
							lQuery += " AND " + lDataField.Name + " = " + ">>" + lDataField.Name;
						}
						lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
					else if (lDataField.DBType == DataFieldType.DateTime)
					{
						lQuery += " AND " + "trunc(" + lDataField.Name + ") = " + " Trunc( >>" + lDataField.Name + " ) ";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToDateTime());
					}
					else
					{
						lQuery += " AND " + lDataField.Name + " LIKE '%' || >>" + lDataField.Name + " || '%'";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToString().ToUpper());
					}
				}

				// The sort column is qualified with the same alias as the run key filter.
				lQuery += " ORDER BY " + SAPIntegrationDtTd.TableAlias + "." + SAPIntegrationDtTd._SIMT_ID.Name + " DESC";

				lCommand = new SelectCommand(lQuery);
				lCommand.Fields.AddRange(lFieldList);
				lResult.ReturnObject = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}

		/// <summary>
		/// Lists trip usage records, paged. Filters are chosen by field name rather than by type,
		/// so several fields can target specific tables or act as range bounds.
		/// </summary>
		public static OperationResult ListDetailsTripAnalitic(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
		{
			SelectCommand lCommand;
			FieldList lFieldList = new FieldList();
			string lQuery;
			OperationResult lResult = new OperationResult();

			try
			{
				lQuery = SAPIntegrationQd.qListDetailsTripAnalitic;

				// Reset for each field. Only the TP_ID branch clears it, because BuildInList has
				// already put its own numbered entries into lFieldList.
				Boolean lAddPar = true;

				foreach (DataField lDataField in pFilters.Keys)
				{
					lAddPar = true;
					// The _START and _END fields are not columns. They bind an inclusive lower or
					// upper bound against the receive-date column, so passing both gives a closed
					// range, and the service-date pair below works the same way.
					if (lDataField.Name == UsageDataFileTd._UDF_RECEIVEDATE_START.Name )
						lQuery += String.Format(" AND {0}.{1} >= >>{2}",
							UsageDataFileTd.TableAlias,UsageDataFileTd._UDF_RECEIVEDATE.Name , UsageDataFileTd._UDF_RECEIVEDATE_START.Name);
					else if (lDataField.Name == UsageDataFileTd._UDF_RECEIVEDATE_END.Name )
						lQuery += String.Format(" AND {0}.{1} <= >>{2}",
							UsageDataFileTd.TableAlias,UsageDataFileTd._UDF_RECEIVEDATE.Name , UsageDataFileTd._UDF_RECEIVEDATE_END.Name);
					else if (lDataField.Name == UsageDataServiceTd._UDS_STADATE_VINC_COB_START.Name )
						lQuery += String.Format(" AND {0}.{1} >= >>{2}",
							UsageDataServiceTd.TableAlias,UsageDataServiceTd._UDS_STADATE_VINC_COB.Name , UsageDataServiceTd._UDS_STADATE_VINC_COB_START.Name);
					else if (lDataField.Name == UsageDataServiceTd._UDS_STADATE_VINC_COB_END.Name )
						lQuery += String.Format(" AND {0}.{1} <= >>{2}",
							UsageDataServiceTd.TableAlias,UsageDataServiceTd._UDS_STADATE_VINC_COB.Name , UsageDataServiceTd._UDS_STADATE_VINC_COB_END.Name);
					else if (lDataField.Name == UsageDataFileTd._TP_ID.Name) {
						// TP_ID takes a comma-separated list: for "3, 7" the condition becomes an
						// IN over the two numbered markers that BuildInList creates and binds.
						lQuery += String.Format(" AND {0}.{1} IN ({2})",
							UsageDataFileTd.TableAlias,UsageDataFileTd._TP_ID.Name,
							BuildInList(UsageDataFileTd._TP_ID.Name, pFilters[lDataField].ToString(), lFieldList));
						lAddPar = false;
					}
					else if (lDataField.Name == UsageDataFileTd._VEH_ID.Name )
						lQuery += String.Format(" AND {0}.{1} = >>{2}",
							UsageDataFileTd.TableAlias,UsageDataFileTd._VEH_ID.Name, UsageDataFileTd._VEH_ID.Name);
					else if (lDataField.Name == UsageDataTripMtTd._UDTM_ID.Name )
						lQuery += String.Format(" AND {0}.{1} = >>{2}",
							UsageDataTripMtTd.TableAlias,UsageDataTripMtTd._UDTM_ID.Name, UsageDataTripMtTd._UDTM_ID.Name);
					else if (lDataField.Name == UsageDataFileTd._UDF_FILENAME.Name )
						lQuery += String.Format(" AND UPPER({0}.{1}) = UPPER(>>{2})",
							UsageDataFileTd.TableAlias,UsageDataFileTd._UDF_FILENAME.Name, UsageDataFileTd._UDF_FILENAME.Name);
					else
					{
						// Any field not named above is qualified with the usage service table
						// alias and compared by equality.
						lQuery += String.Format(" AND {0}.{1} = >>{2}",
							UsageDataServiceTd.TableAlias, lDataField.Name, lDataField.Name);

					}

					// Binding here depends only on type: dates go through DBToDateTime, while
					// strings and every other type are bound as given, without the LIKE or
					// upper-casing used in List.
					if (lAddPar)
					{
						if (lDataField.DBType == DataFieldType.String)
							lFieldList.Add(lDataField.Name, pFilters[lDataField]);
						else if (lDataField.DBType == DataFieldType.DateTime)
							lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToDateTime());
						else
							lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
				}

				// Sorts by receive date. This ORDER BY and the GROUP BY in the synthetic variant
				// use the literal aliases UDF, UDS and UDTM, so the base queries must use those
				// aliases.
				lQuery += " ORDER BY UDF.UDF_RECEIVEDATE";

				lCommand = new SelectCommand(lQuery);
				lCommand.Fields.AddRange(lFieldList);
				lResult.ReturnObject = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}

		/// <summary>
		/// Takes the same filters as ListDetailsTripAnalitic over a different base query and groups
		/// the rows into one line per distinct combination of the grouped expressions.
		/// </summary>
		public static OperationResult ListDetailsTripSintetic(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
		{
			SelectCommand lCommand;
			FieldList lFieldList = new FieldList();
			string lQuery;
			OperationResult lResult = new OperationResult();

			try
			{
				lQuery = SAPIntegrationQd.qListDetailsTripSintetic;

				Boolean lAddPar = true;

				foreach (DataField lDataField in pFilters.Keys)
				{
					lAddPar = true;
					if (lDataField.Name == UsageDataFileTd._UDF_RECEIVEDATE_START.Name )
						lQuery += String.Format(" AND {0}.{1} >= >>{2}",
							UsageDataFileTd.TableAlias,UsageDataFileTd._UDF_RECEIVEDATE.Name , UsageDataFileTd._UDF_RECEIVEDATE_START.Name);
					else if (lDataField.Name == UsageDataFileTd._UDF_RECEIVEDATE_END.Name )
						lQuery += String.Format(" AND {0}.{1} <= >>{2}",
							UsageDataFileTd.TableAlias,UsageDataFileTd._UDF_RECEIVEDATE.Name , UsageDataFileTd._UDF_RECEIVEDATE_END.Name);
					else if (lDataField.Name == UsageDataServiceTd._UDS_STADATE_VINC_COB_START.Name )
						lQuery += String.Format(" AND {0}.{1} >= >>{2}",
							UsageDataServiceTd.TableAlias,UsageDataServiceTd._UDS_STADATE_VINC_COB.Name , UsageDataServiceTd._UDS_STADATE_VINC_COB_START.Name);
					else if (lDataField.Name == UsageDataServiceTd._UDS_STADATE_VINC_COB_END.Name )
						lQuery += String.Format(" AND {0}.{1} <= >>{2}",
							UsageDataServiceTd.TableAlias,UsageDataServiceTd._UDS_STADATE_VINC_COB.Name , UsageDataServiceTd._UDS_STADATE_VINC_COB_END.Name);
					else if (lDataField.Name == UsageDataFileTd._TP_ID.Name) {
						lQuery += String.Format(" AND {0}.{1} IN ({2})",
							UsageDataFileTd.TableAlias,UsageDataFileTd._TP_ID.Name,
							BuildInList(UsageDataFileTd._TP_ID.Name, pFilters[lDataField].ToString(), lFieldList));
						lAddPar = false;
					}
					else if (lDataField.Name == UsageDataFileTd._VEH_ID.Name )
						lQuery += String.Format(" AND {0}.{1} = >>{2}",
							UsageDataFileTd.TableAlias,UsageDataFileTd._VEH_ID.Name, UsageDataFileTd._VEH_ID.Name);
					else if (lDataField.Name == UsageDataTripMtTd._UDTM_ID.Name )
						lQuery += String.Format(" AND {0}.{1} = >>{2}",
							UsageDataTripMtTd.TableAlias,UsageDataTripMtTd._UDTM_ID.Name, UsageDataTripMtTd._UDTM_ID.Name);
					else if (lDataField.Name == UsageDataFileTd._UDF_FILENAME.Name )
						lQuery += String.Format(" AND UPPER({0}.{1}) = UPPER(>>{2})",
							UsageDataFileTd.TableAlias,UsageDataFileTd._UDF_FILENAME.Name, UsageDataFileTd._UDF_FILENAME.Name);
					else
					{
						lQuery += String.Format(" AND {0}.{1} = >>{2}",
							UsageDataServiceTd.TableAlias, lDataField.Name, lDataField.Name);

					}

					if (lAddPar)
					{
						if (lDataField.DBType == DataFieldType.String)
							lFieldList.Add(lDataField.Name, pFilters[lDataField]);
						else if (lDataField.DBType == DataFieldType.DateTime)
							lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToDateTime());
						else
							lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
				}

				// GROUP BY has to follow every WHERE condition, so it is appended only after the
				// filter loop. The ORDER BY column is one of the grouped ones.
				lQuery += " GROUP BY UDF.TP_ID, UDF.UDF_RECEIVEDATE, UDS.UDS_STADATE_VINC_COB, UDF.VEH_ID, TO_CHAR(UDTM.UDTM_ID), UDF.UDF_FILENAME";
				lQuery += " ORDER BY UDF.UDF_RECEIVEDATE";

				lCommand = new SelectCommand(lQuery);
				lCommand.Fields.AddRange(lFieldList);
				lResult.ReturnObject = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}


		/// <summary>
		/// Unpaged trip details list that uses the type-based filter rules of List.
		/// </summary>
		public static OperationResult ListTripDetails(ConnectionInfo pConnInfo, DataFieldCollection pFilters)
		{
			SelectCommand lCommand;
			FieldList lFieldList = new FieldList();
			string lQuery;
			OperationResult lResult = new OperationResult();

			try
			{
				lQuery = SAPIntegrationQd.qListTripDetails;

				foreach (DataField lDataField in pFilters.Keys)
				{
					if (lDataField.DBType == DataFieldType.String)
					{
						lQuery += " AND " + lDataField.Name + " = " + ">>" + lDataField.Name;
						lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
					else if (lDataField.DBType == DataFieldType.DateTime)
					{
						lQuery += " AND " + "trunc(" + lDataField.Name + ") = " + " Trunc( >>" + lDataField.Name + " ) ";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToDateTime());
					}
					else
					{
						lQuery += " AND " + lDataField.Name + " LIKE '%' || >>" + lDataField.Name + " || '%'";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToString().ToUpper());
					}
				}

				// Sorted ascending by the application short description column, which is left
				// unqualified.
				lQuery += " ORDER BY " + ApplicationTd._APP_DESCSHORT.Name;

				lCommand = new SelectCommand(lQuery);
				lCommand.Fields.AddRange(lFieldList);
				lResult.ReturnObject = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo));
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}

		/// <summary>
		/// Paged log list with the type-based filter rules, sorted highest SIL_ID first.
		/// </summary>
		public static OperationResult ListLog(ConnectionInfo pConnInfo, DataFieldCollection pFilters, int pPage, int pRowCount)
		{
			SelectCommand lCommand;
			FieldList lFieldList = new FieldList();
			string lQuery;
			OperationResult lResult = new OperationResult();

			try
			{
				lQuery = SAPIntegrationQd.qListLog;

				foreach (DataField lDataField in pFilters.Keys)
				{
					if (lDataField.DBType == DataFieldType.String)
					{
						lQuery += " AND " + lDataField.Name + " = " + ">>" + lDataField.Name;
						lFieldList.Add(lDataField.Name, pFilters[lDataField]);
					}
					else if (lDataField.DBType == DataFieldType.DateTime)
					{
						lQuery += " AND " + "trunc(" + lDataField.Name + ") = " + " Trunc( >>" + lDataField.Name + " ) ";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToDateTime());
					}
					else
					{
						lQuery += " AND " + lDataField.Name + " LIKE '%' || >>" + lDataField.Name + " || '%'";
						lFieldList.Add(lDataField.Name, pFilters[lDataField].DBToString().ToUpper());
					}
				}

				lQuery += " ORDER BY " + SAPIntegrationLogDt._SIL_ID.Name + " DESC";

				lCommand = new SelectCommand(lQuery);
				lCommand.Fields.AddRange(lFieldList);
				lResult.ReturnObject = lCommand.ReturnData(Instance.CreateDatabase(pConnInfo), pPage, pRowCount);
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}

		public static OperationResult Insert(ConnectionInfo pConnInfo, DataFieldCollection pFields)
		{
			// CreateDatabase runs outside any try here, so a failure while creating the database
			// throws to the caller instead of landing in OperationException.
			return Insert(Instance.CreateDatabase(pConnInfo), pFields);
		}

		/// <summary>
		/// Takes a DataBase, so a caller can run this and UpdateCounters against the same object.
		/// </summary>
		public static OperationResult Insert(DataBase pDataBase, DataFieldCollection pFields)
		{
			InsertCommand lCommand;
			OperationResult lResult = new OperationResult();
			Decimal lSequence = 0;

			try
			{
				lCommand = new InsertCommand(SAPIntegrationMtTd.TableName);

				// The key comes from the sequence before the insert, so it is known without
				// reading the row back. If the insert then fails, that sequence value goes unused.
				lSequence = DataBaseSequence.GetNextValue(pDataBase, "SEQ_SIMT_ID");
				// Adds the key to the caller's own collection, so pFields comes back holding
				// SIMT_ID.
				pFields.Add(SAPIntegrationMtTd._SIMT_ID, lSequence);

				foreach (DataField lDataField in pFields.Keys)
				{
					// Each field's DBType is cast straight to ItemType, so the two enumerations
					// must stay value-aligned.
					lCommand.Fields.Add(lDataField.Name, pFields[lDataField], (ItemType)lDataField.DBType);
				}

				lCommand.Execute(pDataBase);
				// ReturnObject holds the Decimal key, not a row count.
				lResult.ReturnObject = lSequence;
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}

		/// <summary>
		/// Calls the stored procedure SAP_UPDATECOUNTERS with the success, error and total counts
		/// of one run and returns the status character it sends back.
		/// </summary>
		public static OperationResult UpdateCounters(DataBase pDataBase, DataFieldCollection pValues)
		{
			OperationResult lResult = new OperationResult();
			IDataParameter lParameter;
			List<IDataParameter> lDataList = new List<IDataParameter>();
			SqlQuery lQuery = null;

			if (lResult.IsValid)
			{
				try
				{
					// Eight parameters are built below in a fixed order, and that order decides
					// which index is read after execution.
					lQuery = new SqlQuery(pDataBase, "SAP_UPDATECOUNTERS");

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_PROC_VERSION";
					lParameter.Direction = System.Data.ParameterDirection.Input;
					lParameter.Value = 17001;
					lDataList.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.Number;
					// Output parameters get their values from the procedure and carry no input.
					lParameter.ParameterName = "P_RESULT";
					lParameter.Direction = System.Data.ParameterDirection.Output;
					lDataList.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.VarChar;
					((OracleParameter)lParameter).Size = 200;
					lParameter.ParameterName = "P_RESULT_MSG";
					lParameter.Direction = System.Data.ParameterDirection.Output;
					lDataList.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SIMT_ID";
					lParameter.Direction = System.Data.ParameterDirection.Input;
					// Each counter is read from pValues with DBToDecimal, so pValues must contain
					// SIMT_ID, SIMT_SUCCESS, SIMT_ERROR and SIMT_TOTAL.
					lParameter.Value = pValues[SAPIntegrationMtTd._SIMT_ID].DBToDecimal();
					lDataList.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SIMT_SUCCESS";
					lParameter.Direction = System.Data.ParameterDirection.Input;
					lParameter.Value = pValues[SAPIntegrationMtTd._SIMT_SUCCESS].DBToDecimal();
					lDataList.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SIMT_ERROR";
					lParameter.Direction = System.Data.ParameterDirection.Input;
					lParameter.Value = pValues[SAPIntegrationMtTd._SIMT_ERROR].DBToDecimal();
					lDataList.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.UInt32;
					lParameter.ParameterName = "P_SIMT_TOTAL";
					lParameter.Direction = System.Data.ParameterDirection.Input;
					lParameter.Value = pValues[SAPIntegrationMtTd._SIMT_TOTAL].DBToDecimal();
					lDataList.Add(lParameter);

					lParameter = lQuery.DataBase.CreateParameter();
					((OracleParameter)lParameter).OracleType = OracleType.Char;
					((OracleParameter)lParameter).Size = 1;
					lParameter.ParameterName = "P_SIMT_STATUS";
					lParameter.Direction = System.Data.ParameterDirection.Output;
					lParameter.Value = String.Empty; //necessária uma atribuição para o valor não ficar nulo no retorno
					lDataList.Add(lParameter);

					lQuery.Parameters.AddRange(lDataList);

					lQuery.ExecuteNonQueryProc();

					// Index 7 is the eighth parameter added, P_SIMT_STATUS. Reordering the list or
					// inserting a parameter before it changes what is returned. The status comes
					// back as a string.
					lResult.ReturnObject = lQuery.Parameters[7].Value.ToString();
				}
				catch (Exception ex)
				{
					lResult.OperationException = new SerializableException(ex);
				}
			}

			return lResult;
		}

		/// <summary>
		/// Marks one run as cancelled by writing status "C". The number of affected rows is not
		/// checked, so the result shows only whether the update threw.
		/// </summary>
		public static OperationResult CancelExec(ConnectionInfo pConnInfo, int pSIMT_ID)
		{
			OperationResult lResult = new OperationResult();

			try
			{
				UpdateCommand lUpdate = new UpdateCommand("SAPINTEGRATIONMT");
				lUpdate.Fields.Add("SIMT_STATUS", "C");
				// The condition uses a "<<" marker paired with Conditions, unlike the ">>" markers
				// paired with Fields in the select queries.
				lUpdate.Condition = "WHERE SIMT_ID = <<SIMT_ID";
				lUpdate.Conditions.Add("SIMT_ID", pSIMT_ID);
				lUpdate.Execute(Instance.CreateDatabase(pConnInfo));
			}
			catch (Exception ex)
			{
				lResult.OperationException = new SerializableException(ex);
			}

			return lResult;
		}
	}
}
