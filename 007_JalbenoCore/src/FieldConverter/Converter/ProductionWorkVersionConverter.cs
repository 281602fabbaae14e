/*
 * Describes a ts_DataProductionTimeFlow through position, name, section, pause flag and duration
 * fields, plus two list fields: the flow's scenes, and the roles reached through those scenes,
 * each paired with its basic cast. The "production." and "workVersion." keys hand off to
 * ProductionConverter and WorkVersionConverter, and GetChildConverter offers the current item's
 * scenes. The field and sub-converter tables are built once in the static constructor and shared
 * by all instances. RoleBasicCastModel is the item type of the roles list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.FieldConverter.Converter.Activity;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.DataClasses.Dispo;


namespace Jalbeno.Core.FieldConverter.Converter
{
    public class ProductionWorkVersionConverter : ConverterBase<ts_DataProductionTimeFlow>
    {
        #region private

        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup;

        [NotNull]
        private static readonly Dictionary<string, Func<ts_DataProductionTimeFlow, IConverter>> SubConverterLookup;

        static ProductionWorkVersionConverter()
        {
            // The format strings shape numbers: "0" prints Position 3 as "3", and "N2" prints a
            // Duration of 90 as "90.00" under an English culture. The last lambda on both list
            // fields returns true whatever its arguments are.
            FieldsLookup = new IConverterField[]
            {
                new DynamicNumberConverterField<ts_DataProductionTimeFlow>("orderNumber", c => c.Position, "0"),
                new DynamicStringConverterField<ts_DataProductionTimeFlow>("name", Properties.Resources.ProductionWorkVersionConverter_ProductionWorkVersionConverter_Name_Description, n => n.Name),
                new DynamicStringConverterField<ts_DataProductionTimeFlow>("nameOrContent", Properties.Resources.ProductionWorkVersionConverter_ProductionWorkVersionConverter_NameOrContent_Description, n => n.NameOrContent),
                new DynamicStringConverterField<ts_DataProductionTimeFlow>("sectionName", string.Empty, n => n.SectionName),
                new DynamicBoolConverterField<ts_DataProductionTimeFlow>("isPause", n => n.IsPause),
                new DynamicNumberConverterField<ts_DataProductionTimeFlow>("durationMinutes", Properties.Resources.ProductionWorkVersionConverter_ProductionWorkVersionConverter_DurationInMinutes_Description, n => n.Duration, "N2"),
                new DynamicListConverterField<ts_DataProductionTimeFlow, RoleBasicCastModel, RoleBasicCastConverter>("roles", Properties.Resources.ProductionWorkVersionConverter_ProductionWorkVersionConverter_Roles_Description,
                    GetRoles,
                    GetRoleBasicCastConverter,
                    (role, strings) => true),

                new DynamicListConverterField<ts_DataProductionTimeFlow, ts_DataScene, ProductionSceneConverter>("scenes", string.Empty,
                    GetScenes,
                    GetSceneConverter,
                    (scene, strings) => true)
            }.ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

            SubConverterLookup = new Dictionary<string, Func<ts_DataProductionTimeFlow, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"production.", GetProductionConverter},
                {"workVersion.", GetWorkVersionConverter},
            };
        }

        /// <summary>
        /// Without an owner item this returns a scene converter built over null. Otherwise the
        /// sequence is turned into an array once, reusing it if it already is one, and an empty
        /// result gives an EmptyConverter, so "no scenes" differs from "no flow".
        /// </summary>
        private static IConverter GetSceneConverter(ts_DataProductionTimeFlow arg1, IEnumerable<ts_DataScene> arg2)
        {
            if (arg1 == null)
                return new ProductionSceneConverter((ts_DataScene)null);

            var scenes = arg2 as ts_DataScene[] ?? arg2.ToArray();
            if (scenes.Length == 0)
                return new EmptyConverter();

            return new ProductionSceneConverter(scenes);
        }

        /// <summary>
        /// Copies Scenes into a new list; arg1 must not be null here.
        /// </summary>
        private static IEnumerable<ts_DataScene> GetScenes(ts_DataProductionTimeFlow arg1)
        {
            return arg1.Scenes.ToList();
        }

        /// <summary>
        /// Same pattern as GetSceneConverter: null owner gives a converter over a null role, no
        /// roles give an EmptyConverter, and ToArray runs the lazy GetRoles query just once.
        /// </summary>
        private static IConverter GetRoleBasicCastConverter(ts_DataProductionTimeFlow arg1, IEnumerable<RoleBasicCastModel> arg2)
        {
            if (arg1 == null)
                return new RoleBasicCastConverter((RoleBasicCastModel)null);

            var roles = arg2 as RoleBasicCastModel[] ?? arg2.ToArray();
            if (roles.Length == 0)
                return new EmptyConverter();

            return new RoleBasicCastConverter(roles);
        }

        /// <summary>
        /// Walks every scene's RoleScenes to each role's BasicCast entries and groups them by the
        /// entry's own Role. For example, two scenes that both use role R, whose cast entries are A
        /// and B, yield A, B, A, B; grouping gives R → [A, B, A, B], and Distinct reduces that to
        /// [A, B] by default equality. The query is deferred until enumerated.
        /// </summary>
        private static IEnumerable<RoleBasicCastModel> GetRoles(ts_DataProductionTimeFlow arg)
        {
            return arg.Scenes
                .SelectMany(n => n.RoleScenes)
                .SelectMany(m => m.Role.BasicCast)
                .GroupBy(r => r.Role)
                .Select(g => new RoleBasicCastModel(g.Key, g.Distinct().ToList()));
        }

        /// <summary>
        /// A null flow yields a WorkVersionConverter built over null rather than a null converter.
        /// </summary>
        private static IConverter GetWorkVersionConverter([CanBeNull] ts_DataProductionTimeFlow productionWorkVersion)
        {
            if (productionWorkVersion == null)
                return new WorkVersionConverter((ts_DataWorkVersion)null);

            return new WorkVersionConverter(productionWorkVersion.WorkVersion);
        }

        /// <summary>
        /// A null flow yields a ProductionConverter built over null rather than a null converter.
        /// </summary>
        private static IConverter GetProductionConverter([CanBeNull] ts_DataProductionTimeFlow productionWorkVersion)
        {
            if (productionWorkVersion == null)
                return new ProductionConverter((ts_DataProduction)null);

            return new ProductionConverter(productionWorkVersion.Production);
        }

        /// <inheritdoc />
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            // A new dictionary is built on each call. The lambda reads CurrentItem only when it is
            // invoked, so it sees the item current at that moment, not at build time.
            return new Dictionary<string, Func<IConverter>>()
            {
                {"scenes", () => CurrentItem == null ? new ProductionSceneConverter((ts_DataScene)null) : new ProductionSceneConverter(CurrentItem.Scenes) }
            };
        }

        #endregion

        #region Constructor

        public ProductionWorkVersionConverter([CanBeNull] ts_DataProductionTimeFlow data) : base(data)
        {
        }

        public ProductionWorkVersionConverter([CanBeNull] IList<ts_DataProductionTimeFlow> data) : base(data)
        {
        }

        public ProductionWorkVersionConverter(IEnumerable<ts_DataProductionTimeFlow> data) : base(data)
        {
        }

        #endregion

        /// <inheritdoc />
        public override string FieldNamePrefix => "workversions.";

        /// <inheritdoc />
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        /// <inheritdoc />
        public override Dictionary<string, Func<ts_DataProductionTimeFlow, IConverter>> SubConverter => SubConverterLookup;

    }

    /// <summary>
    /// Immutable pair of a role and its basic-cast entries; GetRoles fills BasicCasts with the
    /// de-duplicated list of one group.
    /// </summary>
    public class RoleBasicCastModel
    {
        public ts_DataRole Role { get; }
        public IEnumerable<ts_DataBasicCast> BasicCasts { get; }

        public RoleBasicCastModel(ts_DataRole role, IEnumerable<ts_DataBasicCast> basicCasts)
        {
            Role = role;
            BasicCasts = basicCasts;
        }
    }
}
