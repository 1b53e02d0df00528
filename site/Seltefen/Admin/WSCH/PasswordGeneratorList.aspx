<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschPasswordGeneratorList" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Button ID="btnPassGeneration" runat="server" OnClick="btnPassGeneration_Click" />
    <asp:DropDownList ID="ddlCidade" runat="server" OnSelectedIndexChanged="ddlCidade_OnSelectedIndexChanged" AutoPostBack="true"></asp:DropDownList>
    <select id="ddlNameSchool" runat="server"></select>
    <asp:GridView ID="grdSendMails" runat="server" AutoGenerateColumns="true" OnRowCommand="grdSendMails_RowCommand" OnRowDataBound="grdSendMails_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:CheckBox ID="chkRow" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <input type="hidden" id="hdnAppPath" runat="server" />
</asp:Content>
