/*
 * Holds a dialog's property bag of untyped values, created on first read with case-insensitive
 * keys unless another dictionary is assigned.
 */
using System;
using System.Collections.Generic;

namespace Jalbeno.Core.Commands
{
	public class DialogConfiguration : IDialogConfiguration
	{
		private IDictionary<string, object> m_propertyBag;

		#region IDialogConfiguration Members

		public IDictionary<string, object> PropertyBag
		{
			get
			{
				if (m_propertyBag == null)
				{
					m_propertyBag = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
				}

				return m_propertyBag;
			}
			set { m_propertyBag = value; }
		}

		#endregion
	}
}
