<%@ Page Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" CodeBehind="compra-1.aspx.cs" Inherits="ObveDex.compra_1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <p><asp:Label ID="lbl_Seccion" runat="server" /> / <asp:Label ID="lbl_Nombre" runat="server" /></p>
    <asp:Panel ID="pnlInfo" runat="server" />
    <asp:Panel ID="pnlImg" runat="server" />
    <h3>Elija un muro</h3>
    <asp:GridView ID="GridViewData" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="GridViewData_PageIndexChanging" OnRowCommand="GridViewData_RowCommand"
        EmptyDataText="No hay muros con nichos disponibles en esta zona.">
        <Columns>
            <asp:BoundField DataField="O_DESCTIPUBIC" HeaderText="Ubicación" />
            <asp:BoundField DataField="O_NUMUBICACION" HeaderText="Número" />
            <asp:BoundField DataField="O_LETRUBICACION" HeaderText="Letra" />
            <asp:BoundField DataField="O_DISPONIBLES" HeaderText="Nichos disponibles" />
            <asp:TemplateField>
                <ItemTemplate>
                    <asp:Label ID="O_NUMZONA" runat="server" Text='<%# Eval("O_NUMZONA") %>' Visible="false" />
                    <asp:Label ID="O_TIPOUBICACION" runat="server" Text='<%# Eval("O_TIPOUBICACION") %>' Visible="false" />
                    <asp:Label ID="O_NUMUBICACION" runat="server" Text='<%# Eval("O_NUMUBICACION") %>' Visible="false" />
                    <asp:Label ID="O_LETRUBICACION" runat="server" Text='<%# Eval("O_LETRUBICACION") %>' Visible="false" />
                    <asp:Label ID="O_DESCTIPUBIC" runat="server" Text='<%# Eval("O_DESCTIPUBIC") %>' Visible="false" />
                    <asp:Label ID="O_CVEUBICACION" runat="server" Text='<%# Eval("O_CVEUBICACION") %>' Visible="false" />
                    <asp:LinkButton ID="lnkSeleccionar" runat="server" CommandName="Seleccionar"
                        CommandArgument='<%# Container.DisplayIndex %>' Text="Ver muro" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
    <asp:HiddenField ID="hd_Info" runat="server" />
    <asp:HiddenField ID="hd_Data" runat="server" />
</asp:Content>
