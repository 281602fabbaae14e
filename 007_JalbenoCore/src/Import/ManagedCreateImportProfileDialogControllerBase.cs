/*
 * Base controller for the create-import-profile dialog. It lists the import manager's registered
 * providers sorted by Name, and by default has null texts, no owner-group requirement and a null
 * owner-group list. Subclasses override the virtual members.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalbeno.Core.Import
{
	public abstract class ManagedCreateImportProfileDialogControllerBase<TImportManager, TImportProvider> : ICreateImportProfileDialogController where TImportManager : IConfigurableImportManager<TImportProvider>
		where TImportProvider : class, IImportProvider
	{
		private readonly TImportManager m_importManager;

		protected ManagedCreateImportProfileDialogControllerBase(TImportManager importManager)
		{
			m_importManager = importManager;
		}

		public IEnumerable<IImportProvider> GetAvailableProvider()
		{
			// The sort is deferred: the returned sequence is ordered each time it is enumerated.
			return m_importManager.GetRegisteredProviders().OrderBy(p => p.Name);
		}

		public virtual string DialogCaption => null;

		public virtual string CaptionText => null;

		public virtual string DescriptionText => null;

		public virtual bool IsOwnerGroupRequired => false;

		public virtual IList<Jalbeno.DataClasses.Security.ts_DataOwnerGroup> GetAvailableOwnerGroups()
		{
			return null;
		}
	}
}
