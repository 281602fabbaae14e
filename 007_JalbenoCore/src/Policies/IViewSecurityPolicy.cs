/*
 * Decides whether access is granted to a view, given by its configuration.
 */
using Jalbeno.Core.Commands;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Policies
{
	public interface IViewSecurityPolicy
	{
		bool HasAccess(IViewConfiguration viewConfiguration);
	}
}
