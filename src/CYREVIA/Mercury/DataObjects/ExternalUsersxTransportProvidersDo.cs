/*
 * Writes rows of the table named by ExternalUsersxTransportProvidersTd.TableName through the
 * framework's InsertCommand and UpdateCommand, inside the transaction the caller passes. Both
 * methods take a DataFieldCollection keyed by DataField, copy each entry into the command and
 * execute it. They report through the returned OperationResult instead of throwing: an exception
 * from building or running the command is wrapped into OperationException. Insert first runs
 * GenericDataObject.ValidateConversion and touches the database only if the result is still valid;
 * Update skips that step and splits the keys into primary-key conditions and updated columns.
 */
using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.DataObjects.TableDefinitions;

namespace CYREVIA.Mercury.DataObjects
{
  public class ExternalUsersxTransportProvidersDo
  {
    public static OperationResult Insert( Transaction pTransaction, DataFieldCollection pValues )
    {
      OperationResult result = new OperationResult( ExternalUsersxTransportProvidersTd.TableName, ExternalUsersxTransportProvidersTd.TableName );

      //  Faz a conversão dos parâmetros texto para o tipo correto (int, string, decimal, bool e etc...)
      GenericDataObject.ValidateConversion( pValues, result );

      if( result.IsValid )
      {
        try
        {
          InsertCommand insertCommand = new InsertCommand( ExternalUsersxTransportProvidersTd.TableName );
          result.Trace( "ExternalUsersxTransportProviders: Adicionando campos ao objeto de insert" );
          foreach( DataField dataField in pValues.Keys )
          {
            // Every key in pValues becomes an insert column, with no filtering against the table's
            // field lists; the DataField's DBType is cast to ItemType for the command.
            insertCommand.Fields.Add( dataField.Name, pValues[ dataField ], (ItemType)dataField.DBType );
          }

          result.Trace( "ExternalUsersxTransportProviders: Executando o Insert" );
          insertCommand.Execute( pTransaction );
        }
        catch( Exception ex )
        {
          result.OperationException = new SerializableException( ex );
        }
      }

      return result;
    }

    public static OperationResult Update( Transaction pTransaction, DataFieldCollection pValues )
    {
      bool transactionNull = ( pTransaction == null );
      string condPk = string.Empty;

      OperationResult result = new OperationResult( ExternalUsersxTransportProvidersTd.TableName, "ExternalUsersXTransportProvidersDo" );

      if( result.IsValid )
      {
        try
        {
          UpdateCommand updateCommand = new UpdateCommand( ExternalUsersxTransportProvidersTd.TableName );
          result.Trace( "ExternalUserXTransportProviderDo: Adicionando campos ao objeto de update" );
          foreach( DataField dataField in pValues.Keys )
          {
            if( ExternalUsersxTransportProvidersTd.PKFields.Contains( dataField ) )
            {
              // Builds the WHERE text one key at a time: key fields A then B give "A = >>A AND B =
              // >>B", and the text after each >> matches the name given to Conditions.Add below.
              if( string.IsNullOrEmpty( condPk ) )
                condPk = dataField.Name + " = >>" + dataField.Name;
              else
                condPk += " AND " + dataField.Name + " = >>" + dataField.Name;

              // Key values go through DBToDecimal, so key columns are passed as decimals whatever
              // type code the field declares.
              updateCommand.Conditions.Add( dataField.Name, Extensions.DBToDecimal( pValues[ dataField ] ) );
            }
            else
            {
              updateCommand.Fields.Add( dataField.Name, pValues[ dataField ], (ItemType)dataField.DBType );
            }
          }

          // Stays an empty string when pValues holds none of the PKFields.
          updateCommand.Condition = condPk;

          result.Trace( "ExternalUsersXTransportProvidersDo: Executando o Update" );
          updateCommand.Execute( pTransaction );
        }
        catch( Exception ex )
        {
          result.OperationException = new SerializableException( ex );
        }
      }

      return result;
    }
  }
}
