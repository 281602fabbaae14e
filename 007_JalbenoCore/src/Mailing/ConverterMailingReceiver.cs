/*
 * A mailing receiver that also carries a converter. It passes a null address to the base class, so
 * EMailAddress is derived from the person's contact data.
 */
using System.Xml.Serialization;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Mailing
{
    /// <summary>
    /// Enthält einen Konverter
    /// </summary>
    public class ConverterMailingReceiver : MailingReceiver
    {
        /// <summary>
        /// Both read-only flags stay false, so Receiver and EMailAddress can be assigned later.
        /// </summary>
        public ConverterMailingReceiver()
        {
        }

        public ConverterMailingReceiver(ts_DataPerson receiver,IConverter converter)
            : base(receiver, null)
        {
            this.Converter = converter;
        }
    
        public IConverter Converter { get; set; }
    }
}
