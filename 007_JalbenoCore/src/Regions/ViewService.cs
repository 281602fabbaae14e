/*
 * Shows, finds and saves views that live in the regions of an IRegionManager, using view
 * configurations keyed by Id. ShowView looks up a configuration by Id and passes it to the
 * overload that takes a configuration, and CanShowView asks the configuration's security policy. A
 * name generator or security policy named by a type string is resolved once through Dependency and
 * then cached per type name; when no type is named, or it cannot be created, the default is used.
 * Saving goes to SaveableRejectableContentHandler, which collects the view and its saveable pages,
 * may ask the user, checks that every item can be saved and then saves the changed ones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Common.Logging;
using Jalbeno.Core.Commands;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Policies;
using Jalbeno.Core.Properties;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Regions;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.Regions
{
	public static class ViewServiceExtensions
	{
		/// <summary>
		/// Both overloads pass true as the third argument; this one also passes false for force.
		/// </summary>
		public static bool CloseView(this IViewService service, IView view)
		{
			return service.CloseView(view, false, true);
		}

		public static bool CloseView(this IViewService service, IView view, bool force)
		{
			return service.CloseView(view, force, true);
		}
	}

	/// <summary>
	/// Works on a content root that may itself be saveable or rejectable and may host pages; each
	/// operation covers the root plus every page of the matching type.
	/// </summary>
	public class SaveableRejectableContentHandler
	{
		private readonly IMessageService m_messageService;

		public SaveableRejectableContentHandler(IMessageService messageService)
		{
			m_messageService = messageService;
		}

		/// <summary>
		/// Returns true when nothing has changes, when the user answers No (changes are then
		/// rejected), or when every changed item saves. Returns false on Cancel, when CanSave or
		/// Save reports a user cancel, or on a failure, which is shown as an error. Without
		/// askToSave the answer counts as Yes.
		/// </summary>
		public bool SaveContent(object contentRoot, bool askToSave = false)
		{
			// The root goes first and its pages follow, so checks and saves run in that order.
			List<ISaveableContent> list = new List<ISaveableContent>();
			if (contentRoot is ISaveableContent saveableContent)
			{
				list.Add(saveableContent);
			}
			if (contentRoot is IPagedContent pagedContent)
			{
				list.AddRange(pagedContent.PageHost.Pages.OfType<ISaveableContent>());
			}
			// With no changes anywhere, the user is not asked and nothing is saved.
			if (!list.Any(sc => sc.HasChanges))
			{
				return true;
			}
			MessageServiceResult messageServiceResult = MessageServiceResult.Yes;
			if (askToSave)
			{
				messageServiceResult = m_messageService.AskYesNoCancelQuestion(Resources.ViewService_SaveViewSaveChangesQuestion);
				if (messageServiceResult == MessageServiceResult.Cancel)
				{
					return false;
				}
			}
			// "No" rejects changes on the root and its pages, as in RejectContent.
			if (messageServiceResult != MessageServiceResult.Yes)
			{
				RejectContent(contentRoot);
				return true;
			}
			// Every item, changed or not, must pass CanSave before any Save runs, so a failure
			// here leaves all content unsaved.
			foreach (ISaveableContent item in list)
			{
				OperationResult canSave = item.CanSave;
				if (canSave.CanceledByUser)
				{
					return false;
				}
				if (!canSave.Success)
				{
					m_messageService.ShowError(Resources.ViewService_SaveViewNotPossible.AddLine(canSave.Message), canSave.Error);
					return false;
				}
			}
			// HasChanges is read again, so unchanged items are not saved; a failure part way
			// through leaves the earlier items already saved.
			foreach (ISaveableContent changedItem in list.Where(sc => sc.HasChanges))
			{
				OperationResult operationResult = changedItem.Save();
				if (operationResult.CanceledByUser)
				{
					return false;
				}
				if (!operationResult.Success)
				{
					m_messageService.ShowError(Resources.ViewService_SaveViewFailed.AddLine(operationResult.Message), operationResult.Error);
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Rejects on the root if it supports rejecting and on each rejectable page; content that
		/// is only saveable is left as it is.
		/// </summary>
		public void RejectContent(object contentRoot)
		{
			if (contentRoot is ISaveableRejectableContent saveableRejectableContent)
			{
				saveableRejectableContent.RejectChanges();
			}
			if (contentRoot is IPagedContent pagedContent)
			{
				foreach (ISaveableRejectableContent item in pagedContent.PageHost.Pages.OfType<ISaveableRejectableContent>())
				{
					item.RejectChanges();
				}
			}
		}
	}

	public partial class ViewService : IViewService
	{
		private readonly IRegionManager m_regionManager;
		private readonly IMessageService m_messageService;
		private readonly ILog m_loger;
		/// <summary>
		/// Case-insensitive keys, so "Main" and "main" find the same configuration.
		/// </summary>
		private readonly Dictionary<string, IViewConfiguration> m_viewConfigurations;
		/// <summary>
		/// Both caches map a type name to the resolved instance, or to the default when resolving
		/// failed, so each name is resolved at most once.
		/// </summary>
		private readonly Dictionary<string, IViewNameGenerator> m_nameGeneratorCache;
		private readonly Dictionary<string, IViewSecurityPolicy> m_securityPoliciesCache;
		private readonly IViewNameGenerator m_defaultNameGenerator;
		private readonly IViewSecurityPolicy m_defaultSecurityPolicy;
		private readonly System.Threading.ReaderWriterLockSlim m_regionLockSlim = new System.Threading.ReaderWriterLockSlim();

		public IEnumerable<IViewConfiguration> RegisteredConfigurations => m_viewConfigurations.Values;

		/// <summary>
		/// The two defaults are resolved here and stand in wherever a configuration names no type
		/// or its type cannot be created.
		/// </summary>
		public ViewService(IRegionManager regionManager, IMessageService messageService, ILog loger)
		{
			m_regionManager = regionManager;
			m_messageService = messageService;
			m_loger = loger;
			m_viewConfigurations = new Dictionary<string, IViewConfiguration>(StringComparer.OrdinalIgnoreCase);
			m_nameGeneratorCache = new Dictionary<string, IViewNameGenerator>(StringComparer.OrdinalIgnoreCase);
			m_securityPoliciesCache = new Dictionary<string, IViewSecurityPolicy>(StringComparer.OrdinalIgnoreCase);
			m_defaultNameGenerator = Dependency.Resolve<DefaultViewNameGenerator>();
			m_defaultSecurityPolicy = Dependency.Resolve<DefaultViewSecurityPolicy>();
		}

		public bool SaveView(IView view, bool askToSave = false)
		{
			// A new handler for each call; it keeps no state beyond the message service.
			return new SaveableRejectableContentHandler(m_messageService).SaveContent(view, askToSave);
		}

		/// <summary>
		/// Searches the views of every region in order and returns the first whose ViewName equals
		/// name exactly; the guard keeps a null or empty name from matching views whose ViewName is
		/// null or empty.
		/// </summary>
		public IView GetView(string name)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			return m_regionManager.Regions.SelectMany(region => region.Views).Where(view => view.ViewName == name).FirstOrDefault();
		}

		/// <summary>
		/// An unknown Id is logged as a warning and denied; a known Id is allowed only if its
		/// policy exists and grants access.
		/// </summary>
		public bool CanShowView(string viewId)
		{
			if (!m_viewConfigurations.TryGetValue(viewId, out IViewConfiguration configuration))
			{
				m_loger.Warn(m => m(Resources.ViewService_CanShowView_ViewWithIdNotRegisteredLogText, viewId));
				return false;
			}
			IViewSecurityPolicy securityPolicy = GetSecurityPolicy(configuration);
			if (securityPolicy == null)
			{
				return false;
			}
			return securityPolicy.HasAccess(configuration);
		}

		[CanBeNull]
		private IViewSecurityPolicy GetSecurityPolicy(IViewConfiguration configuration)
		{
			return CreateCachedObject(configuration.ViewSecurityPolicyType, m_defaultSecurityPolicy, m_securityPoliciesCache);
		}

		/// <summary>
		/// An empty type name returns the default without touching the cache. Otherwise a cached
		/// value is returned, or the type is found with Type.GetType and resolved through
		/// Dependency. If the type is missing or resolving throws, the error is logged and the
		/// default is cached in its place, so the failure is not retried.
		/// </summary>
		private T CreateCachedObject<T>(string typeName, T defaultObject, IDictionary<string, T> cache)
		{
			if (string.IsNullOrEmpty(typeName))
			{
				return defaultObject;
			}
			if (cache.TryGetValue(typeName, out var value))
			{
				return value;
			}
			value = defaultObject;
			// Type.GetType finds a name without an assembly only in the calling assembly or the
			// core library; otherwise it returns null.
			Type type = Type.GetType(typeName);
			if (type == null)
			{
				m_loger.Error(m => m("CreateCachedObject failed. Type '{0}' not found.", typeName));
			}
			else
			{
				try
				{
					// The cast is inside the try, so a resolved object of the wrong type is also
					// logged and replaced by the default.
					value = (T)Dependency.Resolve(type);
				}
				catch (Exception exception)
				{
					m_loger.Error(m => m("CreateCachedObject failed. Initiating '{0}' failed", typeName), exception);
				}
			}
			cache.Add(typeName, value);
			return value;
		}

		/// <summary>
		/// Win32 GetFocus returns the handle of the window that has keyboard focus on the calling
		/// thread, or zero when there is none.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "GetFocus", CharSet = CharSet.Auto)]
		internal static extern IntPtr GetFocus();

		/// <summary>
		/// Maps the focused handle to its WinForms Control; null when nothing has focus or the
		/// handle belongs to no Control.
		/// </summary>
		[CanBeNull]
		public static Control GetFocusedControl()
		{
			Control result = null;
			IntPtr focus = GetFocus();
			if (focus != IntPtr.Zero)
			{
				result = Control.FromHandle(focus);
			}
			return result;
		}

		/// <summary>
		/// An unknown Id is logged, shown to the user as an error and returns null; otherwise the
		/// configuration is passed on with the same arguments in a different order.
		/// </summary>
		public IView ShowView(string viewId, object parameter, bool openNew = false, string region = null)
		{
			if (!m_viewConfigurations.TryGetValue(viewId, out IViewConfiguration configuration))
			{
				m_loger.Error(m => m("ViewConfiguration with Id '{0}' not found.", viewId));
				m_messageService.ShowError(string.Format(Resources.ViewService_ShowView_ViewNotRegistered, viewId));
				return null;
			}
			return ShowView(configuration, region, parameter, openNew);
		}

		/// <summary>
		/// A null configuration gives null; otherwise the configuration's name generator, or the
		/// default one, decides. For example, a single-instance configuration with an empty Id gets
		/// its ImplementingType as name.
		/// </summary>
		[CanBeNull]
		private string GetViewName([CanBeNull] IViewConfiguration configuration)
		{
			if (configuration == null)
			{
				return null;
			}
			return GetViewNameGenerator(configuration).GetViewName(configuration);
		}

		private IViewNameGenerator GetViewNameGenerator(IViewConfiguration configuration)
		{
			return CreateCachedObject(configuration.ViewNameGeneratorType, m_defaultNameGenerator, m_nameGeneratorCache);
		}

		/// <summary>
		/// The first region whose views contain the view, or null if none does.
		/// </summary>
		[CanBeNull]
		private IRegion GetRegionOfView(IView view)
		{
			return m_regionManager.Regions.Where(region => region.Views.Contains(view)).FirstOrDefault();
		}
	}
}
