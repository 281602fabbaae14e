using System;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>
    /// An entry of a production's time flow (table ProductionTimeFlows): at Position, a section of the production,
    /// a pause, or a part played by another production (ChildProductionId), lasting Duration minutes.
    /// </summary>
    [ts_Table("ProductionTimeFlowId", "ProductionTimeFlows", "ProductionTimeFlow")]
    public class ts_DataProductionTimeFlow : ts_DataBase
    {
        public int ProductionTimeFlowId => Get<int>("ProductionTimeFlowId");
        public int ProductionId { get => Get<int>("ProductionId"); set => Set("ProductionId", value); }
        public int? ChildProductionId { get => Get<int?>("ChildProductionId"); set => Set("ChildProductionId", value); }
        public int Position { get => Get<int>("Position"); set => Set("Position", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string SectionName { get => Get<string>("SectionName"); set => Set("SectionName", value); }
        public bool IsPause { get => Get<bool>("IsPause"); set => Set("IsPause", value); }
        /// <summary>Length in minutes.</summary>
        public int Duration { get => Get<int>("Duration"); set => Set("Duration", value); }
        public TimeSpan Duration2 => TimeSpan.FromMinutes(Duration);

        public ProductionTimeFlowEntryType ProductionTimeFlowEntryType => ChildProductionId != null ? ProductionTimeFlowEntryType.ChildProduction
            : IsPause ? ProductionTimeFlowEntryType.Pause : ProductionTimeFlowEntryType.Section;

        public ts_DataProduction Production => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ProductionId);
        public ts_DataProduction ChildProduction => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataProduction_C, ts_DataProduction>(ChildProductionId);

        /// <summary>The entry's name, otherwise what it holds: the part's production title or the section name.</summary>
        public string NameOrContent => !string.IsNullOrEmpty(Name) ? Name : ChildProduction?.Title ?? SectionName;

        public override string ToString() => NameOrContent;

        public string Description { get => Get<string>("Description"); set => Set("Description", value); }
        /// <summary>The name or content, followed by the description when there is one.</summary>
        public string NameWithDescription => string.IsNullOrEmpty(Description) ? NameOrContent : $"{NameOrContent} - {Description}";
        public int? WorkVersionId { get => Get<int?>("WorkVersionId"); set => Set("WorkVersionId", value); }
        public ts_DataWorkVersion WorkVersion => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataWorkVersion_C, ts_DataWorkVersion>(WorkVersionId);
        /// <summary>The section's scenes, read on first use.</summary>
        public SceneList Scenes => m_scenes ??= new SceneList(IsNew ? new ts_DataScene[0] : new ts_DataScene_C(Connection ?? ts_evt.aktConnection, this));
        private SceneList m_scenes;
    }
}
