/*
 * Exposes a resource-in-container record, or a list of them, as named fields. The fields cover who
 * created the entry, its note, its resource count and the other costumes that use it.
 * "resourceContainer." and "resource." prefixes reach the linked container and resource through
 * their own converters. The field and sub-converter tables are static, keyed without regard to
 * case and shared by every instance, and the constructors only forward data to ConverterBase.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

using Jalbeno.Core.Properties;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;

using Resources= Jalbeno.Core.Properties.Resources;

namespace Jalbeno.Core.FieldConverter.Converter
{
    /// <summary>
    /// creationBy is the only field given an empty description. The note field's delegate takes
    /// settings and a dictionary but reads only data.Note. count is formatted with "N2", so a count
    /// of 3 is rendered with two decimal places.
    /// </summary>
    public class ResourceContainerContentConverter :ConverterBase<ts_DataResourceInContainer>
    {
        #region static fields

        /// <summary>
        /// gets the Lookup List for Fields
        /// </summary>
        [NotNull]
        private static readonly Dictionary<String, IConverterField> FieldsLookup = new IConverterField[]
        {
            new ConverterFields.DynamicEnumConverterField<ts_DataResourceInContainer>("creationBy", String.Empty, (ts_DataResourceInContainer creation) => creation.CreationBy),
            new ConverterFields.DynamicConverterField<ts_DataResourceInContainer>("note", Resources.ResourceConverter_NoteDescription, (data, settings, dict) => data.Note),
            new ConverterFields.DynamicNumberConverterField<ts_DataResourceInContainer>("count", Resources.ResourceConverter_Count, (ts_DataResourceInContainer resource)=> resource.ResourceCount, "N2"),
            new ConverterFields.DynamicStringConverterField<ts_DataResourceInContainer>("usedInCostumes", (ts_DataResourceInContainer n) => n.UsedInOtherCostumes)
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// gets the Lookup of SubConverter Pre/postfixes and the according methods to use
        /// </summary>
        [NotNull]
        private static readonly Dictionary<String, Func<ts_DataResourceInContainer, IConverter>> SubConverterLookup = new Dictionary<String, Func<ts_DataResourceInContainer, IConverter>>(StringComparer.OrdinalIgnoreCase)
        {
            {"resourceContainer.", GetResourceContainer},
            {"resource.", GetResource}
        };

        /// <summary>
        /// gets the ResourceContainerConverter
        /// </summary>
        private static IConverter GetResourceContainer([CanBeNull]ts_DataResourceInContainer resourceInContainer)
        {
            // A missing record gives a ResourceContainerConverter over a null container, matching
            // the other factories in this namespace.
            if (resourceInContainer == null)
            {
                return new ResourceContainerConverter(null as ts_DataResourceContainer);
            }

            // A record that exists but has no linked container gets an EmptyConverter instead, so
            // a missing record and a missing link are handled differently.
            if (resourceInContainer.ResourceContainer == null)
            {
                return new EmptyConverter();
            }

            return new ResourceContainerConverter(resourceInContainer.ResourceContainer);
        }

        /// <summary>
        /// gets the ResourceConverter
        /// </summary>
        private static IConverter GetResource([CanBeNull]ts_DataResourceInContainer resourceInContainer)
        {
            // As in GetResourceContainer, a null record yields a ResourceConverter over a null
            // resource, while a record without a resource yields an EmptyConverter.
            if (resourceInContainer == null)
            {
                return new ResourceConverter(null as ts_DataResource);
            }

            if (resourceInContainer.Resource == null)
            {
                return new EmptyConverter();
            }

            return new ResourceConverter(resourceInContainer.Resource);
        }
        #endregion // static fields

        #region constructors
        public ResourceContainerContentConverter([CanBeNull]ts_DataResourceInContainer data)
            : base(data)
        {

        }
        public ResourceContainerContentConverter(IList<ts_DataResourceInContainer> data)
            : base(data)
        {

        }
        public ResourceContainerContentConverter(IEnumerable<ts_DataResourceInContainer> data)
            : base(data)
        {

        }
        #endregion // constructors

        #region Properties
        /// <summary>
        /// gets the FieldnamePrefix "ResourceContainerContent."
        /// </summary>
        public override String FieldNamePrefix
        {
            get
            {
                return "ResourceContainerContent.";
            }
        }

        /// <summary>
        /// gets the Fields
        /// </summary>
        public override Dictionary<String, IConverterField> Fields
        {
            get
            {
                // Hands out the shared static lookup itself, so anything added through it affects
                // all instances.
                return FieldsLookup;
            }
        }

        /// <summary>
        /// gets the Subconverter
        /// </summary>
        public override Dictionary<String, Func<ts_DataResourceInContainer, IConverter>> SubConverter
        {
            get
            {
                // Also shared rather than copied; a prefix added here would apply to every
                // ResourceContainerContentConverter.
                return SubConverterLookup;
            }
        }
        #endregion // Properties
    }
}
