/*
 * Exchanges update queries with the Ixmelix web service. Each public method wraps a command name
 * and optional parameters in a TCustomCommand and passes it to HttpPostRequestIxmelix. That method
 * builds a fresh proxy pointed at the configured URL, sets the process-wide TLS settings, and
 * dispatches on the command name to a private helper. Most helpers go through
 * ExecuteCustomCommand, which sends the command as BinaryFormatter bytes and decodes the reply.
 * Only string and primitive reply types are let through. Failures are logged and turned into null,
 * an empty string or false instead of being passed to the caller.
 */
#region Using-Direktiven
using Common.Supervisor.BaseObject;
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Common.Constants;
using ClientAutoUpdater.IxmelixWS;
using System.Net;
using System.Net.Security;
#endregion

namespace ClientAutoUpdater
{
    /// <summary>
    /// Holds no fields of its own; the only shared state it touches is the static
    /// ServicePointManager configuration, which is rewritten on every request.
    /// </summary>
    internal static class ServerCommunication
    {
        #region Private Services

        #region ExecuteCustomCommand

        /// <summary>
        /// Serializes the command, sends it through the proxy's ExecuteCustomCommand web method and
        /// casts the decoded reply to T. A reply of a different type raises InvalidCastException,
        /// which reaches the caller's catch. A null or zero-length reply yields default(T), for
        /// example null for T = string.
        /// </summary>
        private static T ExecuteCustomCommand<T>(ClientAutoUpdater.IxmelixWS.Ixmelix IxmelixInstance, TCustomCommand Command)
        {
            try
            {
                byte[] RequestData = SerializeToBytes(Command);

                byte[] ResponseData = IxmelixInstance.ExecuteCustomCommand(RequestData);

                if (ResponseData != null && ResponseData.Length > 0)
                {
                    return (T)DeserializeFromBytes(ResponseData);
                }
            }
            catch (System.Web.Services.Protocols.SoapException ex)
            {
                // The restart case is detected only by a substring of the SOAP fault message and
                // is rethrown as a plain Exception that asks the user to log in again; any other
                // SOAP fault is rethrown as it came.
                if (ex.Message.Contains("Server wurde neu gestartet"))
                {
                    throw new Exception("Server wurde neu gestartet, bitte loggen Sie sich erneut ein!");
                }
                else
                {
                    //Standard Fehler
                    throw ex;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            // Reached only when the server answered with null or no bytes.
            return default(T);
        }

        #endregion

        #region Serialisierung

        /// <summary>
        /// The returned array is the stream's internal buffer, whose length is its capacity and not
        /// necessarily the number of bytes written.
        /// </summary>
        private static byte[] SerializeToBytes(object Data)
        {
            MemoryStream Stream = new MemoryStream();
            BinaryFormatter Formatter = new BinaryFormatter();
            Formatter.Serialize(Stream, Data);
            return Stream.GetBuffer();
        }

        private static object DeserializeFromBytes(byte[] Data)
        {
            MemoryStream Stream = new MemoryStream(Data);
            // Setting the binder makes every type named in the reply stream pass through
            // TSimpleValueBinder before any object is created.
            BinaryFormatter Formatter = new BinaryFormatter() { Binder = new TSimpleValueBinder() };
            return Formatter.Deserialize(Stream);
        }

        /// <summary>
        /// Die Antworten des Servers sind einfache Werte (Text, bool, Zahlen); jeder andere Typ wird abgewiesen.
        /// </summary>
        private sealed class TSimpleValueBinder : SerializationBinder
        {
            /// <summary>
            /// Resolves the name only within the assembly that defines string. For example,
            /// "System.Int32" is primitive and accepted, while "System.DateTime", "System.Decimal"
            /// and any array type are not primitive and are rejected.
            /// </summary>
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type Result = typeof(string).Assembly.GetType(typeName);
                if (Result == null || !(Result.IsPrimitive || Result == typeof(string)))
                    throw new SerializationException(string.Format("Type \"{0}\" is not allowed in a server response.", typeName));
                return Result;
            }
        }

        #endregion

        #region DV-Methoden

        #region GetPing
        /// <summary>
        /// Sendet einen Ping zum Server.
        /// </summary>
        /// <returns>
        /// True: Pingantwort erhalten.
        /// False: Fehler bzw. Timeout.
        /// </returns>
        private static bool GetPing(ClientAutoUpdater.IxmelixWS.Ixmelix IxmelixInstance)
        {
            // The URL is logged before the call, so the log shows the target even when the ping
            // then fails.
            IxmelixUtil.TSimpleLogger.Log("GetPing URL: " + IxmelixInstance.Url);

            try
            {
                // Ping URL aufrufen
                IxmelixInstance.Ping(null);
                // Success means only that the Ping web method returned without throwing; its
                // return value is not inspected.
                return true;
            }
            catch (Exception ex)
            {
                IxmelixUtil.TSimpleLogger.Log("Exception in GetPing");
                IxmelixUtil.TSimpleLogger.Log(ex, "Exception: {0}");
                return false;
            }
        }
        #endregion

        #region GetPackageVersion
        /// <summary>
        /// Fragt die aktuelle Paketversion am Server ab.
        /// </summary>
        /// <returns>
        /// Paketversion des Servers.
        /// </returns>
        private static string GetPackageVersion(ClientAutoUpdater.IxmelixWS.Ixmelix IxmelixInstance)
        {
            try
            {
                // Ignores the dispatched request and builds its own parameterless command under
                // the same name.
                return ExecuteCustomCommand<string>(IxmelixInstance, GetCustomCommand("GetPackageVersion"));
            }
            catch (Exception ex)
            {
                IxmelixUtil.TSimpleLogger.Log("Exception in GetPackageVersion");
                IxmelixUtil.TSimpleLogger.Log(ex, "Exception: {0}");
                return string.Empty;
            }
        }
        #endregion
        #region GetPackageFileName

        private static string GetPackageFileName(ClientAutoUpdater.IxmelixWS.Ixmelix IxmelixInstance, TCustomCommand Request)
        {
            try
            {
                // Forwards the dispatched request unchanged, so its Parameter array (the package
                // name) reaches the server.
                return ExecuteCustomCommand<string>(IxmelixInstance, Request);
            }
            catch (Exception ex)
            {
                IxmelixUtil.TSimpleLogger.Log("Exception in GetPackageFileName");
                IxmelixUtil.TSimpleLogger.Log(ex, "Exception: {0}");
                return string.Empty;
            }
        }

        #endregion

        #region GetServerSetting
        private static object GetServerSetting(ClientAutoUpdater.IxmelixWS.Ixmelix IxmelixInstance, TCustomCommand Request)
        {
            try
            {
                // Returns the reply untyped, because a setting may be any of the string or
                // primitive types the binder admits.
                return ExecuteCustomCommand<object>(IxmelixInstance, Request);
            }
            catch (Exception ex)
            {
                IxmelixUtil.TSimpleLogger.Log("Exception in GetServerSetting");
                IxmelixUtil.TSimpleLogger.Log(ex, "Exception: {0}");
                return null;
            }
        }
        #endregion

        #endregion

        #region GetCustomCommand
        /// <summary>
        /// Kapselt einen benutzerdefinierten Methodenaufruf.
        /// </summary>
        /// <param name="Name">Der Name der Methode.</param>
        /// <param name="Parameter">Die Parameter. (optional)</param>
        /// <returns>Kapselt einen benutzerdefinierten Methodenaufruf.</returns>
        private static TCustomCommand GetCustomCommand(string Name, object[] Parameter = null)
        {
            // Parameter stays null when omitted, and the server receives that null as is.
            return new TCustomCommand() { Name = Name, Parameter = Parameter };
        }
        #endregion
        #endregion

        #region Public Services

        #region Ping
        public static bool Ping(UpdateConfig Config)
        {
            // Routed to GetPing, which calls the Ping web method rather than a custom command. The
            // result is true only when the response is a boxed true; null from any failure gives
            // false.
            object Response = HttpPostRequestIxmelix(Config, GetCustomCommand("GetPing"));

            return Response != null && Response is bool && (bool)Response;
        }
        #endregion

        #region GetPackageFileName
        public static string GetPackageFileName(UpdateConfig Config, string Package)
        {
            // The package name travels as the single element of the parameter array.
            object Response = HttpPostRequestIxmelix(Config, GetCustomCommand("GetPackageFileName", new object[] { Package }));

            // An empty reply, whitespace or a non-string reply all collapse to string.Empty, so
            // callers can test just for emptiness.
            if (Response is string && !string.IsNullOrWhiteSpace(Response as string))
            {
                return Response as string;
            }

            return string.Empty;
        }
        #endregion
        #region GetPackageVersion
        public static string GetPackageVersion(UpdateConfig Config)
        {
            object Response = HttpPostRequestIxmelix(Config, GetCustomCommand("GetPackageVersion"));

            if (Response is string && !string.IsNullOrWhiteSpace(Response as string))
            {
                return Response as string;
            }

            return string.Empty;
        }
        #endregion
        #region GetServerSetting
        public static object GetServerSetting(UpdateConfig Config, string Setting)
        {
            object Response = null;

            // A blank setting name sends no request at all and returns null, the same value as a
            // failed lookup.
            if (!string.IsNullOrWhiteSpace(Setting))
            {
                Response = HttpPostRequestIxmelix(Config, GetCustomCommand("GetServerSetting", new object[] { Setting }));
            }

            return Response;
        }
        #endregion
        #endregion
        #region HttpPostRequestIxmelix
        private static object HttpPostRequestIxmelix(UpdateConfig Config, TCustomCommand Request)
        {
            object Response = null;

            // A null config or request is only logged; Response stays null, which the public
            // wrappers treat as failure.
            if (Config == null || Request == null)
            {
                IxmelixUtil.TSimpleLogger.Log("HttpPostRequestIxmelix: Config or Request is null.");
            }
            else
            {
                try
                {
                    // A new proxy per call, so no connection or URL state carries over between
                    // requests.
                    ClientAutoUpdater.IxmelixWS.Ixmelix IxmelixInstance = new ClientAutoUpdater.IxmelixWS.Ixmelix();
                    IxmelixInstance.Url = Config.ServerIxmelixAsmx;
                    // These ServicePointManager values are static and apply to every later HTTP
                    // connection in the process, not only to this proxy.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                    // The callback accepts a server certificate only when validation reported no
                    // policy errors at all.
                    ServicePointManager.ServerCertificateValidationCallback = (sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None;

                    IxmelixUtil.TSimpleLogger.Log("Request: '{0}'", Request.Name.ToString());

#region Switch-Statement for each Request
                    // The command name is the only dispatch key; each case returns whatever the
                    // private helper produced, including its null or empty fallback.
                    switch (Request.Name)
                    {

                        case "GetPackageVersion":
                            Response = GetPackageVersion(IxmelixInstance);
                            break;
                        case "GetPing":
                            Response = GetPing(IxmelixInstance);
                            break;
                        case "GetPackageFileName":
                            Response = GetPackageFileName(IxmelixInstance, Request);
                            break;
                        case "GetServerSetting":
                            Response = GetServerSetting(IxmelixInstance, Request);
                            break;

                        default:
                            // An unknown name throws into the catch below, so the public caller
                            // simply receives null.
                            throw new Exception(string.Format("Method undefined for request type \"{0}\".", Request.GetType().Name));
                    }
#endregion
                }
                catch (Exception ex)
                {
                    IxmelixUtil.TSimpleLogger.Log("Exception in HttpPostRequestIxmelixAsmx.");
                    IxmelixUtil.TSimpleLogger.Log(ex, "Exception: {0}");
                }
            }

            // Always logs the outcome, whether it came from a valid response, a failed call or
            // null input.
            IxmelixUtil.TSimpleLogger.Log("Response: {0}", Response == null ? "NULL" : Response.ToString());
            return Response;
        }
        #endregion
        #region Hilfsmethoden
        /// <summary>
        /// Fügt die Root-Adresse und den relativen Pfad zusammen.
        /// Falls im Root-Ordner ein Unterverzeichnis angegeben ist wird dieses verwendet.
        /// </summary>
        public static Uri MergeUriParts(string Root, string Relative)
        {
            Uri RootUri = new Uri(Root);

            if (!string.IsNullOrWhiteSpace(RootUri.LocalPath))
            {
                // The Replace collapses the double slash created when Relative already starts with
                // "/", e.g. "/app/" + "/files" becomes "/app/files".
                Relative = (RootUri.LocalPath + Relative).Replace("//", "/");
            }

            Uri Merged = new Uri(RootUri, Relative);

            IxmelixUtil.TSimpleLogger.Log("MergeUriParts: '{0}' + '{1}' = '{2}'", Root, Relative, Merged.AbsolutePath);
            return Merged;
        }
        #endregion
    }
}
