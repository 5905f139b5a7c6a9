/*
 * Configures log4net at startup and, on every request, makes sure the web.config connection string
 * named "911ConnectionString" points at the database file path read from SpecterConfig. When the
 * stored string differs, it rewrites web.config, unloads the app domain and requests Restart.aspx
 * to bring the application back up. GetBaseURL builds the site root URL from server variables, and
 * RestartApplication uses it for that request.
 */
namespace ASP
{
    using System;
    using System.IO;
    using System.Web;
    using System.Web.SessionState;
    using log4net;
    using log4net.Config;
    using Specter.Core;
    using System.Configuration;
    using System.Web.Configuration;
    using System.Net;

    public class global_asax : HttpApplication
    {
        private void Application_Start(System.Object sender, System.EventArgs e)
        {
            // Resolves Log4Net.config in the application's virtual root; ConfigureAndWatch reloads
            // logging settings whenever that file changes.
            FileInfo oFileInfo = new FileInfo(Server.MapPath(Path.Combine(HttpRuntime.AppDomainAppVirtualPath, "Log4Net.config")));
            XmlConfigurator.ConfigureAndWatch(oFileInfo);

        }
       
        private void Application_End(System.Object sender, System.EventArgs e)
        {
            
        }

        private void Application_Error(System.Object sender, System.EventArgs e)
        {
            
        }

        private void Application_BeginRequest(System.Object sender, System.EventArgs e)
        {
            // Runs on every request, so each request reopens web.config and compares the
            // connection string.
            SetConnectionStringFromINI();
        }

        private void SetConnectionStringFromINI()
        {
            string iniDBFile = SpecterConfig.CurrentConfig.DatabaseFilePath;            
            System.Configuration.Configuration objConfiguration = WebConfigurationManager.OpenWebConfiguration("~");
            string connString = string.Empty;
            string newConnString = string.Empty;

            // If several entries share the name, the last one wins; if none exists, connString
            // stays empty and the comparison below forces a rewrite.
            foreach (ConnectionStringSettings connection in objConfiguration.ConnectionStrings.ConnectionStrings)
            {
                if (connection.Name == "911ConnectionString")
                {
                    connString = connection.ConnectionString;
                }
            }

            newConnString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + iniDBFile + ";Persist Security Info=True";

            // Exact string equality, so any difference in spacing or case also triggers a rewrite
            // and restart.
            if (connString != newConnString)
            {
                ConnectionStringSettings newConnectionStringSettings = new ConnectionStringSettings();

                // Remove followed by Add replaces the entry; Minimal save mode writes only the
                // changed settings.
                objConfiguration.ConnectionStrings.ConnectionStrings.Remove("911ConnectionString");
                newConnectionStringSettings = new ConnectionStringSettings("911ConnectionString", newConnString);
                objConfiguration.ConnectionStrings.ConnectionStrings.Add(newConnectionStringSettings);
                objConfiguration.Save(ConfigurationSaveMode.Minimal, false);

                RestartApplication();
            }
        }

        public static string GetBaseURL(HttpRequest pRequest)
        {
            string sPort = pRequest.ServerVariables["SERVER_PORT"];
            // Default ports 80 and 443 are left out; for example port 8080 becomes ":8080".
            if (sPort == null || sPort == "80" || sPort == "443")
                sPort = "";
            else
                sPort = ":" + sPort;

            // A missing value or "0" means plain HTTP; any other value selects https.
            string sProtocol = pRequest.ServerVariables["SERVER_PORT_SECURE"];
            if (sProtocol == null || sProtocol == "0")
                sProtocol = "http://";
            else
                sProtocol = "https://";

            string sRet = sProtocol + pRequest.ServerVariables["SERVER_NAME"] + sPort + pRequest.ApplicationPath;

            return sRet;
        }

        private void RestartApplication()
        {
            // Marks the current app domain for unloading; the request below then starts a fresh
            // one.
            HttpRuntime.UnloadAppDomain();

            WebClient objWebClient = null;

            // Any failure of the request is ignored, so the restart goes ahead either way.
            try
            {
                string appPath = GetBaseURL(HttpContext.Current.Request) + "/Restart.aspx";
                objWebClient = new WebClient();
                objWebClient.DownloadData(appPath);
            }
            catch (Exception)
            {
                
            }
            finally
            {
                objWebClient.Dispose();
            }
        }

        private void Session_Start(object sender, System.EventArgs e)
        {
            
        }

        private void Session_End(object sender, System.EventArgs e)
        {
            
        }
    }
}
