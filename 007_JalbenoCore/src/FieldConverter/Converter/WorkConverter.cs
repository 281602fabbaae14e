/*
 * Describes a work for the field-conversion framework under the "work." prefix. Scalar fields read
 * title, debut, language, description and genre data straight from the work. "Creators" and
 * "Versions" expand into WorkCreatorConverter and WorkVersionConverter instances over the work's
 * lists. FilterCreators decides which creators a filter keeps by comparing the filter strings with
 * the creator's Job names and numbers. The field table is static, built once and keyed
 * case-insensitively, and no sub-converters are declared here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.Converter.Work;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class WorkConverter : ConverterBase<ts_DataWork>
    {
        /// <summary>
        /// Most getters dereference the work directly; only OriginalTitle uses a null-conditional.
        /// Genre reads work.Genre.Name, and Branch reads work.Genre.MainGenre.Name, so Branch needs
        /// both levels to be non-null. The Versions filter always returns true, so filter strings
        /// never drop a version.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
                {
                        new DynamicConverterField<ts_DataWork>("Title",
                                                               Resources.WorkConverter_Title,
                                                               (work, setting) => work.Title),
                        new DynamicConverterField<ts_DataWork>("OriginalTitle",
                                                               Resources.WorkConverter_OriginalTitle,
                                                               (work, setting) => work?.OriginalTitle),
                        new DynamicConverterField<ts_DataWork>("SubTitle",
                                                               Resources.WorkConverter_SubTitle,
                                                               (work, setting) => work.SubTitle),
                        new DynamicDateOrYearConverterField<ts_DataWork>("DebutDateOrYear",
                                                                         Resources.WorkConverter_DebutDateOrYear,
                                                                         work => work.DebutDateOrYear),
                        new DynamicConverterField<ts_DataWork>("DebutPlace",
                                                               Resources.WorkConverter_DebutPlace,
                                                               (work, setting) => work.DebutPlace),
                        new DynamicConverterField<ts_DataWork>("LanguageCode",
                                                               Resources.WorkConverter_LanguageCode,
                                                               (work, setting) => work.LanguageCode),
                        new DynamicConverterField<ts_DataWork>("Language",
                                                               Resources.WorkConverter_Language,
                                                               (work, setting) => work.Language),
                        new DynamicConverterField<ts_DataWork>("Description",
                                                               Resources.WorkConverter_Description,
                                                               (work, setting) => work.Description),
                        new DynamicConverterField<ts_DataWork>("Genre",
                                                               Resources.WorkConverter_Genre,
                                                               (work, setting) => work.Genre.Name),
                        new DynamicConverterField<ts_DataWork>("Branch",
                                                               Resources.WorkConverter_Branch,
                                                               (work, setting) => work.Genre.MainGenre.Name),
                        new DynamicListConverterField<ts_DataWork, ts_DataWorkCreator, WorkCreatorConverter>(
                                "Creators", work => work.Creators,
                                (work, creators) => new WorkCreatorConverter(creators), FilterCreators),
                        new DynamicListConverterField<ts_DataWork, ts_DataWorkVersion, WorkVersionConverter>(
                                "Versions", work => work.Versions,
                                (work, versions) => new WorkVersionConverter(versions), (version, strings) => true)
                }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// A null or empty filter keeps every creator. Otherwise the creator is kept when any
        /// filter string matches one of its Job names through EqualsAnyIC or one of its numeric Job
        /// values through EqualsAny.
        /// </summary>
        private static bool FilterCreators(ts_DataWorkCreator creator, [CanBeNull] string[] filterItems)
        {
            if (filterItems == null || filterItems.Length == 0) {
                return true;
            }

            // The "D" format writes each selected enum value as its decimal number, so a selected
            // value whose underlying number is 4 is compared as "4".
            var values = creator.Job.GetSelectedEnumValues()
                                .Select(v => v.ToString("D"))
                                .ToArray();
            // An enum's ToString joins the names of combined flags with ", ". Splitting on commas
            // and trimming therefore yields one bare name per set flag, and a single name for a
            // single value.
            var items  = creator.Job.ToString()
                                .Split(',')
                                .Select(i => i.Trim())
                                .ToArray();
            // The first matching filter string ends the search, so the order of the filter strings
            // does not change the result.
            foreach (var filterItem in filterItems) {
                if (filterItem.EqualsAnyIC(items) || filterItem.EqualsAny(values)) {
                    return true;
                }
            }

            return false;
        }

        #region Overrides of ConverterBase<ts_DataWork>

        /// <summary>
        /// For list arguments, C# overload resolution picks the IList overload over the IEnumerable
        /// one. All three constructors pass the data straight to ConverterBase.
        /// </summary>
        public WorkConverter([CanBeNull] ts_DataWork data) : base(data) { }

        public WorkConverter([CanBeNull] IList<ts_DataWork> data) : base(data) { }

        public WorkConverter(IEnumerable<ts_DataWork> data) : base(data) { }

        public override string FieldNamePrefix => "work.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        #endregion
    }
}
