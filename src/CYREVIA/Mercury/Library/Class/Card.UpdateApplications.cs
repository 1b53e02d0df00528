/*
 * Saves one user's applications for this card to the database in a single transaction, then
 * commits or rolls back as a whole. For each application passed in, it either creates new image
 * and card-relation rows from a template row, or compares the incoming values with the stored
 * application and writes only the differences, followed by hotlist handling. After either path it
 * rebuilds the application's line and line-group links with a mark, re-activate and sweep pattern,
 * and flags the card for update when lines or groups were supplied. All keys come from the
 * instance's issuer, design and CRD_SNR plus an image id read first, so that read must come before
 * every write.
 */
using System;
using System.Collections.Generic;
using CYREVIA.Mercury.Library.Base;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library.DataBase;
using CYREVIA.Mercury.Globalization;
using System.Windows.Forms;
using System.Data;

using DataObjects = CYREVIA.Mercury.DataObjects;
using Database    = CYREVIA.Framework.DataBase;

namespace CYREVIA.Mercury.Library.Class
{
    /// <summary>
    /// Classe...............: Card
    /// Descrição............: Classe responsável por manipular informações de um
    ///                        Cartão.
    /// </summary>
    public partial class Card : Base.Object
    {
        /// <summary>
        /// Writes every entry of cardApplications for the card named by this instance's issuer,
        /// design and CRD_SNR and the given USR_ID, stamping new rows with the REGUSER argument.
        /// All reads and writes share one transaction, so the changes for every application are
        /// committed together at the end or none are kept. An empty array commits without writing
        /// anything. A null array makes the foreach throw, and that exception is caught, rolled
        /// back and rethrown wrapped like any other failure.
        /// </summary>
        public void Update(decimal USR_ID, CardApplication[] cardApplications, string REGUSER)
        {

            // The transaction is opened before the try block, so if creating it throws, the
            // exception leaves the method directly and the catch never runs. Database here is the
            // alias for the framework command and transaction types, while DataBase with a capital
            // B, used for Instance and later for Max, is a different name. Every command below
            // runs against this one transaction, which keeps later reads consistent with earlier
            // writes in the same call.
            Database.Transaction tTransaction = new CYREVIA.Framework.DataBase.Transaction(DataBase.Instance.CreateDatabase());

            // Holds the stored state of an existing application. It is assigned only in the update
            // path, where the incoming values are compared against it field by field.
            CardApplication        application;
            // Update, select and insert commands are reused across steps; each is rebuilt with new
            // before use, so no fields or conditions carry over from an earlier statement.
            Database.UpdateCommand cUpdate;
            Database.SelectCommand cSelect;
            Database.InsertCommand cInsert;

            // bHaveUpdate is reused for two purposes: first it records whether the image row had
            // any field changes in the update path, then it is reset before line handling and
            // records whether line or group links were supplied.
            bool              bHaveUpdate;
            bool              bCardUpdate;
            // sAppUpdated is the status written to the image row, dVar the result of the existence
            // check, and sVar the computed status character compared against the stored one.
            string            sAppUpdated;
            decimal           dVar;
            string            sVar;

            // dCIId is the image id shared by every query and write for this card, and iSeqnbr the
            // sequence number given to every row this call inserts.
            string            sCardApp;
            decimal           dCIId;
            int               iSeqnbr;

            // Everything inside the try runs in the one transaction; any exception thrown here
            // goes to the catch, which rolls back all work done so far.
            try
            {
                /////////////////////////////////////////////////////////////////////////////
                // Consulta CI_ID caso nao tenha foi registrador ou imagem alterada        //
                /////////////////////////////////////////////////////////////////////////////

                cSelect = new Database.SelectCommand(QUERYCIIDBYCARDSXUSERS);
                // The image id is looked up by user, the card's issuer and design, and the card
                // serial number; every later query and write for this card is keyed on the result.
                cSelect.Fields.Add("USR_ID"   , USR_ID          , Database.ItemType.Decimal);
                cSelect.Fields.Add("ISS_ID"   , issuer.ISS_ID   , Database.ItemType.Decimal);
                cSelect.Fields.Add("CD_ID"    , design.CD_ID    , Database.ItemType.Decimal);
                cSelect.Fields.Add("CRD_SNR"  , CRD_SNR         , Database.ItemType.Decimal);

                // Convert.ToDecimal turns a null scalar into 0, so a missing image yields dCIId 0
                // instead of an exception, while a DBNull result would throw and roll back the
                // call.
                dCIId  = Convert.ToDecimal(cSelect.ReturnScalar(tTransaction));

                ////////////////////////////////////////////////////////////////
                // Consulta o próximo SEQNBR para inserir na imagem da carta  //
                ////////////////////////////////////////////////////////////////

                iSeqnbr = 1;

                // This issuer, read from the GENERAL settings group, is used only for computing
                // the next sequence number. Inside the loop idIssuer is reassigned for each
                // application, so after the first iteration it no longer holds the settings value.
                decimal idIssuer = Convert.ToDecimal(Settings.ReturnSPValue("ISS_ID", "GENERAL"));

                // The parameter list restricts the sequence search to rows of this user, this
                // image and the settings issuer.
                List<Database.DBItem> listParameters = new List<Database.DBItem>();
                listParameters.Add(new Database.DBItem("USR_ID", USR_ID, Database.ItemType.Decimal));
                listParameters.Add(new Database.DBItem("CI_ID", dCIId, Database.ItemType.Decimal));
                listParameters.Add(new Database.DBItem("ISS_ID", idIssuer, Database.ItemType.Decimal));

                // NextValue is asked for the next CIAPP_SEQNBR among CARDIMAGESXAPPLICATIONS rows
                // matching the parameters above; the result arrives as an object and is converted
                // to int.
                iSeqnbr = Convert.ToInt32(DataBase.Max.NextValue("CARDIMAGESXAPPLICATIONS", "CIAPP_SEQNBR",
                tTransaction, listParameters));
                // The decrement keeps one less than the value NextValue returned: if it returns 5,
                // iSeqnbr becomes 4. iSeqnbr is not changed inside the loop, so every image row,
                // relation row and line or group link inserted in this call receives that same
                // number, while updates of existing rows use the sequence carried by each
                // application instead.
                iSeqnbr--;

                // Applications are handled one after another in array order. An exception in any
                // one of them stops the loop and rolls back the work already done for the earlier
                // applications too.
                foreach(CardApplication ca in cardApplications)
                {
                    // Resgaste do issuer da aplicação.
                    cSelect = new Database.SelectCommand(QUERYISSIDAPPLICATIONS);
					cSelect.Fields.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal); 
                    // From here on idIssuer is this application's own issuer. It becomes the
                    // ISS_ID of the existence check and the APP_ISS_ID or ISS_ID of later inserts,
                    // line links and hotlist queries.
                    idIssuer = ca.ISS_ID;
                    
                    // The existence check is keyed on user, image, application issuer and
                    // application id.
                    cSelect = new Database.SelectCommand(QUERYCARDIMAGESXAPPLICATIONS);
					cSelect.Fields.Add("USR_ID", USR_ID , Database.ItemType.Decimal); 
                    cSelect.Fields.Add("CI_ID" , dCIId  , Database.ItemType.Decimal); 
                    cSelect.Fields.Add("ISS_ID", idIssuer , Database.ItemType.Decimal); 
                    cSelect.Fields.Add("APP_ID", ca.APP_ID , Database.ItemType.Decimal);

                    // dVar is zero when the query yields zero or null. Three outcomes follow: zero
                    // inserts new rows whatever UPDATED says; non-zero with UPDATED set runs the
                    // update path; non-zero with UPDATED false writes nothing at all for this
                    // application, including its lines, groups and hotlist rows.
                    dVar = Convert.ToDecimal(cSelect.ReturnScalar(tTransaction));
					
                    // Caso nao exista a aplicacao vigente deve ser inserida
                    if (ca.UPDATED || dVar == 0)
                    {
                        ///////////////////////////////////////////////////////////////////////////////
                        // Se não existe a imagem, então ja insere a nova imagem com os parametros   //
                        // de controle da aplicação e os dados padrão.                               //
                        // Após, atualiza a tabela de relacionamento do cartão com a nova imagem e   //
                        // aplicação                                                                 //
                        ///////////////////////////////////////////////////////////////////////////////
                        if (dVar == 0)
                        {
                            // The template query gets an extra CTE_ID filter only when the
                            // application names a template. With CTE_ID 0 the template row is
                            // chosen by APP_ID alone.
                            sCardApp = QUERYCARDTEMPLATEXAPPS;
                            if (ca.CTE_ID != 0) sCardApp += " AND CTE_ID = >>CTE_ID"; 

                            cSelect  = new Database.SelectCommand(sCardApp);
                            // The CTE_ID parameter is added under the same condition as the text,
                            // so placeholders and parameters always stay in step.
                            if (ca.CTE_ID != 0) cSelect.Fields.Add("CTE_ID", ca.CTE_ID, Database.ItemType.Decimal);
							cSelect.Fields.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal); 

                            // The template row supplies the issuer and application id to insert
                            // and the defaults for any value the caller left at its sentinel.
                            DataRow drApplication = cSelect.ReturnDataRow(tTransaction);

                            // The issuer and application id written below come from this template
                            // row, not from ca, and are converted through their string form.
                            decimal dIssId  = Convert.ToDecimal(drApplication["ISS_ID"].ToString());
                            decimal dAppId  = Convert.ToDecimal(drApplication["APP_ID"].ToString());
                            // A null VP_ID becomes -1, which later decides whether validity dates
                            // go into the relation row. Any other value, including 0, turns that
                            // date copying on.
                            object  vpID    = drApplication["VP_ID"];        // pode ser null
                            decimal versionProduct = 0;
                            if (vpID == System.DBNull.Value)
                            {
                                versionProduct = -1;
                            }
                            else
                            {
                                versionProduct = Convert.ToDecimal(vpID);
                            }

                            // Usar campos alterados se estiverem alterados (!= 0) ou campo default se alterado == 0
                            // A flag UPDATE serve apenas para indicar se a imagem da aplicação foi inserida na carta
                            // o tag_ID alterado para caso o usuario edite uma tag que pertence a um tipo nao possua preenchimento em apps
                            object TagID           = ca.TG_ID == 0   ? drApplication["TG_ID"] : ca.TG_ID;
                            // Each value falls back to the template when ca holds its sentinel: 0
                            // for TG_ID, VT_ID, PERUSELIMIT and VALDATEQTY, and -1 for PUT_ID and
                            // DS_ID. For example ca.PUT_ID -1 with a template PUT_ID of 4 gives
                            // ProfileID 4, while ca.PUT_ID 2 gives 2 whatever the template holds.
                            // A fallback can itself be DBNull, which the inserts below test for.
                            object ProfileID       = ca.PUT_ID == -1 ? drApplication["PUT_ID"] : ca.PUT_ID;
                            object TypeID          = ca.VT_ID == 0 ? drApplication["VT_ID"] : ca.VT_ID;
                            object DaysLimit       = ca.DS_ID == -1  ? drApplication["DS_ID"] : ca.DS_ID;
                            decimal HotlistUserID  = ca.HCUSR_ID; // campo não existe em APPS
                            object PerUseLimt =  ca.PERUSELIMIT == 0 ? drApplication["CTA_PERUSELIMIT"] : ca.PERUSELIMIT;
                            object ValDateQty =  ca.VALDATEQTY == 0 ? drApplication["CTA_VALDATEQTY"] : ca.VALDATEQTY;

                            // Cadastro na CARDIMAGESXAPPLICATIONS (tabela principal)
                            cInsert = null;
                            // The image row is keyed by user, image, the template's issuer and
                            // application, and the shared iSeqnbr. USR_ID here is the method
                            // argument, not the instance property.
                            cInsert = new Database.InsertCommand("CARDIMAGESXAPPLICATIONS");
                            cInsert.Fields.Add("USR_ID"       , USR_ID      , Database.ItemType.Decimal);
                            cInsert.Fields.Add("CI_ID"        , dCIId       , Database.ItemType.Decimal);
                            cInsert.Fields.Add("ISS_ID"       , dIssId      , Database.ItemType.Decimal);
                            cInsert.Fields.Add("APP_ID"       , dAppId      , Database.ItemType.Decimal);
                            cInsert.Fields.Add("CIAPP_SEQNBR" , iSeqnbr     , Database.ItemType.Decimal);

                            // In the image table a value is written only when it is neither DBNull
                            // nor its sentinel, so a template that stores 0 or -1 leaves the
                            // column unset. Convert.ToDecimal runs only after the DBNull test,
                            // because the && stops at the first false operand.
                            if (TagID != System.DBNull.Value && Convert.ToDecimal(TagID) != 0)  cInsert.Fields.Add("TG_ID", TagID, Database.ItemType.Decimal);
                            if (ProfileID != System.DBNull.Value && Convert.ToDecimal(ProfileID) != -1) cInsert.Fields.Add("PUT_ID", ProfileID, Database.ItemType.Decimal);
                            if (TypeID != System.DBNull.Value && Convert.ToDecimal(TypeID) != 0) cInsert.Fields.Add("VT_ID", TypeID, Database.ItemType.Decimal);
                            if (DaysLimit != System.DBNull.Value && Convert.ToDecimal(DaysLimit) != -1) cInsert.Fields.Add("DS_ID", DaysLimit, Database.ItemType.Decimal);

                            // Validity dates use DateTime.MinValue to mean not given. With neither
                            // date given, the start becomes the current time and the end is left
                            // out; with only one given, only that one is written; with both given,
                            // both are written. For example, setting only dtEnd writes
                            // CIAPP_VALENDDATE and no start column.
                            if (ca.dtBegin == DateTime.MinValue && ca.dtEnd == DateTime.MinValue)
                            {
                                cInsert.Fields.Add("CIAPP_VALSTADATE", System.DateTime.Now, Database.ItemType.Date);
                            }
                            else
                            {
                                if (ca.dtBegin != DateTime.MinValue && ca.dtEnd == DateTime.MinValue)
                                {
                                    cInsert.Fields.Add("CIAPP_VALSTADATE", ca.dtBegin, Database.ItemType.Date);
                                }
                                else
                                    if (ca.dtBegin == DateTime.MinValue && ca.dtEnd != DateTime.MinValue) 
                                    {
                                        cInsert.Fields.Add("CIAPP_VALENDDATE", ca.dtEnd, Database.ItemType.Date);
                                    }
                                    else
                                        if (ca.dtBegin != DateTime.MinValue && ca.dtEnd != DateTime.MinValue)
                                        {
                                            cInsert.Fields.Add("CIAPP_VALSTADATE", ca.dtBegin, Database.ItemType.Date);
                                            cInsert.Fields.Add("CIAPP_VALENDDATE", ca.dtEnd, Database.ItemType.Date);
                                        }
                            }
                            
                            // Per-use limit and validity quantity are filtered only for DBNull, so
                            // a resolved value of 0 is still stored here, unlike the id columns
                            // above.
                            if (PerUseLimt != System.DBNull.Value) cInsert.Fields.Add("CIAPP_PERUSELIMIT", PerUseLimt, Database.ItemType.Decimal);
                            if (ValDateQty != System.DBNull.Value) cInsert.Fields.Add("CIAPP_VALDATEQTY", ValDateQty, Database.ItemType.Decimal);

                            // New image rows always start in status A and are stamped with the
                            // instance's REGDATE and the REGUSER argument.
                            cInsert.Fields.Add("CIAPP_STATUS"     , "A"                , Database.ItemType.Text);
                            cInsert.Fields.Add("CIAPP_REGDATE"    , REGDATE            , Database.ItemType.Date);
                            cInsert.Fields.Add("CIAPP_REGUSER"    , REGUSER            , Database.ItemType.Text);

                            // The image row is inserted before the relation row below, which
                            // repeats its key: CI_ID, the application issuer as APP_ISS_ID, APP_ID
                            // and CIAPP_SEQNBR.
                            cInsert.Execute(tTransaction);

                            // Cadastro na CARDSXUSERSXAPPLICATIONS (tabela de relacionamento entre cartões/usuários/imagens)

                            cInsert = new Database.InsertCommand("CARDSXUSERSXAPPLICATIONS");

                            // The relation row ties the card (issuer, design, serial) and the user
                            // to the image application. Its ISS_ID is the card's issuer, while
                            // APP_ISS_ID carries the template's issuer.
                            cInsert.Fields.Add("ISS_ID"           , issuer.ISS_ID , Database.ItemType.Decimal);
                            cInsert.Fields.Add("CD_ID"            , design.CD_ID  , Database.ItemType.Decimal);
                            cInsert.Fields.Add("CRD_SNR"          , CRD_SNR       , Database.ItemType.Decimal);
                            cInsert.Fields.Add("USR_ID"           , USR_ID        , Database.ItemType.Decimal);
                            cInsert.Fields.Add("CI_ID"            , dCIId         , Database.ItemType.Decimal);
                            cInsert.Fields.Add("APP_ISS_ID"       , dIssId        , Database.ItemType.Decimal);
                            cInsert.Fields.Add("APP_ID"           , dAppId        , Database.ItemType.Decimal);
                            cInsert.Fields.Add("CIAPP_SEQNBR"     , iSeqnbr       , Database.ItemType.Decimal);

                            // Only DBNull is filtered here, so sentinel values that came through
                            // from the template are stored as they are: with ca.TG_ID 0 and a
                            // template TG_ID of 0, the image row leaves TG_ID unset but this row
                            // stores 0.
                            if (TagID != System.DBNull.Value)          cInsert.Fields.Add("TG_ID", TagID, Database.ItemType.Decimal);
                            if (ProfileID != System.DBNull.Value)      cInsert.Fields.Add("PUT_ID", ProfileID, Database.ItemType.Decimal);
                            if (TypeID != System.DBNull.Value)         cInsert.Fields.Add("VT_ID", TypeID, Database.ItemType.Decimal);
                            if (DaysLimit != System.DBNull.Value)      cInsert.Fields.Add("DS_ID", DaysLimit, Database.ItemType.Decimal);

                            // The same resolved limit and quantity values go to the relation
                            // table's own CRDUSRAPP columns, again skipped only when DBNull.
                            if (PerUseLimt != System.DBNull.Value ) cInsert.Fields.Add("CRDUSRAPP_PERUSELIMIT", PerUseLimt, Database.ItemType.Decimal);
                            if (ValDateQty != System.DBNull.Value ) cInsert.Fields.Add("CRDUSRAPP_VALDATEQTY", ValDateQty, Database.ItemType.Decimal);
                            
                            // Validity dates are copied to the relation row only when the template
                            // row had a VP_ID. With a null VP_ID (versionProduct -1) the relation
                            // row gets no dates at all, even when ca supplies them; otherwise the
                            // four date cases mirror the image insert.
                            if (versionProduct != -1)
                            {
                                if (ca.dtBegin == DateTime.MinValue && ca.dtEnd == DateTime.MinValue)
                                {
                                    cInsert.Fields.Add("CRDUSRAPP_VALSTADATE", System.DateTime.Now, Database.ItemType.Date);
                                }
                                else
                                {
                                    if (ca.dtBegin != DateTime.MinValue && ca.dtEnd == DateTime.MinValue)
                                    {
                                        cInsert.Fields.Add("CRDUSRAPP_VALSTADATE", ca.dtBegin, Database.ItemType.Date);
                                    }
                                    else
                                        if (ca.dtBegin == DateTime.MinValue && ca.dtEnd != DateTime.MinValue)
                                        {
                                            cInsert.Fields.Add("CRDUSRAPP_VALENDDATE", ca.dtEnd, Database.ItemType.Date);
                                        }
                                        else
                                            if (ca.dtBegin != DateTime.MinValue && ca.dtEnd != DateTime.MinValue)
                                            {
                                                cInsert.Fields.Add("CRDUSRAPP_VALSTADATE", ca.dtBegin, Database.ItemType.Date);
                                                cInsert.Fields.Add("CRDUSRAPP_VALENDDATE", ca.dtEnd, Database.ItemType.Date);
                                            }
                                }
                            }
                                
                            // The relation row starts in status T, not the A given to the image
                            // row, and takes the same registration date and user.
                            cInsert.Fields.Add("CRDUSRAPP_STATUS"     , "T"                     , Database.ItemType.Text);
                            cInsert.Fields.Add("CRDUSRAPP_REGDATE"    , REGDATE                 , Database.ItemType.Date);
                            cInsert.Fields.Add("CRDUSRAPP_REGUSER"    , REGUSER                 , Database.ItemType.Text);

                            // After this insert, control falls through to the line and group
                            // handling, which runs for both the insert and the update path.
                            cInsert.Execute(tTransaction);
                        }
                        else
                        {

                            // The stored state is built from the instance property this.USR_ID
                            // rather than the USR_ID argument, from the card keys, and from the
                            // sequence number carried by ca. Its field values are what the
                            // incoming ca is compared against below.
                            application = new CardApplication(this.USR_ID, issuer.ISS_ID, design.CD_ID, CRD_SNR, ca.APP_ID, ca.CIAPP_SEQNBR);
                            // Starts false; it is set from the number of changed fields once all
                            // comparisons are done.
                            bHaveUpdate = false;

                            // Indica se tem atualizacao na imagem (necessita atualizar UPDATED Status na imagem)

                            cUpdate = new Database.UpdateCommand("CARDIMAGESXAPPLICATIONS");
                            // Only columns whose value differs from the stored one are added, so
                            // an unchanged application yields an update holding just the status.
                            // For ids the sentinel clears the column: with stored TG_ID 5,
                            // ca.TG_ID 0 writes NULL and ca.TG_ID 8 writes 8.
                            if (ca.TG_ID != application.TG_ID)
                            {
                                if (ca.TG_ID == 0)            cUpdate.Fields.Add("TG_ID"             , null      , Database.ItemType.Decimal);
                                else                          cUpdate.Fields.Add("TG_ID"             , ca.TG_ID  , Database.ItemType.Decimal);
                            }
                            // For PUT_ID the clearing sentinel is -1, not 0, matching the fallback
                            // rule of the insert path.
                            if (ca.PUT_ID != application.PUT_ID)
                            {
                                if (ca.PUT_ID == -1)          cUpdate.Fields.Add("PUT_ID"            , null          , Database.ItemType.Decimal);
                                else                          cUpdate.Fields.Add("PUT_ID"            , ca.PUT_ID     , Database.ItemType.Decimal);
                            }
                            // VT_ID uses 0 as its clearing sentinel, like TG_ID.
                            if (ca.VT_ID != application.VT_ID)
                            {
                                if (ca.VT_ID == 0)            cUpdate.Fields.Add("VT_ID"             , null          , Database.ItemType.Decimal);
                                else                          cUpdate.Fields.Add("VT_ID"             , ca.VT_ID      , Database.ItemType.Decimal);
                            }
                            // Dates are compared by their short date text, so a difference only in
                            // time of day is not treated as a change. When the dates do differ,
                            // ca's value is written as it is, including DateTime.MinValue.
                            if (ca.dtBegin.ToShortDateString() != application.dtBegin.ToShortDateString())
                                                              cUpdate.Fields.Add("CIAPP_VALSTADATE"  , ca.dtBegin    , Database.ItemType.Date);
                            if (ca.dtEnd.ToShortDateString() != application.dtEnd.ToShortDateString())
                                                              cUpdate.Fields.Add("CIAPP_VALENDDATE"  , ca.dtEnd      , Database.ItemType.Date);

                            // Here -1 clears the limit to NULL and 0 is stored as a real value,
                            // whereas in the insert path 0 meant take the template's value.
                            if (ca.PERUSELIMIT != application.PERUSELIMIT)
                            {
                                if (ca.PERUSELIMIT == -1)     cUpdate.Fields.Add("CIAPP_PERUSELIMIT" , null  , Database.ItemType.Decimal);
                                else                          cUpdate.Fields.Add("CIAPP_PERUSELIMIT" , ca.PERUSELIMIT   , Database.ItemType.Decimal);
                            }

                            // The validity quantity follows the same rule: -1 clears it, any other
                            // differing value is written.
                            if (ca.VALDATEQTY != application.VALDATEQTY)
                            {
                                if (ca.VALDATEQTY == -1)      cUpdate.Fields.Add("CIAPP_VALDATEQTY" , null  , Database.ItemType.Decimal);
                                else                          cUpdate.Fields.Add("CIAPP_VALDATEQTY" , ca.VALDATEQTY  , Database.ItemType.Decimal);
                            }

                            // An incoming DS_ID of -1 is compared as 0 but written as -1: with
                            // stored DS_ID 0 nothing is added, while with stored 3 the column is
                            // set to -1.
                            if ((ca.DS_ID == -1 ? 0 : ca.DS_ID) != application.DS_ID)
                                                              cUpdate.Fields.Add("DS_ID", ca.DS_ID, Database.ItemType.Decimal);

                            // The change test is taken here, before CIAPP_STATUS is added below;
                            // the status is always added, so counting afterwards would report a
                            // change every time.
                            bHaveUpdate = cUpdate.Fields.Count > 0;

                            //==================================================================
                            // Trecho que identifica se algum status foi alterado manualmente  
                            // quando id da hotlist diferente de -1 ou diferente de 99
                            //==================================================================
                            sVar = ((ca.HLR_ID > -1 && ca.HLR_ID != 99) ? "H" : (char)ca.Status + "");

                            // Resolvendo bug que nao aceita alterar status de desabilitado para habilitado.
                            if (sVar == "A" && application.Status == CYREVIA.Mercury.Library.Base.StatusType.DisabledPT) sVar = "T";

                            //-----------------------------------------------------------------------------------
                            // Caso a atualizacao seja pelo carga batch o update status eh "U" caso seja manual
                            // o status sera o status original.
                            //-----------------------------------------------------------------------------------
                            if (sVar == "T") sAppUpdated = ((char)application.Status).ToString();
                            else sAppUpdated = sVar; 

                            // sVar is H when ca carries a hotlist reason (HLR_ID above -1 and not
                            // 99); otherwise it is the character of ca.Status, turned into T when
                            // a requested A meets a stored DisabledPT. sAppUpdated then takes the
                            // stored status when sVar is T and sVar otherwise. For example HLR_ID
                            // 3 gives H for both; HLR_ID 99 with a requested A over a DisabledPT
                            // row gives sVar T, and the image keeps its stored status.
                            cUpdate.Fields.Add("CIAPP_STATUS", sAppUpdated, Database.ItemType.Text);

                            // bCardUpdate is true when the computed sVar differs from the stored
                            // status character. It decides whether the relation row's status is
                            // rewritten below.
                            bCardUpdate = sVar != ((char)application.Status).ToString();


                            // The image row is matched by the card's issuer, user, image and
                            // application; CIAPP_SEQNBR is not part of this condition.
                            cUpdate.Condition = "WHERE ISS_ID = <<ISS_ID AND USR_ID = <<USR_ID AND CI_ID = <<CI_ID AND APP_ID = <<APP_ID";

                            cUpdate.Conditions.Add("ISS_ID" , issuer.ISS_ID , Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("USR_ID" , USR_ID        , Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("CI_ID"  , dCIId         , Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("APP_ID" , ca.APP_ID     , Database.ItemType.Decimal);

                            // This update always runs, because the status field is always present
                            // even when no other column changed.
                            cUpdate.Execute(tTransaction);


                            // Atualizacao do relacionamento na tabela  CARDSXUSERSXAPPLICATIONS 

                            cUpdate = new Database.UpdateCommand("CARDSXUSERSXAPPLICATIONS");
                            // The relation update gets its keys now; which fields it sets is
                            // decided after the stored relation status has been read.
                            cUpdate.Condition = "WHERE ISS_ID = <<ISS_ID AND USR_ID = <<USR_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR AND APP_ID = <<APP_ID";

                            cUpdate.Conditions.Add("ISS_ID" , issuer.ISS_ID , Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("USR_ID" , USR_ID        , Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("CD_ID"  , design.CD_ID  , Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("CRD_SNR", CRD_SNR       , Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("APP_ID" , ca.APP_ID     , Database.ItemType.Decimal);

                    // The status query is keyed by the full relation key, including the
                    // application issuer and the sequence number carried by ca.
                    string sQueryStatus = 
                        @"SELECT CRDUSRAPP.CRDUSRAPP_STATUS 
                                                     FROM CARDSXUSERSXAPPLICATIONS CRDUSRAPP
                                                    WHERE CRDUSRAPP.ISS_ID       = >>ISS_ID 
                                                      AND CRDUSRAPP.CD_ID        = >>CD_ID 
                                                      AND CRDUSRAPP.CRD_SNR      = >>CRD_SNR
                                                      AND CRDUSRAPP.USR_ID       = >>USR_ID
                                                      AND CRDUSRAPP.CI_ID        = >>CI_ID
                                                      AND CRDUSRAPP.APP_ISS_ID   = >>APP_ISS_ID
                                                      AND CRDUSRAPP.APP_ID       = >>APP_ID
                                                      AND CRDUSRAPP.CIAPP_SEQNBR = >>CIAPP_SEQNBR";

                            // The query runs inside the same transaction, so it sees the image
                            // update just executed.
                            Database.SqlQuery oSqlStatus = new CYREVIA.Framework.DataBase.SqlQuery(tTransaction, sQueryStatus);

                                oSqlStatus.AddParameter("ISS_ID", issuer.ISS_ID);
                                oSqlStatus.AddParameter("CD_ID", design.CD_ID);
                                oSqlStatus.AddParameter("CRD_SNR", CRD_SNR);
                                oSqlStatus.AddParameter("USR_ID", this.USR_ID);
                                // The image id for this lookup is taken from this.Image, while the
                                // writes in this method use dCIId.
                                oSqlStatus.AddParameter("CI_ID", this.Image.CI_ID);
                                oSqlStatus.AddParameter("APP_ISS_ID", ca.ISS_ID);
                                oSqlStatus.AddParameter("APP_ID", ca.APP_ID);
                    oSqlStatus.AddParameter("CIAPP_SEQNBR", ca.CIAPP_SEQNBR);

                                // The scalar is turned into text and then into one character.
                                // Convert.ToChar of a string throws unless the text is exactly one
                                // character long, and a null scalar fails at ToString; either way
                                // the whole call is rolled back.
                                StatusType statusReturned = (StatusType)Convert.ToChar(oSqlStatus.ExecuteScalar().ToString());
                    // When the stored status is Waiting or DisabledPT, the relation row is
                    // rewritten in full from ca, with sentinels (0 for TG_ID and VT_ID, -1 for
                    // PUT_ID and the limits, MinValue for dates) becoming NULL, and the update
                    // runs even if nothing differs. For any other stored status only the status
                    // and update flags are touched.
                    if (statusReturned == StatusType.Waiting || statusReturned == StatusType.DisabledPT)
                            {
                                if (ca.TG_ID != 0) cUpdate.Fields.Add("TG_ID", ca.TG_ID, Database.ItemType.Decimal);
                                else cUpdate.Fields.Add("TG_ID", null, Database.ItemType.Decimal);
                                if (ca.PUT_ID != -1) cUpdate.Fields.Add("PUT_ID", ca.PUT_ID, Database.ItemType.Decimal);
                                else cUpdate.Fields.Add("PUT_ID", null, Database.ItemType.Decimal);
                                if (ca.VT_ID != 0) cUpdate.Fields.Add("VT_ID", ca.VT_ID, Database.ItemType.Decimal);
                                else cUpdate.Fields.Add("VT_ID", null, Database.ItemType.Decimal);

                                if (ca.dtBegin != DateTime.MinValue)cUpdate.Fields.Add("CRDUSRAPP_VALSTADATE", ca.dtBegin, Database.ItemType.Date);
                                else                                cUpdate.Fields.Add("CRDUSRAPP_VALSTADATE", null , Database.ItemType.Date);
                                
                                if (ca.dtEnd != DateTime.MinValue)  cUpdate.Fields.Add("CRDUSRAPP_VALENDDATE", ca.dtEnd, Database.ItemType.Date);
                                else                                cUpdate.Fields.Add("CRDUSRAPP_VALENDDATE", null, Database.ItemType.Date);
                                

                                if (ca.PERUSELIMIT != -1) cUpdate.Fields.Add("CRDUSRAPP_PERUSELIMIT", ca.PERUSELIMIT, Database.ItemType.Decimal);
                                else cUpdate.Fields.Add("CRDUSRAPP_PERUSELIMIT", null, Database.ItemType.Decimal);
                                
                                if (ca.VALDATEQTY != -1 ) cUpdate.Fields.Add("CRDUSRAPP_VALDATEQTY", ca.VALDATEQTY , Database.ItemType.Decimal);
                                else cUpdate.Fields.Add("CRDUSRAPP_VALDATEQTY", null, Database.ItemType.Decimal);
                                
                                // The status column is taken from ca only when ca.Status is
                                // neither InHotlist nor Enabled, and DS_ID only when it is not -1;
                                // in those cases the stored values stay.
                                if (ca.Status != StatusType.InHotlist && ca.Status != StatusType.Enabled)  cUpdate.Fields.Add("CRDUSRAPP_STATUS"   , ((char)ca.Status).ToString() , Database.ItemType.Text);
                                if (ca.DS_ID != -1)  cUpdate.Fields.Add("DS_ID", ca.DS_ID, Database.ItemType.Decimal);

                                cUpdate.Execute(tTransaction);
                            }
                            else
                            {
                                // The computed sVar, not sAppUpdated, goes to the relation row, so
                                // a T computed above is written here as T.
                                if (bCardUpdate) cUpdate.Fields.Add("CRDUSRAPP_STATUS", sVar, Database.ItemType.Text);

                                // indica se houve atualizacao na carta
                                if (bHaveUpdate) 
                                {
                                    // With image field changes, the relation row is flagged U,
                                    // carrying any status set just above in the same statement,
                                    // and then the card itself is flagged.
                                    cUpdate.Fields.Add("CRDUSRAPP_UPDATESTATUS", "U", Database.ItemType.Text);
                                    cUpdate.Execute(tTransaction);

                                    // The card row is matched by issuer, design and serial alone,
                                    // so the flag covers the whole card, not only this
                                    // application.
                                    cUpdate = new Database.UpdateCommand("CARDS");
                                    cUpdate.Fields.Add("CRD_UPDATESTATUS", "U", Database.ItemType.Text);
                                    cUpdate.Condition = " WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";

                                    cUpdate.Conditions.Add("ISS_ID", issuer.ISS_ID, Database.ItemType.Decimal);
                                    cUpdate.Conditions.Add("CD_ID", design.CD_ID, Database.ItemType.Decimal);
                                    cUpdate.Conditions.Add("CRD_SNR", CRD_SNR, Database.ItemType.Decimal);
                                    cUpdate.Execute(tTransaction);
                                } else 
                                    if (bCardUpdate)
                                    {
                                        // With no field changes but a different status, only the
                                        // status is written and the card is not flagged. With
                                        // neither, the relation row is left untouched.
                                        cUpdate.Execute(tTransaction);
                                    }
                            }

                            /////////////////////////////////////////////////////////////////////////
                            // Inserir ou altera o status da carencia atual caso exista
                            ////////////////////////////////////////////////////////////////////////
                            if (ca.HLR_ID > -1 && ca.HLR_ID != 99)
                            {
                                // Calcula data de reativacao
                                Database.SelectCommand cHotlistR = new Database.SelectCommand(gQueryHotlistReason);
                                // The hotlist branch runs for the same HLR_ID test that produced
                                // sVar H above. The reason row supplies the reactivation delay:
                                // with HLR_REACTIVATIONDAYQTY 15, the reactivation date becomes
                                // the current time plus 15 days.
                                cHotlistR.Fields.Add("HLR_ID", ca.HLR_ID, Database.ItemType.Decimal);

                                DataRow rHotlist = cHotlistR.ReturnDataRow(tTransaction);
                                // reactivationDate stays null when no reason row is found or its
                                // day count is null, and that null is then stored as it is.
                                DateTime? reactivationDate = null;
                                if (rHotlist != null)
                                {
                                    decimal DaysForReactivation = 0;

                                    if (rHotlist["HLR_REACTIVATIONDAYQTY"] != null && rHotlist["HLR_REACTIVATIONDAYQTY"] != System.DBNull.Value)
                                    {
                                        DaysForReactivation = rHotlist["HLR_REACTIVATIONDAYQTY"].DBToDecimal();
                                        // AddDays takes a double, so the decimal day count is cast
                                        // and any fractional part shifts the time of day.
                                        reactivationDate = DateTime.Now.AddDays((double)DaysForReactivation);
                                    }
                                }

                                // The number of existing hotlist rows for this exact card, user,
                                // image, application and sequence decides between inserting a new
                                // row and updating the old one.
                                Database.SelectCommand cHotlistX = new Database.SelectCommand(gQueryCountHotlist);
                                cHotlistX.Fields.Add("ISS_ID"    , Issuer.ISS_ID, Database.ItemType.Decimal);
                                cHotlistX.Fields.Add("CD_ID"     , design.CD_ID, Database.ItemType.Decimal);
                                cHotlistX.Fields.Add("CRD_SNR"   , CRD_SNR, Database.ItemType.Decimal);
                                cHotlistX.Fields.Add("USR_ID"    , this.USR_ID, Database.ItemType.Decimal);
                                cHotlistX.Fields.Add("CI_ID"     , dCIId, Database.ItemType.Decimal);
                                // idIssuer equals ca.ISS_ID here, assigned at the top of the
                                // iteration, so it matches the APP_ISS_ID used by the insert
                                // below.
                                cHotlistX.Fields.Add("APP_ISS_ID", idIssuer, Database.ItemType.Decimal);
                                cHotlistX.Fields.Add("APP_ID"    , ca.APP_ID, Database.ItemType.Decimal);
                                cHotlistX.Fields.Add("CIAPP_SEQNBR", ca.CIAPP_SEQNBR, Database.ItemType.Decimal);

                                // A count of zero or less leads to an insert; any positive count
                                // leads to an update of the matching row.
                                int CountHotlistHistory = Convert.ToInt32(cHotlistX.ReturnScalar(tTransaction));

                                if (CountHotlistHistory <= 0)
                                {
                                    //==========================
                                    //   Inclundo na Hotlist    
                                    //==========================
                                    cInsert = new Database.InsertCommand("HOTLISTAPPLICATIONS");
                                    // The new hotlist row is active, dated now in both HLA_DATE
                                    // and HLA_REGDATE, and registered with the instance's REGUSER
                                    // rather than the REGUSER argument.
                                    cInsert.Fields.Add("ISS_ID"            , this.Issuer.ISS_ID    , Database.ItemType.Decimal); 
                                    cInsert.Fields.Add("CD_ID"             , design.CD_ID          , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("CRD_SNR"           , CRD_SNR               , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("USR_ID"            , this.USR_ID           , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("CI_ID"             , dCIId                 , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("APP_ISS_ID"        , ca.ISS_ID             , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("APP_ID"            , ca.APP_ID             , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("CIAPP_SEQNBR"      , ca.CIAPP_SEQNBR       , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("HLR_ID"            , ca.HLR_ID             , Database.ItemType.Decimal);
                                    cInsert.Fields.Add("HLA_DATE"          , DateTime.Now          , Database.ItemType.Date);
                                    cInsert.Fields.Add("HLA_STATUS"        , "A"                   , Database.ItemType.Text);
                                    cInsert.Fields.Add("HLA_REGDATE"       , DateTime.Now          , Database.ItemType.Date);
                                    cInsert.Fields.Add("HLA_REGUSER"       , this.REGUSER          , Database.ItemType.Text);
                                    // reactivationDate is passed even when null, so the column is
                                    // explicitly set, possibly to null.
                                    cInsert.Fields.Add("HLA_REACTIVATIONDATE", reactivationDate, Database.ItemType.Date);
                                    cInsert.Execute(tTransaction);
                                }
                                else
                                {
                                    //=============================
                                    //   Atualizando Hotlist    
                                    //=============================
                                    cUpdate = new Database.UpdateCommand("HOTLISTAPPLICATIONS");  
                                    // An existing row is made active again with the new reason and
                                    // reactivation date, and its HLA_DETECTDATE is cleared to
                                    // NULL.
                                    cUpdate.Fields.Add("HLA_STATUS", "A", Database.ItemType.Text);  
                                    cUpdate.Fields.Add("HLR_ID", ca.HLR_ID, Database.ItemType.Decimal);   
                                    cUpdate.Fields.Add("HLA_REACTIVATIONDATE", reactivationDate, Database.ItemType.Date);  
                                    cUpdate.Fields.Add("HLA_REGDATE", DateTime.Now, Database.ItemType.Date); 
                                    cUpdate.Fields.Add("HLA_REGUSER", this.REGUSER, Database.ItemType.Text); 
                                    cUpdate.Fields.Add("HLA_DETECTDATE", null, Database.ItemType.Date);

                                    // The condition repeats the full key used by the count above,
                                    // so the update reaches the row that count found.
                                    cUpdate.Condition = @" WHERE ISS_ID = <<ISS_ID 
                                                         AND CD_ID = <<CD_ID 
                                                         AND CRD_SNR = <<CRD_SNR 
                                                         AND USR_ID = <<USR_ID 
                                                         AND CI_ID = <<CI_ID 
                                                         AND APP_ISS_ID = <<APP_ISS_ID 
                                                         AND APP_ID = <<APP_ID 
                                                         AND CIAPP_SEQNBR = <<CIAPP_SEQNBR";
                                    cUpdate.Conditions.Add("ISS_ID", this.Issuer.ISS_ID  , Database.ItemType.Decimal); 
                                    cUpdate.Conditions.Add("CD_ID", design.CD_ID         , Database.ItemType.Decimal); 
                                    cUpdate.Conditions.Add("CRD_SNR", CRD_SNR            , Database.ItemType.Decimal); 
                                    cUpdate.Conditions.Add("USR_ID", this.USR_ID         , Database.ItemType.Decimal); 
                                    cUpdate.Conditions.Add("CI_ID", dCIId                , Database.ItemType.Decimal); 
                                    cUpdate.Conditions.Add("APP_ISS_ID", idIssuer      , Database.ItemType.Decimal); 
                                    cUpdate.Conditions.Add("APP_ID", ca.APP_ID           , Database.ItemType.Decimal); 
                                    cUpdate.Conditions.Add("CIAPP_SEQNBR", ca.CIAPP_SEQNBR, Database.ItemType.Decimal);
                                    cUpdate.Execute(tTransaction);
                                }
                            }
                            else
                            {
                                // Caso o usuario tenha selecionado qualquer outro status livre, retirar hotlist caso esteja vinculado
                                // somente caso o vinculo for da origem da consulta ou seja, quando mexer na tela de usuarios tem que mexer
                                // na origem

                                // Retornar informacoes tambem automaticas, caso o usuario tenha selecionado lostcard
                                // Retorna para ativo e o motivo para SEM MOTIVO nao usando este campo na hotlistxCardApp, caso Desabilitado continua
                                // com bloqueio desabilitado.

                                string strStatus = DataObjects.RegStatus.Active;
                                
                                // When the stored application had a reason (HLR_ID above 0) whose
                                // HLR_ACTION is 6, the hotlist row is set inactive; in every other
                                // case it is set active.
                                if (application.HLR_ID > 0)
                                {
                                    HotlistReason hlReason = new HotlistReason(application.HLR_ID);
                                    if (hlReason.HLR_ACTION == 6) strStatus = DataObjects.RegStatus.Inactive;
                                }
                                
                                // This release runs whether or not a hotlist row exists. It writes
                                // HLR_ID 99, the value the status test above excludes from
                                // hotlisting, and clears the detection and reactivation dates.
                                cUpdate = new Database.UpdateCommand("HOTLISTAPPLICATIONS");                                                                                                                                           
                                cUpdate.Fields.Add("HLA_STATUS", strStatus, Database.ItemType.Text);                                                                                                                                                                                                                          
                                cUpdate.Fields.Add("HLR_ID", 99, Database.ItemType.Text);      
                                cUpdate.Fields.Add("HLA_DETECTDATE", null, Database.ItemType.Date);  
                                cUpdate.Fields.Add("HLA_REACTIVATIONDATE", null, Database.ItemType.Text);      
                                cUpdate.Fields.Add("HLA_REGDATE", DateTime.Now, Database.ItemType.Date); 
                                cUpdate.Fields.Add("HLA_REGUSER", this.REGUSER, Database.ItemType.Text); 
                                cUpdate.Condition = @" WHERE ISS_ID = <<ISS_ID 
                                                         AND CD_ID = <<CD_ID 
                                                         AND CRD_SNR = <<CRD_SNR 
                                                         AND USR_ID = <<USR_ID 
                                                         AND CI_ID = <<CI_ID 
                                                         AND APP_ISS_ID = <<APP_ISS_ID 
                                                         AND APP_ID = <<APP_ID 
                                                         AND CIAPP_SEQNBR = <<CIAPP_SEQNBR"; 
                                cUpdate.Conditions.Add("ISS_ID", this.Issuer.ISS_ID, Database.ItemType.Decimal); 
                                cUpdate.Conditions.Add("CD_ID", design.CD_ID, Database.ItemType.Decimal); 
                                cUpdate.Conditions.Add("CRD_SNR", CRD_SNR, Database.ItemType.Decimal); 
                                cUpdate.Conditions.Add("USR_ID", this.USR_ID, Database.ItemType.Decimal); 
                                cUpdate.Conditions.Add("CI_ID", dCIId, Database.ItemType.Decimal); 
                                cUpdate.Conditions.Add("APP_ISS_ID", idIssuer , Database.ItemType.Decimal); 
                                cUpdate.Conditions.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal); 
                                cUpdate.Conditions.Add("CIAPP_SEQNBR", ca.CIAPP_SEQNBR, Database.ItemType.Decimal);
                                cUpdate.Execute(tTransaction);
                            }
                        }
                        ////////////////// 
                        // Atualiza Linhas
                        bHaveUpdate = false;

                        // linePhysicalSeq numbers the links in the order given, starting at 0:
                        // three line masters get 0, 1 and 2. It is reset to 0 before the groups
                        // are numbered.
                        decimal linePhysicalSeq    = 0;

                        Database.InsertCommand cInsertAppLine  = null;

                        // Step one of the line sync: every active image line of this application
                        // is set to I, so that only lines listed again below end up active.
                        Database.SqlQuery sCardAppLines = new Database.SqlQuery(
                            tTransaction,
                            @"UPDATE 
                                    CARDIMAGESXAPPSXLINEMT 
                                  SET 
                                        CIAPPLM_STATUS = 'I' 
                                  WHERE 
                                        CIAPPLM_STATUS = 'A' 
                                    AND ISS_ID = >>ISS_ID 
                                    AND CI_ID = >>CI_ID 
                                    AND USR_ID = >>USR_ID 
                                    AND APP_ID = >>APP_ID"
                        );

                        sCardAppLines.AddParameter("ISS_ID", issuer.ISS_ID);
                        sCardAppLines.AddParameter("CI_ID", dCIId);
                        sCardAppLines.AddParameter("USR_ID", USR_ID);
                        sCardAppLines.AddParameter("APP_ID", ca.APP_ID);
                        // This runs even when ca.lineMasters is null, in which case all of this
                        // application's image lines are left inactive.
                        sCardAppLines.ExecuteNonQuery();

                        // Step two: card-side line rows in status A or T are flagged C, marking
                        // them for the sweep after the loop. Rows handled in the loop have that
                        // flag replaced.
                        Database.SqlQuery sCardAppLines2 = new Database.SqlQuery(
                            tTransaction,
                            @"UPDATE 
                                    CARDSXAPPSXLINEMT 

                                  SET 
                                        CRDAPPLM_UPDATESTATUS = 'C' 
                                WHERE 
                                        (CRDAPPLM_STATUS = 'A' OR CRDAPPLM_STATUS = 'T') 
                                    AND ISS_ID = >>ISS_ID 
                                    AND CD_ID = >>CD_ID 
                                    AND CRD_SNR = >>CRD_SNR     
                                    AND USR_ID = >>USR_ID 
                                    AND APP_ID = >>APP_ID"
                        );

                        sCardAppLines2.AddParameter("ISS_ID", issuer.ISS_ID);
                        sCardAppLines2.AddParameter("CD_ID", design.CD_ID);
                        sCardAppLines2.AddParameter("CRD_SNR", CRD_SNR);
                        sCardAppLines2.AddParameter("USR_ID", USR_ID);
                        sCardAppLines2.AddParameter("APP_ID", ca.APP_ID);
                        // If lineMasters is null these rows stay flagged C, because the sweep
                        // further down is skipped.
                        sCardAppLines2.ExecuteNonQuery();

                        if(ca.lineMasters != null)
                        {
                            // Each listed line is synced on the image side first and then on the
                            // card side.
                            foreach(LineMaster lm in ca.lineMasters)
                            {
                                Database.SqlQuery sCardAppLines3 = new Database.SqlQuery(
                                    tTransaction,

                                    @"SELECT 
                                            CIAPPLM_STATUS 
                                        FROM CARDIMAGESXAPPSXLINEMT 
                                        WHERE 
                                              ISS_ID = >>ISS_ID 
                                          AND CI_ID = >>CI_ID 
                                          AND USR_ID = >>USR_ID 
                                          AND APP_ID = >>APP_ID 
                                          AND LM_ID = >>LM_ID"
                                );

                                sCardAppLines3.AddParameter("ISS_ID", issuer.ISS_ID);
                                sCardAppLines3.AddParameter("CI_ID", dCIId);
                                sCardAppLines3.AddParameter("USR_ID", USR_ID);
                                sCardAppLines3.AddParameter("APP_ID", ca.APP_ID);
                                sCardAppLines3.AddParameter("LM_ID", lm.LM_ID);

                                // Any matching image line, whatever its status, is made active
                                // again; only when none exists is a new one inserted.
                                DataTable dtAppLines = sCardAppLines3.ExecuteDataTable();

                                if (dtAppLines.Rows.Count > 0)
                                {
                                    Database.SqlQuery sCardAppLines4 = new Database.SqlQuery(
                                        tTransaction,

                                        @"UPDATE 
                                                CARDIMAGESXAPPSXLINEMT 
                                              SET 
                                                    CIAPPLM_STATUS = 'A'  
                                              WHERE 
                                                    ISS_ID = >>ISS_ID 
                                                AND CI_ID = >>CI_ID 
                                                AND USR_ID = >>USR_ID 
                                                AND APP_ID = >>APP_ID 
                                                AND LM_ID = >>LM_ID"
                                    );

                                    sCardAppLines4.AddParameter("ISS_ID", issuer.ISS_ID);
                                    sCardAppLines4.AddParameter("CI_ID", dCIId);
                                    sCardAppLines4.AddParameter("USR_ID", USR_ID);
                                    sCardAppLines4.AddParameter("APP_ID", ca.APP_ID);
                                    sCardAppLines4.AddParameter("LM_ID", lm.LM_ID);

                                    sCardAppLines4.ExecuteNonQuery();
                                }
                                else
                                {
                                    // New image lines use the shared iSeqnbr as CIAPP_SEQNBR and
                                    // the current linePhysicalSeq as their own sequence. Existing
                                    // rows keep their stored sequence, because the reactivating
                                    // update does not set it.
                                    cInsertAppLine = new Database.InsertCommand("CARDIMAGESXAPPSXLINEMT");

                                    cInsertAppLine.Fields.Add("USR_ID", USR_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CI_ID", dCIId, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("ISS_ID", idIssuer, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPP_SEQNBR", iSeqnbr, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("LM_ID",        lm.LM_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPPLM_SEQNBR", linePhysicalSeq, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPPLM_STATUS", "A", Database.ItemType.Text);
                                    cInsertAppLine.Fields.Add("CIAPPLM_REGDATE", REGDATE, Database.ItemType.Date);
                                    cInsertAppLine.Fields.Add("CIAPPLM_REGUSER", REGUSER, Database.ItemType.Text);
                                    cInsertAppLine.Execute(tTransaction);
                                }
                                Database.SqlQuery sCardAppLines5 = new Database.SqlQuery(
                                    tTransaction,

                                    @"SELECT 
                                            CRDAPPLM_STATUS 
                                      FROM 
                                            CARDSXAPPSXLINEMT 
                                      WHERE 
                                            ISS_ID = >>ISS_ID 
                                        AND CD_ID = >>CD_ID 
                                        AND CRD_SNR = >>CRD_SNR     
                                        AND USR_ID = >>USR_ID 
                                        AND APP_ID = >>APP_ID
                                        AND LM_ID = >>LM_ID"

                                );

                                sCardAppLines5.AddParameter("ISS_ID", issuer.ISS_ID);
                                sCardAppLines5.AddParameter("CD_ID", design.CD_ID);
                                sCardAppLines5.AddParameter("CRD_SNR", CRD_SNR);
                                sCardAppLines5.AddParameter("USR_ID", USR_ID);
                                sCardAppLines5.AddParameter("APP_ID", ca.APP_ID);
                                sCardAppLines5.AddParameter("LM_ID", lm.LM_ID);

                                // The card-side line row is looked up by card, user, application
                                // and line; either outcome below sets bHaveUpdate.
                                dtAppLines = sCardAppLines5.ExecuteDataTable();

                                if (dtAppLines.Rows.Count > 0)
                                {
                                    bHaveUpdate = true;

                                    if (dtAppLines.Rows[0]["CRDAPPLM_STATUS"].ToString() == "A")
                                    {
                                        Database.SqlQuery sCardAppLines6 = new Database.SqlQuery(
                                            tTransaction,

                                            @"UPDATE 
                                                    CARDSXAPPSXLINEMT 

                                              SET 
                                                    CRDAPPLM_STATUS = 'T',
                                                    CRDAPPLM_UPDATESTATUS = 'U'
  
                                              WHERE 
                                                    ISS_ID = >>ISS_ID 
                                                AND CD_ID = >>CD_ID 
                                                AND CRD_SNR = >>CRD_SNR     
                                                AND USR_ID = >>USR_ID 
                                                AND APP_ID = >>APP_ID
                                                AND LM_ID = >>LM_ID"
                                        );

                                        sCardAppLines6.AddParameter("ISS_ID", issuer.ISS_ID);
                                        sCardAppLines6.AddParameter("CD_ID", design.CD_ID);
                                        sCardAppLines6.AddParameter("CRD_SNR", CRD_SNR);
                                        sCardAppLines6.AddParameter("USR_ID", USR_ID);
                                        sCardAppLines6.AddParameter("APP_ID", ca.APP_ID);
                                        sCardAppLines6.AddParameter("LM_ID", lm.LM_ID);
                                        sCardAppLines6.ExecuteNonQuery();
                                    }
                                    else
                                    if (dtAppLines.Rows[0]["CRDAPPLM_STATUS"].ToString() == "I")
                                    {
                                        Database.SqlQuery sCardAppLines7 = new Database.SqlQuery(
                                            tTransaction,

                                            @"UPDATE 
                                                    CARDSXAPPSXLINEMT 

                                              SET 
                                                    CRDAPPLM_STATUS = 'T',
                                                    CRDAPPLM_UPDATESTATUS = 'U'
  
                                              WHERE 
                                                    ISS_ID = >>ISS_ID 
                                                AND CD_ID = >>CD_ID 
                                                AND CRD_SNR = >>CRD_SNR     
                                                AND USR_ID = >>USR_ID 
                                                AND APP_ID = >>APP_ID
                                                AND LM_ID = >>LM_ID"
                                        );

                                        sCardAppLines7.AddParameter("ISS_ID", issuer.ISS_ID);
                                        sCardAppLines7.AddParameter("CD_ID", design.CD_ID);
                                        sCardAppLines7.AddParameter("CRD_SNR", CRD_SNR);
                                        sCardAppLines7.AddParameter("USR_ID", USR_ID);
                                        sCardAppLines7.AddParameter("APP_ID", ca.APP_ID);
                                        sCardAppLines7.AddParameter("LM_ID", lm.LM_ID);
                                        sCardAppLines7.ExecuteNonQuery();
                                    }
                                    else
                                    if (dtAppLines.Rows[0]["CRDAPPLM_STATUS"].ToString() == "T")
                                    {
                                        Database.SqlQuery sCardAppLines8 = new Database.SqlQuery(
                                            tTransaction,

                                            @"UPDATE 
                                                    CARDSXAPPSXLINEMT 

                                              SET 
                                                    CRDAPPLM_UPDATESTATUS = null
  
                                              WHERE 
                                                    ISS_ID = >>ISS_ID 
                                                AND CD_ID = >>CD_ID 
                                                AND CRD_SNR = >>CRD_SNR     
                                                AND USR_ID = >>USR_ID 
                                                AND APP_ID = >>APP_ID
                                                AND LM_ID = >>LM_ID"
                                        );

                                        sCardAppLines8.AddParameter("ISS_ID", issuer.ISS_ID);
                                        sCardAppLines8.AddParameter("CD_ID", design.CD_ID);
                                        sCardAppLines8.AddParameter("CRD_SNR", CRD_SNR);
                                        sCardAppLines8.AddParameter("USR_ID", USR_ID);
                                        sCardAppLines8.AddParameter("APP_ID", ca.APP_ID);
                                        sCardAppLines8.AddParameter("LM_ID", lm.LM_ID);
                                        sCardAppLines8.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    // A line with no card-side row is inserted in status T without
                                    // an update status, so the sweep below does not touch it.
                                    bHaveUpdate = true;
                                    cInsertAppLine = new Database.InsertCommand("CARDSXAPPSXLINEMT");

                                    cInsertAppLine.Fields.Add("ISS_ID", issuer.ISS_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CD_ID", design.CD_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CRD_SNR", CRD_SNR, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("USR_ID", USR_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CI_ID", dCIId, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("APP_ISS_ID", idIssuer, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPP_SEQNBR", iSeqnbr, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("LM_ID", lm.LM_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CRDAPPLM_SEQNBR", linePhysicalSeq, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CRDAPPLM_STATUS", "T", Database.ItemType.Text);
                                    cInsertAppLine.Fields.Add("CRDAPPLM_REGDATE", REGDATE, Database.ItemType.Date);
                                    cInsertAppLine.Fields.Add("CRDAPPLM_REGUSER", REGUSER, Database.ItemType.Text);
                                    cInsertAppLine.Execute(tTransaction);
                                }
                                // The counter advances once per line, after both sides are
                                // handled, so a line's image and card rows share one number.
                                linePhysicalSeq++;
                            }

                            // The sweep sets to A every row still flagged C with status T, that
                            // is, rows that were T before this call and were not in the new list.
                            // Rows flagged C with status A stay as they are. Example: a line in T
                            // before the call and absent from the list ends as A, with update
                            // status C.
                            Database.SqlQuery sCardAppLines9 = new Database.SqlQuery(
                                tTransaction,

                                @"UPDATE 
                                        CARDSXAPPSXLINEMT

                                  SET 
                                        CRDAPPLM_STATUS = 'A'

                                  WHERE 
                                        ISS_ID = >>ISS_ID 
                                    AND CD_ID = >>CD_ID 
                                    AND CRD_SNR = >>CRD_SNR     
                                    AND USR_ID = >>USR_ID 
                                    AND APP_ID = >>APP_ID
                                    AND CRDAPPLM_UPDATESTATUS = 'C'
                                    AND CRDAPPLM_STATUS = 'T' "
                            );

                            sCardAppLines9.AddParameter("ISS_ID", issuer.ISS_ID);
                            sCardAppLines9.AddParameter("CD_ID", design.CD_ID);
                            sCardAppLines9.AddParameter("CRD_SNR", CRD_SNR);
                            sCardAppLines9.AddParameter("USR_ID", USR_ID);
                            sCardAppLines9.AddParameter("APP_ID", ca.APP_ID);
                            sCardAppLines9.ExecuteNonQuery();    
                            // Reaching this point always sets bHaveUpdate, so a non-null
                            // lineMasters, even an empty one, triggers the card flagging at the
                            // end.
                            bHaveUpdate = true;
                            /////////////////////////////////////////// end Linhas avulsas
                        }
                        ////////////////// 
                        // Updates em Linhas por grupo

                        Database.SqlQuery sCardAppLines10 = new Database.SqlQuery(
                            tTransaction,
                            @"UPDATE 
                                    CARDIMAGESXAPPSXLINEGROUPS 
                                  SET 
                                        CIAPPLG_STATUS = 'I' 
                                  WHERE 
                                        CIAPPLG_STATUS = 'A' 
                                    AND ISS_ID = >>ISS_ID 
                                    AND CI_ID = >>CI_ID 
                                    AND USR_ID = >>USR_ID 
                                    AND APP_ID = >>APP_ID"
                        );

                        // Group links follow the same mark, re-activate and sweep pattern as
                        // single lines, except that existing rows also get their sequence
                        // rewritten. The marking runs even when lineGroups is null.
                        sCardAppLines10.AddParameter("ISS_ID", issuer.ISS_ID);
                        sCardAppLines10.AddParameter("CI_ID", dCIId);
                        sCardAppLines10.AddParameter("USR_ID", USR_ID);
                        sCardAppLines10.AddParameter("APP_ID", ca.APP_ID);
                        sCardAppLines10.ExecuteNonQuery();


                        // Card-side group rows in A or T are flagged C for the sweep after the
                        // group loop.
                        Database.SqlQuery sCardAppLines11 = new Database.SqlQuery(
                            tTransaction,

                            @"UPDATE 
                                    CARDSXAPPSXLINEGROUPS 

                                  SET 
                                        CRDAPPLG_UPDATESTATUS = 'C' 
                              WHERE 
                                        (CRDAPPLG_STATUS = 'A' OR CRDAPPLG_STATUS = 'T') 
                                    AND ISS_ID = >>ISS_ID 
                                    AND CD_ID = >>CD_ID 
                                    AND CRD_SNR = >>CRD_SNR     
                                    AND USR_ID = >>USR_ID 
                                    AND APP_ID = >>APP_ID"
                        );

                        sCardAppLines11.AddParameter("ISS_ID", issuer.ISS_ID);
                        sCardAppLines11.AddParameter("CD_ID", design.CD_ID);
                        sCardAppLines11.AddParameter("CRD_SNR", CRD_SNR);
                        sCardAppLines11.AddParameter("USR_ID", USR_ID);
                        sCardAppLines11.AddParameter("APP_ID", ca.APP_ID);
                        sCardAppLines11.ExecuteNonQuery();

                        if(ca.lineGroups != null)
                        {
                            // The counter restarts at 0, so group positions do not continue from
                            // the line numbering.
                            linePhysicalSeq = 0;
                            foreach (LineGroups lg in ca.lineGroups)
                            {
                                Database.SqlQuery sCardAppLines12 = new Database.SqlQuery(
                                    tTransaction,

                                    @"SELECT 
                                           CIAPPLG_STATUS 
                                       FROM CARDIMAGESXAPPSXLINEGROUPS 
                                       WHERE 
                                           ISS_ID = >>ISS_ID 
                                         AND CI_ID = >>CI_ID 
                                         AND USR_ID = >>USR_ID 
                                         AND APP_ID = >>APP_ID 
                                         AND LG_ID = >>LG_ID"
                                );

                                sCardAppLines12.AddParameter("ISS_ID", issuer.ISS_ID);
                                sCardAppLines12.AddParameter("CI_ID", dCIId);
                                sCardAppLines12.AddParameter("USR_ID", USR_ID);
                                sCardAppLines12.AddParameter("APP_ID", ca.APP_ID);
                                sCardAppLines12.AddParameter("LG_ID", lg.LG_ID);

                                // Any matching image group is made active again; only when none
                                // exists is a new one inserted.
                                DataTable dtAppLines = sCardAppLines12.ExecuteDataTable();

                                if (dtAppLines.Rows.Count > 0)
                                {
                                    bHaveUpdate = true;

                                    // An existing image group is made active and renumbered to its
                                    // position in ca.lineGroups: the second group in the list gets
                                    // CIAPPLG_SEQNBR 1.
                                    Database.SqlQuery sCardAppLines13 = new Database.SqlQuery(
                                        tTransaction,

                                        @"UPDATE CARDIMAGESXAPPSXLINEGROUPS
                                                                         SET CIAPPLG_STATUS = 'A',
                                                                             CIAPPLG_SEQNBR = >>CIAPPLG_SEQNBR
                                                                       WHERE ISS_ID = >>ISS_ID
                                                                        AND CI_ID = >>CI_ID
                                                                        AND USR_ID = >>USR_ID
                                                                        AND APP_ID = >>APP_ID
                                                                        AND LG_ID = >>LG_ID"
                                    );

                                    sCardAppLines13.AddParameter("ISS_ID", issuer.ISS_ID);
                                    sCardAppLines13.AddParameter("CI_ID", dCIId);
                                    sCardAppLines13.AddParameter("USR_ID", USR_ID);
                                    sCardAppLines13.AddParameter("APP_ID", ca.APP_ID);
                                    sCardAppLines13.AddParameter("LG_ID", lg.LG_ID);
                                    sCardAppLines13.AddParameter("CIAPPLG_SEQNBR", linePhysicalSeq);
                                    sCardAppLines13.ExecuteNonQuery();
                                }
                                else
                                {
                                    bHaveUpdate = true;
                                    // New image groups take the shared iSeqnbr and the current
                                    // position, like new image lines.
                                    cInsertAppLine = new Database.InsertCommand("CARDIMAGESXAPPSXLINEGROUPS");

                                    cInsertAppLine.Fields.Add("USR_ID", USR_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CI_ID", dCIId, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("ISS_ID", idIssuer, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPP_SEQNBR", iSeqnbr, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("LG_ID", lg.LG_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPPLG_SEQNBR", linePhysicalSeq, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPPLG_STATUS", "A", Database.ItemType.Text);
                                    cInsertAppLine.Fields.Add("CIAPPLG_REGDATE", REGDATE, Database.ItemType.Date);
                                    cInsertAppLine.Fields.Add("CIAPPLG_REGUSER", REGUSER, Database.ItemType.Text);
                                    cInsertAppLine.Execute(tTransaction);
                                }
                                Database.SqlQuery sCardAppLines14 = new Database.SqlQuery(
                                    tTransaction,

                                    @"SELECT 
                                            CRDAPPLG_STATUS 
                                      FROM 
                                            CARDSXAPPSXLINEGROUPS 
                                      WHERE 
                                            ISS_ID = >>ISS_ID 
                                        AND CD_ID = >>CD_ID 
                                        AND CRD_SNR = >>CRD_SNR     
                                        AND USR_ID = >>USR_ID 
                                        AND APP_ID = >>APP_ID
                                        AND LG_ID = >>LG_ID"

                                );

                                sCardAppLines14.AddParameter("ISS_ID", issuer.ISS_ID);
                                sCardAppLines14.AddParameter("CD_ID", design.CD_ID);
                                sCardAppLines14.AddParameter("CRD_SNR", CRD_SNR);
                                sCardAppLines14.AddParameter("USR_ID", USR_ID);
                                sCardAppLines14.AddParameter("APP_ID", ca.APP_ID);
                                sCardAppLines14.AddParameter("LG_ID", lg.LG_ID);

                                // The card-side group row is looked up by card, user, application
                                // and group.
                                dtAppLines = sCardAppLines14.ExecuteDataTable();

                                if (dtAppLines.Rows.Count > 0)
                                {
                                    bHaveUpdate = true;

                                    if (dtAppLines.Rows[0]["CRDAPPLG_STATUS"].ToString() == "A")
                                    {

                                        Database.SqlQuery sCardAppLines15 = new Database.SqlQuery(
                                            tTransaction,

                                            @"UPDATE CARDSXAPPSXLINEGROUPS 
                                                                             SET CRDAPPLG_STATUS = 'T',
                                                                                 CRDAPPLG_UPDATESTATUS = 'U',
                                                                                 CRDAPPLG_SEQNBR = >>CRDAPPLG_SEQNBR
                                                                           WHERE ISS_ID = >>ISS_ID 
                                                                             AND CD_ID = >>CD_ID 
                                                                             AND CRD_SNR = >>CRD_SNR     
                                                                             AND USR_ID = >>USR_ID 
                                                                             AND APP_ID = >>APP_ID
                                                                             AND LG_ID = >>LG_ID"
                                        );

                                        sCardAppLines15.AddParameter("ISS_ID", issuer.ISS_ID);
                                        sCardAppLines15.AddParameter("CD_ID", design.CD_ID);
                                        sCardAppLines15.AddParameter("CRD_SNR", CRD_SNR);
                                        sCardAppLines15.AddParameter("USR_ID", USR_ID);
                                        sCardAppLines15.AddParameter("APP_ID", ca.APP_ID);
                                        sCardAppLines15.AddParameter("LG_ID", lg.LG_ID);
                                        sCardAppLines15.AddParameter("CRDAPPLG_SEQNBR", linePhysicalSeq);
                                        sCardAppLines15.ExecuteNonQuery();
                                    }
                                    else
                                    if (dtAppLines.Rows[0]["CRDAPPLG_STATUS"].ToString() == "I")
                                    {
                                        Database.SqlQuery sCardAppLines16 = new Database.SqlQuery(
                                            tTransaction,

                                            @"UPDATE CARDSXAPPSXLINEGROUPS 
                                                                             SET CRDAPPLG_STATUS = 'T',
                                                                                 CRDAPPLG_UPDATESTATUS = 'U',
                                                                                 CRDAPPLG_SEQNBR = >>CRDAPPLG_SEQNBR
                                                                           WHERE ISS_ID = >>ISS_ID 
                                                                             AND CD_ID = >>CD_ID 
                                                                             AND CRD_SNR = >>CRD_SNR     
                                                                             AND USR_ID = >>USR_ID 
                                                                             AND APP_ID = >>APP_ID
                                                                             AND LG_ID = >>LG_ID"
                                        );

                                        sCardAppLines16.AddParameter("ISS_ID", issuer.ISS_ID);
                                        sCardAppLines16.AddParameter("CD_ID", design.CD_ID);
                                        sCardAppLines16.AddParameter("CRD_SNR", CRD_SNR);
                                        sCardAppLines16.AddParameter("USR_ID", USR_ID);
                                        sCardAppLines16.AddParameter("APP_ID", ca.APP_ID);
                                        sCardAppLines16.AddParameter("LG_ID", lg.LG_ID);
                                        sCardAppLines16.AddParameter("CRDAPPLG_SEQNBR", linePhysicalSeq);
                                        sCardAppLines16.ExecuteNonQuery();
                                    }
                                    else
                                    if (dtAppLines.Rows[0]["CRDAPPLG_STATUS"].ToString() == "T")
                                    {

                                        Database.SqlQuery sCardAppLines17 = new Database.SqlQuery(
                                            tTransaction,

                                            @"UPDATE CARDSXAPPSXLINEGROUPS
                                                                             SET CRDAPPLG_UPDATESTATUS = null,
                                                                                 CRDAPPLG_SEQNBR = >>CRDAPPLG_SEQNBR
                                                                           WHERE ISS_ID = >>ISS_ID 
                                                                             AND CD_ID = >>CD_ID 
                                                                             AND CRD_SNR = >>CRD_SNR     
                                                                             AND USR_ID = >>USR_ID 
                                                                             AND APP_ID = >>APP_ID
                                                                             AND LG_ID = >>LG_ID"
                                        );

                                        sCardAppLines17.AddParameter("ISS_ID", issuer.ISS_ID);
                                        sCardAppLines17.AddParameter("CD_ID", design.CD_ID);
                                        sCardAppLines17.AddParameter("CRD_SNR", CRD_SNR);
                                        sCardAppLines17.AddParameter("USR_ID", USR_ID);
                                        sCardAppLines17.AddParameter("APP_ID", ca.APP_ID);
                                        sCardAppLines17.AddParameter("LG_ID", lg.LG_ID);
                                        sCardAppLines17.AddParameter("CRDAPPLG_SEQNBR", linePhysicalSeq);
                                        sCardAppLines17.ExecuteNonQuery();
                                    }
                                }
                                else
                                {
                                    // A group with no card-side row is inserted in status T at the
                                    // current position, without an update status.
                                    bHaveUpdate = true;

                                    cInsertAppLine = new Database.InsertCommand("CARDSXAPPSXLINEGROUPS");

                                    cInsertAppLine.Fields.Add("ISS_ID", issuer.ISS_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CD_ID", design.CD_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CRD_SNR", CRD_SNR, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("USR_ID", USR_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CI_ID", dCIId, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("APP_ISS_ID", idIssuer, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CIAPP_SEQNBR", iSeqnbr, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("LG_ID", lg.LG_ID, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CRDAPPLG_SEQNBR", linePhysicalSeq, Database.ItemType.Decimal);
                                    cInsertAppLine.Fields.Add("CRDAPPLG_STATUS", "T", Database.ItemType.Text);
                                    cInsertAppLine.Fields.Add("CRDAPPLG_REGDATE", REGDATE, Database.ItemType.Date);
                                    cInsertAppLine.Fields.Add("CRDAPPLG_REGUSER", REGUSER, Database.ItemType.Text);
                                    cInsertAppLine.Execute(tTransaction);
                                }
                                // The counter advances once per group, after both the image and
                                // card rows are handled.
                                linePhysicalSeq++;
                            }
                            // As with lines, groups that were T before this call and were not in
                            // the new list, still flagged C, are set back to A.
                            Database.SqlQuery sCardAppLines18 = new Database.SqlQuery(
                                tTransaction,

                                @"UPDATE 
                                        CARDSXAPPSXLINEGROUPS 

                                  SET 
                                        CRDAPPLG_STATUS = 'A'

                                  WHERE 
                                        ISS_ID = >>ISS_ID 
                                    AND CD_ID = >>CD_ID 
                                    AND CRD_SNR = >>CRD_SNR     
                                    AND USR_ID = >>USR_ID 
                                    AND APP_ID = >>APP_ID
                                    AND CRDAPPLG_UPDATESTATUS = 'C'
                                    AND CRDAPPLG_STATUS = 'T' "
                            );

                            sCardAppLines18.AddParameter("ISS_ID", issuer.ISS_ID);
                            sCardAppLines18.AddParameter("CD_ID", design.CD_ID);
                            sCardAppLines18.AddParameter("CRD_SNR", CRD_SNR);
                            sCardAppLines18.AddParameter("USR_ID", USR_ID);
                            sCardAppLines18.AddParameter("APP_ID", ca.APP_ID);
                            sCardAppLines18.ExecuteNonQuery();
                            // A non-null lineGroups, even an empty one, always sets bHaveUpdate
                            // here.
                            bHaveUpdate = true;
                            /////////////////////////////////////////// end Grupos
                        }

                        // bHaveUpdate is true exactly when ca.lineMasters or ca.lineGroups is
                        // non-null. The relation row, matched without CIAPP_SEQNBR, and the card
                        // are then flagged U.
                        if (bHaveUpdate)
                        {
                            cUpdate = new Database.UpdateCommand("CARDSXUSERSXAPPLICATIONS");

                            cUpdate.Condition = "WHERE ISS_ID = <<ISS_ID AND USR_ID = <<USR_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR AND APP_ID = <<APP_ID";

                            cUpdate.Conditions.Add("ISS_ID", issuer.ISS_ID, Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("USR_ID", USR_ID, Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("CD_ID", design.CD_ID, Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("CRD_SNR", CRD_SNR, Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("APP_ID", ca.APP_ID, Database.ItemType.Decimal);
                            cUpdate.Fields.Add("CRDUSRAPP_UPDATESTATUS", "U", Database.ItemType.Text);
                            cUpdate.Execute(tTransaction);

                            // The card row is flagged by issuer, design and serial, the same key
                            // used in the update path.
                            cUpdate = new Database.UpdateCommand("CARDS");
                            cUpdate.Fields.Add("CRD_UPDATESTATUS", "U", Database.ItemType.Text);
                            cUpdate.Condition = " WHERE ISS_ID = <<ISS_ID AND CD_ID = <<CD_ID AND CRD_SNR = <<CRD_SNR";

                            cUpdate.Conditions.Add("ISS_ID", issuer.ISS_ID, Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("CD_ID", design.CD_ID, Database.ItemType.Decimal);
                            cUpdate.Conditions.Add("CRD_SNR", CRD_SNR, Database.ItemType.Decimal);
                            cUpdate.Execute(tTransaction);
                        }
                    }
                } // end foreach

                // The commit happens once, after every application, so the changes are persisted
                // only if the whole array was processed without an exception.
                tTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes every write made for every application in this call. The
                // original exception is kept as the inner exception of the one thrown.
                tTransaction.Rollback();
                throw new Exception("Erro ao atualizar um Cartão", ex);
            }
            finally
            {
            }
        }
    }
}
