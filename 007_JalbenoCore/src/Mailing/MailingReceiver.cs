/*
 * Represents one recipient of a mailing: a person, an optional explicit address and an inclusion
 * flag. EMailAddress prefers the explicit address and otherwise derives one from the person's
 * contact data through GetMailAddress, using AccountType. Read-only flags fixed at construction
 * make the Receiver and EMailAddress setters silently drop assignments. IncludeInMailing is false
 * whenever no address results, whatever flag was stored.
 */
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Mailing
{
    public class MailingReceiver : IMailingReceiver
    {
        private ts_DataPerson m_receiver;
        private readonly bool m_isEmailReadOnly;
        private readonly bool m_isReceiverReadOnly;
        private bool m_includeInMailing;
        private string m_email;

        /// <summary>
        ///     Gibt die Art der Zustellung an
        ///     Standard: An
        /// </summary>
        public MailingDeliveryType DeliveryType { get; set; } = MailingDeliveryType.EMailTo;

        public MailingReceiver()
        {
        }

        /// <summary>
        ///     Erstellt einen Empfänger für das Dispo-Maildialog
        /// </summary>
        /// <param name="receiver">DataPerson</param>
        /// <param name="isReceiverReadOnly">Automatische Mailberechnug falls false</param>
        /// <param name="email"></param>
        /// <param name="isEmailReadOnly"></param>
        public MailingReceiver(ts_DataPerson receiver, string email, bool isReceiverReadOnly = true,
            bool isEmailReadOnly = true)
            : this()
        {
            m_receiver = receiver;
            m_isReceiverReadOnly = isReceiverReadOnly;
            m_email = email;
            m_isEmailReadOnly = isEmailReadOnly;
            DeliveryType = MailingDeliveryType.EMailTo;
        }

        public EMailAccountType AccountType { get; set; }

        public ts_DataPerson Receiver
        {
            get { return m_receiver; }
            set
            {
                // The constructor's default is read-only, so assignments are usually ignored
                // without any error.
                if (m_isReceiverReadOnly) return;
                m_receiver = value;
            }
        }

        public string EMailAddress
        {
            get
            {
                // Only null falls through; an explicit empty string is returned as is and is not
                // replaced by the person lookup.
                if (m_email != null)
                    return m_email;

                if (Receiver == null)
                    return string.Empty;

                return GetMailAddress(Receiver, AccountType);
            }
            set
            {
                if (m_isEmailReadOnly) return;
                m_email = value;
            }
        }

        /// <summary>
        /// BusynessFirst and PrivateFirst ask GetContactData with true or false, then retry with
        /// null when the result is null or empty. The Only variants return the first result even if
        /// it is empty. SortNumber goes straight to the null lookup, and any other value returns an
        /// empty string.
        /// </summary>
        public static string GetMailAddress(ts_DataPerson person, EMailAccountType accountType)
        {
            var email = string.Empty;
            var retry = false;

            switch (accountType)
            {
                case EMailAccountType.BusynessFirst:
                    retry = true;
                    email = person.GetContactData(ts_DataCommunicationType.KomTyp.eMail, true);
                    break;
                case EMailAccountType.BusynessOnly:
                    email = person.GetContactData(ts_DataCommunicationType.KomTyp.eMail, true);
                    break;
                case EMailAccountType.PrivateFirst:
                    retry = true;
                    email = person.GetContactData(ts_DataCommunicationType.KomTyp.eMail, false);
                    break;
                case EMailAccountType.PrivateOnly:
                    email = person.GetContactData(ts_DataCommunicationType.KomTyp.eMail, false);
                    break;
                case EMailAccountType.SortNumber:
                    retry = true;
                    break;
            }

            if (retry && string.IsNullOrEmpty(email))
                return person.GetContactData(ts_DataCommunicationType.KomTyp.eMail, null);
            return email;
        }

        public bool IncludeInMailing
        {
            get
            {
                // The address is recomputed on every read, so a receiver flagged true starts
                // counting as soon as an address becomes available.
                if (string.IsNullOrEmpty(EMailAddress))
                    return false;

                return m_includeInMailing;
            }
            set { m_includeInMailing = value; }
        }
    }
}
