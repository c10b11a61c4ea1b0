using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.Caching;
using System.Xml.Serialization;
using System.Web.Mail;
using System.Web.Security;
using System.Resources;

namespace ASP
{
	/// <summary>
	///		Description résumée de Global.
	/// </summary>
	public class global_asax : System.Web.HttpApplication
	{
		/// <summary>
		/// Runs once per application domain, before the first request is served, so every page can
		/// read these four application-wide keys without checking for null; all start as empty
		/// text.
		/// </summary>
		private void Application_Start(Object sender, EventArgs e)
		{
            Application["YX_Title"] = "";
            Application["http"] = "";
            Application["keyswords"] = "";
            Application["Exc"] = "";
        }

        /// <summary>
        /// Drops a member cookie whose signature does not match, so no page trusts a forged member id.
        /// </summary>
        private void Application_BeginRequest(object sender, EventArgs e)
        {
            RALTAFEN.ProductPages.ProductCMS.CheckCookie(Request);
        }

        private void Application_End(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Left empty, so unhandled errors keep ASP.NET's default error handling.
        /// </summary>
        private void Application_Error(object sender, System.EventArgs e)
        {
        }

		private void Session_Start(Object sender, EventArgs e)
		{

		}

		private void Session_End(Object sender, EventArgs e)
		{

		}
	}
}
