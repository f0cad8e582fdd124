/*
 * Sets the page title; no other server-side logic runs for this page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace ObveDex
{
    public partial class somos : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Title = "Somos | Nichos Santa Fé";
        }
    }
}
