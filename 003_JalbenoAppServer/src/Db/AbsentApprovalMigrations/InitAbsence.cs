/*
 * Creates the SQL Server schema for absence approval: a configuration table, an outbox table, an
 * event store made of a streams table and an events table, and an approver table linked to
 * per-person absence records. Up must create Absence_Streams before Absence_Events because the
 * events table's foreign key points at it, and Down drops Absence_Events before Absence_Streams
 * for the same reason. The approver table references PersonStatus and Users, which Up does not
 * create, so both must already exist when it runs. The partial Designer class supplies the model
 * snapshot, including the type discriminators, that goes with these tables.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;
#nullable disable

namespace Jalbeno.AppServer.Db.AbsentApprovalMigrations
{
    /// <inheritdoc />
    public partial class InitAbsence : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Identity "1, 1" means seed 1 and step 1, so the first inserted row gets
            // AbsenceConfigId 1 and the next gets 2. LC and LM are smalldatetime, which keeps only
            // whole minutes, so sub-minute timestamps are rounded when stored.
            migrationBuilder.CreateTable(
                name: "Absence_Config",
                columns: table => new
                {
                    AbsenceConfigId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    IsActive = table.Column<bool>(type: "bit", nullable: false),
                    Data = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Modules = table.Column<int>(type: "int", nullable: true),
                    Lc = table.Column<DateTime>(name: "LC", type: "smalldatetime", nullable: false),
                    Lm = table.Column<DateTime>(name: "LM", type: "smalldatetime", nullable: false),
                    Uc = table.Column<int>(name: "UC", type: "int", nullable: true),
                    Um = table.Column<int>(name: "UM", type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The key is the identity column, so callers never supply AbsenceConfigId
                    // themselves.
                    table.PrimaryKey("PK_Absence_Config", x => x.AbsenceConfigId);
                });

            // StreamId has no identity annotation, so whoever inserts a stream must choose its id.
            // Type is the tinyint discriminator that the model maps to stream subtypes, and value
            // 1 is the absence-request stream.
            migrationBuilder.CreateTable(
                name: "Absence_Streams",
                columns: table => new
                {
                    StreamId = table.Column<int>(type: "int", nullable: false),
                    Version = table.Column<int>(type: "int", nullable: false),
                    Created = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    Modified = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    Lc = table.Column<DateTime>(name: "LC", type: "smalldatetime", nullable: false),
                    Lm = table.Column<DateTime>(name: "LM", type: "smalldatetime", nullable: false),
                    Type = table.Column<byte>(type: "tinyint", nullable: false),
                    Uc = table.Column<int>(name: "UC", type: "int", nullable: true),
                    Um = table.Column<int>(name: "UM", type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // This key is the target of the stream_events foreign key, which is why the
                    // table is created before Absence_Events.
                    table.PrimaryKey("PK_Absence_Streams", x => x.StreamId);
                });

            // The outbox holds a Data payload and a Result text per row, both nullable, and is
            // keyed by an identity id so rows get increasing numbers in insert order.
            migrationBuilder.CreateTable(
                name: "Outbox",
                columns: table => new
                {
                    OutboxId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Data = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Result = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Lc = table.Column<DateTime>(name: "LC", type: "smalldatetime", nullable: false),
                    Lm = table.Column<DateTime>(name: "LM", type: "smalldatetime", nullable: false),
                    Uc = table.Column<int>(name: "UC", type: "int", nullable: true),
                    Um = table.Column<int>(name: "UM", type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // Nothing references Outbox, so Down can drop it at any point.
                    table.PrimaryKey("PK_Outbox", x => x.OutboxId);
                });

            // EventId is a bigint identity and gives a global insert order across all streams,
            // while Uuid holds the event's own Guid. Data, Header and StreamId are nullable here
            // because several event subtypes share this one table through the Type discriminator.
            migrationBuilder.CreateTable(
                name: "Absence_Events",
                columns: table => new
                {
                    EventId = table.Column<long>(type: "bigint", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    Uuid = table.Column<Guid>(type: "uniqueidentifier", nullable: false),
                    Version = table.Column<int>(type: "int", nullable: false),
                    Timestamp = table.Column<DateTimeOffset>(type: "datetimeoffset", nullable: false),
                    Lc = table.Column<DateTime>(name: "LC", type: "smalldatetime", nullable: false),
                    Lm = table.Column<DateTime>(name: "LM", type: "smalldatetime", nullable: false),
                    Type = table.Column<byte>(type: "tinyint", nullable: false),
                    Uc = table.Column<int>(name: "UC", type: "int", nullable: true),
                    Um = table.Column<int>(name: "UM", type: "int", nullable: true),
                    Data = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Header = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    StreamId = table.Column<int>(type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // The primary key is the sequence number, not the Guid, so duplicate Uuid
                    // values are not blocked by this table.
                    table.PrimaryKey("PK_Absence_Events", x => x.EventId);
                    // With cascade delete, removing a stream row removes every event row whose
                    // StreamId points at it.
                    table.ForeignKey(
                        name: "stream_events",
                        column: x => x.StreamId,
                        principalTable: "Absence_Streams",
                        principalColumn: "StreamId",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row records one approver's Status and Note for one PersonStatus record,
            // optionally tied to a user and a stage node.
            migrationBuilder.CreateTable(
                name: "Absence_LeaveRequestApprover",
                columns: table => new
                {
                    AbsenceApproverId = table.Column<int>(type: "int", nullable: false)
                        .Annotation("SqlServer:Identity", "1, 1"),
                    UserId = table.Column<int>(type: "int", nullable: true),
                    StageNodeId = table.Column<Guid>(type: "uniqueidentifier", nullable: true),
                    PersonStatusId = table.Column<int>(type: "int", nullable: false),
                    Note = table.Column<string>(type: "nvarchar(max)", nullable: true),
                    Status = table.Column<byte>(type: "tinyint", nullable: false),
                    Lc = table.Column<DateTime>(name: "LC", type: "smalldatetime", nullable: false),
                    Lm = table.Column<DateTime>(name: "LM", type: "smalldatetime", nullable: false),
                    Uc = table.Column<int>(name: "UC", type: "int", nullable: true),
                    Um = table.Column<int>(name: "UM", type: "int", nullable: true)
                },
                constraints: table =>
                {
                    // Approver ids come from an identity column, so new approvers are numbered by
                    // the database.
                    table.PrimaryKey("PK_Absence_LeaveRequestApprover", x => x.AbsenceApproverId);
                    // Cascade means deleting a PersonStatus row also deletes all of its approver
                    // rows.
                    table.ForeignKey(
                        name: "FK_Absence_LeaveRequestApprover_PersonStatus_PersonStatusId",
                        column: x => x.PersonStatusId,
                        principalTable: "PersonStatus",
                        principalColumn: "PersonStatusId",
                        onDelete: ReferentialAction.Cascade);
                    // Restrict makes deleting a user fail while any approver row still refers to
                    // that user.
                    table.ForeignKey(
                        name: "FK_Absence_LeaveRequestApprover_Users_UserId",
                        column: x => x.UserId,
                        principalTable: "Users",
                        principalColumn: "UserId",
                        onDelete: ReferentialAction.Restrict);
                });

            // Speeds up loading all events of one stream by StreamId.
            migrationBuilder.CreateIndex(
                name: "IX_Absence_Events_StreamId",
                table: "Absence_Events",
                column: "StreamId");

            // Permits at most one event per version within a stream. For example, stream 5 may
            // hold versions 1 and 2, but a second version 2 row for stream 5 is rejected. Rows
            // with a null StreamId are left out by the filter, so they never clash.
            migrationBuilder.CreateIndex(
                name: "IX_Absence_Events_Version_StreamId",
                table: "Absence_Events",
                columns: new[] { "Version", "StreamId" },
                unique: true,
                filter: "[StreamId] IS NOT NULL");

            // A user can appear only once per stage node for a given PersonStatus. The filter
            // exempts rows where UserId or StageNodeId is null, so such rows may repeat.
            migrationBuilder.CreateIndex(
                name: "IX_Absence_LeaveRequestApprover_PersonStatusId_UserId_StageNodeId",
                table: "Absence_LeaveRequestApprover",
                columns: new[] { "PersonStatusId", "UserId", "StageNodeId" },
                unique: true,
                filter: "[UserId] IS NOT NULL AND [StageNodeId] IS NOT NULL");

            // Supports lookups by user, such as finding the approvals assigned to one person.
            migrationBuilder.CreateIndex(
                name: "IX_Absence_LeaveRequestApprover_UserId",
                table: "Absence_LeaveRequestApprover",
                column: "UserId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Absence_Config has no foreign keys, so it can be dropped first.
            migrationBuilder.DropTable(
                name: "Absence_Config");

            // Events go before streams because they hold the stream_events foreign key.
            migrationBuilder.DropTable(
                name: "Absence_Events");

            // Dropping this table removes its foreign keys to PersonStatus and Users. The tables
            // those keys point to stay in place.
            migrationBuilder.DropTable(
                name: "Absence_LeaveRequestApprover");

            // Outbox stands alone and can be dropped in any order.
            migrationBuilder.DropTable(
                name: "Outbox");

            // Dropped last of the event-store pair, once no events refer to it.
            migrationBuilder.DropTable(
                name: "Absence_Streams");
        }
    }
}
