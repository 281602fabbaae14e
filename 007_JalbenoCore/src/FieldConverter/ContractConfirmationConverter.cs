/*
 * Turns a contract confirmation into named text values, keyed case-insensitively under the prefix
 * "contractconfirmation.". Plain fields and cost sums come from the static FieldsLookup table.
 * Names that start with "contract.", "actor." or "LastTracking." go to child converters built from
 * the confirmation. InternalGetValue handles "addressee." names itself and passes any other
 * unresolved name to a converter for the contract's person. It uses an address converter that
 * OnMoveNext rebuilds for each record, so addressee fields only work after OnMoveNext has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Core.FieldConverter.ConverterFields;

namespace Jalbeno.Core.FieldConverter
{
	public class ContractConfirmationConverter : ConverterBase<ts_DataContractConfirmation>
	{
		/// <summary>
		/// ToDictionary throws on a duplicate name when the type is first used. In the
		/// "contracttrackings" filter, an empty filter array cts lets every tracking through;
		/// otherwise a tracking's short status name must be non-empty and appear in cts. For
		/// example, with cts = ["OK"], trackings with statuses "OK", "" and "NEW" leave only the
		/// "OK" one.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
		{
			new DynamicConverterField<ts_DataContractConfirmation>("subject", (conf, s) => conf.Subject),
			new DynamicConverterField<ts_DataContractConfirmation>("createdate", (conf, s) => conf.CreateAt.ToShortDateString()),
			new DynamicConverterField<ts_DataContractConfirmation>("summary", (conf, s) => conf.Summary),

			new DynamicNumberConverterField<ts_DataContractConfirmation>("travelcostssum", conf => GetMaturitySum(conf, MaturityCostType.Travel), "N2"),
			new DynamicNumberConverterField<ts_DataContractConfirmation>("accommodationcostssum", conf => GetMaturitySum(conf, MaturityCostType.Accommodation), "N2"),
			new DynamicNumberConverterField<ts_DataContractConfirmation>("travelandaccommodationcostssum", conf => GetMaturitySum(conf, MaturityCostType.Travel, MaturityCostType.Accommodation), "N2"),
			new DynamicNumberConverterField<ts_DataContractConfirmation>("travelandaccommodationcostssumprerehearsalstart", conf => GetMaturitySumPreRehearsalStart(conf, MaturityCostType.Travel, MaturityCostType.Accommodation), "N2"),
			new DynamicNumberConverterField<ts_DataContractConfirmation>("travelandaccommodationcostssumpostrehearsalstart", conf => GetMaturitySumPostRehearsalStart(conf, MaturityCostType.Travel, MaturityCostType.Accommodation), "N2"),
			new DynamicNumberConverterField<ts_DataContractConfirmation>("miscellaneouscostssum", conf => GetMaturitySum(conf, MaturityCostType.Other), "N2"),
			new DynamicNumberConverterField<ts_DataContractConfirmation>("performancefeessum", conf => GetMaturitySum(conf, MaturityCostType.Déplacement) + GetMaturitySum(conf, MaturityCostType.Cachet), "N2"),
			new DynamicNumberConverterField<ts_DataContractConfirmation>("rehearsalfeessum", conf => GetMaturitySum(conf, MaturityCostType.Répétition), "N2"),

			new DynamicListConverterField<ts_DataContractConfirmation, ts_DataPersContractTracking, ContractConfirmationTrackingConverter>("contracttrackings", GetContractTrackings, (e, f) => GetContractTrackingConverter(e, f), (t, cts) => cts.Length == 0 || !string.IsNullOrEmpty(t.ContractTrackingStatus.NameShort) && cts.Contains(t.ContractTrackingStatus.NameShort))
		}.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Maps a field-name prefix to a factory for a child converter. The comparer ignores case,
		/// so "LastTracking." also matches "lasttracking.".
		/// </summary>
		private static readonly Dictionary<string, Func<ts_DataContractConfirmation, IConverter>> SubConverterLookup = new Dictionary<string, Func<ts_DataContractConfirmation, IConverter>>(StringComparer.OrdinalIgnoreCase)
		{
			{ "contract.", GetContractConverter },
			{ "actor.", GetActorConverter },
			{ "LastTracking.", GetContractConfirmationTrackingConverter }
		};

		/// <summary>
		/// With no confirmation this returns a converter over a single null tracking instead of
		/// over the given trackings.
		/// </summary>
		private static IConverter GetContractTrackingConverter([CanBeNull]ts_DataContractConfirmation data, IEnumerable<ts_DataPersContractTracking> trackings)
		{
			if (data == null)
				return new ContractConfirmationTrackingConverter((ts_DataPersContractTracking)null);

			return new ContractConfirmationTrackingConverter(trackings);
		}

		/// <summary>
		/// Makes the "LastTracking." child converter over the confirmation's LastTrackingItem, or
		/// over a null tracking when there is no confirmation.
		/// </summary>
		[NotNull]
		private static IConverter GetContractConfirmationTrackingConverter([CanBeNull]ts_DataContractConfirmation data)
		{
			if (data == null)
				return new ContractConfirmationTrackingConverter((ts_DataPersContractTracking)null);

			return new ContractConfirmationTrackingConverter(data.LastTrackingItem);
		}
		public ContractConfirmationConverter(ts_DataContractConfirmation confirmation) : base(confirmation) { }
		/// <summary>
		/// Only dates that are maturity dates, are not cancellations and have a cost type listed in
		/// cost are summed. For example, Travel 100, Accommodation 50 and a cancelled Travel 30
		/// give 100 for Travel alone and 150 for Travel with Accommodation. An empty sequence sums
		/// to 0.
		/// </summary>
		private static double GetMaturitySum(ts_DataContractConfirmation confirmation, params MaturityCostType[] cost)
		{
			return confirmation.ContractDateConfirmations
				.Where(i => i.ContractDate.IsMaturityDate && !i.IsCancellation && i.ContractDate.MaturityCostType.HasValue && i.ContractDate.MaturityCostType.Value.EqualsAny(cost))
				.Sum(c => c.ContractDate.MaturityAmount);
		}
		/// <summary>
		/// Adds a condition to the GetMaturitySum filter: the date must have a start whose calendar
		/// day falls strictly before the first rehearsal day of the production's activities for the
		/// role's period. Dates with no start count in neither this sum nor the post-rehearsal one,
		/// so the two sums together can be less than GetMaturitySum.
		/// </summary>
		private static double GetMaturitySumPreRehearsalStart(ts_DataContractConfirmation confirmation, params MaturityCostType[] cost)
		{
			return confirmation.ContractDateConfirmations
				.Where(i => i.ContractDate.IsMaturityDate && !i.IsCancellation && i.ContractDate.MaturityCostType.HasValue && i.ContractDate.MaturityCostType.Value.EqualsAny(cost) && (i.ContractDate.Start.HasValue && i.ContractDate.Start.Value.Date < i.ContractDate.ContractRole.Role.Production.GetActivitiesByPeriod(i.ContractDate.ContractRole.Period).FirstRehearsal.Date))
				.Sum(c => c.ContractDate.MaturityAmount);
		}
		/// <summary>
		/// Uses &gt;=, so a date that starts on the first rehearsal day counts here and not in the
		/// pre-rehearsal sum.
		/// </summary>
		private static double GetMaturitySumPostRehearsalStart(ts_DataContractConfirmation confirmation, params MaturityCostType[] cost)
		{
			return confirmation.ContractDateConfirmations
				.Where(i => i.ContractDate.IsMaturityDate && !i.IsCancellation && i.ContractDate.MaturityCostType.HasValue && i.ContractDate.MaturityCostType.Value.EqualsAny(cost) && (i.ContractDate.Start.HasValue && i.ContractDate.Start.Value.Date >= i.ContractDate.ContractRole.Role.Production.GetActivitiesByPeriod(i.ContractDate.ContractRole.Period).FirstRehearsal.Date))
				.Sum(c => c.ContractDate.MaturityAmount);
		}
		private static IConverter GetContractConverter(ts_DataContractConfirmation data)
		{
			if (data == null)
				return new ContractConverter((ts_DataContract)null);
			return new ContractConverter(data.Contract);
		}
		/// <summary>
		/// The "actor" is the contract's person. InternalGetValue also uses this converter as its
		/// fallback.
		/// </summary>
		private static IConverter GetActorConverter(ts_DataContractConfirmation data)
		{
			if (data == null)
				return new ContactConverter((ts_DataPerson)null);
			return new ContactConverter(data.Contract.Person);
		}
		/// <summary>
		/// Returns an empty list for a null confirmation, so the list field has something to
		/// iterate.
		/// </summary>
		private static IEnumerable<ts_DataPersContractTracking> GetContractTrackings(ts_DataContractConfirmation data)
		{
			if (data == null) return new List<ts_DataPersContractTracking>();
			return data.ContractTrackings;
		}
		public override string FieldNamePrefix => "contractconfirmation.";
		public override Dictionary<string, Func<ts_DataContractConfirmation, IConverter>> SubConverter => SubConverterLookup;
		public override Dictionary<string, IConverterField> Fields => FieldsLookup;
		/// <summary>
		/// Rebuilt by OnMoveNext for each record; it stays null until OnMoveNext first runs.
		/// </summary>
		private AddressConverter m_addresseeConverter;
		/// <summary>
		/// Adds "addressee." with no description, because that prefix is handled in
		/// InternalGetValue and is not in SubConverterLookup.
		/// </summary>
		public override IDictionary<string, string> GetFieldNamesAndDescriptions(FieldNameFilterOptions options, int currentDepth = 0)
		{
			IDictionary<string, string> ret = base.GetFieldNamesAndDescriptions(options, currentDepth);
			ret.Add("addressee.", null);

			return ret;
		}
		protected override bool InternalGetValue(ts_DataContractConfirmation data, string fieldName, out string fieldValue, string pattern, object parameters)
		{
			// When the contract's person is the addressee's parent, the name is suppressed: the
			// field counts as resolved, with a null value.
			if (fieldName == "addressee.name" && data.Contract.Person == data.Addressee.Parent)
			{
				fieldValue = null;
				return true;
			}
			// Strips the prefix and asks the addressee converter.
			if (m_addresseeConverter != null && fieldName.StartsWith("addressee."))
				return m_addresseeConverter.GetValue(fieldName.Replace("addressee.", string.Empty), out fieldValue, pattern, parameters);

			IConverter actorConverter = GetActorConverter(data);
			if (actorConverter != null)
			{
				// MoveNext positions the new converter on the person before any value is read.
				actorConverter.MoveNext();

				if (actorConverter.GetValue(fieldName, out fieldValue, pattern, parameters))
					return true;
			}

			// An unresolved name gives an empty string and false.
			fieldValue = string.Empty;
			return false;
		}
		protected override void OnMoveNext([CanBeNull] ts_DataContractConfirmation data)
		{
			// Passes a null addressee through when there is no confirmation, and positions the
			// converter at once so later lookups can read from it.
			m_addresseeConverter = new AddressConverter(data?.Addressee);
			m_addresseeConverter.MoveNext();
		}
	}
}
