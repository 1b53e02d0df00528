<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschBatchDetails" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Label ID="litNameStudent" runat="server" Text="Aluno" />
    <asp:TextBox ID="txtNameStudent" runat="server" />
    <asp:Button ID="btnFilter" runat="server" Text="Filtrar" OnClick="btnFilter_OnClick" />
    <input type="hidden" id="hdnAppPath" runat="server" />
    <asp:GridView ID="grdDetailBatch" runat="server" AutoGenerateColumns="true" DataKeyNames="PRSTU_ID">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:CheckBox ID="chkRow" runat="server" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnRemoveStudents" runat="server" Text="Remover do lote" OnClick="btnRemoveStudents_OnClick" />
</asp:Content>
