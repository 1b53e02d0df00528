<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschStudentHistoryDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:HiddenField ID="hidPRSTU_ID" runat="server" />
    <asp:HiddenField ID="hidSchoolCategoryIdModifiedValue" runat="server" />
    <asp:HiddenField ID="hidSchoolLevelIdModifiedValue" runat="server" />
    <asp:HiddenField ID="hidSchoolPeriodIdModifiedValue" runat="server" />
    <asp:Literal ID="litBirthDateModifiedValue" runat="server" />
    <asp:Literal ID="litBirthDateValue" runat="server" />
    <asp:Literal ID="litCourseModifiedValue" runat="server" />
    <asp:Literal ID="litCourseValue" runat="server" />
    <asp:Literal ID="litMotherNameModifiedValue" runat="server" />
    <asp:Literal ID="litMotherNameValue" runat="server" />
    <asp:Literal ID="litRegistrationIdModifiedValue" runat="server" />
    <asp:Literal ID="litRegistrationIdValue" runat="server" />
    <asp:Literal ID="litSFatherNameModifiedValue" runat="server" />
    <asp:Literal ID="litSFatherNameValue" runat="server" />
    <asp:Literal ID="litSchoolCategoryModifiedValue" runat="server" />
    <asp:Literal ID="litSchoolCategoryValue" runat="server" />
    <asp:Literal ID="litSchoolLevelModifiedValue" runat="server" />
    <asp:Literal ID="litSchoolLevelValue" runat="server" />
    <asp:Literal ID="litSchoolPeriodModifiedValue" runat="server" />
    <asp:Literal ID="litSchoolPeriodValue" runat="server" />
    <asp:Literal ID="litStudentNameModifiedValue" runat="server" />
    <asp:Literal ID="litStudentNameValue" runat="server" />
</asp:Content>
