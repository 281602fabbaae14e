using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Jalbeno.Api.Pagination;
using Jalbeno.WCF.MasterDataService.Implementations;
using Jalbeno.Data;
using Jalbeno.DataClasses.Security;
using Jalbeno.ApiServer.VirtualTable;
using Microsoft.Extensions.Logging;
using Jalbeno.Data.Models;

namespace Jalbeno.ApiServer.Persons {

/// <summary>
/// A person with essential key properties
/// </summary>
public record SimplePerson(int PersonId, string Name);
public record SimplePersonWithFirstAndLastName(int PersonId, string FirstName, string LastName, string Name);
/// <summary>
/// API controller methods for getting person records
/// </summary>
[ApiController, Route("api/persons")]
public class PersonController: GenericReadController<Person, SimplePerson> {

	/// <summary>
	/// Bound from the query string, so the parameter name is "id"; the contact-data-permissions
	/// endpoint reuses it.
	/// </summary>
	public record GetPersonDetailsRequest(int id);

	private PersonService personService;

	public PersonController(JalbenoContext ctx, PersonService personService)
		: base(ctx, v => new SimplePerson(v.PersonId, v.FullName)) {
		this.personService = personService;
	}

	/// <summary>
	/// Get a paginated list of person information
	/// </summary>
	/// <param name="query">Contains infor for paginating</param>
	/// <returns>List of record transfer objects</returns>
	[HttpGet("list")]
	public async Task<ActionResult<PaginatedList<PersonService.PersonListItemDto>>> GetPersonsPage(
				[FromQuery] PaginatedListRequest query) {

		return await personService.GetPersonsPage(query);
	}

	/// <summary>
	/// Return all properties of a single Person (new style)
	/// </summary>
	[HttpGet("details")]
	public async Task<ActionResult<Person>> GetPersonDetails(
				[FromQuery] GetPersonDetailsRequest request) {

		return await personService.GetPersonDetails(request.id);
	}

	[HttpGet("contactdata-permissions")]
	public async Task<ActionResult<List<ContactDataPermission>>> GetContactDataPermissions(
				[FromQuery] GetPersonDetailsRequest request) {

		// An id of -1 short-circuits to an empty list, so the service is never queried for it.
		if (request.id==-1) {
			return new List<ContactDataPermission>();
		}
		return personService.GetContactDataPermissions(request.id);

	}

	/// <summary>
	/// Not bound by any action here; the table endpoint takes a VirtualTableRequest.
	/// </summary>
	public record GetPersonTableRequest(int FirstItem, int PageSize,
			string ColumnFilters, string GlobalFilter, string Sorting);
	/// <summary>
	/// Table with person items
	/// </summary>
	/// <param name="request">Parameters for paging and filtering</param>
	/// <returns>Table with person items</returns>
	[HttpGet("table")]
	public async Task<ActionResult<VirtualTable<PersonTableRow>>> GetPersonTable(
			[FromQuery] VirtualTableRequest request) {

		return await personService.GetTable(request);
	}
	/// <summary>
	/// Returns all persons without a user account
	/// </summary>
	[HttpGet("without-user")]
	public async Task<ActionResult<List<SimplePerson>>> GetPersonsWithoutUser() {

		return await personService.GetPersonsWithoutUser();
	}
	public record CanViewContactDataRequest(int PersonId);
	[HttpGet("can-view-contact-data")]
	public async Task<ActionResult<bool>> CanViewContactData([FromQuery] CanViewContactDataRequest request) {

		var ucnr=HttpContext.GetUserId();
		// An id of -1 answers false at once; the user id is still read first, but neither service
		// check runs.
		if (request.PersonId==-1) {
			return false;
		}
		// Both the user's license and permission check and at least one contact-data permission on
		// the person are needed; the second call runs only when the first is true.
		return personService.UserHasLicenseAndPermissionForContactData(ucnr)
				&& personService.GetContactDataPermissions(request.PersonId).Any();
	}

}

}
