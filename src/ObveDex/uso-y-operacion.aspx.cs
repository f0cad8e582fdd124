/*
 * Sets the page title; no other server-side logic runs for this page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObveDex
{
    public partial class uso_y_operacion : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = "Uso y Operación | Nichos Santa Fé";
        }
    }
}
