/*
 * Pairs a role with an optional possible cast and exposes them only through three sub-converters
 * keyed "person.", "role." and "cast.", with no fields of its own. When no cast or no person is
 * attached, the person converter answers the name fields with the NN resource text instead of
 * staying empty. The converter accepts a single pair, a list or an array.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter
{
    public class RoleCastOrNN
    {
        public RoleCastOrNN([NotNull] ts_DataRole role, [CanBeNull] PossibleCast cast)
        {
            Role = role;
            Cast = cast;
        }

        [NotNull]
        public ts_DataRole Role { get; }

        [CanBeNull]
        public PossibleCast Cast { get; }
    }

    public class RoleCastOrNNConverter : ConverterBase<RoleCastOrNN>
    {
        /// <summary>
        /// Keys use the default string comparer, so prefix matching here is case-sensitive, unlike
        /// the lookups built with OrdinalIgnoreCase.
        /// </summary>
        private static readonly Dictionary<string, Func<RoleCastOrNN, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<RoleCastOrNN, IConverter>>
            {
                { "person.", GetContactConverter },
                { "role.", GetRoleConverter },
                { "cast.", GetCastConverter }
            };

        public RoleCastOrNNConverter(
            [CanBeNull] RoleCastOrNN data) : base(data)
        {
        }

        public RoleCastOrNNConverter(IList<RoleCastOrNN> data) : base(data)
        {
        }

        public RoleCastOrNNConverter(RoleCastOrNN[] data) : base(data)
        {
        }

        /// <summary>
        /// A null argument gives a ContactConverter built with null. A missing cast or person gives
        /// an EmptyConverter whose searchname, name and lastname all return Resources.NN. Otherwise
        /// the cast's person is wrapped.
        /// </summary>
        private static IConverter GetContactConverter([CanBeNull] RoleCastOrNN arg)
        {
            if (arg == null) return new ContactConverter((Jalbeno.DataClasses.Personal.ts_DataPerson)null);
            if (arg.Cast == null || arg.Cast.Person == null)
            {
                return new EmptyConverter()
                {
                    CutstomFieldResults = new Dictionary<string, string>
                    {
                        { "searchname", Resources.NN },
                        { "name", Resources.NN },
                        { "lastname", Resources.NN },
                    }
                };
            }

            return new ContactConverter(arg.Cast.Person);
        }

        private static IConverter GetRoleConverter([CanBeNull] RoleCastOrNN arg)
        {
            if (arg == null) return new RoleConverter((ts_DataRole)null);
            // [NotNull] on Role is only an annotation, so a null Role is still checked here and
            // mapped to an EmptyConverter.
            return arg.Role == null ? new EmptyConverter() : new RoleConverter(arg.Role);
        }

        private static IConverter GetCastConverter([CanBeNull] RoleCastOrNN arg)
        {
            if (arg == null) return new CastConverter((ts_DataCast)null);
            // Two levels can be absent: the PossibleCast itself and its inner Cast, and either one
            // gives an EmptyConverter.
            return arg.Cast == null || arg.Cast.Cast == null ? new EmptyConverter() : new CastConverter(arg.Cast.Cast);
        }

        public override string FieldNamePrefix => "rolecastornn.";

        /// <summary>
        /// Returning null signals that this converter has no direct fields; all values come through
        /// the sub-converters.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => null;

        public override Dictionary<string, Func<RoleCastOrNN, IConverter>> SubConverter => SubConverterLookup;
    }
}
