/*
 * Immutable name and value pair for a command parameter; both are fixed when it is constructed.
 */
namespace Jalbeno.Core.Commands
{
	public class CommandParameter : ICommandParameter
	{
		public CommandParameter(string name, string value)
		{
			Name = name;
			Value = value;
		}

		#region ICommandParameter Members

		public string Name { get; private set; }

		public string Value { get; private set; }

		#endregion
	}
}
