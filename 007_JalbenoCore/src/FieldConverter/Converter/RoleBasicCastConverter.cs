/*
 * Exposes a role/basic-cast model to the field-conversion framework under the "rolecasts." prefix.
 * One list field, "BasicCast", filters the model's basic casts by category code and turns the rest
 * into item converters. The "role." sub-converter hands the model's role to a RoleConverter. Both
 * lookups are static, shared by every instance, and match names ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class RoleBasicCastConverter : ConverterBase<RoleBasicCastModel>
    {
        /// <summary>
        /// The list field selects the casts with GetBasicCasts and keeps a cast only when its
        /// BasicCastCategoryCode is among the filter strings. It then builds the converter from the
        /// remaining casts through GetBasicCastItemConverter.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
                {
                    new DynamicListConverterField<RoleBasicCastModel, ts_DataBasicCast, BasicCastItemConverter>(
                            "BasicCast",
                            GetBasicCasts,
                            GetBasicCastItemConverter,
                            (cast, strings) => strings.Contains(cast.BasicCastCategoryCode))
                }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        [NotNull]
        private static readonly Dictionary<string, Func<RoleBasicCastModel, IConverter>> SubConverterLookup =
                new Dictionary<string, Func<RoleBasicCastModel, IConverter>>(StringComparer.OrdinalIgnoreCase) {
                        { "role.", GetRoleConverter }
                };


        private static IConverter GetRoleConverter(RoleBasicCastModel arg)
        {
            // A null model, or a model without a role, still yields a RoleConverter, built over a
            // null role.
            if (arg?.Role == null) {
                return new RoleConverter(default(ts_DataRole));
            }

            return new RoleConverter(arg.Role);
        }

        private static IConverter GetBasicCastItemConverter(RoleBasicCastModel arg1, IEnumerable<ts_DataBasicCast> arg2)
        {
            // Cases are checked in order. A null model gives a converter over a single null cast.
            // A null or empty list then gives EmptyConverter. Otherwise the list itself is
            // wrapped.
            if (arg1 == null) {
                return new BasicCastItemConverter(default(ts_DataBasicCast));
            }

            if (arg2 == null || !arg2.Any()) {
                return new EmptyConverter();
            }

            return new BasicCastItemConverter(arg2);
        }

        private static IEnumerable<ts_DataBasicCast> GetBasicCasts(RoleBasicCastModel arg)
        {
            return arg.BasicCasts;
        }

        public RoleBasicCastConverter([CanBeNull] RoleBasicCastModel data) : base(data)
        {
        }

        public RoleBasicCastConverter([CanBeNull] IList<RoleBasicCastModel> data) : base(data)
        {
        }

        public RoleBasicCastConverter([CanBeNull] IEnumerable<RoleBasicCastModel> data) : base(data)
        {
        }


        public override string FieldNamePrefix => "rolecasts.";


        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<RoleBasicCastModel, IConverter>> SubConverter => SubConverterLookup;
    }
}
