/*
 * Creates a batch of temporary personnel records from a form that supplies a base name, a starting
 * HR number, a quantity and an uploaded photo. On first load two drop-downs are filled with
 * transport providers and personnel functions, and choosing a function rebuilds the name box from
 * both selections. The upload button checks the required fields, then GenerateUsers reads a user
 * type from a system parameter and, for each requested person, inserts a user, saves the photo,
 * links the user type and adds a personnel row. Each record is built by one of the Get...DataField
 * helpers. The user insert, user-type link and personnel row share one transaction that is
 * committed only after the whole loop, while the photo save is given the connection info instead
 * of that transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using CYREVIA.Mercury.DataObjects;
using CYREVIA.Mercury.Library;
using CYREVIA.Framework.DataBase;
using CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.MasterPages;
using CYREVIA.Mercury.Library.Class;

namespace CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages
{
    public partial class TempPersonnelRequest : BaseSeltefenPage
    {
        /// <summary>
        /// These byte values are passed to JavaScriptAlert to choose the alert kind: 0 for errors
        /// and 1 for success.
        /// </summary>
        private const byte AlertError = 0;
        private const byte AlertSuccess = 1;

        #region *** Events ***

        protected void Page_Load(object sender, EventArgs e)
        {
            Interface_LoadPage();
        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // Only emptiness is checked here, and the upload must carry at least one byte; text
            // that is not a number in the quantity or HR box fails at int.Parse inside
            // GenerateUsers, whose catch shows the exception message.
            if (string.IsNullOrEmpty(this.txtUSR_NAME.Text) || string.IsNullOrEmpty(this.txtPRS_HRID.Text) || string.IsNullOrEmpty(this.txtQty.Text) || fUpload.FileBytes.Length == 0)
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("ERROR_REQUIRED_FIELDS").ToString(), AlertError);
            else
                GenerateUsers();
        }

        /// <summary>
        /// Gerando os usuários provisorios
        /// </summary>
        private void GenerateUsers()
        {
            // Declared outside the try so the outer catch can roll it back; it is set to null
            // after the commit so that catch never rolls back a committed transaction.
            Transaction trans = null;
            try
            {
                UsersXUserTypes clUserType = new UsersXUserTypes();
                trans = new Transaction((CYREVIA.Mercury.Library.DataBase.Instance.CreateDatabase()));
                int PRS_HRID = 0;
                int USR_ID = 0;
                int nUTRO = 0;
                // The user type for every new person comes from this parameter; if the lookup is
                // invalid or yields zero, nothing is created.
                OperationResult orBusca = CYREVIA.Mercury.DataObjects.Select.SystemParameter("WEBGARAGE", "USERTYPEROAD", true, LocalInstance.ConnectionInfo);
                
                if (orBusca.IsValid)
                    nUTRO = Convert.ToInt32(orBusca.ReturnObject);

                if (nUTRO == 0)
                {
                    ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("UserTypeNotConfigured").ToString(), AlertError);
                    return;
                }

                // The quantity text is parsed again each time the loop condition is checked.
                for (int i = 0; i < int.Parse(txtQty.Text); i++)
                {
                    // HR numbers start one past the typed value, so 1000 with a quantity of 3
                    // gives 1001, 1002 and 1003.
                    if (PRS_HRID == 0)
                        PRS_HRID = int.Parse(txtPRS_HRID.Text) + 1;
                    else
                        PRS_HRID++;

                    // On success ReturnObject holds the new user's id, which the photo, user-type
                    // and personnel steps below all use.
                    orBusca = CYREVIA.Mercury.DataObjects.UserDo.Insert(GetUserDataField(PRS_HRID), trans, LocalInstance.ConnectionInfo);

                    if (!orBusca.IsValid)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("ERROR_GENERATING_TEMP_USER").ToString(), AlertError);
                        // Each failure branch rolls back and returns itself, so the outer catch
                        // only handles exceptions.
                        trans.Rollback();
                        return;
                    }
                    else
                        USR_ID = int.Parse(orBusca.ReturnObject.ToString());                    

                    orBusca = Mercury.DataObjects.WebAdminExternalInterfaces.PreRegistrationStudent.SaveUserPhoto(Www.LocalInstance.ConnectionInfo, GetUserPhotosDataField(USR_ID));
                    if (!orBusca.IsValid)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("ERROR_GENERATING_TEMP_USER").ToString(), AlertError);
                        trans.Rollback();
                        return;
                    }

                    try
                    {
                        // Guarded by a try/catch instead of an IsValid check, so any exception
                        // here rolls back the whole batch with the same message as the other
                        // steps.
                        clUserType.Add(GetUserxUserTypesDataField(USR_ID, nUTRO), trans);
                    }
                    catch (Exception)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("ERROR_GENERATING_TEMP_USER").ToString(), AlertError);
                        trans.Rollback();
                        return;
                    }

                    orBusca = Mercury.DataObjects.Personnel.AddPersonnel(trans, GetPersonnelDataField(USR_ID, PRS_HRID, nUTRO));

                    if (!orBusca.IsValid)
                    {
                        ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("ERROR_GENERATING_TEMP_USER").ToString(), AlertError);
                        trans.Rollback();
                        return;
                    }
                }
                
                // Reached only after every person in the batch has been created.
                trans.Commit();
                trans = null;
                ((BaseMaster)this.MasterPage).JavaScriptAlert(GetLocalResourceObject("SUCCESS_GENERATING_TEMP_USER").ToString(), AlertSuccess);
            }
            catch (Exception ex)
            {
                if (trans != null)
                    trans.Rollback();
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, AlertError);
            }
        }

        /// <summary>
        /// Monta a estrutura do usuário
        /// </summary>
        /// <param name="pPRS_HRID"></param>
        /// <returns></returns>
        private DataFieldCollection GetUserDataField(int pPRS_HRID)
        {
            DataFieldCollection dfCol = new DataFieldCollection();
            // Base text plus the HR number, e.g. "Temp" and 1001 give "TEMP 1001" after
            // upper-casing; the same value fills the user's, mother's and father's names.
            string strUserName = txtUSR_NAME.Text + " " + pPRS_HRID;

            dfCol.Add(TableDefinitions.UserTd._USR_NAME, strUserName.ToUpper());
            dfCol.Add(TableDefinitions.UserTd._USR_NAMEMOTHER, strUserName.ToUpper());
            dfCol.Add(TableDefinitions.UserTd._USR_NAMEFATHER, strUserName.ToUpper());
            // Both the birth date and the registration date are set to the current time.
            dfCol.Add(TableDefinitions.UserTd._USR_BIRTHDATE, System.DateTime.Now);            
            dfCol.Add(TableDefinitions.UserTd._USR_GENDER, 'M');
            dfCol.Add(TableDefinitions.UserTd._USR_STATUS, "A");
            dfCol.Add(TableDefinitions.UserTd._USR_REGDATE, System.DateTime.Now);
            dfCol.Add(TableDefinitions.UserTd._USR_REGUSER, SessionUser.Name);

            return dfCol;
        }

        /// <summary>
        /// Monta a estrutura para dados de personificação de usuário
        /// </summary>
        /// <param name="pUSRID"></param>
        /// <returns></returns>
        private DataFieldCollection GetPersonnelDataField(int pUSRID, int pPRS_HRID, int pUtId)
        {
            DataFieldCollection dfCol = new DataFieldCollection();

            dfCol.Add(PersonnelTd._USR_ID, pUSRID);
            dfCol.Add(PersonnelTd._UT_ID, pUtId);
            // Sequence number 1 and pUtId match the values in the link built by
            // GetUserxUserTypesDataField.
            dfCol.Add(PersonnelTd._USRUT_SEQNBR, 1);
            // The drop-down values go in as the selected strings.
            dfCol.Add(PersonnelTd._TP_ID, ddlTP_ID.SelectedValue);
            dfCol.Add(PersonnelTd._PRS_HRID, pPRS_HRID);
            dfCol.Add(PersonnelTd._PRS_TEMPCARD, 1);
            dfCol.Add(PersonnelTd._PF_ID, ddlPF_ID.SelectedValue);
            dfCol.Add(PersonnelTd._PRS_DTACTIVE, System.DateTime.Now);
            dfCol.Add(PersonnelTd._PRS_STATUS, "A");
            dfCol.Add(PersonnelTd._PRS_REGDATE, System.DateTime.Now);
            dfCol.Add(PersonnelTd._PRS_REGUSER, SessionUser.Name);

            return dfCol;
        }

        /// <summary>
        /// Monta a estrutura para dados da foto
        /// </summary>
        /// <param name="pUSRID"></param>
        /// <returns></returns>
        private DataFieldCollection GetUserPhotosDataField(int pUSRID)
        {
            DataFieldCollection dfCol = new DataFieldCollection();
            byte[] photo;

            // The uploaded stream is read to its full length from the start and left open, so
            // every user in the batch can read it again.
            Stream s = fUpload.PostedFile.InputStream;
            s.Position = 0;
            BinaryReader br = new BinaryReader(s);
            // The cast to int limits the read to a stream length that fits in an int.
            photo = br.ReadBytes((int)s.Length);
            dfCol.Add(TableDefinitions.UserPhotoTd._USRPH_PHOTO, photo);

            //User Photo
            dfCol.Add(TableDefinitions.UserTd._USR_ID, pUSRID);
            dfCol.Add(TableDefinitions.UserPhotoTd._USRPH_REGUSER, SessionUser.Name);
            dfCol.Add(TableDefinitions.UserPhotoTd._USRPH_STATUS, RegStatus.Active);

            return dfCol;
        }

        /// <summary>
        /// Monta a estrutura de dados para associar usuário a um tipo de usuário
        /// </summary>
        /// <param name="pUSRID"></param>
        /// <param name="pUtId"></param>
        /// <returns></returns>
        private UsersXUserTypes GetUserxUserTypesDataField(int pUSRID, int pUtId)
        {
            // Returned as a typed object rather than a DataFieldCollection because
            // UsersXUserTypes.Add takes this type.
            return new UsersXUserTypes
                       {
                           USR_ID = pUSRID,
                           USRUT_REGDATE = DateTime.Now,
                           USRUT_REGUSER = SessionUser.Name,
                           USRUT_SEQNBR = 1,
                           USRUT_STATUS = "A",
                           UT_ID = pUtId
                       };
        }

        private void Interface_LoadPage()
        {
            try
            {
                //Parametro para carregar njquery em baseMaster
                HasMaskedInput = true;
                // These flags are set on every request, before LoadHeader runs.
                HasCalendar = true;

                LoadHeader();
                
                // The drop-downs are bound only on the first request; on postbacks ASP.NET view
                // state keeps their items and selections.
                if (!IsPostBack)
                {
                    // The result's ReturnObject is cast straight to DataTable; any exception while
                    // binding is shown as an alert by the catch below.
                    ddlTP_ID.DataSource = (DataTable)TransportProviders.LoadCombo(LocalInstance.ConnectionInfo).ReturnObject;
                    ddlTP_ID.DataTextField = "TP_DESC";
                    ddlTP_ID.DataValueField = "TP_ID";
                    ddlTP_ID.DataBind();

                    ddlPF_ID.DataSource = PersonnelFunctions.List();
                    ddlPF_ID.DataTextField = "PF_DESC";
                    ddlPF_ID.DataValueField = "PF_ID";
                    ddlPF_ID.DataBind();
                }
            }
            catch (Exception ex)
            {
                ((BaseMaster)this.MasterPage).JavaScriptAlert(ex.Message, AlertError);
            }
        }

        protected void ddlPF_ID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Joins the two selected texts with a space, e.g. provider "A" and function "B" give
            // "A B", overwriting anything typed in the name box.
            txtUSR_NAME.Text = ddlTP_ID.SelectedItem.Text + " " + ddlPF_ID.SelectedItem.Text;

        }

        #endregion *** Events ***
    }
}
