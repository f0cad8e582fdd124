<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="somos.aspx.cs" Inherits="ObveDex.somos" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <h1>Somos</h1>
    <p>Administramos el columbario y ponemos a su alcance nichos para resguardar las cenizas de sus seres queridos.</p>
</asp:Content>
