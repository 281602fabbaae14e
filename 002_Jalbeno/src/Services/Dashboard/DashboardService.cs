/*
 * Serves dashboard tiles for the current request. The constructor takes the HTTP context and
 * resolves the database context, licence data and user permissions from its request services, and
 * every later call uses them. Reads return all tiles, filtered by visibility for non-admins and
 * ordered by OrderNr, and a matrix tells which tile types the company licence allows. Writes
 * create, update or delete a tile and save at once, while SortTile swaps two tiles' order numbers
 * inside a transaction.
 */
using System.ComponentModel.DataAnnotations;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
using Jalbeno.Core;
using Jalbeno.DataTypes.Exceptions;
using Jalbeno.Core.License;
using Jalbeno.Data;
using Jalbeno.Data.Models;
using Jalbeno.Data.Permissions;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Authentication;
using Jalbeno.Web;

namespace Jalbeno.Services.Dashboard;

public partial class DashboardService {
	private JalbenoContext _jalbenoDbContext;
	private HttpContext _httpContext;
	private LicenseData _license;
	private UserPermissions _permissions;
	
	/// <summary>
	/// GetService returns null for an unregistered service, so a missing registration shows up only
	/// when a member is first used.
	/// </summary>
	public DashboardService(IHttpContextAccessor accessor) {
		_httpContext = accessor.HttpContext;
		_jalbenoDbContext = _httpContext.RequestServices.GetService<JalbenoContext>();
		_license = _httpContext.RequestServices.GetService<LicenseData>();
		_permissions = _httpContext.RequestServices.GetService<UserPermissions>();
	}

	/// <summary>
	/// The result is true only if every tile passes, and it is true for an empty sequence.
	/// </summary>
	private bool CurrentUserCanSeeTile_s(IEnumerable<DashboardTile> tiles) {
		return tiles.All(CurrentUserCanSeeTile);
	}

	/// <summary>
	/// The list mixes user and group ids. For example, [5, 12] lets user 12 edit, and also any
	/// member of group 5.
	/// </summary>
	public bool CurrentUserCanEditTile_s(List<int> canEditUserAndGroupIds) {
		return _permissions.IsMemberOfAnyUserGroup(canEditUserAndGroupIds) || canEditUserAndGroupIds.Contains(_httpContext.GetUserId());
	}

	private bool CurrentUserHasMyAbsencesLicense {
		get
		{
			// An anonymous request is refused before any product licence is checked.
			if (!_httpContext.User.GetUserId().HasValue) return false;
			return _permissions.HasLicenseForProduct(JalbenoProductInfo.ArtisticUserProducts);
		}
	}

	private bool CompanyHasMyAbsencesLicense {
		get {
			// This is company-wide and ignores the current user: any valid licence for one of
			// these products is enough.
			return _license.ValidProductLicenses.Any(l => JalbenoProductInfo.ArtisticUserProducts.Contains(l.Product));
	}}

	private bool CurrentUserHasApprovals {
		get {
			// This queries the database each time it is read.
			return _jalbenoDbContext.AbsenceLeaveRequestApprovers.Any(x => x.UserId == _httpContext.User.GetUserId());
		}
	}	
	
	public IEnumerable<DashboardTile> GetDashboardTilesForUser(bool isAdmin) {
		var tilesResult = _jalbenoDbContext.DashboardTiles.ToList();
		if (!isAdmin) {
			// The filter runs in memory on the full list already loaded. Admins skip it and see
			// every tile.
			tilesResult = tilesResult.Where(x => CurrentUserCanSeeTile(x)).ToList();
		}
		return tilesResult.OrderBy(x => x.OrderNr);
	}

	public DashboardTile GetDashboardTileById(int tileId) {
		// Returns null when no tile has this id.
		return _jalbenoDbContext.DashboardTiles.FirstOrDefault(x => x.DashboardTileId == tileId);
	}

	/// <summary>
	/// Gives a dictionary that tells for each eTileType if the current instance is having a product license that would allow users to utilize this tile
	/// </summary>
	public Dictionary<eTileType, bool> GetTileLicenceMatrix() {
		// Every kind of tile gets one entry (alias names share a value); only MyAbsence depends on a
		// licence, all others are always true.
		var licenceMatrix = new Dictionary<eTileType, bool>();
		// Distinct matters because Dictionary.Add throws on a duplicate key, and alias names would
		// otherwise yield the same value twice.
		foreach (var tileType in Enum.GetValues(typeof(eTileType)).Cast<eTileType>().Distinct()) {
			if((eTileType) tileType == eTileType.MyAbsence) {
				licenceMatrix.Add((eTileType) tileType, CompanyHasMyAbsencesLicense);
			} else {
				licenceMatrix.Add((eTileType) tileType, true);
			}
		}
		return licenceMatrix;
	}

	public record CreateTileParam(eTileType Type, string? Title, string? ConfigJSON, List<int> CanReadIds);
	
	public async Task<DashboardTile> CreateTile(CreateTileParam param) {
		DashboardTile newTile;
		// The tile goes to the end. With tiles numbered 0, 1 and 2, the count 3 becomes the new
		// order number.
		short newOrderNr = (short) _jalbenoDbContext.DashboardTiles.Count();

		switch (param.Type) {
			case eTileType.MyDay:
				newTile = new MyDayTile();
				break;
			case eTileType.Activities:
				newTile = new ActivitiesTile();
				break;
			case eTileType.AbsenceApproval:
				newTile = new AbsenceApprovalTile();
				break;
			case eTileType.Calendar:
				newTile = new CalendarTile();
				break;
			case eTileType.MyAbsence:
	            newTile = new MyAbsencesTile();
				break;
			case eTileType.Text:
				newTile = new TextTile();
				break;
			default:
				// An unknown type throws before anything is added or saved.
				throw new Exception("Couldnt create Tileinstance");
		}
		
		// Setting common properties which are the same for all instances of DashboardTile
		newTile.Type = param.Type;
		newTile.CanReadIds = param.CanReadIds;
		newTile.Title = param.Title;
		newTile.OrderNr = newOrderNr;
		newTile.ConfigJSON = param.ConfigJSON;
		
		var changedTile = _jalbenoDbContext.Add(newTile);
		await _jalbenoDbContext.SaveChangesAsync();
		return changedTile.Entity;
	}


	public async Task<bool> DeleteTileById(int id) {
		// A missing id throws rather than returning false.
		var entity = _jalbenoDbContext.DashboardTiles.SingleOrDefault(x => x.DashboardTileId == id);
		if(entity != null) {
			var changedEntity = _jalbenoDbContext.Remove(entity);
			await _jalbenoDbContext.SaveChangesAsync();
			// Entity Framework detaches a deleted entity once SaveChanges succeeds, so Detached
			// means the row is gone.
			return changedEntity.State == EntityState.Detached;
		}
		throw new Exception("Couldnt delete Tileinstance");
	}

	public async Task<DashboardTile> UpdateTile(DashboardTile param) {
		// Update attaches the given object and marks every property as modified, so the whole tile
		// is written, not only the changed fields.
		var changedTile = _jalbenoDbContext.Update(param);
		await _jalbenoDbContext.SaveChangesAsync();
		return changedTile.Entity;
	}

	/// <summary>
	/// Moves a tile one position in the given sort direction by swapping its order number with that of its neighbour.
	/// </summary>
	public async Task SortTile(int tileId, eSortDirection sortDirection) {
		using var transaction = await _jalbenoDbContext.Database.BeginTransactionAsync();
		// Loading in order makes list neighbours match order neighbours.
		var tiles = await _jalbenoDbContext.DashboardTiles.OrderBy(tile => tile.OrderNr).ToListAsync();
		var tileIndex = tiles.FindIndex(x => x.DashboardTileId == tileId);
		// For example, UP at index 2 swaps with index 1, which has the lower order number, and
		// DOWN swaps with index 3.
		int indexToSwap = sortDirection == eSortDirection.UP ? tileIndex - 1 : tileIndex + 1;

		var oldNr = tiles[tileIndex].OrderNr;
		var newNr = tiles[indexToSwap].OrderNr;
		
		tiles[tileIndex].OrderNr = newNr;
		tiles[indexToSwap].OrderNr = oldNr;
		
		// Exactly two rows must change. Any other count undoes the swap.
		if (await _jalbenoDbContext.SaveChangesAsync() != 2) {
			transaction.Rollback();
			throw new InternalServerErrorException("Couldn't sort tiles.");
		}
		transaction.Commit();
	}

	public enum eSortDirection {
		UP, 
		DOWN
	}

	public interface ICanEdit {
		public List<int> CanEditIds { get; }
	}
}
