using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A resource of a note (score) type: a set of scores with its code and publisher.</summary>
    public class ts_DataNoteResource : ts_DataResource
    {
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        public int? PublisherId { get => Get<int?>("PublisherId"); set => Set("PublisherId", value); }
        /// <summary>The publisher noted on the scores (the work version's publisher stands in where none is).</summary>
        public ts_DataPerson Publisher => ts_evt.DataCache.GetDataByPrimaryKeyOrDefault<ts_DataPerson_C, ts_DataPerson>(PublisherId);
    }
}
