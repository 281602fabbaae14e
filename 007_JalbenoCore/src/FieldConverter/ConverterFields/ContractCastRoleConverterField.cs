/*
 * Lists the roles in which the contract is cast during its own period and hands them to a
 * RoleConverterFieldBase, which produces the text and also supplies the field's name, settings
 * type and description.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields.Base;
using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.ConverterFields
{
    public class ContractCastRoleConverterField : ConverterFieldBase<ContractConverterModel>
    {
        /// <summary>
        /// Does all formatting and supplies the metadata; this class only provides the role list.
        /// </summary>
        private readonly RoleConverterFieldBase m_base;

        public ContractCastRoleConverterField(string name)
        {
            m_base = new RoleConverterFieldBase(name);
        }

        [NotNull]
        public override string Name => m_base.Name;

        public override System.Type SettingsType => m_base.SettingsType;

        public override string GetValue(ContractConverterModel contract, IConverterFieldSetting parameter,
                                        IDictionary<string, object> settingsDictionary)
        {
            var ctx = ts_evt.aktConnection;
            // Distinct collapses a role that appears in several casts, so each role reaches
            // m_base.GetValue once.
            List<ts_DataRole> roles = new ts_DataCast_C(ctx,
                                                       new CastFilter { Period = contract.Data.Period,
                                                                        ContractsOrPerson = new[] { contract.Data } },
                                                       null)
                                       .Select(n => n.Role).Distinct().ToList();
            return m_base.GetValue(roles, parameter, settingsDictionary);
        }

        public override string Description => m_base.Description;
    }
}
