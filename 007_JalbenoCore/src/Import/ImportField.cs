/*
 * Base for import fields that write into a T. Subclasses supply the id, SetValue and
 * GetCurrentValue, and the base derives the display name (the upper-cased id), emptiness and
 * ToString. Fields report not obsolete unless overridden.
 */
using System;

using System.Collections.Generic;
using System.Text;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.Import
{
	public abstract class ImportField<T> : IImportField<T>
	{
		public abstract string ImportFieldId { get; }

		public virtual string DisplayName
		{
			get { return ImportFieldId.ToUpperInvariant(); }
		}

		public abstract void SetValue(T data, string value, IDictionary<string, object> dataCache, StringBuilder logBuilder);

		[CanBeNull]
		public abstract string GetCurrentValue(T data);

		public virtual bool IsCurrentlyEmpty(T data)
		{
			// Null and "" count as empty, but whitespace does not.
			return String.IsNullOrEmpty(GetCurrentValue(data));
		}

		public virtual ObsoleteResult IsObsolete
		{
			get { return ObsoleteResult.No; }
		}

		public override string ToString()
		{
			return DisplayName;
		}
	}
}
