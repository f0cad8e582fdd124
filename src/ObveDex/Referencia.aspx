<%@ Page Title="Referencias de Pago | Nichos Santa Fé" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="Referencia.aspx.cs" Inherits="ObveDex.Referencia" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <h1>Referencias de pago de su solicitud <asp:Label ID="lblNumSolicitud" runat="server" /></h1>
    <p>Nombre: <asp:TextBox ID="txtNombre" runat="server" ReadOnly="true" />
        <asp:TextBox ID="txtApPaterno" runat="server" ReadOnly="true" />
        <asp:TextBox ID="txtApMaterno" runat="server" ReadOnly="true" /></p>
    <p>Correo electrónico: <asp:TextBox ID="txtEmail" runat="server" ReadOnly="true" />
        Teléfono: <asp:TextBox ID="txtLada" runat="server" ReadOnly="true" /> <asp:TextBox ID="txtTelefono" runat="server" ReadOnly="true" /></p>
    <p>Zona: <asp:Label ID="lblZona" runat="server" />; nicho <asp:Label ID="lblTipoNicho" runat="server" />
        <asp:Label ID="lblNicho" runat="server" /></p>
    <p>Tipo de pago: <asp:Label ID="lblTipoPago" runat="server" />; importe: <asp:Label ID="lblImporte" runat="server" /></p>
    <asp:GridView ID="GridViewData" runat="server" AutoGenerateColumns="false">
        <Columns>
            <asp:BoundField DataField="O_BANC" HeaderText="Banco" />
            <asp:BoundField DataField="O_CONV" HeaderText="Convenio" />
            <asp:BoundField DataField="O_REFE" HeaderText="Referencia" />
            <asp:TemplateField HeaderText="Importe">
                <ItemTemplate><%# Convert.ToDouble(Eval("O_IMPA")).ToString("C") %></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <p>Le enviamos estas referencias a su correo electrónico.</p>
    <asp:Button ID="btnImprimir" runat="server" Text="IMPRIMIR" OnClick="btnImprimir_Click" />
</asp:Content>
