<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="seguimiento-de-pedido.aspx.cs" Inherits="ObveDex.seguimiento_de_pedido" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <h1>Seguimiento de pedido</h1>
    <p>Bienvenido(a) <asp:Label ID="lblNombre" runat="server" /></p>
    <asp:GridView ID="GridViewData" runat="server" AutoGenerateColumns="false"
        OnRowCommand="GridViewData_RowCommand" OnRowDataBound="GridViewData_RowDataBound">
        <Columns>
            <asp:BoundField DataField="O_FOSO" HeaderText="Solicitud" />
            <asp:BoundField DataField="O_dezo" HeaderText="Zona" />
            <asp:BoundField DataField="O_cvni" HeaderText="Nicho" />
            <asp:BoundField DataField="O_fech" HeaderText="Fecha" />
            <asp:BoundField DataField="O_dstp" HeaderText="Tipo de pago" />
            <asp:TemplateField HeaderText="Importe">
                <ItemTemplate><%# Convert.ToDouble(Eval("O_impa")).ToString("C") %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="O_esta" HeaderText="Estatus" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Label ID="Informacion" runat="server" Text='<%# Eval("O_info") %>' Visible="false" />
                    <asp:LinkButton ID="lnkSel" runat="server" CommandName="C" CommandArgument='<%# Container.DisplayIndex %>'
                        Text="Completar datos" Visible="false" />
                    <asp:LinkButton ID="lnkMod" runat="server" CommandName="M" CommandArgument='<%# Container.DisplayIndex %>'
                        Text="Modificar" Visible="false" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnSalir" runat="server" Text="SALIR" OnClick="btnSalir_Click" />
</asp:Content>
