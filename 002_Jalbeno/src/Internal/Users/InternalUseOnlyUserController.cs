/*
 * Offers development-only HTTP endpoints that create users and add or remove group memberships
 * directly through the database context. Each action first calls
 * ThrowIfNotInDevelopmentEnvironment, so outside development it throws before touching the
 * context. After that check, each action stages its entity changes and saves them in one
 * SaveChangesAsync call.
 */
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Hosting;
using Jalbeno.Data;
using Jalbeno.Data.Models;

namespace Jalbeno.Internal.Users;

[ApiController]
[Route("api/internal/users")]
public class InternalUseOnlyUserController : ControllerBase
{
	private JalbenoContext _context;
	private IWebHostEnvironment _environment;

	public InternalUseOnlyUserController(JalbenoContext ctx, IWebHostEnvironment env)
	{
		_context = ctx;
		_environment = env;
	}

	private void ThrowIfNotInDevelopmentEnvironment()
	{
		if (!_environment.IsDevelopment())
		{
			throw new Exception("Not found");
		}
	}

	[HttpPost("create")]
	public async Task<int> CreateUser(CreateUser user)
	{
		ThrowIfNotInDevelopmentEnvironment();
		// Builds the user, person, contract and contract department as one object graph, so the
		// single save inserts all of them together.
		var createdUser = new User()
		{
			UserName = user.Name,
			Person = new()
			{
				FirstName = user.Name,
				LastName = "",
				KeyName = user.Name,
				OwnerGroupId = -1,
			},
			PrimaryOwnerGroupId = -1,
		};
		createdUser.Person.Contracts.Add(
			new()
			{
				OwnerGroupId = -1,
				ContractTypeId = 1,
			}
		);
		createdUser.Person.Contracts.First().ContractDepartments.Add(
			new() { WorkAreaId = 1 }
		);
		_context.Users.Add(createdUser);
		await _context.SaveChangesAsync();
		// The key is read back after saving, once the database has generated it.
		return createdUser.UserId;
	}

	[HttpPost("add-group-membership")]
	public async Task<int> AddMemberships(AddMembership request)
	{
		ThrowIfNotInDevelopmentEnvironment();
		_context.UserGroupMembers.Add(
			new() { UserId = request.UserId, UserGroupId = request.GroupId }
		);
		// Returns the number of rows SaveChangesAsync wrote, e.g. 1 for the one new membership.
		return await _context.SaveChangesAsync();
	}

	[HttpPost("remove-role-membership")]
	public async Task<int> RemoveMemberships(RemoveMembership request)
	{
		ThrowIfNotInDevelopmentEnvironment();
		var membership = await _context
			.UserGroupMembers.Where(v =>
				v.UserId == request.UserId && v.UserGroupId == request.GroupId
			)
			.FirstOrDefaultAsync();
		_context.Remove(membership);
		return await _context.SaveChangesAsync();
	}
}
