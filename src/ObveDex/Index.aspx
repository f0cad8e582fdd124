<%@ Page Title="Inicio | Nichos Santa Fé" Language="C#" MasterPageFile="~/Site.Master" AutoEventWireup="true" %>
<asp:Content ID="Content1" ContentPlaceHolderID="Top_Bar" runat="server">
    <h1>Nichos en el columbario</h1>
    <p>Elija la zona donde desea adquirir su nicho.</p>
    <asp:XmlDataSource ID="xmlZonas" runat="server" DataFile="~/Content/Contenido.xml" XPath="contenido/zona" />
    <asp:Repeater ID="rptZonas" runat="server" DataSourceID="xmlZonas">
        <ItemTemplate>
            <p><a href='compra-1.aspx?Param=<%# new ObveDex.Content.Encrypt()._Encrypt("tipo:" + XPath("@tipo") + "|IdPanel:" + XPath("@panel") + "|IdZona:" + XPath("@id") + "|PageIndex:0") %>'><%# XPath("@nombre") %></a></p>
        </ItemTemplate>
    </asp:Repeater>
</asp:Content>
