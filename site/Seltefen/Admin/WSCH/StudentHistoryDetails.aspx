<%@ Page Language="C#" AutoEventWireup="true" MasterPageFile="~/MasterPages/SeltefenMaster.Master" Inherits="WebInterface.WebAdminExternalInterfaces.Www.Seltefen.Admin.WSCH.SeltefenAdminWschStudentHistoryDetails" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
<asp:HiddenField ID="hidPRSTU_ID" runat="server" />
<asp:HiddenField ID="hidSchoolCategoryIdModifiedValue" runat="server" />
<asp:HiddenField ID="hidSchoolLevelIdModifiedValue" runat="server" />
<asp:HiddenField ID="hidSchoolPeriodIdModifiedValue" runat="server" />
<table id="tblStudent">
<tr><th></th><th>Cadastro</th><th>Alteração</th></tr>
<tr><td>Aluno</td><td><asp:Literal ID="litStudentNameValue" runat="server" /></td><td><asp:Literal ID="litStudentNameModifiedValue" runat="server" /></td></tr>
<tr><td>Mãe</td><td><asp:Literal ID="litMotherNameValue" runat="server" /></td><td><asp:Literal ID="litMotherNameModifiedValue" runat="server" /></td></tr>
<tr><td>Pai</td><td><asp:Literal ID="litSFatherNameValue" runat="server" /></td><td><asp:Literal ID="litSFatherNameModifiedValue" runat="server" /></td></tr>
<tr><td>Nascimento</td><td><asp:Literal ID="litBirthDateValue" runat="server" /></td><td><asp:Literal ID="litBirthDateModifiedValue" runat="server" /></td></tr>
<tr><td>Categoria</td><td><asp:Literal ID="litSchoolCategoryValue" runat="server" /></td><td><asp:Literal ID="litSchoolCategoryModifiedValue" runat="server" /></td></tr>
<tr><td>Série</td><td><asp:Literal ID="litSchoolLevelValue" runat="server" /></td><td><asp:Literal ID="litSchoolLevelModifiedValue" runat="server" /></td></tr>
<tr><td>Período</td><td><asp:Literal ID="litSchoolPeriodValue" runat="server" /></td><td><asp:Literal ID="litSchoolPeriodModifiedValue" runat="server" /></td></tr>
<tr><td>Matrícula</td><td><asp:Literal ID="litRegistrationIdValue" runat="server" /></td><td><asp:Literal ID="litRegistrationIdModifiedValue" runat="server" /></td></tr>
<tr><td>Curso</td><td><asp:Literal ID="litCourseValue" runat="server" /></td><td><asp:Literal ID="litCourseModifiedValue" runat="server" /></td></tr>
</table>
<asp:Button ID="btnApprove" runat="server" Text="Aprovar" OnClick="btnApprove_Click" />
<asp:Button ID="btnOverrule" runat="server" Text="Indeferir" OnClick="btnOverrule_Click" />
<asp:Button ID="btnBack" runat="server" Text="Voltar" OnClick="btnBack_Click" />
</asp:Content>
