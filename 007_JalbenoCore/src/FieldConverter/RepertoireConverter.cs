/*
 * Exposes a repertoire record made of a person, a role and a list of repertoire items to the field
 * converter framework. It defines no direct fields. Values are reached only through the "person."
 * and "role." sub-converters and through the "RepertoireEntries" child converter. The
 * sub-converters hand the tuple's first and second items to ContactConverter and RoleConverter.
 * The child converter walks the third item with RepertoireItemConverter.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Guard;
using Jalbeno.Framework.Localization;

#nullable enable

namespace Jalbeno.Core.FieldConverter
{
    public class RepertoireConverter : ConverterBase<Tuple<ts_DataPerson, ts_DataRole, IList<RepertoireItem>>>
    {
        public override string FieldNamePrefix => "Repertoire.";
        public override Dictionary<string, IConverterField>? Fields => null;

        public RepertoireConverter(Tuple<ts_DataPerson, ts_DataRole, IList<RepertoireItem>>? data) : base(data)
        {
        }

        /// <summary>
        /// Shared by every instance, and each factory receives the tuple at call time. Keys match
        /// case-insensitively, so "Person." selects the same entry as "person.".
        /// </summary>
        private static Dictionary<string, Func<Tuple<ts_DataPerson, ts_DataRole, IList<RepertoireItem>>, IConverter>>
            m_subConverter =
                new Dictionary<string, Func<Tuple<ts_DataPerson, ts_DataRole, IList<RepertoireItem>>, IConverter>>(
                    StringComparer.OrdinalIgnoreCase)
                {
                    {
                        "person.", data =>
                        {
                            if (data == null)
                                return new ContactConverter((ts_DataPerson)null);

                            // A missing person yields an EmptyConverter carrying the prefix rather
                            // than a converter over null. Only a null tuple reaches
                            // ContactConverter with null.
                            if (data.Item1 != null) return new ContactConverter(data.Item1);
                            return new EmptyConverter(string.Empty, "person.");
                        }
                    },
                    {
                        "role.", data =>
                        {
                            if (data == null)
                                return new RoleConverter((ts_DataRole)null);

                            // Same rule as for the person: a missing role gives an EmptyConverter
                            // with the "role." prefix.
                            if (data.Item2 != null) return new RoleConverter(data.Item2);
                            return new EmptyConverter(string.Empty, "role.");
                        }
                    }
                };

        public override Dictionary<string, Func<Tuple<ts_DataPerson, ts_DataRole, IList<RepertoireItem>>, IConverter>>
            SubConverter => m_subConverter;


        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    "RepertoireEntries",
                    () =>
                    {
                        // Without a current item the child converter is built over a null item
                        // rather than left out, so the "RepertoireEntries" key is always present.
                        return CurrentItem == null
                            ? new RepertoireItemConverter((RepertoireItem?)null)
                            : new RepertoireItemConverter(CurrentItem.Item3);
                    }
                }
            };
        }
    }
}
