using Jalbeno.DataClasses.Global;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A subdivision of a Bühnenjahrbuch form; it holds the functions.</summary>
    [ts_Table("SubdivisionId", "BuehnenJahrbuchSubdivisions", "BJBSubdivisions")]
    public class ts_DataBuehnenJahrbuchSubdivision : ts_DataBase
    {
        public int SubdivisionId => Get<int>("SubdivisionId");
        public int FormId { get => Get<int>("FormId"); set => Set("FormId", value); }
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public int Sort { get => Get<int>("Sort"); set => Set("Sort", value); }
        public string DisplayNumber { get => Get<string>("DisplayNumber"); set => Set("DisplayNumber", value); }

        /// <summary>The form the subdivision belongs to; null when none is stored.</summary>
        public ts_DataBuehnenJahrbuchForm Form
            => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataBuehnenJahrbuchForm_C, ts_DataBuehnenJahrbuchForm>(FormId);

        public override string ToString() => Name;
    }
}
