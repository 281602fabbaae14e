/*
 * Localized choices for picking a mail account: by SortNumber, or the business or private address
 * first or only.
 */
using System.ComponentModel;
using Jalbeno.Framework.Localization;

namespace Jalbeno.Core.Mailing
{
	[TypeConverter(typeof(LocalizedEnumConverter))]
    public enum EMailAccountType
    {
		SortNumber,
		BusynessFirst,
		BusynessOnly,
		PrivateFirst,
		PrivateOnly
    }
}
