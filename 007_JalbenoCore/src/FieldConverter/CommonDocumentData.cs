/*
 * Snapshots the local time and current user at construction as read-only values for document
 * fields.
 */
using System;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Core.FieldConverter
{
	public class CommonDocumentData {

		public CommonDocumentData() {
			this.PrintDate = DateTime.Now;
			// Without a security context, Author stays null.
			if (DataClasses.Global.ts_evt.Security != null) {
				this.Author = DataClasses.Global.ts_evt.Security.User;
			}
		}

		public DateTime PrintDate { get; }

		[CanBeNull]
		public ts_DataUser Author { get; }

	}

}
