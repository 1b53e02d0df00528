<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschBatchDetails" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<input type="hidden" id="hdnAppPath" runat="server" />
<fieldset>
<asp:Label ID="litNameStudent" runat="server" Text="Aluno" /> <asp:TextBox ID="txtNameStudent" runat="server" />
<asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_OnClick" />
</fieldset>
<asp:GridView ID="grdDetailBatch" runat="server" AutoGenerateColumns="false" DataKeyNames="PRSTU_ID">
  <Columns>
    <asp:TemplateField><ItemTemplate><asp:CheckBox ID="chkRow" runat="server" /></ItemTemplate></asp:TemplateField>
    <asp:BoundField DataField="PRSTU_ID" HeaderText="Código" />
    <asp:BoundField DataField="PRSTU_NAME" HeaderText="Aluno" />
    <asp:BoundField DataField="PRSTU_REGISTRATIONID" HeaderText="Matrícula" />
    <asp:BoundField DataField="PRSTU_BIRTHDATE" HeaderText="Nascimento" DataFormatString="{0:dd/MM/yyyy}" />
    <asp:BoundField DataField="PRSTU_COURSE" HeaderText="Curso" />
  </Columns>
</asp:GridView>
<uc:Paging ID="Wuc_Paginacao1" runat="server" />
<asp:Button ID="btnRemoveStudents" runat="server" Text="Remover do lote" OnClick="btnRemoveStudents_OnClick" />
<input type="button" value="Voltar" onclick="location.href = document.querySelector('input[id$=hdnAppPath]').value;" />
</asp:Content>
