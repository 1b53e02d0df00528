<%@ Page Language="C#" MasterPageFile="~/MasterPages/SeltefenMaster.Master" %>
<%-- The page the URLError setting names: the Library's Global module transfers an unhandled request error
     here, handing the exception on in Context.Items["Error"]. --%>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p id="Error"><%= HttpUtility.HtmlEncode(((Exception)Context.Items["Error"]).Message) %></p>
</asp:Content>
