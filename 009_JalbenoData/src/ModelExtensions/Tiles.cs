using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.IdentityModel.Tokens;
using Jalbeno.Data.Models;

namespace Jalbeno.Data.ModelExtensions
{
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
        /// Config is a snapshot taken here, so later changes to ConfigJSON do not update it. The
        /// parameterless constructor leaves it null, and audit fields are not copied.
        /// </summary>
        public ActivitiesTile(DashboardTile tile)
        {
            DashboardTileId = tile.DashboardTileId;
            OrderNr = tile.OrderNr;
            ConfigJSON = tile.ConfigJSON;
            Title = tile.Title;
            CanReadIds = tile.CanReadIds;
            IsPublished = tile.IsPublished;

            // Null-valued keys are removed before deserialising, so those settings fall back to
            // their defaults. For example, {"daysInPast": null, "daysInFuture": 7} gives
            // DaysInPast 0 rather than failing to bind null to an int. Names match
            // case-insensitively.
            Config = string.IsNullOrEmpty(ConfigJSON) ? null : JsonSerializer.Deserialize<ActivityTileConfig>(RemoveNullValuesFromJson(ConfigJSON), new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
        }

        /// <summary>
        /// JSON that is not an object (an array, a scalar or the literal null) raises
        /// ArgumentException. Any failure is written to the console and rethrown, so the
        /// constructor throws.
        /// </summary>
        private string RemoveNullValuesFromJson(string jsonString)
        {
            try
            {
                // Parse the JSON string into a JsonObject
                var jsonNode = JsonNode.Parse(jsonString) as JsonObject;
                if (jsonNode == null)
                {
                    throw new ArgumentException("Invalid JSON object");
                }

                // Recursively parse and remove nulls
                SanitizeJson(jsonNode);

                // Return the cleaned JSON string
                return jsonNode.ToJsonString();
            }
            catch (Exception ex)
            {
                Console.WriteLine($"Error processing JSON: {ex.Message}");
                throw;
            }
        }


        /// <summary>
        /// Only nested objects are recursed into, and nulls inside arrays stay. So "ownerGroups":
        /// [null] still yields a list holding one null.
        /// </summary>
        private void SanitizeJson(JsonObject jsonObject)
        {
            // Keys are collected first and removed afterwards, because removing them inside the
            // foreach would break the enumeration.
            List<string> keysToRemove = new List<string>();

            // Collect keys that should be removed
            foreach (var kvp in jsonObject)
            {
                if (kvp.Value is JsonObject nestedJsonObject)
                {
                    // Sanitize nested JSON objects
                    SanitizeJson(nestedJsonObject);
                }
                else if (kvp.Value == null)
                {
                    // Mark keys with `null` values for removal
                    keysToRemove.Add(kvp.Key);
                }
                // Lists and other JSON types are left intact
            }

            // Remove the keys with null values
            foreach (var key in keysToRemove)
            {
                jsonObject.Remove(key);
            }
        }

        public ActivityTileConfig Config { get; set; }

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

        /// <summary>
        /// A lower-case name still binds, because deserialising ignores case.
        /// </summary>
        public List<int> canEditUserIds { get; set; }
    }


    public class TextTile : DashboardTile
    {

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
        /// Each read deserialises ConfigJSON anew and null gives null. Edits to the returned object
        /// are not written back.
        /// </summary>
        public TextTileConfig Config { get => ConfigJSON == null ? default : JsonSerializer.Deserialize<TextTileConfig>(ConfigJSON, new JsonSerializerOptions { PropertyNameCaseInsensitive = true }); }

        public override eTileType Type { get => eTileType.TextTile; }
    }

}
