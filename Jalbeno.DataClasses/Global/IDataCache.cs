using System.Collections.Generic;

namespace Jalbeno.DataClasses.Global
{
    /// <summary>The master-data cache as a service (see <see cref="DataCache"/>).</summary>
    public interface IDataCache
    {
        IList<T> GetMasterDataList<TC, T>() where TC : ts_DataBase_C<T> where T : ts_DataBase, new();

        T GetDataByPrimaryKeyOrDefault<TC, T>(object key) where TC : ts_DataBase_C<T> where T : ts_DataBase, new();
    }
}
