using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo.Layout
{
    /// <summary>A layout of the scheduling view (table DispoLayouts): its stage columns and settings.</summary>
    [ts_Table("DispoLayoutId", "DispoLayouts", "DispoLayout")]
    public class ts_DataDispoLayout : ts_DataBase
    {
        private IList<ts_DataDispoLayoutColumn> m_columns;

        public int DispoLayoutId => Get<int>("DispoLayoutId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Settings { get => Get<string>("Settings"); set => Set("Settings", value); }
        public string FilterSettings { get => Get<string>("FilterSettings"); set => Set("FilterSettings", value); }
        public string ColumnSettings { get => Get<string>("ColumnSettings"); set => Set("ColumnSettings", value); }
        public string FixedColumnSettings { get => Get<string>("FixedColumnSettings"); set => Set("FixedColumnSettings", value); }

        /// <summary>The columns of the layout in their order (read when first asked for).</summary>
        public IList<ts_DataDispoLayoutColumn> Columns
            => m_columns ??= IsNew ? new List<ts_DataDispoLayoutColumn>() : new ts_DataDispoLayoutColumn_C(Connection ?? ts_evt.aktConnection, this).ToList();

        public IList<ts_DataDispoLayoutColumn> GetVisibleCols() => Columns.Where(n => n.IsVisible).ToList();

        /// <summary>The first column showing the stage, or null.</summary>
        public ts_DataDispoLayoutColumn GetColumnFromStage(int locationId) => Columns.FirstOrDefault(n => n.ContainsStage(locationId));

        /// <summary>The column of the activity's stage, or null.</summary>
        public ts_DataDispoLayoutColumn GetColumnFromActivity(ts_DataActivity activity) => activity == null ? null : GetColumnFromStage(activity.LocationId);

        public override string ToString() => Name;
    }
}
