using System.ComponentModel;
using System.Xml.Serialization;

using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// The underlying values are char codes, 'A' = 65, 'B' = 66 and 'C' = 67. XML uses the member
    /// names.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
	public enum MailingDeliveryType{
         
         [XmlEnum(nameof(EMailTo))]
		EMailTo='A',
         [XmlEnum(nameof(EMailCC))]
		EMailCC='B',
         [XmlEnum(nameof(EMailBCC))]
		EMailBCC='C'
	}
}
