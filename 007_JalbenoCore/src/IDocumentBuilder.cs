/*
 * Declares default-footer helpers for a whole TsDocument or for a single SectionElement.
 */
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Document;

namespace Jalbeno.Core {
	public interface IDocumentBuilder {
		void SetFooterDefault(TsDocument doc);

		void AddFooterDefault(SectionElement section);
	}
}
