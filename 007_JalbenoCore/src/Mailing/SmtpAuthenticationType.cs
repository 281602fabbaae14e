/*
 * Localized SMTP authentication modes, where each member's display name comes from the Resources
 * key named in its Display attribute. The values are implicit, 0, 1 and 2 in declaration order, so
 * inserting a member shifts the numbers of those after it.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

using Jalbeno.Core.Properties;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Mailing
{
	[TypeConverter(typeof(LocalizedDisplayNameEnumConverter))]
	public enum SmtpAuthenticationType
	{
		[Display(ResourceType = typeof(Resources), Name = nameof(Resources.SmtpAuthenticationType_Anonymous))]
		Anonymous,
		[Display(ResourceType = typeof(Resources), Name = nameof(Resources.SmtpAuthenticationType_UsernameAndPassword))]
		UsernameAndPassword,
		[Display(ResourceType = typeof(Resources), Name = nameof(Resources.SmtpAuthenticationType_WindowsAuthentication))]
		WindowsAuthentication,
	}
}
