/*
 * Turns a person into mailing receivers: a single receiver for the person, one receiver per
 * readable e-mail address, or one grouped under another person.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Mailing;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core
{
    [UsedImplicitly(ImplicitUseTargetFlags.WithMembers)]
    public static class PersonalExtensions
    {
        /// <summary>
        /// The delivery type defaults to EMailTo when not given.
        /// </summary>
        public static IMailingReceiver GetMailingReceiver(this ts_DataPerson person, MailingDeliveryType deliveryType = MailingDeliveryType.EMailTo)
        {
            return new MailingReceiver() { DeliveryType = deliveryType, Receiver = person };
        }

        public static IMailingReceiver GetMailingReceiver(this ts_DataPerson person, EMailAccountType accountType, MailingDeliveryType deliveryType = MailingDeliveryType.EMailTo)
        {
            return new MailingReceiver() { DeliveryType = deliveryType, Receiver = person, AccountType = accountType};
        }

        /// <summary>
        /// Returns all comEntries that lead to a eMail Address (technically all comEntries where the <see cref="ts_DataKom.CommunicationEntryType"/>'s Medium is <see cref="ts_DataCommunicationType.KomTyp.EMail"/>).
        /// </summary>
        /// <returns>A collection of <see cref="IMailingReceiver"/>s</returns>
        public static IEnumerable<IMailingReceiver> GetMailingReceiversForAllAddresses(this ts_DataPerson person, MailingDeliveryType mailingDeliveryType)
        {
            // Keeps entries whose medium is e-mail and whose value is non-empty, and which are
            // either not secret or pass CanReadSecretPersonKomData.
            var comEntries = person.ComEntries.Where(e => e.CommunicationEntryType.Medium == ts_DataCommunicationType.KomTyp.EMail && !string.IsNullOrEmpty(e.DataValue) && (!e.IsSecret || e.CanReadSecretPersonKomData()));
            // Runs lazily: nothing is filtered until the result is enumerated, and each
            // enumeration filters again.
            foreach (var comEntry in comEntries)
            {
                // Groups each address under the person itself.
                yield return new GroupedByPersonMailingReceiver(person, comEntry.DataValue) {DeliveryType = mailingDeliveryType, GroupedByPerson = person};
            }
        }

        public static IMailingReceiver GetGroupedMailingReceiver(this ts_DataPerson person, ts_DataPerson groupPerson, MailingDeliveryType mailingDeliveryType)
        {
            // The receiver is person, while the grouping comes from groupPerson, which may be a
            // different person.
            return new GroupedByPersonMailingReceiver() { DeliveryType = mailingDeliveryType, Receiver = person, GroupedByPerson = groupPerson };
        }
    }
}
