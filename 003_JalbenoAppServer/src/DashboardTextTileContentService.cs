/*
 * Creates, reads, updates, relinks and deletes text content rows attached to dashboard tiles,
 * using a DashboardDbContext resolved from the current request's services. The two query methods
 * return deferred IQueryable filters. Update, SetTileIdForContent and Delete run those filters,
 * change the tracked entity and save it. Dates arrive as DateTime and are stored as DateOnly, so
 * the time of day is dropped. Every write saves at once.
 */
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.DependencyInjection;
using Jalbeno.Data;

namespace Jalbeno.AppServer
{
    public class DashboardTextTileContentService
    {
        private readonly JalbenoContext _jalbenoContext;

        private readonly HttpContext _httpContext;

        private readonly DashboardDbContext _dashboardContext;

        /// <summary>
        /// Needs an active request, because both contexts come from that request's scoped services
        /// and so live only as long as the request does.
        /// </summary>
        public DashboardTextTileContentService(IHttpContextAccessor acc)
        {
            _httpContext = acc.HttpContext;
            _jalbenoContext = _httpContext.RequestServices.GetRequiredService<JalbenoContext>();
            _dashboardContext = _httpContext.RequestServices.GetRequiredService<DashboardDbContext>();
        }

        public async Task<DashboardTextTileContent> Create(CreateTextTileContentParam param)
        {
            // Add returns the entry for this same instance, so after the save res.Entity also
            // carries any store-generated values such as the key.
            var res = _dashboardContext.DashboardTextTileContents.Add(new DashboardTextTileContent
            {
                DashboardTileId = param.TileId,
                Content = param.Content,
                EndDate = param.EndDate.HasValue ? DateOnly.FromDateTime(param.EndDate.Value) : null,
                StartDate = param.StartDate.HasValue ? DateOnly.FromDateTime(param.StartDate.Value) : null,
            });

            await _dashboardContext.SaveChangesAsync();

            return res.Entity;
        }

        /// <summary>
        /// Deferred query: callers can add filters or projections before it runs, and it yields
        /// nothing for a tile without content.
        /// </summary>
        public IQueryable<DashboardTextTileContent> QueryTextTileContentsByTileId(int tileId)
        {
            return _dashboardContext.DashboardTextTileContents.Where(content => content.DashboardTileId == tileId);
        }

        public IQueryable<DashboardTextTileContent> QueryTextTileContentById(int id)
        {
            return _dashboardContext.DashboardTextTileContents.Where(content => content.DashboardTextTileContentId == id);
        }

        public async Task<DashboardTextTileContent> Update(UpdateDashboardTextTileContentParam param)
        {
            // Loads the tracked row so only the supplied fields are changed. Both dates are
            // overwritten, so a null date in param clears the stored one.
            var content = QueryTextTileContentById(param.DashboardTextTileContentId).FirstOrDefault();
            content.EndDate = param.EndDate.HasValue ? DateOnly.FromDateTime(param.EndDate.Value) : null;
            content.StartDate = param.StartDate.HasValue ? DateOnly.FromDateTime(param.StartDate.Value) : null;
            content.Content = param.Content;

            // Update marks every property as modified, so the save writes all columns, not only
            // the changed ones.
            var res = _dashboardContext.Update(content);

            await _dashboardContext.SaveChangesAsync();

            return res.Entity;
        }

        public record UpdateDashboardTextTileContentParam
        {
            public int DashboardTextTileContentId { get; set; }
            public string Content { get; set; }
            public DateTime? StartDate { get; set; }
            public DateTime? EndDate { get; set; }
        }

        /// <summary>
        /// The row is already tracked, so SaveChangesAsync picks up the new tile id without an
        /// Update call. The method returns true or throws, and never returns false.
        /// </summary>
        public async Task<bool> SetTileIdForContent(SetTileIdForContentParam param)
        {
            var content = QueryTextTileContentById(param.ContentId).FirstOrDefault();
            if (content != null)
            {
                content.DashboardTileId = param.TileId;

                await _dashboardContext.SaveChangesAsync();

                return true;
            }

            throw new Exception("Couldnt find content to link");
        }

        public async Task<bool> Delete(int id)
        {
            // SingleOrDefault throws if more than one row matches the id.
            var res = _dashboardContext.Remove(QueryTextTileContentById(id).SingleOrDefault());
            await _dashboardContext.SaveChangesAsync();
            // A removed entity becomes Detached once the save succeeds, so true reports that the
            // delete went through.
            return res.State == EntityState.Detached;
        }

        public record SetTileIdForContentParam(int TileId, int ContentId);
    }
}
