/*
 * Shows a user's handicapped-registration history in a grid and files a renewal request for that
 * user when a button is pressed. The user id arrives as "UsrId" in the query string and is kept in
 * session through the UserId property, which the history loader reads. The renew handler looks up
 * the user's cards and inserts a new request only when none of them passes the card test; after a
 * successful insert it reloads the history. Errors in the load paths are shown as JavaScript
 * alerts on the master page, while the renew handler lets exceptions propagate.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces;
using System.Data;

namespace WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.User
{
    public partial class RegistrationHandicappedList : CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.BaseSeltefenPage
    {
        #region PROPERTIES

        /// <summary>
        /// Hides the inherited member with a typed view of the context profile; the cast throws
        /// InvalidCastException if the profile is not a DefaultProfile.
        /// </summary>
        protected new System.Web.Profile.DefaultProfile Profile
        {
            get { return (System.Web.Profile.DefaultProfile)base.Context.Profile; }
        }

        /// <summary>
        /// Hides the inherited member and returns the application instance from the current
        /// context.
        /// </summary>
        protected new System.Web.HttpApplication ApplicationInstance
        {
            get { return base.Context.ApplicationInstance; }
        }



        /* Campo ID do aluno */
        private int UserId
        {
            get
            {
                if (Session["UserId"] != null)
                {
                    // The stored value is turned to text and parsed back, so anything whose text
                    // is not an integer throws here; an absent entry yields 0.
                    return int.Parse(Session["UserId"].ToString());
                }
                else
                    return 0;
            }
            set { Session["UserId"] = value; }
        }

        #endregion

        #region  FUNCTIONS

        /* Método principal da página */
        private void Interface_PageLoad()
        {
            try
            {
                // These flags are set on every request, postbacks included, before the header is
                // loaded.
                HasMaskedInput = true;
                HasGrid = true;

                /* Atualiza o cabeçalho da página */
                base.LoadHeader();

                // History is bound only on the first request; on postbacks the grid is rebound
                // only after a successful renewal.
                if (!Page.IsPostBack)
                {
                    if (Request["UsrId"] != null)
                    {
                        // A non-numeric UsrId makes int.Parse throw, which the catch below turns
                        // into an alert with the exception message.
                        UserId = int.Parse(Request["UsrId"]); //Inicialmente, o Id do aluno virá da página anterior

                        //Atualiza a lista de histórico na tela
                        Interface_LoadStudentHistoryList();
                    }
                }
            }
            catch (Exception ex)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }
        }

        /* Popula grid com histórico */
        private void Interface_LoadStudentHistoryList()
        {
            
            try
            {
                //Preenche os parametros 
                DataFieldCollection parms = new DataFieldCollection();
                // The id comes from session, not the query string, so the list reflects whatever
                // id was last stored (0 if none).
                parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UserTd._USR_ID, UserId);

                // The history is bound only when the call succeeds; otherwise its error messages
                // are alerted with 0, while success messages elsewhere use 1.
                OperationResult result = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Handicapped.ListHistory(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, parms);
                if (result.IsValid)
                {
                    grdHistory.DataSource = result.ReturnObject;
                    grdHistory.DataBind();
                }
                else
                {
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(result), 0);
                }
            }
            catch (Exception ex)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert(ex.Message, 0);
            }

        } 
        #endregion

        #region EVENTS

        /* Evento responsável por recuperar os campos da página e invocar a função responsável por popular a lista */
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs before the session message check, so a load error and the stored message can
            // both alert on one request.
            Interface_PageLoad();

            // The message is shown on every load while it stays in session; nothing in this page
            // removes it.
            if (Session["HistoryMsg"] != null)
            {
                ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert(Session["HistoryMsg"].ToString(), 1);
            }
        }


        protected void btnRenew_Click(object sender, EventArgs e)
        {
            try
            {
                OperationResult res = new OperationResult();

                DataFieldCollection parms = new DataFieldCollection();

                if(Request["UsrId"] != null)
                {
                    UserId = Convert.ToInt32(Request["UsrId"].ToString());
                    parms.Add(CYREVIA.Mercury.DataObjects.TableDefinitions.UserTd._USR_ID, UserId);
                }

                //Consulta cartões do usuário
                res = CYREVIA.Mercury.DataObjects.DataObjects.CardsXUsers.GetListCardAppByUsr(parms, CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo);

                // Stays false when the card query fails or returns no rows, so a failed lookup
                // leads to an insert just as a user with no valid card does.
                bool validCard = false;

                if (res.IsValid)
                {
                    // The cast throws if ReturnObject is not a DataTable; the exception propagates
                    // through the rethrow below.
                    DataTable dtbCards = (DataTable)res.ReturnObject;

                    //Verifica se o usuário tem um cartão válido
                    for (int i = 0; i < dtbCards.Rows.Count; i++)
                    {
                        // A row qualifies only if its card number contains one of these six dotted
                        // segments; e.g. a number containing ".07." passes this test, while one
                        // containing only ".12." never does.
                        if (dtbCards.Rows[i]["CARDNUMBER"].ToString().Contains(".16.") || dtbCards.Rows[i]["CARDNUMBER"].ToString().Contains(".07.") ||
                            dtbCards.Rows[i]["CARDNUMBER"].ToString().Contains(".08.") || dtbCards.Rows[i]["CARDNUMBER"].ToString().Contains(".09.") ||
                            dtbCards.Rows[i]["CARDNUMBER"].ToString().Contains(".10.") || dtbCards.Rows[i]["CARDNUMBER"].ToString().Contains(".11.")) //É cartão de aluno
                        {
                            if (dtbCards.Rows[i]["CRDUSRAPP_VALENDDATE"] != null)//Tem data final de validade para renovação de cartão
                            {
                                // A database null comes back as DBNull.Value, whose text is empty,
                                // so this test is what skips rows without an end date.
                                if (dtbCards.Rows[i]["CRDUSRAPP_VALENDDATE"].ToString() != "")
                                {
                                    //A primeira verifica se a data de validade do cartão é maior do que agora e a segunda se o status dele é gravado
                                    if (DateTime.Parse(dtbCards.Rows[i]["CRDUSRAPP_VALENDDATE"].ToString()) > DateTime.Now && dtbCards.Rows[i]["CRDUSR_STATUS"].ToString() == "Gravado com sucesso")
                                    {
                                        // One card with a future end date and that exact status
                                        // text is enough, so the scan stops at the first match.
                                        validCard = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // Only users without such a card get a new request; otherwise the alert below
                // reports the valid card and nothing is inserted.
                if (!validCard)
                {
                    string recordedUser = SessionUser.Name; //Responsável pela gravação
                    string requestStatus = "W"; //W - Nessa fase, por ser aguardando autorização do aluno

                    // The request is filed for UserId, which the card check above set from UsrId
                    // in the query string when present.
                    OperationResult res1 = CYREVIA.Mercury.DataObjects.WebAdminExternalInterfaces.Handicapped.Insert(CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.LocalInstance.ConnectionInfo, requestStatus, UserId, DateTime.Now, recordedUser);

                    if (res1.IsValid)
                    {
                        // Any messages returned by the insert are shown instead of the default
                        // success text.
                        if (res1.GetFullOperationMessages() != "<No Operation Messages>")
                        {
                            ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert(res1.GetFullOperationMessages(), 1);
                        }
                        else
                        {
                            ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert("Recadastro efetuado com sucesso!", 1);
                        }

                        // History reloads only when UsrId is in the query string, re-reading it
                        // into session first.
                        if (Request["UsrId"] != null)
                        {
                            UserId = int.Parse(Request["UsrId"]); //Inicialmente, o Id do aluno virá da página anterior

                            //Atualiza a lista de histórico na tela
                            Interface_LoadStudentHistoryList();
                        }
                    }
                    else
                    {
                        ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert(Extensions.GetErrorMessages(res1), 0);
                    }
                }
                else
                {
                    ((CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages.BaseMaster)MasterPage).JavaScriptAlert("Este usuário tem um cartão válido", 0);
                }
            }
            catch
            {
                // Unlike the other methods, exceptions here are not alerted but rethrown unchanged
                // to the page pipeline.
                throw;
            }
        }

        #endregion
    }
}
