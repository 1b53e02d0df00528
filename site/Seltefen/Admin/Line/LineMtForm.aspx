<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="CYREVIA.Mercury.WebInterface.WebAdminExternalInterface.Www.Pages.LineMtForm" %>
<%@ Register TagPrefix="uc" TagName="Paging" Src="~/UserControls/uc_Paging.ascx" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidRowEditId" runat="server" />
    <asp:HiddenField ID="hidLineDetailsID" runat="server" />
    <asp:HiddenField ID="hidLineDetailFrequencyID" runat="server" />
    <asp:HiddenField ID="hidListProvidersSel" runat="server" />
    <asp:HiddenField ID="hidSaveLineDetailFrequencyInsertText" runat="server" />
    <asp:HiddenField ID="hidSaveLineDetailInsertText" runat="server" />
    <asp:HiddenField ID="hidTabIndex" runat="server" />
    <asp:HiddenField ID="hidAction" runat="server" />
    <asp:HiddenField ID="hidTab" runat="server" />
    <asp:HiddenField ID="hidQtyMaxSelectedPermissionList" runat="server" />
    <asp:Literal ID="litBasicDescription" runat="server" />
    <asp:TextBox ID="txtBasicDescription" runat="server" />
    <asp:Literal ID="litDescription" runat="server" />
    <asp:TextBox ID="txtDescription" runat="server" />
    <asp:Literal ID="litLineType" runat="server" />
    <asp:DropDownList ID="ddlLineType" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLocation" runat="server" />
    <asp:DropDownList ID="ddlLocation" runat="server"></asp:DropDownList>
    <asp:Literal ID="litRoute" runat="server" />
    <asp:TextBox ID="txtRoute" runat="server" />
    <asp:Literal ID="litStatus" runat="server" />
    <asp:DropDownList ID="ddlStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litScope" runat="server" />
    <asp:DropDownList ID="ddlScope" runat="server"></asp:DropDownList>
    <asp:Literal ID="litSection" runat="server" />
    <asp:DropDownList ID="ddlSection" runat="server"></asp:DropDownList>
    <asp:Literal ID="litIssuer" runat="server" />
    <asp:DropDownList ID="ddlIssuer" runat="server"></asp:DropDownList>
    <asp:Literal ID="litExtCode" runat="server" />
    <asp:TextBox ID="txtExtCode" runat="server" />
    <asp:Literal ID="litLineGroupValidator" runat="server" />
    <asp:DropDownList ID="ddlLineGroupValidator" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLineGroupIntegration" runat="server" />
    <asp:DropDownList ID="ddlLineGroupIntegration" runat="server"></asp:DropDownList>
    <asp:Literal ID="litDescriptionLineDetails" runat="server" />
    <asp:Literal ID="litProvider" runat="server" />
    <asp:Button ID="btnNewLineDetails" runat="server" />
    <asp:GridView ID="grdLineDetails" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLineDetails_RowCommand" OnRowDataBound="grdLineDetails_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:HiddenField ID="hidRowId" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_Paginacao1" runat="server" />
    <asp:Literal ID="litLM_ID" runat="server" />
    <asp:TextBox ID="txtLM_ID" runat="server" />
    <asp:Literal ID="litLD_ID" runat="server" />
    <asp:TextBox ID="txtLD_ID" runat="server" />
    <div id="divDetailID" runat="server"></div>
    <asp:Literal ID="litLine" runat="server" />
    <asp:TextBox ID="txtLine" runat="server" />
    <asp:Literal ID="litLineDetailType" runat="server" />
    <asp:DropDownList ID="ddlLineDetailType" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLineDetailDescription" runat="server" />
    <asp:TextBox ID="txtLineDetailDescription" runat="server" />
    <asp:Literal ID="litLineDetailStatus" runat="server" />
    <asp:DropDownList ID="ddlLineDetailStatus" runat="server"></asp:DropDownList>
    <asp:Literal ID="litDistanceOutward" runat="server" />
    <asp:TextBox ID="txtDistanceOutward" runat="server" />
    <asp:Literal ID="litDistanceBackward" runat="server" />
    <asp:TextBox ID="txtDistanceBackward" runat="server" />
    <asp:Literal ID="litTPIntCode" runat="server" />
    <asp:TextBox ID="txtTPIntCode" runat="server" />
    <asp:Literal ID="litSectionQty" runat="server" />
    <asp:TextBox ID="txtSectionQty" runat="server" />
    <asp:Literal ID="litLineDetailScope" runat="server" />
    <asp:DropDownList ID="ddlLineDetailScope" runat="server"></asp:DropDownList>
    <asp:Literal ID="litLineDetailExtCode" runat="server" />
    <asp:TextBox ID="txtLineDetailExtCode" runat="server" />
    <asp:Literal ID="litPBMultFact" runat="server" />
    <asp:TextBox ID="txtPBMultFact" runat="server" />
    <asp:Button ID="btnSaveLineDetails" runat="server" OnClick="btnSaveLineDetails_Click" />
    <asp:Button ID="btnCancelLineDetails" runat="server" />
    <asp:Literal ID="litLineDetailFrequency" runat="server" />
    <asp:Literal ID="litFrequencyType" runat="server" />
    <asp:DropDownList ID="ddlFrequencyType" runat="server"></asp:DropDownList>
    <asp:Literal ID="litStartDate" runat="server" />
    <asp:TextBox ID="txtStartDate" runat="server" />
    <asp:Literal ID="litEndDate" runat="server" />
    <asp:TextBox ID="txtEndDate" runat="server" />
    <asp:Literal ID="litFrequency" runat="server" />
    <asp:TextBox ID="txtFrequency" runat="server" />
    <asp:Literal ID="litFrequencyStatus" runat="server" />
    <asp:DropDownList ID="ddlFrequencyStatus" runat="server"></asp:DropDownList>
    <div id="divFrequencyStatus" runat="server"></div>
    <asp:Button ID="btnLineDetailFrequencySave" runat="server" OnClick="btnLineDetailFrequencySave_Click" />
    <asp:Button ID="btnLineDetailFrequencyCancel" runat="server" />
    <asp:GridView ID="grdLineDetailFrequency" runat="server" AutoGenerateColumns="true" OnRowCommand="grdLineDetailFrequency_RowCommand" OnRowDataBound="grdLineDetailFrequency_RowDataBound">
        <Columns><asp:TemplateField><ItemTemplate>
            <asp:HiddenField ID="hidRowId" runat="server" />
        </ItemTemplate></asp:TemplateField></Columns>
    </asp:GridView>
    <uc:Paging ID="Wuc_paginacao_Frequency" runat="server" />
    <div id="LineDetailFrequencyTab" runat="server"></div>
    <asp:Literal ID="litAvailableProvider" runat="server" />
    <asp:ListBox ID="lstAllProvider" runat="server"></asp:ListBox>
    <asp:Literal ID="litSelectedProvider" runat="server" />
    <asp:ListBox ID="lstInsProvider" runat="server"></asp:ListBox>
    <asp:Button ID="btnSaveTransportProvider" runat="server" />
    <div id="tabs" runat="server"></div>
    <asp:Button ID="btnSave" runat="server" OnClick="btnSave_Click" />
    <asp:Button ID="btnCancel" runat="server" OnClick="btnCancel_Click" />
    <div id="fdsMainForm" runat="server"></div>
</asp:Content>
