/*
 * Loads and holds one recharge record: its provider, status, document, address and contact fields,
 * and the card linked to it. The record is filled either by querying the database or from values
 * the caller already has. Two constructors run SQL through SelectCommand, read one DataRow into
 * the backing fields, and build the formatted card code together with FastCard and Card objects.
 * Three long constructors pass their values to Build, and two short ones set only provider,
 * quantity and status. Every constructor clears the shared Row in its finally block, and Provider,
 * Card and transportProviders are built on first read.
 */
#region including using

using System;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Framework.Math;
using CYREVIA.Framework.Exceptions;
using CYREVIA.Mercury.DataObjects;
using ItemType = CYREVIA.Framework.DataBase.ItemType;
using Module11 = CYREVIA.Mercury.DataObjects.Module11;

#endregion

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe n  do Layer como Object (Classes padres) respons vel test recarregamento
    /// </summary>
    public sealed partial class RechargeInfo : Base.Object
    {
        #region Construtores
 
        /// <summary>
        /// Loads the record matching a document type and document number through the layout query,
        /// narrowed by the optional provider, status and CD_ID filters. Any failure, including a
        /// missing row or a column that cannot be converted, surfaces as a CYREVIAException with a
        /// fixed message.
        /// </summary>
        public RechargeInfo(RechargeInfoDocumentType pDocumenttype, string pDocument, decimal pPRV_ID, string pStatus, string pCD_ID, string pPrvCdId)
        {
            try
            {
                string tmpQuery = QUERYCONSTRUCTORLAYOUT0800;
                // A provider id of -1 means no provider filter, and a null or empty status or
                // CD_ID skips that clause. Each clause appended here has a matching Fields.Add
                // below, so any filter added or removed has to change both places.
                if (pPRV_ID != -1) tmpQuery += " AND RECHARGEINFO.PRV_ID = >>PRV_ID";
                if (!String.IsNullOrEmpty(pStatus)) tmpQuery += " AND RECHARGEINFO.RI_STATUS = >>RI_STATUS";
                if (!String.IsNullOrEmpty(pCD_ID)) tmpQuery += " AND CARDSXUSERS.CD_ID = >>CD_ID";
                // pPrvCdId is spliced into the query text directly instead of being bound as a
                // field, so the caller supplies it already in the form the query expects.
                tmpQuery = tmpQuery.Replace(">>CD_IDS", pPrvCdId);

                SelectCommand select = new SelectCommand(tmpQuery);
                // Document type and document number are bound on every call, while the three
                // optional fields are added only under the same conditions that appended their
                // clauses.
                select.Fields.Add("DT_ID", (int)pDocumenttype, ItemType.Number);
                select.Fields.Add("RISTF_DOCNBR", pDocument, ItemType.Text);
                if (pPRV_ID != -1) select.Fields.Add("PRV_ID", pPRV_ID, ItemType.Number);
                if (!String.IsNullOrEmpty(pStatus)) select.Fields.Add("RI_STATUS", pStatus, ItemType.Text);
                if (!String.IsNullOrEmpty(pCD_ID)) select.Fields.Add("CD_ID", pCD_ID, ItemType.Number);

                // Row is the shared field that the conversions below read, and the finally block
                // nulls it once the values are copied.
                Row = select.ReturnDataRow(DataBase.Instance.CreateDatabase());

                // RI_ID, RI_STATUS and PRV_ID are converted without null checks, so a null in any
                // of them throws and lands in the catch below.
                RI_ID = Convert.ToDecimal(Row["RI_ID"]);
                // The status column is read as a single character and cast to the enum, so the
                // enum values are char codes.
                RI_STATUS = (RechargeInfoStatus)Convert.ToChar(Row["RI_STATUS"]);
                RISTF_NAME = Row["RISTF_NAME"].ToString();
                PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
                // A missing user is stored as -1 rather than 0.
                USR_ID = (Row["USR_ID"] == DBNull.Value) ? -1 : Convert.ToDecimal(Row["USR_ID"]);

                // The card objects are built only when CRD_SNR is both non-null and non-empty
                // text; otherwise _CardCode and card keep their defaults.
                if (Row["CRD_SNR"] != DBNull.Value && (Row["CRD_SNR"]).ToString() != string.Empty)
                {
                    // With numeric values ISS_ID 1, CD_ID 2 and CRD_SNR 345, this gives "947" +
                    // "01" + "02" + "00000345" = "94701020000034" + "5". That digit string is only
                    // the input to Module11.Execute.
                    string fullCardNumber = string.Format("947{0:00}{1:00}{2:00000000}", Row["ISS_ID"], Row["CD_ID"], Row["CRD_SNR"]);
                    // The stored code reuses the same parts with dots and a hyphen, for example
                    // "01.02.00000345-" followed by the value Module11.Execute returned for the
                    // digit string above.
                    fullCardNumber = string.Format("{0:00}.{1:00}.{2:00000000}-{3}", Row["ISS_ID"], Row["CD_ID"], Row["CRD_SNR"], Module11.Execute(fullCardNumber));
                    _CardCode = fullCardNumber;

                    //Esse card (fast card), apenas possui as informações necessárias de saldo, codigos, status. Esse objeto é utilizado apenas para vender o status o cartão, mas manteremos  seus labels para retornar no xml.
                    fastCard = new FastCard(fullCardNumber, Row["CRDUSR_STATUS"].ToString());
                    // The Card is created here, so the Card getter returns it without building
                    // another from CardCode.
                    card = new Card(fullCardNumber);
                }
            }
            catch (Exception)
            {
                throw new CYREVIAException("Erro No Construto Único - Layout 0800 RechargeInfo");
            }
            finally
            {
                // Row is released on both success and failure; the values already copied into
                // fields stay set.
                Row = null;
            }
        }

        /// <summary>
        /// Loads the full record for a user id: first the record id for that user, then the CD_ID
        /// list derived from it, then one row with every personal, document, address and card
        /// field.
        /// </summary>
        public RechargeInfo(decimal pCode, char pType)
        {
            try
            {
                string tmpQuery = QUERYRETURNRIFROMUSER;

                // The calls run from the inside out. ReturnRIID looks up the record id, ReturnCDID
                // combines it with the SUPPCDIDRECHARGEINFO setting for the current SP_TYPE, and
                // the result replaces the >>CD_IDS placeholder as plain text.
                tmpQuery = tmpQuery.Replace(">>CD_IDS", ReturnCDID(ReturnRIID(pCode), Settings.ReturnSPValue("SUPPCDIDRECHARGEINFO", SP_TYPE)));

                SelectCommand select = new SelectCommand(tmpQuery);
                // The same pCode bound here as USR_ID is the one used for the record id lookup
                // above.
                select.Fields.Add("USR_ID", pCode, ItemType.Number);

                Row = select.ReturnDataRow(DataBase.Instance.CreateDatabase());

                RI_ID = Convert.ToDecimal(Row["RI_ID"].ToString());
                RI_STATUS = (RechargeInfoStatus)Convert.ToChar(Row["RI_STATUS"]);
                REGDATE = Convert.ToDateTime(Row["RI_REGDATE"]);
                _Creator = Row["RI_REGUSER"].ToString();
                RISTF_NAME = Row["RISTF_NAME"].ToString();
                RISTF_NAMEMOTHER = Row["RISTF_NAMEMOTHER"].ToString();
                RISTF_DOCNBR = Row["RISTF_DOCNBR"].ToString();
                RISTF_HRID = Row["RISTF_HRID"].ToString();
                PRV_ID = Convert.ToDecimal(Row["PRV_ID"]);
                // A null daily quantity becomes 0 here, whereas the short constructors further
                // down store -1 for the same case.
                RI_QTYPERDAY = (Row["RISTF_QTDPERDAY"] != DBNull.Value) ? Convert.ToDecimal(Row["RISTF_QTDPERDAY"]) : 0;
                // The birth date has no null check, so a record without one makes the constructor
                // throw.
                RISTF_BIRTHDATE = Convert.ToDateTime(Row["RISTF_BIRTHDATE"]);
                RISTF_ID = (Row["RISTF_ID"] != DBNull.Value) ? Convert.ToDecimal(Row["RISTF_ID"]) : 0;
                USR_ID = (Row["USR_ID"] == DBNull.Value) ? -1 : Convert.ToDecimal(Row["USR_ID"]);
                // Missing user and user-type ids become -1, but a missing USRUT_SEQNBR below stays
                // null.
                UT_ID = (Row["UT_ID"] == DBNull.Value) ? -1 : Convert.ToDecimal(Row["UT_ID"]);
                
                USRUT_SEQNBR = (Row["USRUT_SEQNBR"] == DBNull.Value) ? (decimal?) null : Convert.ToDecimal(Row["USRUT_SEQNBR"]);

                // When the group sequence is null, PRVGRP_SEQNBR keeps its previous value instead
                // of getting a sentinel.
                if (Row["PRVGRP_SEQNBR"] != DBNull.Value)
                {
                    PRVGRP_SEQNBR = Convert.ToDecimal(Row["PRVGRP_SEQNBR"]);
                }
                if (Row["DT_ID"] != DBNull.Value)
                {
                    // This unboxes the value directly, so the column must arrive as a boxed
                    // decimal; any other numeric type throws InvalidCastException. The same holds
                    // for DT_ID2 below.
                    documentType = (RechargeInfoDocumentType)(decimal)Row["DT_ID"];
                }
                DT_ID2 = Row["DT_ID2"]!=DBNull.Value? (decimal)Row["DT_ID2"] : 0;
                RISTF_DOCNBR2 = Row["RISTF_DOCNBR2"]!=DBNull.Value? Row["RISTF_DOCNBR2"].ToString() : "";
                // Email, phone and gender become null when missing, while the address fields
                // further down become empty strings.
                RISTF_EMAIL = Row["RISTF_EMAIL"] == DBNull.Value ? null : Row["RISTF_EMAIL"].ToString();
                RISTF_TEL_NUMBER = Row["RISTF_TEL_NUMBER"] == DBNull.Value ? null : Row["RISTF_TEL_NUMBER"].ToString();
                RISTF_TEL_AREACODE = Row["RISTF_TEL_AREACODE"] == DBNull.Value ? null : Row["RISTF_TEL_AREACODE"].ToString();
                RISTF_GENDER = Row["RISTF_GENDER"] == DBNull.Value ? null : Row["RISTF_GENDER"].ToString();
                FG_ID = (Row["FG_ID"] != DBNull.Value) ? (decimal?)Convert.ToDecimal(Row["FG_ID"]) : (Nullable<decimal>)null;
                SC_ID = (Row["SC_ID"] != DBNull.Value) ? (decimal?)Convert.ToDecimal(Row["SC_ID"]) : (Nullable<decimal>)null;
                // This block builds the card code the same way as the first constructor, for
                // example "01.02.00000345-" followed by the Module11.Execute value.
                if (Row["CRD_SNR"] != DBNull.Value && (Row["CRD_SNR"]).ToString() != string.Empty)
                {
                    string fullCardNumber = string.Format("947{0:00}{1:00}{2:00000000}", Row["ISS_ID"], Row["CD_ID"], Row["CRD_SNR"]);
                    fullCardNumber = string.Format("{0:00}.{1:00}.{2:00000000}-{3}", Row["ISS_ID"], Row["CD_ID"], Row["CRD_SNR"], Module11.Execute(fullCardNumber));
                    _CardCode = fullCardNumber;

                    //Esse card (fast card), apenas possui as informações necessárias de saldo, codigos, status. Esse objeto é utilizado apenas para vender o status o cartão, mas manteremos  seus labels para retornar no xml.
                    fastCard = new FastCard(fullCardNumber, Row["CRDUSR_STATUS"].ToString());
                    card = new Card(fullCardNumber);
                }

                // The (string) casts require these columns to come back as strings; DBNull is
                // mapped to "" first.
                RISTF_ST_CODE = Row["RISTF_ST_CODE"] == DBNull.Value ? "" : (string)Row["RISTF_ST_CODE"];
                RISTF_ADDRESS = Row["RISTF_ADDRESS"] == DBNull.Value ? "" : (string)Row["RISTF_ADDRESS"];
                RISTF_ADDNBR = Row["RISTF_ADDNBR"] == DBNull.Value ? "" : (string)Row["RISTF_ADDNBR"];
                RISTF_ADDCOMP = Row["RISTF_ADDCOMP"] == DBNull.Value ? "" : (string)Row["RISTF_ADDCOMP"];
                RISTF_DISTRICT = Row["RISTF_DISTRICT"] == DBNull.Value ? "" : (string)Row["RISTF_DISTRICT"];
                RISTF_CITY = Row["RISTF_CITY"] == DBNull.Value ? "" : (string)Row["RISTF_CITY"];
                RISTF_ZIP = Row["RISTF_ZIP"] == DBNull.Value ? "" : (string)Row["RISTF_ZIP"];
            }
            catch (Exception ex)
            {
                // Unlike the first constructor, this one keeps the original exception as the inner
                // exception.
                throw new CYREVIAException("Erro no construtor com o tipo de rechargeinfo", ex);
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Builds a record from values already read elsewhere, passing every argument to Build in
        /// the same order. The object parameters may carry DBNull, and Build decides how each one
        /// is converted.
        /// </summary>
        public RechargeInfo(
            decimal pRI_ID,
            string pRI_STATUS,
            DateTime pRI_REGDATE,
            string pRI_REGUSER,
            string pRISTF_NAME,
            object pRISTF_NAMEMOTHER,
            object pRISTF_DOCNBR,
            object pRISTF_HRID,
            decimal pPRV_ID,
            object pRI_QTYPERDAY,
            object pRISTF_BIRTHDATE,
            decimal pRISTF_ID,
            object pCRD_SNR,
            object pISS_ID,
            object pCD_ID,
            decimal pDT_ID,
            object pPRVGRP_SEQNBR,
            object pPRVGRP_DESC,
            object pUSR_ID,
            object pUT_ID,
            object pCARD_STATUS,
            object pRISTF_ST_CODE,
            object pRISTF_ADDRESS,
            object pRISTF_ADDNBR,
            object pRISTF_ADDCOMP,
            object pRISTF_DISTRICT,
            object pRISTF_CITY, object pRISTF_ZIP, object pDT_ID2,
            object pRISTF_DOCNBR2, object pNUMBEROFCARDS, object pRDT_ID,
            object pRISTF_EMAIL, object pRISTF_TEL_AREACODE, object pRISTF_TEL_NUMBER,
            object pRISTF_GENDER, object pFG_ID, object pSC_ID,
            object pCARD_BALANCE)
        {
            try
            {
                Build(pRI_ID, pRI_STATUS, pRI_REGDATE, pRI_REGUSER, pRISTF_NAME, pRISTF_NAMEMOTHER,
                    pRISTF_DOCNBR, pRISTF_HRID, pPRV_ID, pRI_QTYPERDAY, pRISTF_BIRTHDATE, pRISTF_ID,
                    pCRD_SNR, pISS_ID, pCD_ID, pDT_ID, pPRVGRP_SEQNBR, pPRVGRP_DESC, pUSR_ID, pUT_ID,
                    pCARD_STATUS, pRISTF_ST_CODE, pRISTF_ADDRESS, pRISTF_ADDNBR,
                    pRISTF_ADDCOMP, pRISTF_DISTRICT, pRISTF_CITY, pRISTF_ZIP, pDT_ID2,
                    pRISTF_DOCNBR2, pNUMBEROFCARDS, pRDT_ID, pRISTF_EMAIL,
                    pRISTF_TEL_AREACODE, pRISTF_TEL_NUMBER, pRISTF_GENDER, pFG_ID, pSC_ID,
                    pCARD_BALANCE);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Here pRI_STATUS comes before pRI_ID, which is the only thing that tells this overload
        /// apart from the previous one. Swapping the first two arguments silently selects the other
        /// constructor.
        /// </summary>
        public RechargeInfo(
            string pRI_STATUS,
            decimal pRI_ID,
            DateTime pRI_REGDATE,
            string pRI_REGUSER,
            string pRISTF_NAME,
            object pRISTF_NAMEMOTHER,
            string pRISTF_DOCNBR,
            object pRISTF_HRID,
            decimal pPRV_ID,
            object pRI_QTYPERDAY,
            object pRISTF_BIRTHDATE,
            decimal pRISTF_ID,
            object pCRD_SNR,
            object pISS_ID,
            object pCD_ID,
            decimal pDT_ID,
            object pPRVGRP_SEQNBR,
            object pPRVGRP_DESC,
            object pROM_TRANID,
            object pROM_SEQNBR,
            object pROD_SEQNBR,
            object pRISTF_ST_CODE,
            object pRISTF_ADDRESS,
            object pRISTF_ADDNBR,
            object pRISTF_ADDCOMP,
            object pRISTF_DISTRICT,
            object pRISTF_CITY, object pRISTF_ZIP, object pDT_ID2,
            object pRISTF_DOCNBR2, object pUSR_ID)
        {
            try
            {
                // The fields this overload does not receive are passed as fixed values: DBNull for
                // the user type, contact fields, FG_ID, SC_ID and balance, "" for card status, and
                // 0 for card count and RDT_ID.
                Build(pRI_ID, pRI_STATUS, pRI_REGDATE, pRI_REGUSER, pRISTF_NAME, pRISTF_NAMEMOTHER,
                    pRISTF_DOCNBR, pRISTF_HRID, pPRV_ID, pRI_QTYPERDAY, pRISTF_BIRTHDATE, pRISTF_ID,
                    pCRD_SNR, pISS_ID, pCD_ID, pDT_ID, pPRVGRP_SEQNBR, pPRVGRP_DESC, pUSR_ID, DBNull.Value, "",
                    pRISTF_ST_CODE, pRISTF_ADDRESS, pRISTF_ADDNBR,
                    pRISTF_ADDCOMP, pRISTF_DISTRICT, pRISTF_CITY, pRISTF_ZIP, pDT_ID2,
                    pRISTF_DOCNBR2, 0, 0, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value, DBNull.Value,
                    DBNull.Value, DBNull.Value);

                // An order item is attached only when a transaction id is present. The two
                // sequence values are converted unchecked, so they must be convertible whenever
                // the transaction id is. A C# null in place of DBNull passes this check, and
                // Convert.ToDecimal then turns it into 0.
                if (pROM_TRANID != DBNull.Value)
                {
                    orderItem = new OrderItem(pPRV_ID, Convert.ToDecimal(pROM_TRANID),
                        Convert.ToDecimal(pROM_SEQNBR), Convert.ToDecimal(pROD_SEQNBR));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Same as the previous overload, but it also receives email, phone, gender, FG_ID and
        /// SC_ID. The given Transaction is passed to OrderItem so the item is loaded within it.
        /// </summary>
        public RechargeInfo(Transaction pTransaction,
            string pRI_STATUS,
            decimal pRI_ID,
            DateTime pRI_REGDATE,
            string pRI_REGUSER,
            string pRISTF_NAME,
            object pRISTF_NAMEMOTHER,
            string pRISTF_DOCNBR,
            object pRISTF_HRID,
            decimal pPRV_ID,
            object pRI_QTYPERDAY,
            object pRISTF_BIRTHDATE,
            decimal pRISTF_ID,
            object pCRD_SNR,
            object pISS_ID,
            object pCD_ID,
            decimal pDT_ID,
            object pPRVGRP_SEQNBR,
            object pPRVGRP_DESC,
            object pROM_TRANID,
            object pROM_SEQNBR,
            object pROD_SEQNBR,
            object pRISTF_ST_CODE,
            object pRISTF_ADDRESS,
            object pRISTF_ADDNBR,
            object pRISTF_ADDCOMP,
            object pRISTF_DISTRICT,
            object pRISTF_CITY, object pRISTF_ZIP, object pDT_ID2,
            object pRISTF_DOCNBR2, object pUSR_ID,
            object pRISTF_EMAIL,
            object pRISTF_TEL_AREACODE,
            object pRISTF_TEL_NUMBER,
            object pRISTF_GENDER,
            object pFG_ID,
            object pSC_ID)
        {
            try
            {
                // The contact fields, FG_ID and SC_ID are forwarded here, but the user type and
                // balance are still fixed at DBNull and the card status at "".
                Build(pRI_ID, pRI_STATUS, pRI_REGDATE, pRI_REGUSER, pRISTF_NAME, pRISTF_NAMEMOTHER,
                    pRISTF_DOCNBR, pRISTF_HRID, pPRV_ID, pRI_QTYPERDAY, pRISTF_BIRTHDATE, pRISTF_ID,
                    pCRD_SNR, pISS_ID, pCD_ID, pDT_ID, pPRVGRP_SEQNBR, pPRVGRP_DESC, pUSR_ID, DBNull.Value, "",
                    pRISTF_ST_CODE, pRISTF_ADDRESS, pRISTF_ADDNBR,
                    pRISTF_ADDCOMP, pRISTF_DISTRICT, pRISTF_CITY, pRISTF_ZIP, pDT_ID2,
                    pRISTF_DOCNBR2, 0, 0,
                    pRISTF_EMAIL,
                    pRISTF_TEL_AREACODE,
                    pRISTF_TEL_NUMBER,
                    pRISTF_GENDER,
                    pFG_ID,
                    pSC_ID,
                    DBNull.Value);

                if (pROM_TRANID != DBNull.Value)
                {
                    orderItem = new OrderItem(pTransaction, pPRV_ID, Convert.ToDecimal(pROM_TRANID),
                        Convert.ToDecimal(pROM_SEQNBR), Convert.ToDecimal(pROD_SEQNBR));
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Lightweight record holding only the provider, quantity and status, with no database
        /// access and no card.
        /// </summary>
        public RechargeInfo(decimal pPRV_ID, string pPRV_DESC, object pRI_QTYPERDAY,
            decimal pRI_ID, string pRI_STATUS)
        {
            try
            {
                RI_ID = pRI_ID;
                PRV_ID = pPRV_ID;
                PRV_DESC = pPRV_DESC;
                // A missing daily quantity is stored as -1 here, in contrast to 0 in the user-id
                // constructor.
                RI_QTYPERDAY = (pRI_QTYPERDAY != DBNull.Value) ? Convert.ToDecimal(pRI_QTYPERDAY) : -1;
                // Convert.ToChar on a string accepts exactly one character; a null status throws
                // ArgumentNullException, and an empty or longer string throws FormatException.
                RI_STATUS = (RechargeInfoStatus)Convert.ToChar(pRI_STATUS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Row = null;
            }
        }

        /// <summary>
        /// Same as the previous lightweight constructor, but it also sets CD_ID.
        /// </summary>
        public RechargeInfo(decimal pPRV_ID, string pPRV_DESC, object pRI_QTYPERDAY,
            decimal pRI_ID, string pRI_STATUS, string pCD_ID)
        {
            try
            {
                RI_ID = pRI_ID;
                PRV_ID = pPRV_ID;
                PRV_DESC = pPRV_DESC;
                RI_QTYPERDAY = (pRI_QTYPERDAY != DBNull.Value) ? Convert.ToDecimal(pRI_QTYPERDAY) : -1;
                RI_STATUS = (RechargeInfoStatus)Convert.ToChar(pRI_STATUS);
                // Convert.ToDecimal turns a null string into 0 and throws on an empty or
                // non-numeric one.
                CD_ID = Convert.ToDecimal(pCD_ID);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                Row = null;
            }
        }
        #endregion

        #region Propriedades Privadas
      
        /// <summary>
        /// Returns the record id for a user from a single scalar query. A null scalar converts to
        /// 0, and a DBNull scalar throws InvalidCastException.
        /// </summary>
        private static decimal ReturnRIID(decimal pCode)
        {
            SelectCommand select = new SelectCommand(QUERYRIIDFROMUSER);
            select.Fields.Add("USR_ID", pCode, ItemType.Number);

            return Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));
        }

        #endregion

        #region Propriedades Públicas

        public decimal RI_CARDTYPE
        {
            get { return _RI_CARDTYPE; }
            set { _RI_CARDTYPE = value; }
        }

        public decimal RI_TEMP
        {
            get { return _RI_TEMP; }
            set { _RI_TEMP = value; }
        }

        public decimal RDT_ID
        {
            get { return _RDT_ID; }
            set { _RDT_ID = value; }
        }

        public string RISTF_EMAIL { get { return _RISTF_EMAIL; } set { _RISTF_EMAIL = value; } }

        public string RISTF_TEL_NUMBER { get { return _RISTF_TEL_NUMBER; } set { _RISTF_TEL_NUMBER = value; } }

        public string RISTF_TEL_AREACODE { get { return _RISTF_TEL_AREACODE; } set { _RISTF_TEL_AREACODE = value; } }

        public string RISTF_GENDER { get { return _RISTF_GENDER; } set { _RISTF_GENDER = value; } }

        public decimal? FG_ID { get { return _FG_ID; } set { _FG_ID = value; } }

        public decimal? SC_ID { get { return _SC_ID; } set { _SC_ID = value; } }

        public decimal DT_ID2
        {
            get { return _DT_ID2; }
            set { _DT_ID2 = value; }
        }

        public string RISTF_DOCNBR2
        {
            get { return _RISTF_DOCNBR2; }
            set { _RISTF_DOCNBR2 = value; }
        }

        public string RISTF_ST_CODE
        {
            get { return _RISTF_ST_CODE; }
            set { _RISTF_ST_CODE = value; }
        }

        public string RISTF_ADDRESS
        {
            get { return _RISTF_ADDRESS; }
            set { _RISTF_ADDRESS = value; }
        }

        public string RISTF_ADDNBR
        {
            get { return _RISTF_ADDNBR; }
            set { _RISTF_ADDNBR = value; }
        }

        public string RISTF_ADDCOMP
        {
            get { return _RISTF_ADDCOMP; }
            set { _RISTF_ADDCOMP = value; }
        }

        public string RISTF_DISTRICT
        {
            get { return _RISTF_DISTRICT; }
            set { _RISTF_DISTRICT = value; }
        }

        public string RISTF_CITY
        {
            get { return _RISTF_CITY; }
            set { _RISTF_CITY = value; }
        }

        public string RISTF_ZIP
        {
            get { return _RISTF_ZIP; }
            set { _RISTF_ZIP = value; }
        }

       public string RISTF_STATUSGENERATIONCARD
        {
            get { return _RISTF_STATUSGENERATIONCARD; }
            set { _RISTF_STATUSGENERATIONCARD = value; }
        }

       public decimal NUMBEROFCARDS
        {
            get { return _NUMBEROFCARDS; }
            set { _NUMBEROFCARDS = value; }
        }

        public DateTime RISTF_BIRTHDATE
        {
            get { return _RISTF_BIRTHDATE; }
            set { _RISTF_BIRTHDATE = value; }
        }

        public string RISTF_NAMEMOTHER
        {
            get { return _RISTF_NAMEMOTHER; }
            set { _RISTF_NAMEMOTHER = value; }
        }

        public string RISTF_NAME
        {
            get { return _RISTF_NAME; }
            set { _RISTF_NAME = value; }
        }

        public decimal DT_ID
        {
            get { return _DT_ID; }
            set { _DT_ID = value; }
        }

        public string RISTF_DOCNBR
        {
            get { return _RISTF_DOCNBR; }
            set { _RISTF_DOCNBR = value; }
        }

        public string RISTF_HRID
        {
            get { return _RISTF_HRID; }
            set { _RISTF_HRID = value; }
        }
        /// <summary>
        /// The Provider is loaded by PRV_ID on first read and cached. Changing PRV_ID afterwards
        /// does not reload it unless the property is set again.
        /// </summary>
        public Provider Provider
        {
            get { if (provider == null) provider = new Provider(this.PRV_ID); return provider; }
            set { provider = value; }
        }
        /// <summary>
        /// When CardCode is non-empty and no card exists yet, one is built from the code and
        /// cached. Without a code, the stored card is returned as it is, which may be null.
        /// Changing CardCode after a card exists does not replace that card.
        /// </summary>
        public Card Card
        {
            get
            {
                if (CardCode != null && CardCode.Length != 0)
                {
                    if (card == null)
                    {
                        card = new Card(CardCode);
                        return card;
                    }
                    else return card;
                }
                else
                {
                    if (card == null)
                        return null;
                    else
                        return card;
                }
            }
            set { card = value; }
        }

        public string CardCode {
            get { return _CardCode; }
            set { _CardCode = value; }
        }

        public Nullable<decimal> CD_ID
        {
            get { return _CD_ID;}
            set { _CD_ID= value; }
        }

        public Nullable<decimal> CTE_ID
        {
            get { return _CTE_ID; }
            set { _CTE_ID = value; }
        }

        public Nullable<decimal> ISS_ID_RECHARGE
        {
            get { return _ISS_ID_RECHARGE; }
            set { _ISS_ID_RECHARGE = value; }
        }

        public Nullable<decimal> APP_ID_RECHARGE
        {
            get { return _APP_ID_RECHARGE; }
            set { _APP_ID_RECHARGE = value; }
        }

        public decimal RI_QTYPERDAY
        {
            get { return _RI_QTYPERDAY;}
            set { _RI_QTYPERDAY= value; }
        }

        public decimal USR_ID
        {
            get { return _USR_ID;}
            set { _USR_ID= value; }
        }

        public Nullable<decimal> USRUT_SEQNBR
        {
            get { return _USRUT_SEQNBR; }
            set { _USRUT_SEQNBR = value; }
        }

        /// <summary>
        /// There is no setter, so only code inside this class can assign the backing field.
        /// </summary>
        public decimal CARD_BALANCE
        {
            get { return _CARD_BALANCE; }
           
        }

        public RechargeInfoDocumentType documentType
        {
            get { return _documentType; }
            set { _documentType = value; }
        }

        #region Propriedades Para grupo de prestador
        
        public decimal PRVGRP_SEQNBR
        {
            get { return _PRVGRP_SEQNBR; }
            set { _PRVGRP_SEQNBR = value; }
        }

        public string PRVGRP_DESC
        {
            get { return _PRVGRP_DESC; }
            set { _PRVGRP_DESC = value; }
        }

        #endregion
        public decimal PRV_ID
        {
            get { return _PRV_ID;}
            set { _PRV_ID= value; }
        }

        public string PRV_DESC
        {
            get { return _PRV_DESC;}
            set { _PRV_DESC= value; }
        }

        public decimal RI_ID
        {
            get { return _RI_ID;}
            set { _RI_ID= value; }
        }

        public decimal RI_EXTERNALCRDINTSNR
        {
            get { return _RI_EXTERNALCRDINTSNR; }
            set { _RI_EXTERNALCRDINTSNR = value; }
        }

        public decimal RI_EXTERNALPRODUCTID
        {
            get { return _RI_EXTERNALPRODUCTID; }
            set { _RI_EXTERNALPRODUCTID = value; }
        }

        /// <summary>
        /// Lista de Prestadores de transporte
        /// </summary>
        public IObject[] transportProviders
        {
            // When no list is stored and Transport is false, ListofTransportProviders produces the
            // result. Otherwise the stored field is returned, which can still be null when
            // Transport is true.
            get
            {
                //Lista recuperada somente quando o objeto for solicitado e ainda n
                //tiver sido criado
                if (_transportProviders == null && !Transport) return ListofTransportProviders();
                else return _transportProviders;
            }
            set { _transportProviders = value; }
        }

        public OrderItem orderItem
        {
            get { return _orderItem; }
            set { _orderItem = value; }
        }

        public RechargeInfoStatus RI_STATUS
        {
            get { return _RI_STATUS;}
            set { _RI_STATUS= value; }
        }

        
        /// <summary>
        /// An empty _SpType falls back to "VTWEB", and any other value, including null, is returned
        /// unchanged. The user-id constructor uses this value as the key for reading the CD_ID
        /// setting.
        /// </summary>
        public static string SP_TYPE
        {
            get
            {
                if (_SpType == "") return "VTWEB"; else return _SpType;
            }
        }

        #endregion

        /// <summary>
        /// Exposes the constant query text so callers can build their own command from it.
        /// </summary>
        public static string SelectCardsByDocNbr
        {
            get { return QUERYSELECTCARDSBYDOCNBR; }
        }
    }
}
