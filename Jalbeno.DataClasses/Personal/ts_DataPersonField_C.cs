using Jalbeno.DataClasses.Connection;

namespace Jalbeno.DataClasses.Personal
{
    public class ts_DataPersonField_C : ts_DataBase_C<ts_DataPersonField>
    {
        public ts_DataPersonField_C(TsDBA connection) : base(connection) { }
        public ts_DataPersonField_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The field whose value marks a person to be published (known field WebPublish); null when none is set up.</summary>
        public static ts_DataPersonField GetPublishField()
            => System.Linq.Enumerable.FirstOrDefault(Global.ts_evt.DataCache.GetMasterDataList<ts_DataPersonField_C, ts_DataPersonField>(),
                n => n.KnownField == ts_DataPersonField.KnownPersonFields.WebPublish);
    }
}
