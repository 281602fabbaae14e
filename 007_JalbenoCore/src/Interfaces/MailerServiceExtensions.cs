using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Kontakt;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Mail;

namespace Jalbeno.Core.Interfaces
{
	/// <summary>
	/// Erweiterungsmethoden für <see cref="IMailerService"/>.
	/// </summary>
	public static class MailerServiceExtensions
	{
		/// <summary>
		/// Erzeugt und versendet eine Email an die <paramref name="receiver"/> mit den übergebenen Parametern.
		/// </summary>
		/// <param name="service"></param>
		/// <param name="receiver">Liste der Empfänger.</param>
		/// <param name="subject">Betreff der Email.</param>
		/// <param name="body">Textkörper der Email.</param>
		/// <param name="attachments">Liste der Anhänge für die Email.</param>
		/// <param name="useHtml">Gibt an ob html verwendet werden soll.</param>
		/// <remarks>
		///		Es können zusätzlich weitere optionale Email-Adressen anhand der in der Konfigurationsdatei eingetragenen Daten ermittelt werden (params)<br />
		///		Mögliche Verwendung: System-Administratoren oder eine Sendeprotokollierung per Email sicherstellen.
		/// </remarks>
		public static void SendMailTo(this IMailerService service, [NotNull] IList<MailAddressReceiver> receiver, string subject, string body, [CanBeNull] IList<AttachmentInfo> attachments = null, bool useHtml = false)
		{
			// A kind with no receivers stays null, not an empty list, when passed on.
			List<string> to = null;
			List<string> cc = null;
			List<string> bcc = null;

			// Each entry type forms one group, so every list is filled at most once; an unknown
			// entry type throws instead of being dropped.
			foreach (var receiving in receiver.GroupBy(n => n.EntryType))
			{
				switch (receiving.Key)
				{
					case MailingListEntryType.To:
						to = receiving.Select(n => n.Address).ToList();
						break;
					case MailingListEntryType.CC:
						cc = receiving.Select(n => n.Address).ToList();
						break;
					case MailingListEntryType.BCC:
						bcc = receiving.Select(n => n.Address).ToList();
						break;
					default:
						throw new ArgumentOutOfRangeException();
				}
			}

			// Unlike the other overloads here, this one passes the caller's useHtml through
			// instead of forcing HTML.
			service.SendMailTo(to, cc, bcc, subject, body, attachments, useHtml);
		}

		/// <summary>
		/// Versendet eine Mail mit den beiden übergebenen Dateien an die im Parameter <paramref name="persons"/> angegebenen Empfänger.
		/// </summary>
		/// <param name="service"></param>
		/// <param name="persons">Liste der Empfänger.</param>
		/// <param name="personsCC">Liste der cc-Empfänger.</param>
		/// <param name="personsBCC">Liste der bcc-Empfänger.</param>
		/// <param name="subject">Betreff der Email.</param>
		/// <param name="body">Text der Email.</param>
		/// <param name="attachments">Die übergebenen Dateien als Anhang.</param>
		public static void SendMailTo(this IMailerService service, [CanBeNull] IList<ts_DataPerson> persons, [CanBeNull] IList<ts_DataPerson> personsCC, [CanBeNull] IList<ts_DataPerson> personsBCC, string subject, string body, [CanBeNull] IList<AttachmentInfo> attachments)
		{
			//Receiver bilden
			List<string> eMails = null;
			// A null or empty list leaves the address list null rather than empty.
			if (persons != null && persons.Count > 0)
			{
				// Only exactly empty strings are dropped; a null Mail still ends up in the list.
				eMails = persons.Select(p => p.Mail)
								.Where(m => m != string.Empty)
								.ToList();
			}
			List<string> eMailsCC = null;
			if (personsCC != null && personsCC.Count > 0)
			{
				eMailsCC = personsCC.Select(p => p.Mail)
									.Where(m => m != string.Empty)
									.ToList();
			}
			List<string> eMailsBCC = null;
			if (personsBCC != null && personsBCC.Count > 0)
			{
				eMailsBCC = personsBCC.Select(p => p.Mail)
									  .Where(m => m != string.Empty)
									  .ToList();
			}

			// These mails are always sent as HTML.
			service.SendMailTo(eMails, eMailsCC, eMailsBCC, subject, body, attachments, true);
		}

		/// <summary>
		/// Versendet eine Mail ohne Anhang an die im Parameter <paramref name="persons"/> angegebenen Empfänger.
		/// </summary>
		/// <param name="service"></param>
		/// <param name="persons">Liste der Empfänger.</param>
		/// <param name="personsCC">Liste der cc-Empfänger.</param>
		/// <param name="personsBCC">Liste der bcc-Empfänger.</param>
		/// <param name="subject">Betreff der Email.</param>
		/// <param name="body">Text der Email.</param>
		public static void SendMailTo(this IMailerService service, [CanBeNull] IList<ts_DataPerson> persons, [CanBeNull] IList<ts_DataPerson> personsCC, [CanBeNull] IList<ts_DataPerson> personsBCC, string subject, string body)
		{
			service.SendMailTo(persons, personsCC, personsBCC, subject, body, null);
		}

		/// <summary>
		/// Versendet eine Mail ohne Anhang an die Personen, die den Regeln des Verteilers <paramref name="mailingList"/> entsprechen.
		/// </summary>
		/// <param name="service"></param>
		/// <param name="mailingList">Der Verteiler.</param>
		/// <param name="subject">Betreff der Email.</param>
		/// <param name="body">Text der Email.</param>
		public static void SendMailTo(this IMailerService service, [NotNull] ts_DataMailingList mailingList, string subject, string body)
		{
			service.SendMailTo(new[] { mailingList }, subject, body, null);
		}

		/// <summary>
		/// Versendet eine Mail an die Personen, die den Regeln der Verteiler <paramref name="mailingLists"/> entsprechen (An, CC und BCC nach den Regeln).
		/// </summary>
		/// <param name="service"></param>
		/// <param name="mailingLists">Die Verteiler.</param>
		/// <param name="subject">Betreff der Email.</param>
		/// <param name="body">Text der Email.</param>
		/// <param name="attachments">Liste der Anhänge für die Email.</param>
		public static void SendMailTo(this IMailerService service, [NotNull] IEnumerable<ts_DataMailingList> mailingLists, string subject, string body, [CanBeNull] IList<AttachmentInfo> attachments)
		{
			var an = GetReceiver(mailingLists, out var ccZ, out var bccZ);

			service.SendMailTo(an.ToList(), ccZ.ToList(), bccZ.ToList(), subject, body, attachments);
		}

		/// <summary>
		/// Versendet eine Mail mit folgenden Angaben:
		/// </summary>
		/// <param name="service"></param>
		/// <param name="eMail">Die Empfängeradresse.</param>
		/// <param name="eMailCC">Die Cc-Empfängeradresse.</param>
		/// <param name="eMailBCC">Die Bcc-Empfängeradresse.</param>
		/// <param name="subject">Der Betreff der Email.</param>
		/// <param name="body">Der Inhalt der Email.</param>
		/// <param name="attachment">Der Anhang.</param>
		public static void SendMailTo(this IMailerService service, 
			[CanBeNull] string eMail, 
			[CanBeNull] string eMailCC, 
			[CanBeNull] string eMailBCC, 
			[Localizable(true)][CanBeNull] string subject, 
			[Localizable(true)][CanBeNull] string body, 
			[CanBeNull] AttachmentInfo attachment)
		{
			// A null or empty address becomes a null array, so no blank receiver is passed on.
			var eMails = string.IsNullOrEmpty(eMail) ? null : new[] { eMail };
			var eMailsCC = string.IsNullOrEmpty(eMailCC) ? null : new[] { eMailCC };
			var eMailsBCC = string.IsNullOrEmpty(eMailBCC) ? null : new[] { eMailBCC };
			var asAn = attachment == null ? null : new[] { attachment };

			service.SendMailTo(eMails, eMailsCC, eMailsBCC, subject, body, asAn, true);
		}

		/// <summary>
		/// The mail text of a template: its field tokens replaced by the converter's current values ("" for no text).
		/// </summary>
		public static string GenerateMailText([NotNull] Jalbeno.Framework.Converter.Interfaces.IConverter converter, [CanBeNull] string template)
		{
			return string.IsNullOrEmpty(template) ? string.Empty : converter.EvaluateString(template);
		}

		/// <summary>
		/// Liefert die AttachmentInfo anhand der Liste übergebener Dateien.
		/// </summary>
		/// <param name="attachments">Die Liste der Dateien.</param>
		/// <returns>Ein Array mit den Anhängen.</returns>
		public static AttachmentInfo[] GetAttachmentInfo(IEnumerable<string> attachments)
		{
			return attachments.Select(GetAttachmentInfo).ToArray();
		}

		/// <summary>
		/// Liefert die AttachmentInfo anhand des übergebenen Dateinamens.
		/// </summary>
		/// <param name="fileName">Der volle Dateiname</param>
		/// <returns>Die AttachmentInfo zur Datei.</returns>
		public static AttachmentInfo GetAttachmentInfo(string fileName)
		{
			// Only the file-name part is shown to receivers, e.g. "C:\\tmp\\a.pdf" is shown as
			// "a.pdf".
			return new AttachmentInfo { DisplayName = Path.GetFileName(fileName), FullFileName = fileName };
		}

		/// <summary>
		/// Filtert aus den <paramref name="personen"/> diejenigen her aus, die den Bedingungen der<paramref name="dataVerteilers"/> entsprechen.
		/// </summary>
		/// <param name="personen"></param>
		/// <param name="dataVerteilers">Die Regeln.</param>
		/// <param name="entry">Gibt an, ob nach To-, CC- oder Bcc-Regeln gefiltert werden soll.</param>
		/// <returns>Diejenigen <paramref name="personen"/>, die den Bedingungen der<paramref name="dataVerteilers"/> entsprechen.</returns>
		private static IEnumerable<ts_DataPerson> FilterReceiver(IEnumerable<ts_DataPerson> personen, IEnumerable<ts_DataMailingList> dataVerteilers, MailingListEntryType entry)
		{
			// A person matches if any of their additional data type ids is among the trait ids for
			// this entry type across all rules. The inner id query is rebuilt for every additional
			// data entry.
			return personen.Where(pz => pz.ZusatzDaten.Any(zd => zd.PersonAdditionalDataTypeId
																.EqualsAny(dataVerteilers.SelectMany(t => t.Traits)
																				.Where(tz => tz.EntryType == entry)
																				.Select(t => t.PersonAdditionalDataTypeId))));
		}

		/// <summary>
		/// Liste der Empfänger.
		/// </summary>
		/// <param name="mailingList">Die Verteiler-Liste.</param>
		/// <param name="ccZ">Die zusätzlichen CC-Adressen.</param>
		/// <param name="bccZ">Die zusätzlichen BCC-Adressen.</param>
		/// <returns>Liste der Empfänger.</returns>
		private static IEnumerable<ts_DataPerson> GetReceiver(IEnumerable<ts_DataMailingList> mailingList, out IEnumerable<ts_DataPerson> ccZ, out IEnumerable<ts_DataPerson> bccZ)
		{
			// The rules are read into a list once, because they are enumerated again for the
			// filter and for each entry type.
			var dataVerteilers = mailingList as IList<ts_DataMailingList> ?? mailingList.ToList();

			// With no rules, nothing is queried, and both out parameters still get empty
			// sequences.
			if (dataVerteilers.Count == 0)
			{
				ccZ = Enumerable.Empty<ts_DataPerson>();
				bccZ = Enumerable.Empty<ts_DataPerson>();

				return Enumerable.Empty<ts_DataPerson>();
			}

			// Traits of all entry types are used, so one person load serves the To, CC and BCC
			// filtering.
			var anlageTypen = dataVerteilers.SelectMany(t => t.Traits).Select(t => t.PersonAdditionalDataType);

			var filter = new PersonFilter
			{
				Traits = anlageTypen
			};

			var personen = new ts_DataPerson_C(ts_evt.aktConnection, filter);

			// The order matters. To is taken first, CC leaves out To receivers, and BCC leaves out
			// both. A person therefore appears in at most one kind. ToList fixes each set before
			// it is used in Except.
			var an = FilterReceiver(personen, dataVerteilers, MailingListEntryType.To).ToList();
			ccZ = FilterReceiver(personen, dataVerteilers, MailingListEntryType.CC).Except(an).ToList();
			bccZ = FilterReceiver(personen, dataVerteilers, MailingListEntryType.BCC).Except(an).Except(ccZ).ToList();

			return an;
		}
	}
}
