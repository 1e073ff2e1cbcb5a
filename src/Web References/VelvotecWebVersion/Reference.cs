/*
 * Calls the update service's CheckVersion operation over SOAP, sending the running version and the
 * machine's name and getting a string back.
 */
using System.Web.Services;
using System.Web.Services.Description;
using System.Web.Services.Protocols;

namespace Velvotec.VelvotecWebVersion
{
    // The web reference's SOAP client of the update service
    [WebServiceBinding(Name = "VelvotecNewVersionSoap", Namespace = "http://tempuri.org/")]
    public class VelvotecNewVersion : SoapHttpClientProtocol
    {
        public VelvotecNewVersion()
        {
            // The endpoint comes from the application settings and is read once, when the client
            // is built.
            Url = Properties.Settings.Default.Velvotec_VelvotecWebVersion_VelvotecNewVersion;
        }

        // The latest version that the service offers
        [SoapDocumentMethod("http://tempuri.org/CheckVersion", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/", Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CheckVersion(string version, string machineName)
        {
            // Invoke returns the response's values as an array, and element 0 is
            // CheckVersionResult.
            return (string)Invoke("CheckVersion", new object[] { version, machineName })[0];
        }
    }
}
