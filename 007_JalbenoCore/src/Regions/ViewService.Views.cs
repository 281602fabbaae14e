using System;
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Composite.Regions;

namespace Jalbeno.Core.Regions
{
	/// <summary>The half of the view service that registers, shows and closes views in the regions.</summary>
	public partial class ViewService
	{
		/// <summary>A configuration registered again under the same id replaces the earlier one.</summary>
		public void RegisterView(IViewConfiguration viewConfiguration)
		{
			m_viewConfigurations[viewConfiguration.Id] = viewConfiguration;
		}

		/// <summary>
		/// Unless forced, the view's changes are saved first (asking when wanted); a refused or failed save keeps the
		/// view open. Then the view leaves its region.
		/// </summary>
		public bool CloseView(IView view, bool force, bool askToSave)
		{
			if (!force && !SaveView(view, askToSave))
			{
				return false;
			}
			m_regionLockSlim.EnterWriteLock();
			try
			{
				GetRegionOfView(view)?.Remove(view);
			}
			finally
			{
				m_regionLockSlim.ExitWriteLock();
			}
			return true;
		}

		/// <summary>
		/// Shows a view of the configuration in the named region (the first region when none is named or found).
		/// A named view already open is brought to the front instead, unless a new one is asked for. Null when the
		/// user may not see the view or its type can't be made.
		/// </summary>
		private IView ShowView(IViewConfiguration configuration, string region, object parameter, bool openNew)
		{
			if (!CanShowView(configuration.Id))
			{
				return null;
			}
			string viewName = GetViewName(configuration);
			m_regionLockSlim.EnterWriteLock();
			try
			{
				IView open = openNew ? null : GetView(viewName);
				if (open != null)
				{
					GetRegionOfView(open)?.Activate(open);
					return open;
				}
				Type type = Type.GetType(configuration.ImplementingType);
				if (type == null)
				{
					m_loger.Error(m => m("ShowView failed. Type '{0}' not found.", configuration.ImplementingType));
					return null;
				}
				IView view = (IView)Dependency.Resolve(type);
				IRegion target = m_regionManager.Regions.FirstOrDefault(r => r.Name == region) ?? m_regionManager.Regions.First();
				target.Add(view, viewName, parameter);
				target.Activate(view);
				return view;
			}
			finally
			{
				m_regionLockSlim.ExitWriteLock();
			}
		}
	}
}
