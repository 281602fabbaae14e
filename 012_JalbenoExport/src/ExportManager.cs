/*
 * Keeps the registry of activity export plugins, keyed by each plugin's versioned name, and gives
 * access to stored export definitions. The registry is filled from the injected exports and can be
 * changed later through register and unregister calls. Lookup, upgrade search and listing all read
 * this same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Composite.Events;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Export
{
    public class ExportManager : IExportManager
    {
        private readonly Dictionary<string, IActivityExport> m_registeredActivityExports;
        private readonly Lazy<ts_DataPlanExport_C> m_exportDal;

//---------------------------------------------------------------------------------------------

        public ExportManager(IEnumerable<IActivityExport> activityExports)
        {
            // ToDictionary throws ArgumentException when two injected exports share a versioned
            // name, so each name must be unique at construction.
            m_registeredActivityExports = activityExports.ToDictionary(e => e.GetVersionedName());
            // The data access object is built on the first GetNew call and then reused.
            m_exportDal = new Lazy<ts_DataPlanExport_C>(() => new ts_DataPlanExport_C(DataClasses.Global.ts_evt.aktConnection, -1));
        }

//---------------------------------------------------------------------------------------------
        #region IExportManager Members

        public void RegisterActivityExport(IActivityExport export)
        {
            // Assigning through the indexer replaces an export with the same versioned name
            // instead of throwing.
            m_registeredActivityExports[export.GetVersionedName()] = export;
        }

        public void UnregisterActivityExport(IActivityExport export)
        {
            m_registeredActivityExports.Remove(export.GetVersionedName());
        }

        /// <summary>
        /// The registered exports of the same name with a higher version, lowest first.
        /// </summary>
        public IEnumerable<IActivityExport> GetPossibleUpgrades(IActivityExport provider)
        {
            if (provider == null)
                return Enumerable.Empty<IActivityExport>();
            var version = provider.GetFullVersion();
            // Example: with versions 1.0, 1.2 and 1.5 of one name registered and a provider at
            // 1.2, the result is just 1.5; names are compared ignoring case.
            return m_registeredActivityExports.Values
                .Where(e => string.Equals(e.Name, provider.Name, StringComparison.OrdinalIgnoreCase) && e.GetFullVersion() > version)
                .OrderBy(e => e.GetFullVersion())
                .ToList();
        }

        public IActivityExport[] GetRegisteredActivityExports()
        {
            return m_registeredActivityExports.Values.ToArray();
        }

        public IActivityExport GetActivityExport(string name)
        {
            // Returns null for an unknown name; the key is the versioned name, not the plain Name.
            if (m_registeredActivityExports.TryGetValue(name, out var result))
                return result;
            else
                return null;
        }

        public ts_DataPlanExport GetNew()
        {
            return m_exportDal.Value.GetNew();
        }

        public IList<ts_DataPlanExport> GetExportList()
        {
            // Unlike GetNew, this loads a fresh collection on every call.
            return new ts_DataPlanExport_C(DataClasses.Global.ts_evt.aktConnection).ToList();
        }

        #endregion
    }
}
