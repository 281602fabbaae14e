/*
 * Exposes a resource object condition's name fields under the "condition." prefix and accepts only
 * a single condition, not a list or a sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;
using Jalbeno.Framework.Guard;

namespace Jalbeno.Core.FieldConverter.Converter
{
    public class ResourceObjectConditionConverter : ConverterBase<ts_DataResourceObjectCondition>
    {
        #region Fields

        /// <summary>
        /// Built once per type. Names compare ignoring case, so "name" or "NAME" finds the Name
        /// field.
        /// </summary>
        private static readonly Dictionary<string, IConverterField> FieldsDictionary =
            Con.Array<IConverterField>(
                    new DynamicStringConverterField<ts_DataResourceObjectCondition>("Name",
                        Properties.Resources.ResourceObjectConditionConverter_Name_Description, d => d.Name),
                    new DynamicStringConverterField<ts_DataResourceObjectCondition>("ShortName",
                        Properties.Resources.ResourceObjectConditionConverter_ShortName_Description, d => d.Name))
                .ToDictionary(f => f.Name, f => f, StringComparer.OrdinalIgnoreCase);

        #endregion

        #region Constructor

        /// <summary>
        /// Unlike the other converters in this folder, only the single-item constructor is declared
        /// here.
        /// </summary>
        public ResourceObjectConditionConverter([CanBeNull] ts_DataResourceObjectCondition resourceObjectCondition) : base(resourceObjectCondition)
        {
        }

        #endregion

        #region Properties

        public override string FieldNamePrefix =>"condition.";

        public override Dictionary<string, IConverterField> Fields => FieldsDictionary;

        #endregion
    }
}
