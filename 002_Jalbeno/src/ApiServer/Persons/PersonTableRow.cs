/*
 * Describes one row of the person table that the api/persons/table endpoint returns inside a
 * VirtualTable, with an id plus name, address and keyword columns.
 */
using System.Collections.Generic;
using Jalbeno.ApiServer.VirtualTable;

namespace Jalbeno.ApiServer.Persons
{
	public class PersonTableRow : VirtualTableRow
	{
		public int Id { get; set; }

		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string KeyName { get; set; }
		public string KeyWords { get; set; }
		public string Function { get; set; }
		/// <summary>
		/// Unlike the single-string columns, this one and ComValues hold a sequence, so a row can
		/// carry several values.
		/// </summary>
		public IEnumerable<string> ContactAreas { get; set; }
		public string Title { get; set; }
		public string Salutation { get; set; }
		public string Street { get; set; }
		public string PostalCode { get; set; }
		public string City { get; set; }
		public string Country { get; set; }
		public IEnumerable<string> ComValues { get; set; }
	}
}
