/*
 * Defines the dashboard tile hierarchy: an abstract base holds the shared persisted fields and
 * attachments, and subclasses fix the tile kind through a Type override. Tiles with settings keep
 * them as a JSON string in ConfigJSON and expose a Config property that deserializes it on every
 * read, matching property names without regard to case. The copy constructors rewrap a base tile
 * as a specific subclass.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using Microsoft.IdentityModel.Tokens;
using Jalbeno.Data.Interfaces;

namespace Jalbeno.Data.Models
{
    public abstract class DashboardTile : IHasGetAttachments<DashboardTileAttachment>
    {
      /// <summary>
      /// Init-only, so after construction it can be set only in object initializers or
      /// constructors, which is how the copy constructors set it.
      /// </summary>
      public int DashboardTileId { get; init; }
      /// <summary>
      /// Subclasses override this with a getter that returns a fixed value, so a value assigned to
      /// Type on a subclass instance is never returned.
      /// </summary>
      public virtual eTileType Type { get; set; }
      public short OrderNr { get; set; }
      public string ConfigJSON { get; set; }
      public string Title { get; set; }
      public List<int> CanReadIds { get; set; }
      public bool IsPublished { get; set; }

      public int? Uc { get; set; }

      public DateTime Lc { get; set; }

      public int? Um { get; set; }

      public DateTime Lm { get; set; }

      /// <summary>
      /// Returns the same collection as DashboardTileAttachments to satisfy IHasGetAttachments.
      /// </summary>
      public virtual IEnumerable<DashboardTileAttachment> GetAttachments()
      {
          return DashboardTileAttachments;
      }
        
      public virtual IEnumerable<DashboardTileAttachment> DashboardTileAttachments { get; set; } = new List<DashboardTileAttachment>();
    }


    public class MyDayTile : DashboardTile
    {
        // At the moment there i no custom configuration needed for this tile.

        public MyDayTile()
        {
        }

        public override eTileType Type { get => eTileType.MyDay; }
    }

    public class ActivityTileConfig
    {
        public ActivityTileConfig()
        {
        }

        // At the moment the settings are stored directly in the JSON string
        public int DaysInPast { get; set; }
        public int DaysInFuture { get; set; }
        public List<string> OwnerGroups { get; set; }
        public List<string> ActivityTypes { get; set; }
        public List<string> LocationGroups { get; set; }
    }

    public class ActivitiesTile : DashboardTile
    {

        public ActivitiesTile()
        {
        }

        /// <summary>
        /// Only identity, order, config, title, read permissions and published state are copied.
        /// Audit fields and attachments keep their defaults, and CanReadIds refers to the same list
        /// instance as the source tile.
        /// </summary>
        public ActivitiesTile(DashboardTile tile)
        {
            DashboardTileId = tile.DashboardTileId;
            OrderNr = tile.OrderNr;
            ConfigJSON = tile.ConfigJSON;
            Title = tile.Title;
            CanReadIds = tile.CanReadIds;
            IsPublished = tile.IsPublished;
        }

        /// <summary>
        /// A new object is built on each read, so changes made to it are not written back to
        /// ConfigJSON. Null or empty JSON yields null, and malformed JSON throws. For example,
        /// {"daysinpast":3} sets DaysInPast to 3.
        /// </summary>
        public ActivityTileConfig Config { get => string.IsNullOrEmpty(ConfigJSON) ? null : JsonSerializer.Deserialize<ActivityTileConfig>(ConfigJSON, new JsonSerializerOptions { PropertyNameCaseInsensitive = true }); }

        public override eTileType Type { get => eTileType.Activities; }

    }

    public class AbsenceApprovalTile : DashboardTile
    {
        // At the moment there i no custom configuration needed for this tile.

        public AbsenceApprovalTile()
        {
        }

        public override eTileType Type { get => eTileType.AbsenceApprovals; }
    }

    public class CalendarTile : DashboardTile
    {
        // At the moment there i no custom configuration needed for this tile.

        public CalendarTile()
        {
        }

        public override eTileType Type { get => eTileType.Calendar; }

    }

    public class MyAbsencesTile : DashboardTile
    {
        // At the moment there i no custom configuration needed for this tile.

        public MyAbsencesTile()
        {
        }

        public override eTileType Type { get => eTileType.MyAbsences; }

    }

    public class TextTileConfig
    {
        public TextTileConfig()
        {
        }

        public List<int> canEditUserIds { get; set; }
        /// <summary>
        /// Nullable, so an absent key can be told apart from an explicit false.
        /// </summary>
        public bool? hideAttachmentList { get; set; }
    }

    public class TextTile : DashboardTile
    {        
        public virtual IEnumerable<DashboardTextTileContent> DashboardTextTileContents { get; set; } = new List<DashboardTextTileContent>();

        public TextTile()
        {
        }

        public TextTile(DashboardTile tile)
        {
            DashboardTileId = tile.DashboardTileId;
            OrderNr = tile.OrderNr;
            ConfigJSON = tile.ConfigJSON;
            Title = tile.Title;
            CanReadIds = tile.CanReadIds;
            IsPublished = tile.IsPublished;
        }


        /// <summary>
        /// Uses the same per-read deserialization as ActivitiesTile.Config, and also returns null
        /// for null or empty JSON.
        /// </summary>
        public TextTileConfig Config { get => string.IsNullOrEmpty(ConfigJSON) ? null : JsonSerializer.Deserialize<TextTileConfig>(ConfigJSON, new JsonSerializerOptions { PropertyNameCaseInsensitive = true }); }

        public override eTileType Type { get => eTileType.TextTile; }
    }

}
