using Jalbeno.DataClasses.Kontakt;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Eine Addresse, die eine Empfängerart hat, z.B. "An", "CC" oder "BCC"
	/// </summary>
	public class MailAddressReceiver
	{
		public MailAddressReceiver([NotNull] string address, MailingListEntryType entryType)
		{
			Address = address;
			EntryType = entryType;
		}

		/// <summary>
		/// Adresse
		/// </summary>
		[NotNull]
		public string Address { get; private set; }
		/// <summary>
		/// Empfängerart
		/// </summary>
		public MailingListEntryType EntryType { get; private set; }
	}
}
