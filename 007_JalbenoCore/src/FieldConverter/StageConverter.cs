/*
 * Exposes a stage record (ts_DataLocation) as named converter fields under the "stage." prefix. A
 * static, case-insensitive table maps each field name to a getter, and a second table maps
 * "LocationGroup." and "StageDetails." prefixes to factories for nested converters. A person
 * converter is attached as a direct sub-converter. Each child factory follows one pattern: a null
 * stage still gets a typed converter built over null, while a stage lacking the child gets an
 * EmptyConverter. PreLoad can be called beforehand to bulk-load stage addresses when
 * address-related fields are requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Enums;

namespace Jalbeno.Core.FieldConverter {
    public class StageConverter : ConverterBase<ts_DataLocation> {
        /// <summary>
        /// Built once per type. ToDictionary throws on names that collide when case is ignored, so
        /// a new entry must not reuse an existing name in any casing.
        /// </summary>
        private static Dictionary<string,IConverterField> m_fieldsLookup = new List<IConverterField>() {

            new DynamicStringConverterField<ts_DataLocation>("name",
                    stage => stage.Name) {
                    SuggestionImportance = Importance.High
                },
            new DynamicStringConverterField<ts_DataLocation>("name_en",
                    stage => stage.NameEN) {
                    SuggestionImportance = Importance.None
                },

            new DynamicStringConverterField<ts_DataLocation>("shortName",
                    stage => stage.ShortName) {
                    SuggestionImportance = Importance.High
                },
            new DynamicStringConverterField<ts_DataLocation>("shortName_en",
                    stage => stage.ShortNameEN) {
                    SuggestionImportance = Importance.None
                },

            new DynamicBoolConverterField<ts_DataLocation>("isTourPerformanceStage",
                    stage => stage.IsTourPerformanceStage) {
                    SuggestionImportance = Importance.DoNotSuggest
                },
            new DynamicNumberConverterField<ts_DataLocation>("internalId",
                    stage => stage.LocationId, "0") {
                    SuggestionImportance = Importance.DoNotSuggest
                },
            new DynamicNumberConverterField<ts_DataLocation>("travelTime",
                    stage => stage.TimeOfTravel, "0") {
                    SuggestionImportance = Importance.None
                },

            new DynamicStringConverterField<ts_DataLocation>("nameshort",
                    stage => stage.ShortName) {
                    Obsolete = new ObsoleteAttribute("shortName")
                },
            new DynamicStringConverterField<ts_DataLocation>("nameshort_en",
                    stage => stage.ShortNameEN) {
                    Obsolete = new ObsoleteAttribute("shortName_en")
                },

              new DynamicStringConverterField<ts_DataLocation>("locationGroup",
                    stage => (stage.LocationGroup != null) ? stage.LocationGroup.Name : string.Empty) {
                    Obsolete = new ObsoleteAttribute("locationGroup.")
                },
            }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

       /// <summary>
       /// Keys end with a dot and match case-insensitively. The obsolete "locationGroup." hint
       /// above therefore resolves to the "LocationGroup." entry here.
       /// </summary>
       private static readonly Dictionary<string , Func<ts_DataLocation, IConverter>> SubConverterLookup = new Dictionary<string, Func<ts_DataLocation, IConverter>>(StringComparer.OrdinalIgnoreCase) {
            { "LocationGroup.", GetStageGroupConverter },
            { "StageDetails.", s=> {
                var res = GetStageDetailsConverter(s);
                // Only the StageDetails converter gets SuggestKeyOnly set. It is set on each new
                // instance, so every call to the factory returns a flagged converter.
                res.SuggestKeyOnly = true;
                return res;
            } },
        };


        public static void PreLoad(HashSet<string> fields) {
            // The names are compared as exact strings, so the result depends on the comparer the
            // caller built the set with.
            if (fields.Contains("stage.city") ||
               fields.Contains("stage.address") ||
               fields.Contains("stage.mailingaddress") ||
               fields.Contains("stage.city") ||
               fields.Contains("stage.comentries") ||
               fields.Contains("stage.tel")) {
                // A single call loads addresses for the whole cached location list, not only for
                // the converter's own data.
                ts_evt.DataCache.GetMasterDataList<ts_DataLocation_C, ts_DataLocation>().PreLoadStageAdress();
            }
        }

        /// <summary>
        /// An instance field rather than a static one, but the lambda captures no instance state.
        /// The cast on null selects the ts_DataPerson constructor overload of ContactConverter.
        /// </summary>
        private Func<ts_DataLocation, IConverter> m_personConverter = a => {
            if (a == null) {
                return new ContactConverter((ts_DataPerson)null);
            }

            if (a.Person == null) {
                return new EmptyConverter();
            }

            return new ContactConverter(a.Person);
        };

        private static IConverter GetStageDetailsConverter(ts_DataLocation arg) {
            if (arg == null) {
                // The cast to ts_DataStageDetails is needed so that a bare null picks the matching
                // constructor overload.
                return new StageDetailsConverter((ts_DataStageDetails)null);
            }
            if (arg.StageDetails == null) {
                return new EmptyConverter();
            }
            return new StageDetailsConverter(arg.StageDetails);
        }

        private static IConverter GetStageGroupConverter(ts_DataLocation stage) {
            if (stage == null) {
                return new StageGroupConverter(null);
            }

            // A stage with no group yields an EmptyConverter rather than a group converter over
            // null.
            if (stage.LocationGroup == null) {
                return new EmptyConverter();
            }
            return new StageGroupConverter(stage.LocationGroup);
        }

        public StageConverter([CanBeNull] ts_DataLocation data) : base(data) { }

        public StageConverter(IList<ts_DataLocation> data) : base(data) {}
        /// <summary>
        /// The array is cast to IList so that the call binds to the list overload of the base
        /// constructor.
        /// </summary>
        public StageConverter(ts_DataLocation[] data) : base((IList<ts_DataLocation>)data) {}
        public override string FieldNamePrefix => "stage.";

        /// <summary>
        /// A new list is allocated on every read. It holds the one person factory.
        /// </summary>
        protected override List<Func<ts_DataLocation, IConverter>> DirectSubConverter => new List<Func<ts_DataLocation, IConverter>>() { m_personConverter };
        public override Dictionary<string, IConverterField> Fields => m_fieldsLookup;
         
        /// <summary>
        /// Returns the shared static table, so changes made through this property affect every
        /// StageConverter.
        /// </summary>
        public override Dictionary<string, Func<ts_DataLocation, IConverter>> SubConverter => SubConverterLookup;
    }
}
