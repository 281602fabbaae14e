using System.ComponentModel;
using System.Xml.Serialization;

using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// The underlying values are char codes, 'A' = 65, 'B' = 66, 'C' = 67, 'P' = 80 and 'Z' = 90. XML uses the member
    /// names.
    /// </summary>
    [TypeConverter(typeof(LocalizedEnumConverter))]
	public enum MailingDeliveryType{
         
         [XmlEnum(nameof(EMailTo))]
		EMailTo='A',
         [XmlEnum(nameof(EMailCC))]
		EMailCC='B',
         [XmlEnum(nameof(EMailBCC))]
		EMailBCC='C',
         [XmlEnum(nameof(PrivateEmail))]
		PrivateEmail='P',
         [XmlEnum(nameof(All))]
		All='Z'
	}
}
