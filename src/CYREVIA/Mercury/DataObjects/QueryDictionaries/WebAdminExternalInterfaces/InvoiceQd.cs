/*
 * Holds SQL text for reading INVOICE rows in four ways: one query open to appended filters, one by
 * INV_ID, one by OD_ID, and one for the whole table. Each query computes INV_ORDERID as
 * COALESCE(INV_ROMRECEIPTNBR, OD_ID). For example, a row with a null INV_ROMRECEIPTNBR and OD_ID
 * 42 gets 42, and one with INV_ROMRECEIPTNBR 1001 gets 1001. The id, order and no-filter queries
 * read the same eighteen columns, while the filtered query reads fourteen.
 */
namespace CYREVIA.Mercury.DataObjects.QueryDictionaries.WebAdminExternalInterfaces
{
    public static class InvoiceQd
    {
        #region Invoice

        /// <summary>
        /// Retorna uma fatura pelos filtros desejados
        /// </summary>
        public static string qInvoice
        {
            get
            {
                // Added conditions go after WHERE 1 = 1 as AND clauses, and with none, every
                // invoice is returned. INV_TXDATA, INV_XMLRECEIPT, INV_RPSNUMBER and
                // INV_CANCELDATE are not selected, so rows read through this query do not carry
                // those values.
                return @"
                            SELECT      INV_ID,
                                        OD_ID,
                                        INV_ROMRECEIPTNBR,
                                        INV_INVOICESTATUS,
                                        INV_FILEPATH,
                                        INV_STATUS,
                                        INV_REGDATE,
                                        INV_REGUSER,
                                        INV_EXTERNALHANDLEID,
                                        INV_EXTERNALRECEIPTNBR,
                                        INV_EXTERNALBATCHNBR,
                                        COALESCE(INV_ROMRECEIPTNBR, OD_ID) AS INV_ORDERID,
                                        INV_EMISSIONDATE,
                                        INV_EXTERNALMESSAGERECEIPT
                                        FROM INVOICE
                            WHERE
                                1 = 1
						    ";
            }
        }

        /// <summary>
        /// Retorna uma fatura pelo seu id.
        /// </summary>
        public static string qInvoiceById
        {
            get
            {
                // Filters only on >>INV_ID with no INV_STATUS condition, so a matching row comes
                // back whatever its status. The full eighteen-column set is read.
                return @"
                            SELECT      INV_ID,
                                        OD_ID,
                                        INV_ROMRECEIPTNBR,
                                        INV_INVOICESTATUS,
                                        INV_FILEPATH,
                                        INV_STATUS,
                                        INV_REGDATE,
                                        INV_REGUSER,
                                        INV_EXTERNALHANDLEID,
                                        INV_EXTERNALRECEIPTNBR,
                                        INV_EXTERNALBATCHNBR,
                                        COALESCE(INV_ROMRECEIPTNBR, OD_ID) AS INV_ORDERID,
                                        INV_EMISSIONDATE,
                                        INV_TXDATA,
                                        INV_XMLRECEIPT,
                                        INV_RPSNUMBER,
                                        INV_EXTERNALMESSAGERECEIPT,
                                        INV_CANCELDATE
                                        FROM INVOICE
                                       WHERE INV_ID = >>INV_ID
						    ";
            }
        }

        /// <summary>
        /// Retorna todas as faturas da tabela.
        /// </summary>
        public static string qInvoiceNoFilter
        {
            get
            {
                // There is no WHERE clause at all, so every invoice with the full column set is
                // read into one result. Unlike qInvoice, there is no WHERE 1 = 1 to append
                // conditions after.
                return @"
                            SELECT      INV_ID,
                                        OD_ID,
                                        INV_ROMRECEIPTNBR,
                                        INV_INVOICESTATUS,
                                        INV_FILEPATH,
                                        INV_STATUS,
                                        INV_REGDATE,
                                        INV_REGUSER,
                                        INV_EXTERNALHANDLEID,
                                        INV_EXTERNALRECEIPTNBR,
                                        INV_EXTERNALBATCHNBR,
                                        COALESCE(INV_ROMRECEIPTNBR, OD_ID) AS INV_ORDERID,
                                        INV_EMISSIONDATE,
                                        INV_TXDATA,
                                        INV_XMLRECEIPT,
                                        INV_RPSNUMBER,
                                        INV_EXTERNALMESSAGERECEIPT,
                                        INV_CANCELDATE
                                        FROM INVOICE
						    ";
            }
        }

        /// <summary>
        /// Retorna uma fatura pelo seu Order ID.
        /// </summary>
        public static string qInvoiceByOrder
        {
            // Matches on the stored OD_ID column, not the computed INV_ORDERID, so an invoice
            // whose INV_ORDERID shows INV_ROMRECEIPTNBR is still found by its OD_ID. Nothing
            // limits the result to one row, so every invoice sharing that OD_ID is returned.
            get
            {
                // Same columns as the id query, filtered by the single >>OD_ID parameter.
                return @"
                            SELECT      INV_ID,
                                        OD_ID,
                                        INV_ROMRECEIPTNBR,
                                        INV_INVOICESTATUS,
                                        INV_FILEPATH,
                                        INV_STATUS,
                                        INV_REGDATE,
                                        INV_REGUSER,
                                        INV_EXTERNALHANDLEID,
                                        INV_EXTERNALRECEIPTNBR,
                                        INV_EXTERNALBATCHNBR,
                                        COALESCE(INV_ROMRECEIPTNBR, OD_ID) AS INV_ORDERID,
                                        INV_EMISSIONDATE,
                                        INV_TXDATA,
                                        INV_XMLRECEIPT,
                                        INV_RPSNUMBER,
                                        INV_EXTERNALMESSAGERECEIPT,
                                        INV_CANCELDATE
                                        FROM INVOICE
                                       WHERE OD_ID = >>OD_ID
						    ";
            }
        }

        #endregion
	}
}
