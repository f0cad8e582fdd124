/*
 * Finds a zone in Content/Contenido.xml by its panel and id attributes and gives its name, its
 * description or a panel of its images; each call loads and parses the file again.
 */
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Linq;

namespace ObveDex.Content
{
    /// <summary>
    /// Nombre, descripción y galería de cada zona, leídos de Content/Contenido.xml. Una zona que el
    /// archivo no tiene da textos vacíos y una galería vacía.
    /// </summary>
    public class Content
    {
        private XElement GetZona(string sPanel, string sZona)
        {
            XDocument xZonas = XDocument.Load(Path.Combine(HttpRuntime.AppDomainAppPath, "Content", "Contenido.xml"));
            // Attributes are compared as text, so "1" and "01" differ; if two zones match, the
            // first one in the file wins.
            return xZonas.Root.Elements("zona").FirstOrDefault(z => (string)z.Attribute("panel") == sPanel && (string)z.Attribute("id") == sZona);
        }

        public string GetNombre(int IdPanel, int IdZona)
        {
            XElement xZona = GetZona(IdPanel.ToString(), IdZona.ToString());
            // A zone that has no nombre attribute gives null here, not an empty string.
            return xZona == null ? string.Empty : (string)xZona.Attribute("nombre");
        }

        public string GetDescripcion(string IdPanel, string IdZona)
        {
            XElement xZona = GetZona(IdPanel, IdZona);
            return xZona == null ? string.Empty : (string)xZona.Element("descripcion");
        }

        public Control GetGaleria(string IdPanel, string IdZona, Page page)
        {
            Panel pnlGaleria = new Panel();
            pnlGaleria.CssClass = "galeria";
            XElement xZona = GetZona(IdPanel, IdZona);
            // Each imagen element's text is a path from the site root, resolved through ~/, and
            // every image takes the zone's name as its alt text.
            if (xZona != null)
                foreach (XElement xImagen in xZona.Elements("imagen"))
                    pnlGaleria.Controls.Add(new Image { ImageUrl = page.ResolveUrl("~/" + xImagen.Value), AlternateText = (string)xZona.Attribute("nombre") });
            return pnlGaleria;
        }
    }
}
