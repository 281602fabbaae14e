/*
 * Builds a lookup of export fields once, from the subclass's FindAvailableFields, and serves
 * fields by Id case-insensitively. The non-generic interface members forward to the typed ones.
 * GetField returns null for an unknown Id.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Core.Export
{
    public abstract class ExportFieldFactoryBase<TData> : IExportFieldFactory<TData>, IExportFieldFactory
    {
        private readonly object m_syncObject = new object();
        private bool m_fieldsInitialized;
        private Dictionary<string, IExportField<TData>> m_fieldsLookup;

        protected abstract IEnumerable<IExportField<TData>> FindAvailableFields();

        public IExportField<TData> GetField(string id)
        {
            InitializeFields();

            IExportField<TData> result;
            if (m_fieldsLookup.TryGetValue(id, out result))
            {
                return result;
            }
            return null;
        }

        IEnumerable<IExportField> IExportFieldFactory.GetAllFields()
        {
            return GetAllFields();
        }

        IExportField IExportFieldFactory.GetField(string id)
        {
            return GetField(id);
        }

        public IEnumerable<IExportField<TData>> GetAllFields()
        {
            InitializeFields();

            return m_fieldsLookup.Values;
        }

        private void InitializeFields()
        {
            if (m_fieldsInitialized)
            {
                return;
            }
            // The flag is tested again under the lock, so only one thread calls
            // FindAvailableFields.
            lock (m_syncObject)
            {
                if (m_fieldsInitialized)
                {
                    return;
                }
                IEnumerable<IExportField<TData>> allFields = FindAvailableFields();
                // ToDictionary throws if two fields share an Id ignoring case, such as "Amount"
                // and "amount". The flag then stays false, so the next call tries again.
                m_fieldsLookup = allFields.ToDictionary(f => f.ExportFieldId, System.StringComparer.OrdinalIgnoreCase);
                m_fieldsInitialized = true;
            }
        }
    }
}
