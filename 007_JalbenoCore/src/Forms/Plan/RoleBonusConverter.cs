/*
 * Exposes a role bonus fee as named text fields and hands prefixed names on to converters for the
 * fee's contract, bonus, cost unit, activity, role and account. Both lookups are built once in the
 * static constructor and shared by every instance through the Fields and SubConverter overrides,
 * with "rolebonus." as this converter's own prefix. All keys in both lookups compare
 * case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Core.Forms.Plan
{
    public class RoleBonusConverter : FieldConverter.ConverterBase<IRoleBonusFee>
    {
        /// <summary>
        /// Maps a field name to its formatter. Money values are formatted with "N2", so 1234.5
        /// becomes "1,234.50" under an en-US culture. "bonusValue" is the gross amount: a net bonus
        /// of 100 with sales tax of 19 gives 119. "netBonusValue" gives 100 and "salesTaxValue"
        /// gives 19.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> ConverterFieldDictionary;
        /// <summary>
        /// Keys are prefixes that end in a dot, each paired with a factory that builds the
        /// converter for the related object of a given fee.
        /// </summary>
        private static readonly Dictionary<string, Func<IRoleBonusFee, IConverter>> SubConverterDictionary;

        static RoleBonusConverter()
        {
            // ToDictionary throws if two fields share a name. Because the comparer ignores case,
            // names that differ only in case also count as duplicates.
            ConverterFieldDictionary = new IConverterField[]
            {
                new FieldConverter.ConverterFields.DynamicConverterField<IRoleBonusFee>("dayFee", (bonus, setting) => bonus.GetDayFee().ToString("N2")),
                new FieldConverter.ConverterFields.DynamicConverterField<IRoleBonusFee>("roleBonusDescription", (bonus, setting) => bonus.RoleBonusDescription),
                new FieldConverter.ConverterFields.DynamicConverterField<IRoleBonusFee>("title", (bonus, setting) => bonus.Title),
                new FieldConverter.ConverterFields.DynamicDateTimeConverterField<IRoleBonusFee>("start", bonus => bonus.Period.Start),
                new FieldConverter.ConverterFields.DynamicPeriodConverterField<IRoleBonusFee>("period", (period, setting) => Tuple.Create(period.Period, period.Name)),
                new FieldConverter.ConverterFields.DynamicNumberConverterField<IRoleBonusFee>("bonusValue", bonus => bonus.GetBonusValue() + bonus.GetSalesTaxValue(), "N2"),
                new FieldConverter.ConverterFields.DynamicNumberConverterField<IRoleBonusFee>("salesTaxValue", bonus => bonus.GetSalesTaxValue(), "N2"),
                new FieldConverter.ConverterFields.DynamicNumberConverterField<IRoleBonusFee>("netBonusValue", bonus => bonus.GetBonusValue(), "N2"),
                new FieldConverter.ConverterFields.DynamicNumberConverterField<IRoleBonusFee>("bonusValueIncontractCurrency", bonus => bonus.GetBonusValueInContractCurrency(), "N2"),
                new FieldConverter.ConverterFields.DynamicConverterField<IRoleBonusFee>("note", (fee, setting) => fee.Note),
                new FieldConverter.ConverterFields.DynamicConverterField<IRoleBonusFee>("castNote", (fee, setting) => fee.CastNote),
                new FieldConverter.ConverterFields.DynamicBoolConverterField<IRoleBonusFee>("IsReplacement",fee => fee.IsReplacement),
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

            // The keys here must keep their trailing dot, so that "role.name" can be told apart
            // from a plain field such as "roleBonusDescription".
            SubConverterDictionary = new Dictionary<string, Func<IRoleBonusFee, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                { "contract.", GetContractConverter },
                { "bonus.", GetBonusConverter },
                { "costUnit.", GetCostUnitConverter },
                { "activity.", GetActivityConverter },
                { "role.", GetRoleConverter },
                { "account.", GetAccountConverter }
            };
        }

        /// <summary>
        /// The role, account, activity, cost unit and bonus factories follow one pattern. A null
        /// fee yields a typed converter with null data, a null related object yields an
        /// EmptyConverter, and otherwise the factory wraps the object.
        /// </summary>
        private static IConverter GetRoleConverter(IRoleBonusFee roleBonusFee)
        {
            if (roleBonusFee == null)
            {
                // The cast on null picks the RoleConverter constructor overload that takes a
                // ts_DataRole; a bare null literal could match more than one overload.
                return new FieldConverter.RoleConverter((ts_DataRole)null);
            }

            // A fee without a role gets an EmptyConverter instead of a RoleConverter over null,
            // unlike the null-fee case above.
            return roleBonusFee.Role == null
                ? new FieldConverter.EmptyConverter()
                : new FieldConverter.RoleConverter(roleBonusFee.Role);
        }

        private static IConverter GetAccountConverter(IRoleBonusFee roleBonusFee)
        {
            if (roleBonusFee == null)
            {
                return new FieldConverter.AccountConverter(null);
            }

            return roleBonusFee.Account == null ? new FieldConverter.EmptyConverter() : new FieldConverter.AccountConverter(roleBonusFee.Account);
        }

        private static IConverter GetActivityConverter(IRoleBonusFee roleBonusFee)
        {
            if (roleBonusFee == null)
            {
                return new FieldConverter.ActivityConverter((ts_DataActivity)null);
            }

            return roleBonusFee.Activity == null
                ? new FieldConverter.EmptyConverter()
                : new FieldConverter.ActivityConverter(roleBonusFee.Activity);
        }

        private static IConverter GetCostUnitConverter(IRoleBonusFee roleBonusFee)
        {
            if (roleBonusFee == null)
            {
                return new FieldConverter.Converter.Payment.CostUnitConverter((ts_DataCostUnit)null);
            }

            return roleBonusFee.CostUnit == null
                ? new FieldConverter.EmptyConverter()
                : new FieldConverter.Converter.Payment.CostUnitConverter(roleBonusFee.CostUnit);
        }

        private static IConverter GetBonusConverter(IRoleBonusFee roleBonusFee)
        {
            if (roleBonusFee == null)
            {
                return new FieldConverter.BonusConverter((ts_DataBonus)null);
            }

            return roleBonusFee.Bonus == null
                ? new FieldConverter.EmptyConverter()
                : new FieldConverter.BonusConverter(roleBonusFee.Bonus);
        }

        private static IConverter GetContractConverter(IRoleBonusFee roleBonusFee)
        {
            if (roleBonusFee == null)
            {
                return new FieldConverter.ContractConverter((Jalbeno.DataClasses.Personal.ts_DataContract)null);
            }

            // Unlike the other factories, there is no EmptyConverter branch here, so a fee whose
            // Contract is null still gets a ContractConverter built over null.
            return new FieldConverter.ContractConverter(roleBonusFee.Contract);
        }

        /// <summary>
        /// The three constructors pass the data straight to the base class and add no state of
        /// their own.
        /// </summary>
        public RoleBonusConverter(IRoleBonusFee data)
            : base(data)
        {
        }

        public RoleBonusConverter(IList<IRoleBonusFee> data)
            : base(data)
        {
        }

        public RoleBonusConverter(IEnumerable<IRoleBonusFee> data)
            : base(data)
        {
        }

        public override string FieldNamePrefix => "rolebonus.";
        public override Dictionary<string, IConverterField> Fields => ConverterFieldDictionary;
        public override Dictionary<string, Func<IRoleBonusFee, IConverter>> SubConverter => SubConverterDictionary;
    }
}
