/*
 * Exposes a contract date (ts_DataContractDate) to the converter framework as named text values
 * and as nested converters. A static, case-insensitive table maps each field key to a lambda that
 * reads the date itself, its contract role and production, its cast activity or its maturity. Most
 * of these lambdas return an empty string when the value they need is absent. A second static
 * table maps key prefixes such as activity. to factory methods that build converters for related
 * objects. Both tables and the contractdate. prefix are handed to ConverterBase through overridden
 * properties, and the constructors pass one date or a collection straight to the base.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using DC = Jalbeno.DataClasses.Personal;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.FieldConverter
{
    public class ContractDateConverter : ConverterBase<DC.ts_DataContractDate>
    {
        #region " Field Dictionary "

        /// <summary>
        /// The table is built once per type, and ToDictionary throws on a duplicate key. Under
        /// OrdinalIgnoreCase, names that differ only in case (IsCanceled and iscanceled) count as
        /// duplicates, so a new field needs a name not already used in any casing. Each lambda gets
        /// the date d and a setting s, and only begin reads s.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new List<IConverterField>
        {
            new DynamicConverterField<DC.ts_DataContractDate>("day",
                (d, s) => 
            {
                if (!d.Start.HasValue)
                {
                    return string.Empty;
                }

                // The ddd format gives the abbreviated day name in the current culture, such as
                // Mon for a Monday with an English culture.
                return d.Start.Value.ToString("ddd");
            }), 
            new DynamicDateTimeConverterField<DC.ts_DataContractDate>("date", d => d.Start),
            new DynamicConverterField<DC.ts_DataContractDate>("begin",
                (d, s) => 
            {
                if (!d.Start.HasValue)
                {
                    return string.Empty;
                }

                // A missing setting or a blank pattern falls back to the culture's short date.
                // Otherwise the pattern is used as a custom date format, so a pattern of HH:mm
                // prints only the start time.
                if (s == null || string.IsNullOrEmpty(s.Pattern))
                {
                    return d.Start.Value.ToShortDateString();
                }

                return d.Start.Value.ToString(s.Pattern);
            }), 
            new DynamicConverterField<DC.ts_DataContractDate>("end",
                (d,s) => 
            {
                if (!d.End.HasValue)
                {
                    return string.Empty;
                }

                // Unlike begin, end ignores the setting and always uses the culture's short date.
                return d.End.Value.ToShortDateString();
            }), 
            new DynamicConverterField<DC.ts_DataContractDate>("playcast", 
                (d,s) =>
                {
                    // Joins the role name and the production title with a slash, so name A and
                    // title B give A / B. playlongcast builds the same string from the original
                    // title.
                    return d.ContractRole.Name + " / " + d.ContractRole.Role.Production.Title;
                }), 
            new DynamicConverterField<DC.ts_DataContractDate>("playlongcast", 
                (d,s) =>
                {
                    return d.ContractRole.Name + " / " + d.ContractRole.Role.Production.OriginalTitle;
                }), 
            new DynamicConverterField<DC.ts_DataContractDate>("playlong", 
                (d,s) =>
                {
                    return d.ContractRole.Role.Production.OriginalTitle;
                }), 
            new DynamicConverterField<DC.ts_DataContractDate>("cast", 
                (d,s) =>
                {
                    return d.ContractRole.Name;
                }), 
            new DynamicConverterField<DC.ts_DataContractDate>("composer", 
                (d,s) =>
                {
                    return d.ContractRole.Role.Production.Creator;
                }),
            new DynamicConverterField<DC.ts_DataContractDate>("stage",
                (d, s) => 
            {
                // Cast is only read when present, and the stage is taken from the cast's activity
                // only if that activity has one.
                if (d.Cast == null || d.Cast.Activity.Stage == null)
                {
                    return string.Empty;
                }

                return d.Cast.Activity.Stage.Name;
            }),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("isrehearsal",
                d => d.IsRehearsal),
            new DynamicConverterField<DC.ts_DataContractDate>("shortdate",
                (d, s) => 
                {
                    if (!d.Start.HasValue)
                    {
                        return string.Empty;
                    }

                    return d.Start.Value.ToShortDateString();
                }),
            new DynamicConverterField<DC.ts_DataContractDate>("begintime",
                (d, s) => 
                {
                    if (!d.Start.HasValue)
                    {
                        return string.Empty;
                    }

                    return d.Start.Value.ToShortTimeString();
                }), 
            new DynamicConverterField<DC.ts_DataContractDate>("endtime",
                (d, s) => 
                {
                    if (!d.End.HasValue)
                    {
                        return string.Empty;
                    }

                    return d.End.Value.ToShortTimeString();
                }), 
            new DynamicConverterField<DC.ts_DataContractDate>("activitytype",
                (d, s) => 
                {
                    // Cast dates take their type from the cast's activity. Any other date reports
                    // a type only when it is flagged as an activity date and carries an
                    // ActivityType; otherwise it gets an empty string.
                    if (!d.IsCastDate)
                    {
                        return d.IsActivityDate && d.ActivityType != null ? d.ActivityType.ShortName : string.Empty;
                    }
                    
                    if (d.Cast == null || d.Cast.Activity.ActivityType == null)
                    {
                        return string.Empty;
                    }

                    return d.Cast.Activity.ActivityType.ShortName;
                }),
            new DynamicNumberConverterField<DC.ts_DataContractDate>("maturityamount",
                d => d.IsMaturityDate && d.Maturity != null ? d.MaturityAmount : 0.0, "N2"),
            new DynamicConverterField<DC.ts_DataContractDate>("maturitydescription", 
                (d, s) => d.IsMaturityDate && d.Maturity != null ? d.MaturityDescription : string.Empty),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("iscastdate",
                d => d.IsCastDate),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("ismaturitydate",
                d => d.IsMaturityDate),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("isactivitydate",
                d => d.IsActivityDate),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("issimpledate",
                d => d.IsSimpleDate),
            new DynamicEnumConverterField<DC.ts_DataContractDate>("maturitycosttype", 
                d => d.IsMaturityDate && d.Maturity != null ? d.MaturityCostType : (MaturityCostType?)null, null),
            new DynamicStringConverterField<DC.ts_DataContractDate>("maturitycostaccount",
                d => d.IsMaturityDate && d.Maturity != null ? d.Maturity.Account?.Name : null),
            new DynamicConverterField<DC.ts_DataContractDate>("note",
                (d, s) => d.Note),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("iscostingdate",
                d => d.IsCostingDate),
            new DynamicConverterField<DC.ts_DataContractDate>("lookupid",
                (date, setting) => date.LookupId),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("IsCanceled",
                d => d.IsCanceled), 
            new DynamicBoolConverterField<DC.ts_DataContractDate>("IsCover",
                d => d.IsCover),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("IsReplacement",
                d => d.IsReplacement),
            new DynamicBoolConverterField<DC.ts_DataContractDate>("HasReplacement",
                d => d.HasReplacement)
        }.ToDictionary(a => a.Name, StringComparer.OrdinalIgnoreCase);

        #endregion

        #region " SubConverter "

        // sub converters
        private static readonly Dictionary<string, Func<DC.ts_DataContractDate, IConverter>> SubConverterLookup = 
            new Dictionary<string, Func<DC.ts_DataContractDate, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"activity.", GetActivityConverter },
            {"activitytype.", GetActivityTypeConverter },
            {"replacementContractDate.", GetReplacementContractDateConverter },
            {"replacedContractDate.", GetReplacedContractDateConverter },
        };

        /// <summary>
        /// Builds a key-only converter for the date that replaces this one. A null date, or one
        /// without a replacement, gets a converter over null data, so callers receive a converter
        /// in every case rather than null.
        /// </summary>
        private static IConverter GetReplacementContractDateConverter([CanBeNull] DC.ts_DataContractDate contractDate)
        {
            if (contractDate == null)
            {
                // The cast picks the single-date constructor, because a bare null would be
                // ambiguous among the four constructor overloads.
                return new ContractDateConverter((DC.ts_DataContractDate)null) { SuggestKeyOnly = true };
            }

            if (contractDate.HasReplacement)
            {
                return new ContractDateConverter(contractDate.ReplacementContractDate) { SuggestKeyOnly = true };
            }

            return new ContractDateConverter((DC.ts_DataContractDate)null) { SuggestKeyOnly = true };
        }

        /// <summary>
        /// Mirrors the replacement factory in the other direction: only a date flagged
        /// IsReplacement exposes the date it replaced.
        /// </summary>
        private static IConverter GetReplacedContractDateConverter([CanBeNull] DC.ts_DataContractDate contractDate)
        {
            if (contractDate == null)
            {
                return new ContractDateConverter((DC.ts_DataContractDate)null) { SuggestKeyOnly = true };
            }

            if (contractDate.IsReplacement)
            {
                return new ContractDateConverter(contractDate.ReplacedContractDate) { SuggestKeyOnly = true };
            }

            return new ContractDateConverter((DC.ts_DataContractDate)null) { SuggestKeyOnly = true };
        }
        
        /// <summary>
        /// Chooses the activity type by the same rules as the activitytype field. A null date
        /// yields an ActivityTypeConverter over null data, while a date with no reachable type
        /// yields an EmptyConverter, so these two cases produce different converter types.
        /// </summary>
        private static IConverter GetActivityTypeConverter(DC.ts_DataContractDate date)
        {
            if (date == null)
            {
                return new ActivityTypeConverter((ts_DataActivityType)null);
            }

            if (date.IsCastDate)
            {
                if (date.Cast != null && date.Cast.Activity.ActivityType != null)
                {
                    return new ActivityTypeConverter(date.Cast.Activity.ActivityType);
                }
            }
            else if (date.IsActivityDate)
            {
                if (date.ActivityType != null)
                {
                    return new ActivityTypeConverter(date.ActivityType);
                }
            }
            
            return new EmptyConverter();
        }

        /// <summary>
        /// Unlike the activity-type factory, this one reads Activity directly and does not check
        /// IsCastDate first.
        /// </summary>
        private static IConverter GetActivityConverter(DC.ts_DataContractDate contractDate)
        {
            if (contractDate == null)
            {
                return new ActivityConverter((ts_DataActivity)null);
            }

            if (contractDate.Activity == null)
            {
                return new EmptyConverter();
            }

            return new ActivityConverter(contractDate.Activity);
        }

        #endregion

        #region " Constructors "
        
		/// <summary>
		/// Data may be null, and the factories above use this to build converters that have no
		/// date.
		/// </summary>
		public ContractDateConverter([CanBeNull] DC.ts_DataContractDate data)
            : base(data)
		{
		}
        
		public ContractDateConverter(IList<DC.ts_DataContractDate> data)
            : base(data)
		{
		}
        
        public ContractDateConverter(IEnumerable<DC.ts_DataContractDate> data)
            : base(data)
		{
		}
        
        /// <summary>
        /// The cast makes the choice of the base's IList overload explicit for arrays.
        /// </summary>
        public ContractDateConverter(DC.ts_DataContractDate[] data)
            : base((IList<DC.ts_DataContractDate>)data)
		{
		}
		
        #endregion
        
        #region " Converter properties"
        /// <summary>
        /// The field keys in the tables above are stored without this prefix.
        /// </summary>
        public override string FieldNamePrefix => "contractdate.";
        
        /// <summary>
        /// Both properties return the shared static tables, so every instance sees the same
        /// entries, and changing a table would change it for all converters of this type.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
        public override Dictionary<string, Func<DC.ts_DataContractDate, IConverter>> SubConverter => SubConverterLookup;
    	#endregion
    }
}
