/*
 * SOAP client for the debug service, plus the DebugInfo record sent with each upload. The
 * constructor takes the URL from the appSetting only if it is present. Upload sends the zipped
 * bytes base64-encoded and DebugInfo as XML elements named after its properties in Ns, in a single
 * call without a return value.
 */
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace com.mivenia.video.debugservice
{
    /// <summary>
    /// SOAP client of the mivenia debug service (takes the zipped diagnose data). The address comes from
    /// the program's App.config (elbeLio, lorneRa and weldaria each), appSettings "miveniaDebugServiceUrl".
    /// </summary>
    [WebServiceBinding(Name = "MiveniaDebugServiceSoap", Namespace = MiveniaDebugService.Ns)]
    public class MiveniaDebugService : SoapHttpClientProtocol
    {
        public const string Ns = "http://www.mivenia.example/debugservice/";

        public MiveniaDebugService()
        {
            string urlSetting = ConfigurationManager.AppSettings["miveniaDebugServiceUrl"];
            if (urlSetting != null)
            {
                Url = urlSetting;
            }
        }

        [SoapDocumentMethod(Ns + "Upload", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public void Upload([XmlElement(DataType = "base64Binary")] byte[] data, DebugInfo info)
        {
            // The argument order data, info must match the parameters of Upload, whose names
            // become the request elements.
            Invoke("Upload", new object[] { data, info });
        }
    }

    /// <summary>
    /// XmlSerializer writes each public property, so a property left unset is sent as its default,
    /// null or false.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = MiveniaDebugService.Ns)]
    public class DebugInfo
    {
        public string Author { get; set; }
        public string AuthorMail { get; set; }
        public string Description { get; set; }
        public string ModuleName { get; set; }
        public bool InformAuthorOnProcessing { get; set; }
        public bool ErrorIsReproducable { get; set; }
    }
}
