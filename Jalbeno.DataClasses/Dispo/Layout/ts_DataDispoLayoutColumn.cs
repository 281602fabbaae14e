using System;
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.DataClasses.Dispo.Layout
{
    /// <summary>
    /// A column of a scheduling layout (table DispoLayoutColumns). It shows the stages its filter names: the stage
    /// tree's node keys of stages and stage groups in ColumnFilterSettings, separated by ',' or ';'.
    /// </summary>
    [ts_Table("DispoLayoutColumnId", "DispoLayoutColumns", "DispoLayoutColumn")]
    public class ts_DataDispoLayoutColumn : ts_DataBase
    {
        public int DispoLayoutColumnId => Get<int>("DispoLayoutColumnId");
        public int? DispoLayoutId { get => Get<int?>("DispoLayoutId"); set => Set("DispoLayoutId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public short Sort { get => Get<short?>("Sort") ?? 0; set => Set("Sort", value); }
        public bool IsVisible { get => Get<bool?>("IsVisible") ?? true; set => Set("IsVisible", value); }
        public string ColumnSettings { get => Get<string>("ColumnSettings"); set => Set("ColumnSettings", value); }
        public string ColumnFilterSettings { get => Get<string>("ColumnFilterSettings"); set => Set("ColumnFilterSettings", value); }

        /// <summary>The stages of the column.</summary>
        public IList<ts_DataLocation> Stages
            => TreeViewHelper.GetStagesByNames((ColumnFilterSettings ?? string.Empty).Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
               ?? new List<ts_DataLocation>();

        public bool ContainsStage(int locationId) => Stages.Any(n => n.LocationId == locationId);

        public override string ToString() => Name;
    }
}
