/*
 * SOAP client for the lorneRa service, plus the record type that its listing calls return. The
 * constructor replaces the base class Url only when the appSetting exists. Each method hands its
 * arguments as an object array, in parameter order, to Invoke under the operation name from its
 * SoapDocumentMethod attribute. Where there is a return value, the method casts the first element
 * of Invoke's result.
 */
using System;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace com.mivenia.query.lorneRaService
{
    /// <summary>
    /// SOAP-Client des lorneRa-Dienstes (veröffentlichte Abfragedateien). Die Adresse steht in
    /// lorneRa.exe.config unter appSettings "lorneRaServiceUrl".
    /// </summary>
    [WebServiceBinding(Name = "LorneRaSoap", Namespace = LorneRa.Ns)]
    public class LorneRa : SoapHttpClientProtocol
    {
        /// <summary>
        /// Ns is used at once as the binding namespace, as the prefix of every SOAP action and as
        /// the request and response namespace, so changing it changes all names on the wire.
        /// </summary>
        public const string Ns = "http://www.mivenia.example/lorneRa/";

        public LorneRa()
        {
            string urlSetting = ConfigurationManager.AppSettings["lorneRaServiceUrl"];
            // Without this key Url keeps the base class value, and every call goes to that
            // address.
            if (urlSetting != null)
            {
                Url = urlSetting;
            }
        }

        [SoapDocumentMethod(Ns + "GetVersions", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public StructureQueryFileInfo[] GetVersions()
        {
            // Invoke returns one element per result value, and index 0 is the method's return
            // value, deserialized as an array of StructureQueryFileInfo.
            return (StructureQueryFileInfo[])Invoke("GetVersions", new object[0])[0];
        }

        [SoapDocumentMethod(Ns + "GetVersionsForKeyword", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public StructureQueryFileInfo[] GetVersionsForKeyword(string wort)
        {
            return (StructureQueryFileInfo[])Invoke("GetVersionsForKeyword", new object[] { wort })[0];
        }

        [SoapDocumentMethod(Ns + "CountDownload", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public void CountDownload(string dateiName)
        {
            // No result is read, and a SOAP fault from the server surfaces as an exception from
            // Invoke.
            Invoke("CountDownload", new object[] { dateiName });
        }

        /// <summary>Legt eine gezippte Abfragedatei (SD.csv) mit ihren Angaben auf dem Server ab.</summary>
        [SoapDocumentMethod(Ns + "UploadFile", RequestNamespace = Ns, ResponseNamespace = Ns)]
        public void UploadFile(string dateiName, [XmlElement(DataType = "base64Binary")] byte[] data,
            string description, string attributes, string author)
        {
            // The data array travels base64-encoded as the base64Binary attribute demands; the
            // element names come from the parameter names, so renaming a parameter changes the
            // request.
            Invoke("UploadFile", new object[] { dateiName, data, description, attributes, author });
        }
    }

    /// <summary>
    /// XmlSerializer maps each public property to an element of the same name in Ns; an element the
    /// server omits leaves the property at its default of null, false, DateTime.MinValue or 0.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = LorneRa.Ns)]
    public class StructureQueryFileInfo
    {
        public string DateiName { get; set; }
        public bool Approved { get; set; }
        public DateTime DatePublished { get; set; }
        public string Description { get; set; }
        public string Attributes { get; set; }
        public string Author { get; set; }
        public int CountQueries { get; set; }
    }
}
