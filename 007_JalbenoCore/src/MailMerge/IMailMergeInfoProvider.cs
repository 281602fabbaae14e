/*
 * Supplies the mail merge converter data and is configurable with a string.
 */
using System.Collections.Generic;
using Jalbeno.Core.Commands;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.MailMerge
{
	public interface IMailMergeInfoProvider : IConfigurable<string>
	{
		List<MailMergeInfoData> GetConverters();
	}
}
