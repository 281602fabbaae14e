/*
 * Turns a resource's name, field description, note, rental fee, count, type name, custom field
 * values and image into named output fields, and routes its related work version, container and
 * location to their own converters. Both lookup tables are static, shared across instances and
 * matched ignoring case. Each relation factory keeps two cases apart: a missing resource yields a
 * typed converter over null, and a resource whose relation is unset yields an EmptyConverter. The
 * container route builds a ResourceContainerConverter, whose own sub-converters can reach further
 * related objects.
 */
using System;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using System.Collections.Generic;
using Jalbeno.DataClasses.Interfaces;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// Converter for <see cref="ts_DataResource"/>.
    /// </summary>
    public class ResourceConverter : ConverterBase<ts_DataResource>
    {
        #region Fields

        /// <summary>
        /// Lookup of converter fields.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup =
            Con.Array<IConverterField>(
                    new DynamicConverterField<ts_DataResource>("name",
                        Properties.Resources.ResourceConverter_NameDescription, (data, settings, dict) => data.Name),
                    new DynamicConverterField<ts_DataResource>("fieldDescription",
                        Properties.Resources.ResourceConverter_NameDescription, (data, settings, dict) => data.GetFieldsDescription()),
                    new DynamicConverterField<ts_DataResource>("note",
                        Properties.Resources.ResourceConverter_NoteDescription, (data, settings, dict) => data.Note),
                    new DynamicNumberConverterField<ts_DataResource>("rentalFee",
                        Properties.Resources.ResourceObjectConverter_ResourceValueDescription, data => (double?)data.RentalFee),
                    new DynamicNumberConverterField<ts_DataResource>("count",
                        Properties.Resources.ResourceConverter_Count, resource => resource.Count),
                    new DynamicConverterField<ts_DataResource>("resourceType",
                        string.Empty, (data, settings, dict) => data?.ResourceType.Name),
                    new DynamicFieldDataConverterField<ts_DataResource>(FieldDataListFunc),
                    new ResourceAttachmentToolsImageConverterField("image")
                )
                .ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Lookup of sub-converter.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, Func<ts_DataResource, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<ts_DataResource, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"workVersion.", GetWorkVersionConverter},
                {"container.", GetResourceContainerConverter},
                {"location.", GetLocationContainerConverter},
            };

        #endregion

        #region Private methods

        /// <summary>
        /// Supplies the values for the DynamicFieldDataConverterField. Each entry of the resource's
        /// FieldData is converted by calling AsFieldData on its Value, and ToArray materializes the
        /// result so that later enumeration does not run the projection again. A null resource
        /// gives an empty array rather than null, so the result can always be enumerated.
        /// </summary>
        private static IEnumerable<IFieldData> FieldDataListFunc(ts_DataResource arg)
        {
            if (arg != null)
            {
                var ret = arg.FieldData.Select(n => n.Value.AsFieldData()).ToArray();
                return ret;
            }

            return Array.Empty<IFieldData>();
        }

        /// <summary>
        /// Follows the same three-way rule as the other factories. For example, a resource with no
        /// container gives an EmptyConverter, while a null resource still gives a
        /// ResourceContainerConverter, so the two cases can be told apart by converter type.
        /// </summary>
        private static IConverter GetResourceContainerConverter([CanBeNull] ts_DataResource resource)
        {
            if (resource == null)
            {
                return new ResourceContainerConverter((ts_DataResourceContainer)null);
            }

            if (resource.ResourceContainer == null)
            {
                return new EmptyConverter();
            }

            return new ResourceContainerConverter(resource.ResourceContainer);
        }

        /// <summary>
        /// Builds a StageConverter from the resource's Location and splits a null resource from an
        /// unset location in the same way as the container factory.
        /// </summary>
        private static IConverter GetLocationContainerConverter([CanBeNull] ts_DataResource resource)
        {
            if (resource == null)
            {
                return new StageConverter((ts_DataLocation)null);
            }

            if (resource.Location == null)
            {
                return new EmptyConverter();
            }

            return new StageConverter(resource.Location);
        }

        /// <summary>
        /// Mirrors the work-version factory of ResourceContainerConverter but reads the version
        /// directly from the resource.
        /// </summary>
        private static IConverter GetWorkVersionConverter([CanBeNull] ts_DataResource resource)
        {
            if (resource == null)
            {
                return new WorkVersionConverter((ts_DataWorkVersion)null);
            }

            if (resource.WorkVersion == null)
            {
                return new EmptyConverter();
            }

            return new WorkVersionConverter(resource.WorkVersion);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The data passes unchanged to the base constructor in any of three shapes: a single item,
        /// a list or a sequence.
        /// </summary>
        public ResourceConverter([CanBeNull] ts_DataResource data) : base(data)
        {
        }

        public ResourceConverter([CanBeNull] IList<ts_DataResource> data) : base(data)
        {
        }

        public ResourceConverter([CanBeNull] IEnumerable<ts_DataResource> data) : base(data)
        {
        }

        #endregion

        #region Properties

        public override string FieldNamePrefix => "Resource.";

        /// <summary>
        /// Returns the static table, so all instances share one field set, including the custom
        /// field-data entry that FieldDataListFunc feeds.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<ts_DataResource, IConverter>> SubConverter => SubConverterLookup;

        #endregion
    }
}
