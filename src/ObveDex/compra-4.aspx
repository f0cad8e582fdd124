<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="compra-4.aspx.cs" Inherits="ObveDex.compra_4" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <p><asp:Label ID="lbl_Nombre" runat="server" /></p>
    <p>Nicho <asp:Label ID="lblTipoNicho" runat="server" />, clave <asp:Label ID="lblNicho" runat="server" /></p>
    <p>Plan: <asp:Label ID="lblPlan" runat="server" />, importe: <asp:Label ID="lblImporte" runat="server" /></p>
    <h3>Sus datos</h3>
    <p>Nombre: <asp:TextBox ID="txtNombre" runat="server" ToolTip="Nombre" /></p>
    <p>Apellido paterno: <asp:TextBox ID="txtApPaterno" runat="server" ToolTip="Apellido paterno" /></p>
    <p>Apellido materno: <asp:TextBox ID="txtApMaterno" runat="server" ToolTip="Apellido materno" /></p>
    <p>Correo electrónico: <asp:TextBox ID="txtEmail" runat="server" ToolTip="Correo electronico" /></p>
    <p>Lada: <asp:TextBox ID="txtLada" runat="server" ToolTip="Lada" /> Teléfono: <asp:TextBox ID="txtTelefono" runat="server" ToolTip="Telefono" /></p>
    <asp:Button ID="btnContinuar" runat="server" Text="CONTINUAR" OnClick="btnContinuar_Click" />
</asp:Content>
