using System;
using System.Collections.Generic;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A scene of a section of a production's time flow, with the roles on stage in it (table Scenes).</summary>
    [ts_Table("SceneId", "Scenes", "Scene")]
    public class ts_DataScene : ts_DataBase
    {
        public int SceneId => Get<int>("SceneId");
        public int ProductionTimeFlowId { get => Get<int>("ProductionTimeFlowId"); set => Set("ProductionTimeFlowId", value); }
        public short Position { get => Get<short>("Position"); set => Set("Position", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Number { get => Get<string>("Number"); set => Set("Number", value); }
        public string Note { get => Get<string>("Note"); set => Set("Note", value); }
        /// <summary>Where the scene is found in the piano score.</summary>
        public string PageInPianoScore { get => Get<string>("PageInPianoScore"); set => Set("PageInPianoScore", value); }
        /// <summary>How long the scene lasts (stored in minutes).</summary>
        public TimeSpan Duration { get => TimeSpan.FromMinutes(Get<short>("Duration")); set => Set("Duration", (short)value.TotalMinutes); }
        /// <summary>The name, else the number.</summary>
        public string NameOrNumber => !string.IsNullOrEmpty(Name) ? Name : Number ?? string.Empty;

        public IList<ts_DataRoleScene> RoleScenes => IsNew ? new List<ts_DataRoleScene>() : new ts_DataRoleScene_C(Connection ?? ts_evt.aktConnection, this);

        public override string ToString() => NameOrNumber;
    }
}
