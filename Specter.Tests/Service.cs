using System;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;

namespace Specter.Tests
{
    /// <summary>
    /// Calls the running service over SOAP 1.1 as a client does, and reads and writes its run folder
    /// (INI, database, logs). specter.sh test passes the service's address and run folder.
    /// </summary>
    public static class Service
    {
        public static readonly XNamespace Ns = "http://tempuri.org/";
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        public static readonly string Url = Environment.GetEnvironmentVariable("SPECTER_URL");
        public static readonly string Run = Environment.GetEnvironmentVariable("SPECTER_RUN");
        public static readonly string Root = Environment.GetEnvironmentVariable("SPECTER_ROOT");
        public static string IniFile { get { return Path.Combine(Run, "Specter.ini"); } }
        public static string Database { get { return Path.Combine(Run, "Specter.db"); } }

        public static XElement El(string name, params object[] content)
        {
            return new XElement(Ns + name, content);
        }

        /// <summary>
        /// Calls a web method and returns its Result element (the response element for a void
        /// method). A fault throws a WebException.
        /// </summary>
        public static XElement Call(string method, params object[] parameters)
        {
            XDocument request = new XDocument(new XElement(Soap + "Envelope",
                new XElement(Soap + "Body", El(method, parameters))));
            using (WebClient client = new WebClient())
            {
                client.Headers["Content-Type"] = "text/xml; charset=utf-8";
                client.Headers["SOAPAction"] = "\"http://tempuri.org/" + method + "\"";
                XElement response = XDocument.Parse(client.UploadString(Url + "/SpecterWS.asmx", request.ToString()))
                    .Descendants(Ns + method + "Response").Single();
                return response.Element(Ns + method + "Result") ?? response;
            }
        }

        public static string Value(XElement element, string name)
        {
            return (string)element.Element(Ns + name);
        }

        public static XElement Client()
        {
            return El("clientLogInfo", El("Ip", "127.0.0.1"), El("RemotePCName", "testpc"), El("WindowsUserName", "tester"));
        }

        /// <summary>
        /// Runs SQL on the service's database and returns the first column of the first row.
        /// </summary>
        public static object Sql(string sql, params object[] values)
        {
            using (DbConnection connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection())
            {
                connection.ConnectionString = "Data Source=" + Database;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                foreach (object value in values)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.Value = value;
                    command.Parameters.Add(parameter);
                }
                return command.ExecuteScalar();
            }
        }

        /// <summary>
        /// Sets an entry of the run folder's INI and returns the line it replaced.
        /// </summary>
        public static string SetIni(string entry, string value)
        {
            string[] lines = File.ReadAllLines(IniFile);
            int index = Array.FindIndex(lines, line => line.StartsWith(entry + "="));
            string old = lines[index];
            lines[index] = entry + "=" + value;
            File.WriteAllLines(IniFile, lines);
            return old.Substring(entry.Length + 1);
        }

        /// <summary>
        /// All audit files of the run folder, in one text.
        /// </summary>
        public static string AuditLog()
        {
            return string.Concat(Directory.GetFiles(Path.Combine(Run, "logs"), "C*.txt").Select(File.ReadAllText));
        }
    }
}
