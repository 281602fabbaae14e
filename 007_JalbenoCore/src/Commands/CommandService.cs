/*
 * Keeps command configurations by id and builds command instances from them when they are asked
 * for. RegisterCommand stores a configuration. GetCommand checks that the id is registered and
 * that its feature is available, then returns the cached instance, or on first use resolves the
 * implementing type through the container, configures it once and caches it.
 * ExecuteAutoStartCommands goes through the auto-start configurations by order index, may ask a
 * controller whether to run, and then either schedules a delayed ExecuteCommandTask or runs the
 * command at once. The extension methods wrap GetCommand with CanExecute checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Logging;
using Jalbeno.Core.Features;
using Jalbeno.Core.Properties;
using Jalbeno.Core.TaskScheduler;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Composite.Ioc;

namespace Jalbeno.Core.Commands
{
	public class CommandService : ICommandService
	{
		private readonly ILog m_logger;
		private readonly IUserFeatureService m_userFeatureService;
		private readonly ITaskSchedulerService m_taskSchedulerService;
		private readonly IContainerProvider m_containerProvider;
		/// <summary>
		/// Cache of created instances, filled only by GetCommand; it shares case-insensitive ids
		/// with the configuration map, so "Close" and "close" are the same command.
		/// </summary>
		private readonly Dictionary<string, ICommand> m_commands = new Dictionary<string, ICommand>(StringComparer.OrdinalIgnoreCase);
		private readonly Dictionary<string, ICommandConfiguration> m_configurations = new Dictionary<string, ICommandConfiguration>(StringComparer.OrdinalIgnoreCase);

		public CommandService(ILog logger, IUserFeatureService userFeatureService, ITaskSchedulerService taskSchedulerService, IContainerProvider containerProvider)
		{
			m_logger = logger;
			m_userFeatureService = userFeatureService;
			m_taskSchedulerService = taskSchedulerService;
			m_containerProvider = containerProvider;
		}

		[CanBeNull]
		public ICommand GetCommand(string id)
		{
			ICommandConfiguration configuration;
			if (!m_configurations.TryGetValue(id, out configuration))
			{
				m_logger.Error(m => m(Resources.CommandService_GetCommand_CommandNotRegisteredLogText, id));
				return null;
			}

			// The feature check comes before the cache lookup, so a command that was already
			// created is still withheld while its feature is unavailable.
			if (!string.IsNullOrEmpty(configuration.FeatureId) && !m_userFeatureService.IsAvailable(configuration.FeatureId, null))
			{
				return null;
			}

			ICommand result;
			if (m_commands.TryGetValue(id, out result))
			{
				return result;
			}

			// The implementing type name is resolved at run time; a name that cannot be found
			// gives null and is logged instead of creating anything.
			Type type = Type.GetType(configuration.ImplementingTypeName);

			if (type == null)
			{
				m_logger.Error(m => m("Type {0} could not be found.", configuration.ImplementingTypeName));
				return null;
			}

			// Resolve and Configure run only on the first successful request for an id; later
			// calls return this same instance, so each command is configured once.
			result = (ICommand)m_containerProvider.Resolve(type);
			result.Configure(configuration);
			m_commands.Add(id, result);
			return result;
		}

		/// <summary>
		/// A configuration without id, or with an id already registered, is refused.
		/// </summary>
		public bool RegisterCommand(ICommandConfiguration configuration)
		{
			// Because keys ignore case, registering "Open" after "open" counts as a duplicate and
			// returns false.
			if (string.IsNullOrEmpty(configuration?.Id) || m_configurations.ContainsKey(configuration.Id))
			{
				return false;
			}
			m_configurations.Add(configuration.Id, configuration);
			return true;
		}

		public IEnumerable<ICommandConfiguration> RegisteredConfigurations
		{
			get { return m_configurations.Values; }
		}

		public void ExecuteAutoStartCommands()
		{
			// Lower order indexes run first: configurations with indexes 2, 0 and 1 are handled as
			// 0, 1, 2.
			foreach (var config in m_configurations.Values
				.Where(c => c.SupportsAutoStart)
				.OrderBy(c => c.AutoStartOrderIndex))
			{
				// With no controller type name the command auto-starts without any condition; with
				// one, the resolved controller can veto it.
				if (!string.IsNullOrEmpty(config.AutoStartControllerTypeName))
				{
					Type controllerType = Type.GetType(config.AutoStartControllerTypeName);
					// An unresolvable controller type name is logged and its command skipped.
					if (controllerType == null)
					{
						m_logger.Error(m => m("Type {0} could not be found.", config.AutoStartControllerTypeName));
						continue;
					}
					var controller = (IAutoStartCommandController)m_containerProvider.Resolve(controllerType);
					if (!controller.IsAutoStartActivated())
					{
						continue;
					}
				}

				// The delay is in seconds: 30 schedules the command for now plus 30 seconds under
				// the "AutoStartCommand" group, with the configuration id as the task name. A
				// delay of zero or less runs the command immediately.
				if (config.AutoStartDelay > 0)
				{
					var task = new ExecuteCommandTask(this);
					var taskConfiguration = new ExecuteCommandTaskConfiguration {CommandId = config.Id};
					m_taskSchedulerService.ScheduleTask(config.Id, "AutoStartCommand", task, taskConfiguration,
						DateTime.Now.AddSeconds(config.AutoStartDelay));
				}
				else
				{
					// Immediate runs go through the ExecuteCommand extension, so a command with an
					// unavailable feature or a false CanExecute is skipped without a message.
					this.ExecuteCommand(config.Id, null);
				}
			}
		}
	}

	public static class CommandServiceExtensions
	{
		/// <summary>
		/// Returns false both when the command cannot be obtained (not registered, feature
		/// unavailable, type not found) and when it refuses the parameter.
		/// </summary>
		public static bool CanExecuteCommand(this ICommandService service, string id, [CanBeNull] object parameter)
		{
			ICommand command = service.GetCommand(id);
			if (command == null || !command.CanExecute(parameter))
			{
				return false;
			}

			return true;
		}

		public static void ExecuteCommand(this ICommandService service, string id, [CanBeNull] object parameter)
		{
			ICommand command = service.GetCommand(id);
			if (command == null || !command.CanExecute(parameter))
			{
				return;
			}

			command.Execute(parameter);
		}

		/// <summary>
		/// Because this calls GetCommand, checking availability also creates and caches the command
		/// on first use.
		/// </summary>
		public static bool IsAvailable(this ICommandService service, string id)
		{
			return service.GetCommand(id) != null;
		}
	}
}
