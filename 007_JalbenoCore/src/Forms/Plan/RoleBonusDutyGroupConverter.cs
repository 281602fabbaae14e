/*
 * Exposes a RoleBonusDutyGroup as named fields for its account-filtered totals, its cast note and
 * its replacement flag. Names starting with "activity.", "role." or "contract." are passed to
 * converters for the group's activity, role and contract. Both lookups are static and shared by
 * every instance, and "dutygroup." is this converter's own prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Perso;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.Forms.Plan
{
    public class RoleBonusDutyGroupConverter : FieldConverter.ConverterBase<RoleBonusDutyGroup>
    {
        /// <summary>
        /// Built with the default string comparer, so these prefixes are matched case-sensitively,
        /// while field names in FieldsLookUp ignore case.
        /// </summary>
        private static readonly Dictionary<string, Func<RoleBonusDutyGroup, IConverter>> SubConverterLookUp;
        private static readonly Dictionary<string, IConverterField> FieldsLookUp;

        static RoleBonusDutyGroupConverter()
        {
            SubConverterLookUp = new()
            {
                { "activity.", GetActivitySubConverter },
                { "role." , GetRoleSubConverter },
                { "contract.", GetContractSubConverter }
            };

            // Each sum field receives the group, the account set and the exclude flag and calls
            // the matching RoleBonusDutyGroup method. "bonusValueSum" maps to GetTotalSum, which
            // includes sales tax, in line with the gross "bonusValue" of RoleBonusConverter. "sum"
            // adds day fees to net values without tax. Duplicate names throw when the dictionary
            // is built.
            FieldsLookUp = new IConverterField[]
            {
                new AccountFilteredSumField("sum", (duty, accounts, exclude) => duty.GetSum(accounts, exclude)),
                new AccountFilteredSumField("dayFeeSum", (duty, accounts, exclude) => duty.GetDayFeeSum(accounts, exclude)),
                new AccountFilteredSumField("bonusValueSum", (duty, accounts, exclude) => duty.GetTotalSum(accounts, exclude)),
                new AccountFilteredSumField("salesTaxValueSum", (duty, accounts, exclude) => duty.GetSalesTaxSum(accounts, exclude)),
                new AccountFilteredSumField("netBonusValueSum", (duty, accounts, exclude) => duty.GetBonusValueSum(accounts, exclude)),
                new FieldConverter.ConverterFields.DynamicConverterField<RoleBonusDutyGroup>("castNote", (group, setting) => group.CastNote),
                new FieldConverter.ConverterFields.DynamicBoolConverterField<RoleBonusDutyGroup>("IsReplacement",group => group.IsReplacement),
            }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);
        }

        private static IConverter GetContractSubConverter(RoleBonusDutyGroup data)
        {
            if (data == null)
            {
                return new FieldConverter.ContractConverter((Jalbeno.DataClasses.Personal.ts_DataContract)null);
            }

            // No EmptyConverter branch: a group whose Contract is null still gets a
            // ContractConverter built over null, while a null role or activity gets an
            // EmptyConverter.
            return new FieldConverter.ContractConverter(data.Contract);
        }

        private static IConverter GetRoleSubConverter(RoleBonusDutyGroup data)
        {
            if (data == null)
            {
                // The cast chooses the ts_DataRole constructor overload for the null argument.
                return new FieldConverter.RoleConverter((ts_DataRole)null);
            }

            return data.Role == null
                ? new FieldConverter.EmptyConverter()
                : new FieldConverter.RoleConverter(data.Role);
        }

        private static IConverter GetActivitySubConverter(RoleBonusDutyGroup data)
        {
            if (data == null)
            {
                return new FieldConverter.ActivityConverter((ts_DataActivity)null);
            }

            return data.Activity == null
                ? new FieldConverter.EmptyConverter()
                : new FieldConverter.ActivityConverter(data.Activity);
        }

        public RoleBonusDutyGroupConverter(RoleBonusDutyGroup data) : base(data)
        {
        }

        public RoleBonusDutyGroupConverter(IList<RoleBonusDutyGroup> data) : base(data)
        {
        }

        public RoleBonusDutyGroupConverter(IEnumerable<RoleBonusDutyGroup> data) : base(data)
        {
        }

        /// <summary>
        /// This prefix stands apart from the "rolebonus." prefix of RoleBonusConverter.
        /// </summary>
        public override string FieldNamePrefix => "dutygroup.";
        public override Dictionary<string, IConverterField> Fields => FieldsLookUp;
        public override Dictionary<string, Func<RoleBonusDutyGroup, IConverter>> SubConverter => SubConverterLookUp;
    }
}
