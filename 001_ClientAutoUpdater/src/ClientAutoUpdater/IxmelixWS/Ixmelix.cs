#region Using-Direktiven
using System.ComponentModel;
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;
using System.Xml.Serialization;
#endregion

namespace ClientAutoUpdater.IxmelixWS
{
    /// <summary>
    /// Proxy des Ixmelix-Webservice (SOAP 1.1, Namespace http://tempuri.org/). Die Adresse setzt
    /// ServerCommunication über <see cref="SoapHttpClientProtocol.Url"/> aus UpdateConfig.ServerIxmelixAsmx.
    /// </summary>
    [DesignerCategory("code")]
    [WebServiceBinding(Name = "IxmelixSoap", Namespace = "http://tempuri.org/")]
    public class Ixmelix : SoapHttpClientProtocol
    {
        /// <summary>
        /// Erreichbarkeitsprüfung; ein SOAP-Fehler oder eine fehlende Antwort wirft eine Exception.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/Ping", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public void Ping([XmlElement(DataType = "base64Binary")] byte[] Data)
        {
            Invoke("Ping", new object[] { Data });
        }

        /// <summary>
        /// Führt einen serialisierten TCustomCommand am Server aus und liefert die serialisierte Antwort.
        /// </summary>
        [SoapDocumentMethod("http://tempuri.org/ExecuteCustomCommand", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        [return: XmlElement(DataType = "base64Binary")]
        public byte[] ExecuteCustomCommand([XmlElement(DataType = "base64Binary")] byte[] Data)
        {
            object[] Results = Invoke("ExecuteCustomCommand", new object[] { Data });
            return (byte[])Results[0];
        }
    }
}
