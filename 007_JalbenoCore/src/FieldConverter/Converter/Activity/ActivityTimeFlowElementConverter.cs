/*
 * Exposes one element of an activity's time flow under the "act." prefix: its start time, offset,
 * names, cast and scenes. The cast field draws on GetCasts. The scenes list field is given
 * GetScenes to read the scenes, FilterScenes as its filter and GetSceneConverter to wrap them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Core.Properties;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Converter.Interfaces;

namespace Jalbeno.Core.FieldConverter.Converter.Activity
{
    public class ActivityTimeFlowElementConverter : ConverterBase<ActivityTimeFlowElement>
    {
        private static readonly Dictionary<string, IConverterField> FieldsLookup = new IConverterField[]
        {
            new DynamicDateTimeConverterField<ActivityTimeFlowElement>("start", "", n=>n.StartTime, "t"),
            new DynamicNumberConverterField<ActivityTimeFlowElement>("offset", n=>n.StartOffset, "0"),
            new DynamicStringConverterField<ActivityTimeFlowElement>("name", n=>n.Name),
            new DynamicStringConverterField<ActivityTimeFlowElement>("nameWithDescription", n=>n.NameWithDescription),
            new DynamicCastConverterField<ActivityTimeFlowElement>(GetCasts,null, "cast",Resources.ActivityTimeFlowElementConverter_ActivityTimeFlowElementConverter_Cast_Description),
            new DynamicListConverterField<ActivityTimeFlowElement, ts_DataScene, ProductionSceneConverter>("scenes",Resources.ActivityTimeFlowElementConverter_ActivityTimeFlowElementConverter_scenes_Description, GetScenes, GetSceneConverter, FilterScenes)
        }.ToDictionary(f => f.Name, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Ignores both the scene and the string array, so every scene passes, whatever filter
        /// values are given.
        /// </summary>
        private static bool FilterScenes(ts_DataScene arg1, [CanBeNull] string[] arg2)
        {
            return true;
        }

        /// <summary>
        /// For a null element it returns a converter over a typed null scene, and the cast selects
        /// the single-item constructor. Otherwise the whole scene sequence goes into one
        /// ProductionSceneConverter.
        /// </summary>
        private static IConverter GetSceneConverter(ActivityTimeFlowElement arg1, IEnumerable<ts_DataScene> arg2)
        {
            if(arg1 == null)
                return new ProductionSceneConverter((ts_DataScene) null);
            return new ProductionSceneConverter(arg2);
        }

        private static IEnumerable<ts_DataScene> GetScenes(ActivityTimeFlowElement arg)
        {
            return arg.Scenes;
        }

        /// <summary>
        /// The dictionary argument is ignored, and the element's Casts are returned as they are.
        /// </summary>
        private static IEnumerable<ts_DataCast> GetCasts(ActivityTimeFlowElement arg1, [CanBeNull] IDictionary<string, object> arg2)
        {
            return arg1.Casts;
        }

        public ActivityTimeFlowElementConverter([CanBeNull] ActivityTimeFlowElement data) : base(data)
        {
        }

        public ActivityTimeFlowElementConverter([CanBeNull] IList<ActivityTimeFlowElement> data) : base(data)
        {
        }

        public ActivityTimeFlowElementConverter([CanBeNull] IEnumerable<ActivityTimeFlowElement> data) : base(data)
        {
        }

        public override string FieldNamePrefix => "act.";

        public override Dictionary<string, IConverterField> Fields => FieldsLookup;
    }
}
