using System;
using System.Collections.Generic;
using CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.DataBase
{
	/// <summary>
	/// Classe para limpeza das tabelas de dados temporários.
	/// </summary>
	internal class Clear
	{
		public const decimal MAXSEQUENCE = 99;
		private const string QDELETESEQUENCES = @"DELETE 
                                                    FROM {0} -- TableName
                                                   WHERE 1 = 1
                                                    {1} -- Filter Pk
                                                    {5} -- Filter
                                                     AND {2} IN (   -- Field Sequence
                                                                    SELECT {2} -- Field Sequence
                                                                      FROM (
                                                                                SELECT {2}, -- Field Sequence
                                                                                       ROW_NUMBER() OVER (ORDER BY {3}) As ROWN -- Order By
                                                                                  FROM {0}
                                                                                 WHERE 1 = 1
                                                                                   {1}
                                                                                   {5}
                                                                                 ORDER BY {3}
                                                                           )
                                                                     WHERE ROWN > {4} -- OnlyLastSequece
                                                                )";
	private const string QUPDATESEQUENCES = @"UPDATE {0}
                                                     SET {1} = (SELECT COUNT(*)
                                                                  FROM {0} x
                                                                 WHERE 1 = 1
                                                                 {2}
                                                                 AND x.{1} <= {0}.{1})
                                                   WHERE 1 = 1
                                                   {2}
                                                   AND {1} IN (SELECT {1}
                                                                 FROM {0}
                                                                WHERE 1 = 1
                                                                {2}
                                                                GROUP BY {1})";

		/// <summary>
		/// Método para execução dos processos de reorganização das tabelas de dados no oracle a serem chamados de forma automática pelo service. O método a ser executado é definido pelo cliente.
		/// </summary>
		/// <param name="pTableName">Nome tabela</param>
		/// <param name="pMaxSequence">Máximo adimitido para o campo da sequence. Se não for informado será atribuido pelo sistema o mesmo valor de "pOnlyLastSequence".</param>
		/// <param name="pOnlyLastSequence">Último registros a serem mantidos. Se não for informado será atribuido 5.</param>
		/// <param name="pTransaction">Transação a ser utilizada.</param>
		/// <param name="pFieldKey">Campos da chave primaria da tabela a ser reorganizada.</param>
		/// <param name="pFieldSequence">Sequence a ser reorganizada</param>
		/// <param name="pFieldOrder">Dados que serão utilizados para reordenar os dados, ficando como base os ultimos registros cadastrados. Se não for informado tera como base os dados do campo da sequence.</param>
		/// <param name="pFieldFilter">Campos filtros.</param>
		/// <returns>Verdadeiro quando a reorganização foi executada.</returns>
		static public bool OnlyLastSequences(string pTableName, decimal pMaxSequence, decimal pOnlyLastSequence, Transaction pTransaction, List<DBItem> pFieldKey, DBItem pFieldSequence, List<DBItem> pFieldOrder, List<DBItem> pFieldFilter)
		{
			bool ok = false;
			string q_filter_pk = string.Empty;
			string q_order_by = string.Empty;
			string q_delete = string.Empty;
			string q_filter = string.Empty;
			SqlQuery q = null;
			Transaction t = pTransaction;
			try
			{
				if (pOnlyLastSequence == 0) { pOnlyLastSequence = 5; }
				if (pMaxSequence == 0) { pMaxSequence = pOnlyLastSequence; }
				//Estabelecendo uma transação.
				if (t == null) { t = new Transaction(Instance.CreateDatabase()); }
				//Montando Query Pk
				if (pFieldKey != null && pFieldKey.Count > 0)
				{
					foreach (DBItem d in pFieldKey)
					{
						q_filter_pk += " AND " + d.fieldname + " = >>" + d.fieldname;		//O ">>" é operador de parâmetro com obrigatoriedade. Caso a intenção seja opcionalidade utilizam-se parentesis. Ex: (>>" + d.fieldname + ")
					}
				}
				else
				{
					throw new Exception("Não foi definida a chave primaria para manutenção da sequence.");
				}
				//Montando Query Order.
				if (pFieldOrder != null)
				{
					foreach (DBItem d in pFieldOrder)
					{
						if (q_order_by.Equals(string.Empty))
						{
							q_order_by += d.fieldname + " DESC";
						}
						else
						{
							q_order_by += ("," + d.fieldname + " DESC");
						}
					}
				}
				else
				{
					q_order_by = (pFieldSequence == null) ? "1" : pFieldSequence.fieldname + " DESC";
				}
				//Montando Query Filter.
				if (pFieldFilter != null)
				{
					foreach (DBItem d in pFieldFilter)
					{
						q_filter += " AND " + d.fieldname + " = >>" + d.fieldname;		//O ">>" é operador de parâmetro com obrigatoriedade. Caso a intenção seja opcionalidade utilizam-se parentesis. Ex: (>>" + d.fieldname + ")
					}
				}
				//Validando dados.
				if (pTableName.Equals(string.Empty))
				{
					throw new Exception("Não foi informada o nome da tabela para manutenção da sequence.");
				}
				if (pFieldSequence == null)
				{
					throw new Exception("Não foi informado o campo da sequence.");
				}
				//Se a sequência atual for maior que a máxima sequência informada, a execução é disparada, caso contrário a execução é ignorada.
				if (Max.NextValue(pTableName, pFieldSequence.fieldname, pTransaction, pFieldKey) > pMaxSequence)
				{
					//Parametrizando a query.
					q_delete = string.Format(QDELETESEQUENCES, pTableName,
																q_filter_pk,					//{1} -- Filter Pk
																pFieldSequence.fieldname,		//{2} -- Field Sequence
																q_order_by,						//{3} -- Order By
																pOnlyLastSequence,				//{4} -- OnlyLastSequece
																q_filter);						//{5} -- Filter
					q = new SqlQuery(t, q_delete);
					//Atribuindo os parametros da chave primaria.
					foreach (DBItem d in pFieldKey) { q.AddParameter(d.fieldname, d.value); }
					//Atribuindo os parametros de filtro. IMPORTANTE: Esse conjunto de parametros deve vir em ordem depois do Pk para não haver distorção ao executar a atribuição.
					if (pFieldFilter != null)
					{
						foreach (DBItem d in pFieldFilter) { q.AddParameter(d.fieldname, d.value); }
					}
					q.ExecuteNonQuery();
					q = null;
					//Atualizando as sequences.
					q_delete = string.Format(QUPDATESEQUENCES, pTableName, pFieldSequence.fieldname, q_filter_pk);
					q = new SqlQuery(t, q_delete);
					//Atribuindo os parametros da chave primaria.
					foreach (DBItem d in pFieldKey) { q.AddParameter(d.fieldname, d.value); }
					q.ExecuteNonQuery();
					ok = true;
				}
				//Confirmando a transação estabelecida aqui.
				if (pTransaction == null) { t.Commit(); }
			}
			catch (Exception ex)
			{
				t.Rollback();
				throw new Exception(ex.Message);
			}
			return ok;
		}
	}
}
