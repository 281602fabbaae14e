/*
 * Holds the XML-serializable export configuration. ValidateSettings checks Department,
 * ManagingDepartment and WebserviceAddress, while BindingType and ProxyUsage pick the binding in
 * ToBinding.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses;

namespace Jalbeno.Dispo.Payment.Export
{
    [XmlRoot]
    public class LBVBWOneTimePaymentWebserviceExportSettings
    {
        #region Properties

        public string Department { get; set; }

        public string WebserviceAddress { get; set; }

        public SoapBindingType BindingType { get; set; }

        public WebProxyUsage ProxyUsage { get; set; }

        public string ManagingDepartment { get; set; }

        #endregion
    }
}
