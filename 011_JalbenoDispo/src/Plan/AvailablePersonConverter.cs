/*
 * Exposes one available-person entry to the field-converter framework as four fields and a
 * sub-converter. The fields are an overlap count, a star mark, a yes/no flag and a text describing
 * each overlap. All four use the same count: overlapping casts plus personal status entries.
 * Fields prefixed "person." go to a contact converter, and both lookup tables are static, so every
 * instance shares them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Dispo.Plan
{
	public class AvailablePersonConverter : ConverterBase<MasterPlanActivityModel.AvailablePerson>
	{
		/// <summary>
		/// Keyed case-insensitively by field name, and ToDictionary throws when the type loads if
		/// two fields share a name. Example: 1 overlapping cast and 2 status entries give a count
		/// of 3, the mark "*" and hasOverlappings true; with no overlaps the mark is an empty
		/// string.
		/// </summary>
		private static readonly Dictionary<string, IConverterField> FieldsLookUp = new Jalbeno.Framework.Converter.Interfaces.IConverterField[]
			{
				new DynamicNumberConverterField<MasterPlanActivityModel.AvailablePerson>("numberOfOverlappings", "", data => data.OverlappingCasts.Count + data.PersStatus.Count, "N2"),
				new DynamicConverterField<MasterPlanActivityModel.AvailablePerson>("overlappingsMark", "", (data, sett) => data.OverlappingCasts.Count + data.PersStatus.Count > 0 ? "*" : ""),
				new DynamicBoolConverterField<MasterPlanActivityModel.AvailablePerson>("hasOverlappings", "", data => data.OverlappingCasts.Count + data.PersStatus.Count > 0),
				new DynamicConverterField<MasterPlanActivityModel.AvailablePerson>("overlappingDescription", "", (data, sett) => GetOverlappingPeriods(data))
			}.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);


		private static readonly Dictionary<string, Func<MasterPlanActivityModel.AvailablePerson, IConverter>> SubConverterLookup = new Dictionary<string, Func<MasterPlanActivityModel.AvailablePerson, IConverter>>(StringComparer.OrdinalIgnoreCase)
		{
			["person."] = GetPersonConverter
		};

		private static string GetOverlappingPeriods(MasterPlanActivityModel.AvailablePerson av)
		{
			// Each status entry gives its times on the activity's Date2 followed by the status
			// type name. Each cast gives start-end in short time format ("t") followed by the
			// activity type short name and formatted title. Each group is joined with ", ", and
			// the two groups are combined through Add with a "," separator.
			return av.PersStatus.JoinToString(", ", n => n.GetTimesOnReferenceDate(av.Activity.Date2).AddWithSpace(n.StatusTyp.Name)).Add(av.OverlappingCasts.JoinToString(", ", n => (n.PeriodWithOffsets.Start.ToString("t") + "-" + n.PeriodWithOffsets.End.ToString("t")).AddWithSpace(n.Activity.ActivityType.ShortName.AddWithSpace(n.Activity.TitleFormatted))), ",");
		}

		private static IConverter GetPersonConverter(MasterPlanActivityModel.AvailablePerson arg)
		{
			// A null entry still yields a ContactConverter built over no person, while an entry
			// whose Person is null yields an EmptyConverter.
			if (arg == null) return new ContactConverter((ts_DataPerson)null);
			if ((ts_DataClass)arg.Person == null) return new EmptyConverter();
			return new ContactConverter(arg.Person);
		}

		public AvailablePersonConverter([CanBeNull] MasterPlanActivityModel.AvailablePerson data) : base(data) { }
		public AvailablePersonConverter([CanBeNull] IList<MasterPlanActivityModel.AvailablePerson> data) : base(data) { }
		public AvailablePersonConverter([CanBeNull] IEnumerable<MasterPlanActivityModel.AvailablePerson> data) : base(data) { }

		public override string FieldNamePrefix
		{
			get { return "AvailablePerson."; }
		}

		public override Dictionary<string, IConverterField> Fields
		{
			get { return FieldsLookUp; }
		}

		public override Dictionary<string, Func<MasterPlanActivityModel.AvailablePerson, IConverter>> SubConverter
		{
			get
			{
				return SubConverterLookup;
			}
		}
	}
}
