/*
 * Represents one recipient of a confirmation letter mailing. It reads email, fax and postal
 * address from the assigned person, and the email and fax setters write back to that person. The
 * postal address is computed lazily and computed again whenever Receiver is replaced.
 */
using System;
using Jalbeno.Core.Mailing;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Dispo.Mailing
{
	public class ConfirmationLetterReceiver : IMailingReceiver
	{
		private Lazy<string> m_postAdress;
		private ts_DataPerson m_receiver;

		public MailingDeliveryType DeliveryType { get; set; } = MailingDeliveryType.All;
		
		public ConfirmationLetterReceiver()
		{
			// The Receiver setter recreates this Lazy too, so a cached address never belongs to an
			// earlier person.
			m_postAdress = new Lazy<string>(GetPostAddress);
		}

		public ConfirmationLetter Letter { get; set; }

		public ts_DataPerson Receiver
		{
			get => m_receiver;
			set
			{
				m_receiver = value;
				m_postAdress = new Lazy<string>(GetPostAddress);
			}
		}


		/// <summary>
		/// The address is trimmed and its line breaks become comma separators, so "A\r\nB" gives
		/// "A, B". With no receiver, the result is empty.
		/// </summary>
		private string GetPostAddress() => Receiver == null ? string.Empty : Receiver.Adresse.Trim().Replace("\r\n", ", ");

		public string EMailAddress
		{
			get => Receiver == null ? string.Empty : Receiver.Mail;
			// With no receiver, the assigned value is dropped, and the getter then returns an
			// empty string.
			set
			{
				if (Receiver != null)
					Receiver.Mail = value;
			}
		}

		public string FaxNumber
		{
			get => Receiver == null ? string.Empty : Receiver.Fax;
			set
			{
				if (Receiver != null)
					Receiver.Fax = value;
			}
		}

		public string PostalAddress => m_postAdress.Value;

		public bool IncludeInMailing { get; set; }
	}
}
