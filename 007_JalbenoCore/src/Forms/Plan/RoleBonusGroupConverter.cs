/*
 * Exposes RoleBonusGroup objects to a field-based converter: named fields give the group title,
 * sums formatted with "N2", and "1"/"0" flags that tell which type the grouping key has. The field
 * table and the sub-converter table are built once in the static constructor, shared by every
 * instance, and looked up case-insensitively. Each sub-converter hands the group's grouping key to
 * the converter for that key's type, and falls back to an EmptyConverter when the key has another
 * type. Child converters "items" and "itemsGroupedByDuty" expose the current group's items, the
 * second one regrouped into duty groups.
 */
#region using

using System.Collections.Generic;
using System.Linq;

using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.FieldConverter.ConverterFields;

using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

#endregion

namespace Jalbeno.Core.Forms.Plan
{
    public class RoleBonusGroupConverter : ConverterBase<RoleBonusGroup>
    {
        #region Static Fields

        /// <summary>
        /// Built with ToDictionary keyed by field name, so two fields with the same name (ignoring
        /// case) would make the static constructor throw.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFieldDictionary;
        private static readonly Dictionary<string, System.Func<RoleBonusGroup, IConverter>> SubConverterDictionary;

        #endregion

        #region Constructors and Destructors

        static RoleBonusGroupConverter()
        {
            // bonusValueSum is the gross value: BonusSumGroup 100 plus SalesTaxSumGroup 19 gives
            // 119, formatted with two decimals. The flags test the runtime type of GroupingKey; a
            // key of any other type, such as a contract, yields "0" for all four, and isKeyNull is
            // "1" only when no key is set.
            ConverterFieldDictionary = new IConverterField[]
                {
                    new DynamicConverterField<RoleBonusGroup>(
                        "title", (group, setting) => group.Title),

                    new DynamicNumberConverterField<RoleBonusGroup>(
                        "bonusValueSum", group => group.BonusSumGroup + group.SalesTaxSumGroup, "N2"),

                    new DynamicNumberConverterField<RoleBonusGroup>(
                        "salesTaxValueSum", group => group.SalesTaxSumGroup, "N2"),

                    new DynamicNumberConverterField<RoleBonusGroup>(
                        "netBonusValueSum", group => group.BonusSumGroup, "N2"),

                    new DynamicNumberConverterField<RoleBonusGroup>(
                        "dayFeeSum", group => group.DayFeeSumGroup, "N2"),

                    new DynamicConverterField<RoleBonusGroup>(
                        "isKeyProduction", (group, setting) => group.GroupingKey != null && group.GroupingKey is ts_DataProduction ? "1" : "0"),

                    new DynamicConverterField<RoleBonusGroup>(
                        "isKeyActivity", (group, setting) => group.GroupingKey != null && group.GroupingKey is ts_DataActivity ? "1" : "0"),

                    new DynamicConverterField<RoleBonusGroup>(
                        "isKeyPerson", (group, setting) => group.GroupingKey != null && group.GroupingKey is ts_DataPerson ? "1" : "0"),

                    new DynamicConverterField<RoleBonusGroup>(
                        "isKeyNull", (group, setting) => group.GroupingKey == null ? "1" : "0"),
                }.
                ToDictionary(f => f.Name, System.StringComparer.OrdinalIgnoreCase);

            // Each factory receives the group itself and returns a converter for its grouping key.
            // A key of a different type gives an EmptyConverter, so fields under a non-matching
            // prefix come from an empty converter.
            SubConverterDictionary =
                new Dictionary<string, System.Func<RoleBonusGroup, IConverter>>(System.StringComparer.OrdinalIgnoreCase)
                {
                    { "keyContract.", GetContractConverter },
                    { "keyActivity.", GetActivityConverter },
                    { "keyPerson.", GetPersonConverter },
                    { "keyProduction.", GetProductionConverter }
                };
        }
        #endregion

        #region Methods

        /// <summary>
        /// A null group gives a ProductionConverter over null with a default Zeitraum, not an
        /// EmptyConverter, so a missing group and a mismatched key produce different converter
        /// types. This is the only factory that also passes the group's Period.
        /// </summary>
        private static IConverter GetProductionConverter(RoleBonusGroup group)
        {
            if (group == null)
                return new ProductionConverter(null, default(Zeitraum));

            // The "as" cast yields null for both a null key and a key of another type, so the next
            // check covers both cases.
            var key = group.GroupingKey as ts_DataProduction;

            if (key == null)
                return new EmptyConverter();

            return new ProductionConverter(key, group.Period);
        }

        private static IConverter GetPersonConverter(RoleBonusGroup group)
        {
            // The cast to ts_DataPerson selects the intended constructor overload for a null
            // argument.
            if (group == null)
                return new ContactConverter((ts_DataPerson)null);

            var key = group.GroupingKey as ts_DataPerson;

            if (key == null)
                return new EmptyConverter();

            return new ContactConverter(key);
        }

        private static IConverter GetActivityConverter(RoleBonusGroup group)
        {
            // Same pattern as the other factories: null group, then type check, then a converter
            // over the typed key.
            if (group == null)
                return new ActivityConverter((ts_DataActivity)null);

            var key = group.GroupingKey as ts_DataActivity;

            if (key == null)
                return new EmptyConverter();

            return new ActivityConverter(key);
        }

        private static IConverter GetContractConverter(RoleBonusGroup group)
        {
            if (group == null)
                return new ContractConverter((ts_DataContract)null);

            var key = group.GroupingKey as ts_DataContract;

            if (key == null)
                return new EmptyConverter();

            return new ContractConverter(key);
        }

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// The three constructors pass a single group, a list or a sequence to the base class
        /// unchanged.
        /// </summary>
        public RoleBonusGroupConverter([CanBeNull] RoleBonusGroup data)
            : base(data)
        {
        }

        public RoleBonusGroupConverter(IList<RoleBonusGroup> data)
            : base(data)
        {
        }

        public RoleBonusGroupConverter(IEnumerable<RoleBonusGroup> data)
            : base(data)
        {
        }

        #endregion

        #region Public Properties

        public override string FieldNamePrefix => "group.";

        /// <summary>
        /// Returns the shared static table itself, so any change made through it affects all
        /// instances.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields
        {
            get
            {
                return ConverterFieldDictionary;
            }
        }

        #endregion

        #region Properties

        public override Dictionary<string, System.Func<RoleBonusGroup, IConverter>> SubConverter
        {
            get
            {
                return SubConverterDictionary;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// A new dictionary is built on each call. Its lambdas read CurrentItem only when they are
        /// invoked, so they reflect whichever item is current at that moment.
        /// </summary>
        public override IDictionary<string, System.Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, System.Func<IConverter>>(System.StringComparer.OrdinalIgnoreCase)
                {
                    {
                        "items", () =>
                            {
                                // With no current item, the child converter wraps a null fee
                                // rather than returning null.
                                if (CurrentItem == null)
                                    return new RoleBonusConverter((IRoleBonusFee)null);

                                return new RoleBonusConverter(CurrentItem.Items);
                            }
                    },
                    {
                        "itemsGroupedByDuty", () =>
                        {
                            if (CurrentItem == null)
                                return new RoleBonusDutyGroupConverter((RoleBonusDutyGroup)null);

                            // Only keyed groups are regrouped. A group with a null GroupingKey
                            // makes this factory return null, unlike the null-CurrentItem case
                            // above.
                            if (CurrentItem.GroupingKey != null)
                            {
                                return
                                    new RoleBonusDutyGroupConverter(
                                        (from item in CurrentItem.Items
                                            group item by new
                                                          {
                                                              // Items fall into one RoleBonusDutyGroup only when
                                                              // all five members are equal. Anonymous-type
                                                              // equality compares each member, so three otherwise
                                                              // equal items, two with IsReplacement true and one
                                                              // false, become groups of two and one.
                                                              item.Activity,
                                                              item.Role,
                                                              item.Contract,
                                                              item.CastNote,
                                                              item.IsReplacement
                                                          }
                                            into grp
                                            select
                                                new RoleBonusDutyGroup(grp.Key.Activity, grp.Key.Role, grp.Key.Contract,
                                                                       grp.ToList(), grp.Key.CastNote,
                                                                       grp.Key.IsReplacement)).ToList());
                            }
                            // Callers of this child converter must handle a null result.
                            return null;
                        }
                    },
                };
        }

        #endregion
    }
}
