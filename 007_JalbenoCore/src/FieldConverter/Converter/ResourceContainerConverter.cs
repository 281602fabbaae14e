/*
 * Turns a resource container's name, note, code, exemplar count and image into named output
 * fields, and hands its related work version, owner, location and role to their own converters,
 * along with its costume person and costume part collections. The field and sub-converter tables
 * are static, shared by every instance and matched ignoring case. The child-converter table is
 * rebuilt on each call and reads the current item only when one of its factories runs. The four
 * relation factories share one rule: a missing container yields a typed converter over null, and a
 * missing relation yields an EmptyConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class ResourceContainerConverter : ConverterBase<ts_DataResourceContainer>
    {
        #region Fields

        /// <summary>
        /// Built once at type initialization. ToDictionary throws if two field names match ignoring
        /// case, so adding an "image" entry beside "Image" would make the whole type initializer
        /// fail. The exemplarcount lambda reads ResourceObjectContainer.Count straight from the
        /// item it receives.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, IConverterField> FieldsLookup =
            Con.Array<IConverterField>(
                    new DynamicConverterField<ts_DataResourceContainer>("name",
                        Properties.Resources.ResourceContainerConverter_Name_Description, (data, settings, dict) => data.Name),
                    new DynamicConverterField<ts_DataResourceContainer>("note",
                        Properties.Resources.ResourceContainerConverter_Note_Description, (data, settings, dict) => data.Note),
                    new DynamicConverterField<ts_DataResourceContainer>("code",
                        Properties.Resources.ResourceContainerConverter_Code_Description, (data, settings, dict) => data.Code),
                    new DynamicNumberConverterField<ts_DataResourceContainer>("exemplarcount",
                        Properties.Resources.ResourceContainerConverter_Exemplarcount_Description, (data) => data.ResourceObjectContainer.Count),
                    new ResourceContainerAttachmentToolsImageConverterField("Image")
                )
                .ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Each key ends with a dot and maps to a static factory that takes the container being
        /// converted and builds the converter for one related object.
        /// </summary>
        [NotNull]
        private static readonly Dictionary<string, Func<ts_DataResourceContainer, IConverter>> SubConverterLookup =
            new Dictionary<string, Func<ts_DataResourceContainer, IConverter>>(StringComparer.OrdinalIgnoreCase)
            {
                {"workVersion.", GetWorkVersionConverter},
                {"owner.", GetOwnerConverter},
                {"location.", GetLocationConverter},
                {"role.", GetRoleConverter},
            };

        #endregion

        #region Sub-Converters

        /// <summary>
        /// The lambdas capture this converter rather than a snapshot, so CurrentItem is read only
        /// when a factory is invoked. With no current item, each child converter is built over a
        /// null cast to its own data type. Unlike the static tables, this dictionary uses the
        /// default case-sensitive key comparison.
        /// </summary>
        public override IDictionary<string, Func<IConverter>> GetChildConverter()
        {
            return new Dictionary<string, Func<IConverter>>
            {
                {
                    "costumeObjectPersons",
                    () => CurrentItem == null
                        ? new ResourceObjectContainerConverter((ts_DataResourceObjectPersons)null)
                        : new ResourceObjectContainerConverter(CurrentItem.CostumesPartsByPerson)},
                {
                    "costumeParts", () => CurrentItem == null
                        ? new ResourceContainerContentConverter((ts_DataResourceInContainer)null)
                        : new ResourceContainerContentConverter(CurrentItem.CostumePartDesigns)
                },
            };
        }

        /// <summary>
        /// A null container gives a RoleConverter over null, but a container without a role gives
        /// an EmptyConverter, so the two cases produce different converter types. The three
        /// factories below follow the same rule for location, owner and work version.
        /// </summary>
        private static IConverter GetRoleConverter(ts_DataResourceContainer container)
        {
            if (container == null)
            {
                return new RoleConverter((ts_DataRole)null);
            }

            if (container.Role == null)
            {
                return new EmptyConverter();
            }

            return new RoleConverter(container.Role);
        }

        private static IConverter GetLocationConverter(ts_DataResourceContainer container)
        {
            if (container == null)
            {
                return new StageConverter((ts_DataLocation)null);
            }

            if (container.Location == null)
            {
                return new EmptyConverter();
            }

            return new StageConverter(container.Location);
        }

        private static IConverter GetOwnerConverter(ts_DataResourceContainer container)
        {
            if (container == null)
            {
                return new OwnerGroupConverter((ts_DataOwnerGroup)null);
            }

            if (container.Owner == null)
            {
                return new EmptyConverter();
            }

            return new OwnerGroupConverter(container.Owner);
        }

        private static IConverter GetWorkVersionConverter(ts_DataResourceContainer container)
        {
            if (container == null)
            {
                return new WorkVersionConverter((ts_DataWorkVersion)null);
            }

            if (container.WorkVersion == null)
            {
                return new EmptyConverter();
            }

            return new WorkVersionConverter(container.WorkVersion);
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The three overloads pass a single item, a list or a sequence unchanged to the base
        /// constructor. Casting null to the item type, as the factories do, selects the single-item
        /// overload.
        /// </summary>
        public ResourceContainerConverter([CanBeNull] ts_DataResourceContainer data) : base(data)
        {
        }

        public ResourceContainerConverter([CanBeNull] IList<ts_DataResourceContainer> data) : base(data)
        {
        }

        public ResourceContainerConverter([CanBeNull] IEnumerable<ts_DataResourceContainer> data) : base(data)
        {
        }

        #endregion

        #region Properties

        public override string FieldNamePrefix => "ResourceContainer.";

        /// <summary>
        /// Returns the shared static table, so every instance sees the same field definitions.
        /// </summary>
        public override Dictionary<string, IConverterField> Fields => FieldsLookup;

        public override Dictionary<string, Func<ts_DataResourceContainer, IConverter>> SubConverter =>
            SubConverterLookup;

        #endregion
    }
}
