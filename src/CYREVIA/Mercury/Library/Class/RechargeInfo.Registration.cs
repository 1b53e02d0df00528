/*
 * Turns pending recharge-info registrations into users, a user type and cards, and answers yes/no
 * and lookup questions about one recharge-info record. ProcessRegs is the core: it finds or
 * creates the user behind a record, makes sure that user has type 5, links the record to the user
 * with UpdateUSR_ID, creates or reuses a card, and copies the card's three key parts into the
 * record's order item. ListofRechargeInfoToUsers builds the query that selects records still
 * waiting for this work. ProcessRegs works inside the caller's transaction when one is given;
 * otherwise it opens, commits and rolls back its own. The static predicates each run one scalar
 * query on a fresh database connection, outside any caller transaction.
 */
using System;
using System.Web;
using System.Data;
using System.Web.UI.WebControls;
using System.Collections.Generic;

using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.Library.Interface;
using CYREVIA.Mercury.Library.Class;


using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.Utility;

namespace CYREVIA.Mercury.Library.Class
{
    public sealed partial class RechargeInfo : CYREVIA.Mercury.Library.Base.Object
    {
        /// <summary>
        /// Returns the record's RI_ID on every path that does not throw. pRI_ID is compared with
        /// pRechargeInfo.RI_ID: a different value sends the record through user and card creation,
        /// while an equal value only refreshes the order item from the card already stored for the
        /// record.
        /// </summary>
        public static Decimal ProcessRegs(CYREVIA.Framework.DataBase.Transaction pTransaction, RechargeInfo pRechargeInfo, Decimal pRI_ID)
        {
            // Records that are neither personal nor found among solicited cards go to the
            // four-parameter overload with 1 as the last argument. Both checks run on their own
            // connections before any transaction is opened here.
            if (!isPersonal(pRechargeInfo.RI_ID) && !isFromSolicitedCards(pRechargeInfo.RI_ID))
                return ProcessRegs(pTransaction, pRechargeInfo, pRI_ID, 1);

            // Commit is true when the caller owns the transaction. In that case this method never
            // commits or rolls it back; it only does so for a transaction it created itself.
            bool Commit = pTransaction != null;

            try
            {
            // Entered when the caller's id differs from the record's own RI_ID; the else branch
            // below handles the equal case.
            if (pRI_ID != pRechargeInfo.RI_ID)
            {
                // Inicia uma transação caso não exista
                if (!Commit) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                // This default-constructed User is only used unchanged by the new-user branch,
                // which fills in its fields and inserts it. Every other branch replaces it with a
                // loaded user.
                User lTempUser;
                lTempUser = new User();

                // IMPRESSORA DE CARTÃO 
                // Verificando a Impressão da Carteira de Estudante 
                bool isPrintedCard = pRechargeInfo.CardCode != null && pRechargeInfo.CardCode.Split('.')[1] == "04";

                // isPrintedCard compares the second '.'-separated part of CardCode with "04". For
                // example, "12.04-7" splits into "12" and "04-7", and "04-7" is not "04". The code
                // needs at least one dot in a non-null CardCode.
                if (!isPrintedCard)
                {
                    // X is a throwaway instance used only to reach ValidateDocument.
                    RechargeInfo X = new RechargeInfo();
                    // When ValidateDocument returns false for the document number with type 6, the
                    // record is attached to whichever user already holds that document number.
                    // This branch always returns early and never reaches the new-user or
                    // existing-user code.
                    if (!X.ValidateDocument(pRechargeInfo.RISTF_DOCNBR, 6))
                    {
                        //aqui atualizar o RI_ID no USERS

                        SelectCommand select_user = new SelectCommand(QUERYUSR_IDUSERDOCUMENTS);
                        select_user.Fields.Add("USRDOC_NUMBER", pRechargeInfo.RISTF_DOCNBR);
                        // The user id comes back as a scalar from a lookup by USRDOC_NUMBER and is
                        // used to load the user.
                        Decimal ret = Convert.ToDecimal(select_user.ReturnScalar(pTransaction));
                        lTempUser = new User(ret);

                        // Se não tiver o tipo de usuário 'Aluno' Cadastra
                        bool has_type = false;
                        Decimal seqnbr = 0;

                        // Stops at the first type-5 row and keeps its USRUT_SEQNBR. That sequence
                        // number is what UpdateUSR_ID links the record to.
                        foreach (DataRow dr in lTempUser.ListofTypes().Rows)
                        {
                            if (Convert.ToDecimal(dr["UT_ID"]) == 5) // Aluno
                            {
                                seqnbr = Convert.ToDecimal(dr["USRUT_SEQNBR"]);
                                has_type = true;
                                break;
                            }
                        }

                        if (!has_type)
                        {
                            // AddType runs only when the type is missing, so a user already of
                            // type 5 keeps its existing sequence number and gets no second row.
                            seqnbr = lTempUser.AddType(5, pTransaction);
                        }
                        // This link runs in both cases, using either the found or the new sequence
                        // number.
                        UpdateUSR_ID(lTempUser.USR_ID, pRechargeInfo.RI_ID, seqnbr, 5, pTransaction); // Aluno

                        bool has_card = false;
                        CardxUserType lCard = null;
                        // Has no break, so if the user holds several cards with CD_ID 4, the last
                        // one listed is the one reused.
                        foreach (Interface.IObject obj in Class.Card.List(lTempUser.USR_ID, pTransaction))
                        {
                            CardxUserType card = (CardxUserType)obj;

                            if (card.CD_ID == 4)
                            {
                                lCard = card;
                                has_card = true;
                            }
                        }

                        if (!has_card)
                        {
                            // Card.Add returns the new card as a string. Here the provider
                            // argument is 0; only the new-user branch passes the record's PRV_ID.
                            string card = Class.Card.Add(InsertCardType.RechargeInfo, lTempUser.USR_ID, "SRV_RITOUSER", pRechargeInfo.RI_ID, 0, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                            // The card string is split on both '.' and '-', and the first three
                            // parts become CD_ID, ISS_ID and CRD_SNR. For example, "4.12-345"
                            // gives CD_ID 4, ISS_ID 12 and CRD_SNR 345.
                            decimal tCD_ID = Convert.ToDecimal(card.Split('.', '-')[0]);
                            decimal tISS_ID = Convert.ToDecimal(card.Split('.', '-')[1]);
                            decimal tCRD_SNR = Convert.ToDecimal(card.Split('.', '-')[2]);

                            // Without an order item, the card is still created and linked, but
                            // nothing records it against an order.
                            if (pRechargeInfo.orderItem != null)
                            {
                                pRechargeInfo.orderItem.UpdateCard(pTransaction, tISS_ID, tCD_ID, tCRD_SNR);
                            }
                        }
                        else
                        {
                            // The existing type-4 card's keys are copied into the order item
                            // instead of creating a new card.
                            if (pRechargeInfo.orderItem != null)
                            {
                                pRechargeInfo.orderItem.UpdateCard(pTransaction, lCard.ISS_ID, lCard.CD_ID, lCard.CRD_SNR);
                            }
                        }

                        // Commits only a transaction this method opened. A caller-owned
                        // transaction stays open for the caller.
                        if (!Commit) pTransaction.Commit();

                        lTempUser = null;
                        // Returns here and skips the -1 and existing-user handling below.
                        return pRechargeInfo.RI_ID;
                    }

                    // New User
                    if (pRechargeInfo.USR_ID == -1)
                    {
                        // Profile fields are set before Add so they are part of the insert. This
                        // branch is taken when USR_ID is -1.
                        lTempUser.USR_NAME = pRechargeInfo.RISTF_NAME;
                        lTempUser.USR_BIRTHDATE = pRechargeInfo.RISTF_BIRTHDATE;
                        lTempUser.USR_NAMEMOTHER = pRechargeInfo.RISTF_NAMEMOTHER;
                        lTempUser.USR_REGUSER = "SRV_RITOUSER";

                        /////// ALTERANDO O SEXO DO USUARIO
                        if (!String.IsNullOrEmpty(pRechargeInfo.RISTF_GENDER)) lTempUser.USR_GENDER = pRechargeInfo.RISTF_GENDER;

                        // FG_ID and SC_ID are copied only when the record has a value, so the new
                        // user's defaults stay in place otherwise.
                        if (pRechargeInfo.FG_ID.HasValue) lTempUser.FG_ID = pRechargeInfo.FG_ID;

                        // ALTERANDO ID DA ESCOLA DO USUARIO
                        if (pRechargeInfo.SC_ID.HasValue) lTempUser.SC_ID = pRechargeInfo.SC_ID;

                        // Add comes first because every later call here attaches data to this
                        // user, and UpdateUSR_ID reads lTempUser.USR_ID afterwards.
                        lTempUser.Add(pTransaction);

                        // The main document uses the record's documentType; the existing-user
                        // branch instead uses the fixed type 6.
                        lTempUser.AddDocuments((Decimal)pRechargeInfo.documentType, pRechargeInfo.RISTF_DOCNBR, pTransaction);

                        // The secondary document is stored with type 1. The check compares only
                        // with string.Empty, so a null value still reaches AddDocuments.
                        if (pRechargeInfo.RISTF_DOCNBR2 != string.Empty)
                        {
                            lTempUser.AddDocuments(1, pRechargeInfo.RISTF_DOCNBR2, pTransaction);
                        }

                        // Add Endereço São para Usuario Sem UO.

                        if ((pRechargeInfo.RISTF_ADDNBR != string.Empty) &&
                            (pRechargeInfo.RISTF_ADDRESS != string.Empty) &&
                            (pRechargeInfo.RISTF_DISTRICT != string.Empty) &&
                            (pRechargeInfo.RISTF_CITY != string.Empty) &&
                            (pRechargeInfo.RISTF_ST_CODE != string.Empty) &&
                            (pRechargeInfo.RISTF_ZIP != string.Empty))
                        {
                            // The address is added with type 1 only when all six fields checked
                            // above are non-empty. The complement (RISTF_ADDCOMP) is optional and
                            // is passed as it is.
                            lTempUser.AddAddress(1, "", pRechargeInfo.RISTF_ST_CODE, pRechargeInfo.RISTF_ADDRESS,
                                                 pRechargeInfo.RISTF_ADDNBR, pRechargeInfo.RISTF_ADDCOMP,
                                                 pRechargeInfo.RISTF_DISTRICT, pRechargeInfo.RISTF_CITY,
                                                 pRechargeInfo.RISTF_ZIP, pTransaction);
                        }

                        ////// ADD EMAIL CADASTRO DO STAFF
                        if (!String.IsNullOrEmpty(pRechargeInfo.RISTF_EMAIL)) lTempUser.AddEmails(2, pRechargeInfo.RISTF_EMAIL, pTransaction);

                        ////// ADD TELEFONE CADASTRO DO STAFF
                        if (!String.IsNullOrEmpty(pRechargeInfo.RISTF_TEL_NUMBER)) lTempUser.AddTelephones(2, Convert.ToDecimal(pRechargeInfo.RISTF_TEL_AREACODE), pRechargeInfo.RISTF_TEL_NUMBER, "", pTransaction);

                        ////// ADD USER TYPE
                        Decimal idSeq = lTempUser.AddType(5, pTransaction);

                        // A brand-new user cannot already have type 5, so the sequence number from
                        // AddType is used directly.
                        UpdateUSR_ID(lTempUser.USR_ID, pRechargeInfo.RI_ID, idSeq, 5, pTransaction); // Aluno

                        // Unlike the other card-creating branches, this one passes the record's
                        // PRV_ID instead of 0.
                        string card = Class.Card.Add(InsertCardType.RechargeInfo, lTempUser.USR_ID, "SRV_RITOUSER", pRechargeInfo.RI_ID, pRechargeInfo.PRV_ID, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                        // The same three-part split as above; for example, "4.12-345" gives 4, 12
                        // and 345.
                        decimal CD_ID = Convert.ToDecimal(card.Split('.', '-')[0]);
                        decimal ISS_ID = Convert.ToDecimal(card.Split('.', '-')[1]);
                        decimal CRD_SNR = Convert.ToDecimal(card.Split('.', '-')[2]);

                        // The order item is updated only when present.
                        if (pRechargeInfo.orderItem != null)
                        {
                            pRechargeInfo.orderItem.UpdateCard(pTransaction, ISS_ID, CD_ID, CRD_SNR);
                        }

                        // Commits only a transaction this method opened.
                        if (!Commit) pTransaction.Commit();
                        lTempUser = null;

                        // Returns early; the existing-user branch instead falls through to the
                        // shared return at the end.
                        return pRechargeInfo.RI_ID;
                    }
                    else
                    {
                        // Or Setup User

                        lTempUser = new User(pRechargeInfo.USR_ID);

                        //Verifica Nr de Documento
                        bool hasDocument = false;
                        // One pass over the user's documents sets two flags: type 6 for the main
                        // document number and type 1 for the secondary one. The loop has no break,
                        // so both flags can be set.
                        bool hasDocument2 = false;

                        foreach (DataRow tempDocs in lTempUser.userDocuments.Rows)
                        {
                            if (Convert.ToInt32(tempDocs["DT_ID"]) == 6)
                                hasDocument = true;

                            if (Convert.ToInt32(tempDocs["DT_ID"]) == 1)
                                hasDocument2 = true;
                        }

                        // The secondary document is added only when the record has one and the
                        // user has no type-1 document yet.
                        if (pRechargeInfo.RISTF_DOCNBR2 != string.Empty && !hasDocument2)
                        {
                            lTempUser.AddDocuments(1, pRechargeInfo.RISTF_DOCNBR2, pTransaction);
                        }

                        // A type-6 document is added only when the user has none. An existing
                        // type-6 document is kept even if its number differs from RISTF_DOCNBR.
                        if (!hasDocument)
                        {
                            lTempUser.AddDocuments(6, pRechargeInfo.RISTF_DOCNBR, pTransaction);
                        }


                        //Caso não tenha adiciona
                        bool hasAddress = false;
                        // Looks for any address of type 1 and stops at the first one found.
                        foreach (DataRow tempAddres in lTempUser.userAddresses.Rows)
                        {
                            if (Convert.ToDecimal(tempAddres["AT_ID"]) == 1) // NFE
                            {
                                hasAddress = true;
                                break;
                            }
                        }

                        // A new address is added only when the user has no type-1 address and the
                        // record supplies all six required fields.
                        if (!hasAddress)
                        {
                            //// ALTERANDO ID DO ENDEREÇO DO USUARIO
                            if ((pRechargeInfo.RISTF_ADDNBR != string.Empty) &&
                                (pRechargeInfo.RISTF_ADDRESS != string.Empty) &&
                                (pRechargeInfo.RISTF_DISTRICT != string.Empty) &&
                                (pRechargeInfo.RISTF_CITY != string.Empty) &&
                                (pRechargeInfo.RISTF_ST_CODE != string.Empty) &&
                                (pRechargeInfo.RISTF_ZIP != string.Empty))
                            {
                                lTempUser.AddAddress(1, "", pRechargeInfo.RISTF_ST_CODE, pRechargeInfo.RISTF_ADDRESS,
                                                     pRechargeInfo.RISTF_ADDNBR, pRechargeInfo.RISTF_ADDCOMP,
                                                     pRechargeInfo.RISTF_DISTRICT, pRechargeInfo.RISTF_CITY,
                                                     pRechargeInfo.RISTF_ZIP, pTransaction);
                            }
                        }

                        ////// ADD EMAIL CADASTRO DO STAFF
                        if (!String.IsNullOrEmpty(pRechargeInfo.RISTF_EMAIL)) lTempUser.AddEmails(2, pRechargeInfo.RISTF_EMAIL, pTransaction);

                        ////// ADD TELEFONE CADASTRO DO STAFF
                        if (!String.IsNullOrEmpty(pRechargeInfo.RISTF_TEL_NUMBER)) lTempUser.AddTelephones(2, Convert.ToDecimal(pRechargeInfo.RISTF_TEL_AREACODE), pRechargeInfo.RISTF_TEL_NUMBER, "", pTransaction);


                        /////// ALTERANDO O SEXO DO USUARIO
                        if (!String.IsNullOrEmpty(pRechargeInfo.RISTF_GENDER)) lTempUser.USR_GENDER = pRechargeInfo.RISTF_GENDER;

                        // FG_ID and SC_ID are copied onto the loaded user object only when the
                        // record has a value.
                        if (pRechargeInfo.FG_ID.HasValue) lTempUser.FG_ID = pRechargeInfo.FG_ID;

                        // ALTERANDO ID DA ESCOLA DO USUARIO
                        if (pRechargeInfo.SC_ID.HasValue) lTempUser.SC_ID = pRechargeInfo.SC_ID;


                        // The same first-match search for a type-5 row as in the document-match
                        // branch.
                        bool has_type = false;
                        Decimal seqnbr = 0;

                        foreach (DataRow dr in lTempUser.ListofTypes().Rows)
                        {
                            if (Convert.ToDecimal(dr["UT_ID"]) == 5) // Aluno
                            {
                                seqnbr = Convert.ToDecimal(dr["USRUT_SEQNBR"]);
                                has_type = true;
                                break;
                            }
                        }

                        // Both arms link the record, create a new card, update the order item and
                        // commit. They differ only in whether a type-5 row has to be added first.
                        if (!has_type)
                        {
                            seqnbr = lTempUser.AddType(5, pTransaction);

                            UpdateUSR_ID(lTempUser.USR_ID, pRechargeInfo.RI_ID, seqnbr, 5, pTransaction); // Aluno

                            // A new card is always created on this path, even if the user already
                            // holds cards. Provider argument 0.
                            string card = Class.Card.Add(InsertCardType.RechargeInfo, lTempUser.USR_ID, "SRV_RITOUSER", pRechargeInfo.RI_ID, 0, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                            // Card string split on '.' and '-' into CD_ID, ISS_ID and CRD_SNR.
                            decimal CD_ID = Convert.ToDecimal(card.Split('.', '-')[0]);
                            decimal ISS_ID = Convert.ToDecimal(card.Split('.', '-')[1]);
                            decimal CRD_SNR = Convert.ToDecimal(card.Split('.', '-')[2]);

                            if (pRechargeInfo.orderItem != null)
                            {
                                pRechargeInfo.orderItem.UpdateCard(pTransaction, ISS_ID, CD_ID, CRD_SNR);
                            }

                            // Commits only a transaction this method opened.
                            if (!Commit) pTransaction.Commit();
                            lTempUser = null;

                        }
                        else
                        {

                            // The record is linked to the sequence number of the user's existing
                            // type-5 row.
                            UpdateUSR_ID(lTempUser.USR_ID, pRechargeInfo.RI_ID, seqnbr, 5, pTransaction); // Aluno

                            // As in the other arm, a new card is created with provider 0.
                            string card = Class.Card.Add(InsertCardType.RechargeInfo, lTempUser.USR_ID, "SRV_RITOUSER", pRechargeInfo.RI_ID, 0, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                            // Card string split on '.' and '-' into CD_ID, ISS_ID and CRD_SNR.
                            decimal CD_ID = Convert.ToDecimal(card.Split('.', '-')[0]);
                            decimal ISS_ID = Convert.ToDecimal(card.Split('.', '-')[1]);
                            decimal CRD_SNR = Convert.ToDecimal(card.Split('.', '-')[2]);

                            // The order item is updated only when present.
                            if (pRechargeInfo.orderItem != null)
                            {
                                pRechargeInfo.orderItem.UpdateCard(pTransaction, ISS_ID, CD_ID, CRD_SNR);
                            }

                            // Commits only a transaction this method opened; execution continues
                            // to the shared return.
                            if (!Commit) pTransaction.Commit();
                            lTempUser = null;

                        }
                    }
                }
                else
                {
                    // For a printed card, the user comes from the record's Card rather than from a
                    // document lookup.
                    lTempUser = new User(pRechargeInfo.Card.USR_ID);

                    // AddType runs here without first checking whether the user already has type
                    // 5.
                    Decimal idseq = lTempUser.AddType(5, pTransaction);

                    // Links the record to the user with the sequence number returned by AddType.
                    UpdateUSR_ID(lTempUser.USR_ID, pRechargeInfo.RI_ID, idseq, 5, pTransaction); // Aluno

                    // A new card is created for the user with provider 0.
                    string card = Class.Card.Add(InsertCardType.RechargeInfo, lTempUser.USR_ID, "SRV_RITOUSER", pRechargeInfo.RI_ID, 0, "VTWEB", "RECHARGEINFO", pTransaction, DateTime.Now);

                    // Card string split on '.' and '-' into CD_ID, ISS_ID and CRD_SNR.
                    decimal CD_ID = Convert.ToDecimal(card.Split('.', '-')[0]);
                    decimal ISS_ID = Convert.ToDecimal(card.Split('.', '-')[1]);
                    decimal CRD_SNR = Convert.ToDecimal(card.Split('.', '-')[2]);

                    // The order item is updated only when present.
                    if (pRechargeInfo.orderItem != null)
                    {
                        pRechargeInfo.orderItem.UpdateCard(pTransaction, ISS_ID, CD_ID, CRD_SNR);
                    }

                    // Commits only a transaction this method opened.
                    if (!Commit) pTransaction.Commit();
                    lTempUser = null;
                }
            }
            // Já existe o Cartão
            else
            {
                // When pRI_ID equals the record's id and there is no order item, this branch does
                // nothing and opens no transaction.
                if (pRechargeInfo.orderItem != null)
                {
                    // The transaction is opened only inside this if, so the catch below may see a
                    // null pTransaction.
                    if (!Commit) pTransaction = new Transaction(DataBase.Instance.CreateDatabase());

                    // Reloads the record by RI_ID so the card code comes from the stored row
                    // rather than from the object passed in.
                    RechargeInfo lRecharge = new RechargeInfo(pRechargeInfo.RI_ID);

                    string cardCode = lRecharge.CardCode;

                    // The stored card code is split on '.' and '-' the same way as a new card
                    // string; for example, "4.12-345" gives 4, 12 and 345.
                    decimal CD_ID = Convert.ToDecimal(cardCode.Split('.', '-')[0]);
                    decimal ISS_ID = Convert.ToDecimal(cardCode.Split('.', '-')[1]);
                    decimal CRD_SNR = Convert.ToDecimal(cardCode.Split('.', '-')[2]);

                    pRechargeInfo.orderItem.UpdateCard(pTransaction, ISS_ID, CD_ID, CRD_SNR);

                    // Commits only a transaction this method opened.
                    if (!Commit) pTransaction.Commit();
                }
            }

            // The shared return for the existing-user, printed-card and already-linked paths.
            return pRechargeInfo.RI_ID;
            }
            catch
            {
                // Rolls back only a transaction this method opened, and only if one was actually
                // created. The null check covers failures on paths that never opened one.
                if (!Commit && pTransaction != null) pTransaction.Rollback();
                // A bare throw rethrows the original exception with its stack trace kept.
                throw;
            }
        }

        //Listar os registros a serem processados

        public static IObject[] ListofRechargeInfoToUsers(CYREVIA.Framework.DataBase.Transaction pTransaction)
        {
            // Selects active records with an active staff row, with or without a card, provider
            // group or unlinked pending order line (ISS_ID, CD_ID and CRD_SNR null, ROD_STATUS 0).
            // A record qualifies when its account entry has RPAD_DC 'D' and it either has no user
            // or its user has no rows in CARDIMAGESXAPPSXRECHARGEINFO. When the setting
            // CREATECARDORDERPAYED is "0", an extra OR clause is added. Because AND binds tighter
            // than OR, that clause admits records from an active provider with no user, or any
            // user with no image rows whose card is not type 4. Records already in cardorderdt are
            // excluded, and GROUP BY over every selected column removes duplicate join rows.
            return CYREVIA.Mercury.Library.Base.Object.List(pTransaction, typeof(RechargeInfo), @"SELECT RECHARGEINFO.RI_STATUS,
                 RECHARGEINFOSTAFFS.RI_ID, 
				 RECHARGEINFO.RI_REGDATE, 
				 RECHARGEINFO.RI_REGUSER, 
				 RECHARGEINFOSTAFFS.RISTF_NAME, 
				 RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER, 
				 RECHARGEINFOSTAFFS.RISTF_DOCNBR, 
				 RECHARGEINFOSTAFFS.RISTF_HRID, 
				 RECHARGEINFO.PRV_ID, 
				 RECHARGEINFOSTAFFS.RISTF_QTDPERDAY AS RISTF_QTDPERDAY, 
				 RECHARGEINFOSTAFFS.RISTF_BIRTHDATE, 
				 RECHARGEINFOSTAFFS.RISTF_ID,   
				 CARDSXUSERS.CRD_SNR,  
				 CARDSXUSERS.ISS_ID, 
				 CARDSXUSERS.CD_ID, 
				 RECHARGEINFOSTAFFS.DT_ID, 
				 RECHARGEINFOSTAFFS.PRVGRP_SEQNBR, 
				 PROVIDERGROUPS.PRVGRP_DESC, 
				 RECHARGEORDERDT.ROM_TRANID , 
				 RECHARGEORDERDT.ROM_SEQNBR , 
				 RECHARGEORDERDT.ROD_SEQNBR,
                 RECHARGEINFOSTAFFS.RISTF_ST_CODE, 
                 RECHARGEINFOSTAFFS.RISTF_ADDRESS, 
                 RECHARGEINFOSTAFFS.RISTF_ADDNBR ,
                 RECHARGEINFOSTAFFS.RISTF_ADDCOMP, 
                 RECHARGEINFOSTAFFS.RISTF_DISTRICT,  
                 RECHARGEINFOSTAFFS.RISTF_CITY, 
                 RECHARGEINFOSTAFFS.RISTF_ZIP,
                 RECHARGEINFOSTAFFS.DT_ID2,
                 RECHARGEINFOSTAFFS.RISTF_DOCNBR2,
                 RECHARGEINFO.USR_ID,
                 RECHARGEINFOSTAFFS.RISTF_EMAIL,
                 RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE,
                 RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER,
                 RECHARGEINFOSTAFFS.RISTF_GENDER,
                 RECHARGEINFOSTAFFS.FG_ID,
                 RECHARGEINFOSTAFFS.SC_ID
				 FROM RECHARGEINFO
				 INNER JOIN  RECHARGEINFOSTAFFS ON (RECHARGEINFO.RI_ID = RECHARGEINFOSTAFFS.RI_ID AND RISTF_STATUS='A') 
                 INNER JOIN PROVIDERS ON (RECHARGEINFO.PRV_ID = PROVIDERS.PRV_ID )
				 LEFT JOIN CARDSXUSERS ON (RECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID)
				 LEFT JOIN PROVIDERGROUPS ON (RECHARGEINFOSTAFFS.PRVGRP_SEQNBR = PROVIDERGROUPS.PRVGRP_SEQNBR
                 AND RECHARGEINFO.PRV_ID = PROVIDERGROUPS.PRV_ID) 
				 LEFT JOIN RECHARGEORDERDT ON RECHARGEINFO.RI_ID = RECHARGEORDERDT.RI_ID 
				 LEFT JOIN RECHARGEPROVIDERACCOUNTDT 
				 ON RECHARGEORDERDT.PRV_ID     = RECHARGEPROVIDERACCOUNTDT.PRV_ID 
				 AND RECHARGEORDERDT.ROM_TRANID =  RECHARGEPROVIDERACCOUNTDT.RPAD_ROMTRANID
                 AND RECHARGEORDERDT.PRV_ID = RECHARGEINFO.PRV_ID
                 AND RECHARGEORDERDT.ISS_ID is null
                 AND RECHARGEORDERDT.CD_ID is null
                 AND RECHARGEORDERDT.CRD_SNR is null
                 AND ROD_STATUS = 0
                 LEFT JOIN RECHARGEORDERMT 
                 ON RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID
                 AND RECHARGEORDERMT.ROM_SEQNBR = RECHARGEORDERDT.ROM_SEQNBR
                 AND RECHARGEORDERMT.ROM_TRANID = RECHARGEORDERDT.ROM_TRANID
                 AND RECHARGEORDERMT.PRV_ID     = RECHARGEORDERDT.PRV_ID
                 AND RECHARGEORDERMT.ROM_STATUS = 'P'
                 AND RECHARGEORDERMT.ROM_RECSTAT = 'A'
				 WHERE RI_STATUS='A' 
				 AND RECHARGEINFOSTAFFS.RISTF_STATUS = 'A' 
				 AND 
                 (
                      (RECHARGEINFO.USR_ID IS NULL AND RECHARGEPROVIDERACCOUNTDT.RPAD_DC = 'D')
                   OR (
                        ((SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID) =0) AND RECHARGEPROVIDERACCOUNTDT.RPAD_DC = 'D' " + " )" + (Settings.ReturnSPValue("CREATECARDORDERPAYED", "VTWEB") == "0" ? @" OR (
                       PROVIDERS.PRV_STATUS = 'A' 
                       AND 
                       (RECHARGEINFO.USR_ID IS NULL)
                       OR (
                            CARDSXUSERS.CD_ID != 4 AND ((SELECT COUNT(1) FROM CARDIMAGESXAPPSXRECHARGEINFO WHERE CARDIMAGESXAPPSXRECHARGEINFO.USR_ID = CARDSXUSERS.USR_ID) =0) 
                          ) 
                       )" : String.Empty) + "  ) " +
                   @"and RECHARGEINFO.Ri_Status = 'A' 
                   and ((select count(1) from cardorderdt where ri_id = RECHARGEINFO.RI_ID) = 0)
                 group by RECHARGEINFOSTAFFS.RI_ID, 
				 RECHARGEINFO.RI_STATUS, 
				 RECHARGEINFO.RI_REGDATE, 
				 RECHARGEINFO.RI_REGUSER, 
				 RECHARGEINFOSTAFFS.RISTF_NAME, 
				 RECHARGEINFOSTAFFS.RISTF_NAMEMOTHER, 
				 RECHARGEINFOSTAFFS.RISTF_DOCNBR, 
				 RECHARGEINFOSTAFFS.RISTF_HRID, 
				 RECHARGEINFO.PRV_ID, 
				 RECHARGEINFOSTAFFS.RISTF_QTDPERDAY, 
				 RECHARGEINFOSTAFFS.RISTF_BIRTHDATE, 
				 RECHARGEINFOSTAFFS.RISTF_ID,   
				 CARDSXUSERS.CRD_SNR,  
				 CARDSXUSERS.ISS_ID, 
				 CARDSXUSERS.CD_ID, 
				 RECHARGEINFOSTAFFS.DT_ID, 
				 RECHARGEINFOSTAFFS.PRVGRP_SEQNBR, 
				 PROVIDERGROUPS.PRVGRP_DESC,
                 RECHARGEORDERDT.ROM_TRANID,
                 RECHARGEORDERDT.ROM_SEQNBR,
                 RECHARGEORDERDT.ROD_SEQNBR,
                 RECHARGEINFOSTAFFS.RISTF_ST_CODE, 
                 RECHARGEINFOSTAFFS.RISTF_ADDRESS, 
                 RECHARGEINFOSTAFFS.RISTF_ADDNBR ,
                 RECHARGEINFOSTAFFS.RISTF_ADDCOMP, 
                 RECHARGEINFOSTAFFS.RISTF_DISTRICT,  
                 RECHARGEINFOSTAFFS.RISTF_CITY, 
                 RECHARGEINFOSTAFFS.RISTF_ZIP,
                 RECHARGEINFOSTAFFS.DT_ID2,
                 RECHARGEINFOSTAFFS.RISTF_DOCNBR2,
                 RECHARGEINFO.USR_ID,
                 RECHARGEINFOSTAFFS.RISTF_EMAIL,
                 RECHARGEINFOSTAFFS.RISTF_TEL_AREACODE,
                 RECHARGEINFOSTAFFS.RISTF_TEL_NUMBER,
                 RECHARGEINFOSTAFFS.RISTF_GENDER,
                 RECHARGEINFOSTAFFS.FG_ID,
                 RECHARGEINFOSTAFFS.SC_ID
                 ORDER BY RECHARGEINFOSTAFFS.RI_ID");
        }

        /// <summary>
        /// Returns true only when the scalar query for this record yields exactly 1. It runs on a
        /// new connection, not on any transaction the caller holds.
        /// </summary>
        public bool isTemp()
        {
            SelectCommand select = new SelectCommand(SELECT_RECHARGEINFO_RI_TEMP);
            select.Fields.Add("RI_ID", this.RI_ID);

            Decimal ret = Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (ret == 1)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Counts card order rows for the record with COM_STATUS 'N' and COM_RECSTAT 'A'. Any count
        /// of 1 or more returns true.
        /// </summary>
        public static bool isFromSolicitedCards(Decimal pRI_ID)
        {
            SelectCommand select = new SelectCommand(SELECT_COUNT_CARDORDERDT);
            select.Fields.Add("RI_ID", pRI_ID);
            select.Fields.Add("COM_STATUS", 'N');
            select.Fields.Add("COM_RECSTAT", 'A');

            Decimal ret = Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (ret >= 1)
            {
                return true;
            }
            else return false;

        }

        /// <summary>
        /// Returns true only when the record's card-type scalar is 0. It shares its query with
        /// IsPostPaid, which tests for 3.
        /// </summary>
        public static bool isPersonal(Decimal pRI_ID)
        {
            SelectCommand select = new SelectCommand(SELECT_RECHARGEINFO_RI_CARDTYPE);
            select.Fields.Add("RI_ID", pRI_ID);

            Decimal ret = Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (ret == 0)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Uses the same card-type query as isPersonal but returns true only for the value 3.
        /// </summary>
        public static bool IsPostPaid(Decimal pRI_ID)
        {
            SelectCommand select = new SelectCommand(SELECT_RECHARGEINFO_RI_CARDTYPE);
            select.Fields.Add("RI_ID", pRI_ID);

            Decimal ret = Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));

            if (ret == 3)
            {
                return true;
            }
            else return false;

        }

        /// <summary>
        /// Returns true for any non-zero scalar. Any exception from the query or the conversion is
        /// swallowed, and false is returned.
        /// </summary>
        public static bool HasCard(Decimal pRI_ID)
        {
            bool result = false;

            try
            {
                SelectCommand select = new SelectCommand(gHasCard);
                select.Fields.Add("RI_ID", pRI_ID);

                Decimal ret = Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));

                if (ret != 0)
                {
                    result = true;
                }

            }
            catch (Exception)
            {

            }
            return result;

        }

        /// <summary>
        /// Uses the same pattern as HasCard with its own query: non-zero means true, and any
        /// exception gives false.
        /// </summary>
        public static bool HasRechargeOrder(Decimal pRI_ID)
        {
            bool result = false;

            try
            {
                SelectCommand select = new SelectCommand(gHasRechargeOrder);
                select.Fields.Add("RI_ID", pRI_ID);

                Decimal ret = Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));

                if (ret != 0)
                {
                    result = true;
                }

            }
            catch (Exception)
            {

            }
            return result;

        }

        /// <summary>
        /// Looks up the record's provider, then lists the CD_ID values that query returns for the
        /// provider's PRV_ID and PRVT_CODE. The results are joined with commas; for example, rows 4
        /// and 7 give "4,7".
        /// </summary>
        public static String ReturnCDID(Decimal pRI_ID, string pCD_ID_QUERY)
        {
            String result = String.Empty;
            DataTable _Types;

            SelectCommand select = new SelectCommand(SELECT_RECHARGEINFO_PRV_ID);
            select.Fields.Add("RI_ID", pRI_ID);

            // The provider lookup and the Provider load are outside the try, so their exceptions
            // reach the caller.
            Decimal PRV_ID = Convert.ToDecimal(select.ReturnScalar(DataBase.Instance.CreateDatabase()));

            Provider lProvider = new Provider(PRV_ID);

            try
            {
                // pCD_ID_QUERY is inserted into the query text wherever the marker ">>CD_ID"
                // appears, before parameters are added.
                SqlQuery query = new SqlQuery(DataBase.Instance.CreateDatabase(), GET_CD_ID_BY_PROVIDERAPP.Replace(">>CD_ID", pCD_ID_QUERY));

                query.AddParameter("PRV_ID", lProvider.PRV_ID);
                query.AddParameter("PRVT_CODE", lProvider.PRVT_CODE);

                _Types = query.ExecuteDataTable();

                // When the query returns no rows, the caller's pCD_ID_QUERY text is returned
                // unchanged.
                if (_Types.Rows.Count > 0)
                {
                    foreach (DataRow dr in _Types.Rows)
                    {
                        // A comma is added before every value except the first.
                        if (!String.IsNullOrEmpty(result)) result += ",";

                        result += dr["CD_ID"].ToString();
                    }
                }
                else
                {
                    result = pCD_ID_QUERY;
                }
            }
            catch
            {
                // Any failure in the query or in building the list gives an empty string, even if
                // part of the list was already built.
                result = String.Empty;
            }

            return result;
        }

    }
}
