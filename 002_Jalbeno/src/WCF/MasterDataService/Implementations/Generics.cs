/*
 * Generic ASP.NET Core controller bases that expose read-only endpoints over an Entity Framework
 * entity set. The one-parameter base returns full entities: the whole set through the overridable
 * Includes query, or one row through the abstract LoadSingle hook. The two-parameter base
 * implements LoadSingle as a primary-key lookup followed by the Load hook. It also adds endpoints
 * that map entities to a projection type, which the database query translates for lists and which
 * runs in memory for single items after their references are loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Jalbeno.Data;

namespace Jalbeno.WCF.MasterDataService.Implementations;

public abstract class GenericReadController<T> : ControllerBase
	where T : class
{
	JalbenoContext _ctx;

	protected GenericReadController(
		JalbenoContext ctx,
		IEnumerable<string> includes = null,
		IEnumerable<string> includeCollections = null
	)
	{
		_ctx = ctx;
	}

	/// <summary>
	/// Hook for subclasses to add eager loading to the set; the default returns the set unchanged,
	/// so List then yields entities without navigations.
	/// </summary>
	protected virtual IQueryable<T> Includes(DbSet<T> a) => a;

	/// <summary>
	/// LoadSingle calls this only for entities it found, so subclasses can load navigations
	/// explicitly; the default does nothing.
	/// </summary>
	protected virtual Task Load(EntityEntry<T> entry)
	{
		return Task.CompletedTask;
	}

	[HttpGet("expanded")]
	public Task<List<T>> List()
	{
		var set = _ctx.Set<T>();
		return Includes(set).ToListAsync();
	}

	[HttpPost("id/expanded")]
	public async ValueTask<T?> Single(GetSingle request)
	{
		// An invalid model state ends in a thrown exception rather than a returned result.
		if (!ModelState.IsValid)
			throw new Exception("Model not valid");
		return await LoadSingle(request);
	}

	protected abstract Task<T?> LoadSingle(GetSingle request);
}

public class GetSingle
{
	public int Id { get; set; }
}

public abstract class GenericReadController<TEntity, TProjection> : GenericReadController<TEntity>
	where TEntity : class
{
	protected Func<TEntity, TProjection>? m_compiledProjection;
	JalbenoContext _ctx;
	Expression<Func<TEntity, TProjection>> _projection;

	IEnumerable<string>? _includes;

	protected GenericReadController(
		JalbenoContext ctx,
		Expression<Func<TEntity, TProjection>> projection,
		IEnumerable<string>? includes = null,
		IEnumerable<string>? includeCollections = null
	)
		: base(ctx, includes, includeCollections)
	{
		_ctx = ctx;
		_projection = projection;
		_includes = includes;
	}

	protected override async Task<TEntity?> LoadSingle(GetSingle request)
	{
		// FindAsync matches request.Id against the primary key; a null result skips Load and is
		// returned as is.
		var o = await _ctx.FindAsync<TEntity>(request.Id);
		if (o != null)
			await Load(_ctx.Entry(o));
		return o;
	}

	protected Func<TEntity, TProjection> CompiledProjection
	{
		get
		{
			// The delegate is compiled on first use and then reused by later single lookups on
			// this controller instance.
			if (m_compiledProjection == null)
			{
				m_compiledProjection = _projection.Compile();
			}

			return m_compiledProjection;
		}
	}

	[HttpGet()]
	public Task<List<TProjection>> ProjectedList()
	{
		var set = _ctx.Set<TEntity>();
		if (_includes != null)
		{
			foreach (var v in _includes)
			{
				set.Include(v);
			}
		}
		// Passing the expression to Select lets EF translate the projection into the SQL query
		// instead of running it in memory.
		return _ctx.Set<TEntity>().Select(_projection).ToListAsync();
	}

	[HttpGet("single")]
	public async ValueTask<TProjection?> ProjectedSingle(int id)
	{
		var o = await _ctx.FindAsync<TEntity>(id);
		if (o == null)
			return default;
		// Only reference navigations are loaded, one query each, before the in-memory projection
		// runs; collection navigations stay unloaded.
		foreach (var reference in _ctx.Entry(o).References) await reference.LoadAsync();
		return CompiledProjection.Invoke(o);
	}

	[HttpPost("single")]
	public async ValueTask<TProjection?> ProjectedSingle(GetSingle id)
	{
		var o = await _ctx.FindAsync<TEntity>(id.Id);
		if (o == null)
			return default;
		foreach (var reference in _ctx.Entry(o).References) await reference.LoadAsync();
		return CompiledProjection.Invoke(o);
	}
}

public record SimpleDepartment(int DepartmentId, string Name);

public record SimpleDepartmentWithWorkAreas(
	int DepartmentId,
	string Name,
	List<SimpleWorkArea> WorkAreas
);
