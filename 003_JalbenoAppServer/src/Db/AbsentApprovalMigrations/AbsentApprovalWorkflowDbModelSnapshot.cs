/*
 * Records the Entity Framework Core model of AbsentApprovalWorkflowDb on SQL Server, which the
 * migrations tooling compares with the current model when it adds the next migration. It maps an
 * absence configuration table, an outbox table and the PersonStatus table. PersonStatus owns a
 * collection of leave request approvers stored in their own table. It also maps an event store
 * made of stream and event tables, each using table-per-hierarchy with a tinyint discriminator.
 * Entities are declared first and their relationships and owned types after them. Any edit here
 * that does not match the live model makes the next generated migration add or drop the
 * difference.
 */
#pragma warning disable CS1591

namespace Jalbeno.AppServer.Db.AbsentApprovalMigrations {
    using System;
    using Absents.Db;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Infrastructure;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    [DbContext(typeof(AbsentApprovalWorkflowDb))]
    class AbsentApprovalWorkflowDbModelSnapshot : ModelSnapshot {
        protected override void BuildModel(ModelBuilder modelBuilder) {
#pragma warning disable 612, 618
            // MaxIdentifierLength 128 matches SQL Server's limit on identifier names, which bounds
            // the names EF generates for keys and indexes.
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.6")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            // Makes SQL Server identity columns the default value-generation strategy for integer
            // keys in this model.
            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder);

            modelBuilder.Entity("Absents.Db.AbsenceConfigStorageObject", b => {
                b.Property<int>("Id")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int")
                    .HasColumnName("AbsenceConfigId");

                // Identity seed 1 and increment 1, so the first row gets AbsenceConfigId 1, the
                // next 2, and so on.
                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"), 1L, 1);

                b.Property<string>("Data")
                    .HasColumnType("nvarchar(max)");

                b.Property<bool>("IsActive")
                    .HasColumnType("bit");

                // The audit timestamps LC and LM are smalldatetime, which rounds to the minute and
                // covers only 1900-01-01 to 2079-06-06. Values outside that range fail on save.
                b.Property<DateTime>("Lc")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LC");

                b.Property<DateTime>("Lm")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LM");

                b.Property<int?>("Modules")
                    .HasColumnType("int");

                // UC and UM are nullable, so rows can be written without a creating or modifying
                // user.
                b.Property<int?>("Uc")
                    .HasColumnType("int")
                    .HasColumnName("UC");

                b.Property<int?>("Um")
                    .HasColumnType("int")
                    .HasColumnName("UM");

                b.HasKey("Id");

                // A null schema places the table in the connection's default schema.
                b.ToTable("Absence_Config", (string)null);
            });

            modelBuilder.Entity("Absents.Db.OutboxItem", b => {
                b.Property<int>("OutboxId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                // The outbox key is an identity column with the same seed and step as the config
                // table.
                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("OutboxId"), 1L, 1);

                b.Property<string>("Data")
                    .HasColumnType("nvarchar(max)");

                b.Property<DateTime>("Lc")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LC");

                b.Property<DateTime>("Lm")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LM");

                b.Property<string>("Result")
                    .HasColumnType("nvarchar(max)");

                b.Property<int?>("Uc")
                    .HasColumnType("int")
                    .HasColumnName("UC");

                b.Property<int?>("Um")
                    .HasColumnType("int")
                    .HasColumnName("UM");

                b.HasKey("OutboxId");

                b.ToTable("Outbox", (string)null);
            });

            modelBuilder.Entity("Absents.PersonStatus", b => {
                b.Property<int>("PersonStatusId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("int");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("PersonStatusId"), 1L, 1);

                b.Property<byte>("ApprovalStatus")
                    .HasColumnType("tinyint");

                b.Property<int?>("CompensationWeekValue")
                    .HasColumnType("int");

                b.Property<int?>("ContractId")
                    .HasColumnType("int");

                b.Property<DateOnly?>("DateOfRequest")
                    .HasColumnType("date");

                b.Property<DateOnly>("EndDate")
                    .HasColumnType("date");

                // time(0) keeps whole seconds only, so fractional seconds in StartTime and EndTime
                // are dropped.
                b.Property<TimeOnly?>("EndTime")
                    .HasPrecision(0)
                    .HasColumnType("time(0)");

                b.Property<bool>("IsUserRequest")
                    .HasColumnType("bit");

                b.Property<DateTime>("Lc")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LC");

                b.Property<DateTime>("Lm")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LM");

                b.Property<double?>("ManualDayCount")
                    .HasColumnType("float");

                // Note is non-Unicode varchar, unlike the nvarchar text columns elsewhere, so
                // characters outside the column's code page are not preserved.
                b.Property<string>("Note")
                    .HasColumnType("varchar(max)")
                    .IsUnicode(false);

                b.Property<int>("PersonId")
                    .HasColumnType("int");

                b.Property<int>("ShiftTypeId")
                    .HasColumnType("int");

                b.Property<DateOnly>("StartDate")
                    .HasColumnType("date");

                b.Property<TimeOnly?>("StartTime")
                    .HasPrecision(0)
                    .HasColumnType("time(0)");

                b.Property<int?>("Uc")
                    .HasColumnType("int")
                    .HasColumnName("UC");

                b.Property<int?>("Um")
                    .HasColumnType("int")
                    .HasColumnName("UM");

                b.HasKey("PersonStatusId");

                // The primary key is made nonclustered so that the clustered index can be the date
                // index below.
                SqlServerKeyBuilderExtensions.IsClustered(b.HasKey("PersonStatusId"), false);

                b.HasIndex(new[] { "EndDate", "StartDate" }, "IX_PersonStatus_EndDate_StartDate");

                // HasIndex with the same columns and name returns the index declared just above,
                // which is then marked as the table's clustered index, ordering rows by EndDate
                // then StartDate.
                SqlServerIndexBuilderExtensions.IsClustered(
                    b.HasIndex(new[] { "EndDate", "StartDate" }, "IX_PersonStatus_EndDate_StartDate"),
                    true);

                // Leading with PersonId supports date-range lookups for a single person.
                b.HasIndex(new[] { "PersonId", "EndDate", "StartDate" }, "IX_PersonStatus_PersonId_EndDate_StartDate");

                b.HasIndex(new[] { "ShiftTypeId" }, "IX_PersonStatus_ShiftTypeId");

                // The same two columns in the opposite order give range queries that filter first
                // on StartDate their own index.
                b.HasIndex(new[] { "StartDate", "EndDate" }, "IX_PersonStatus_StartDate_EndDate");

                b.ToTable("PersonStatus", (string)null);
            });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+AbstractStorableEvent<int>", b => {
                // The CLR property SequenceId is stored in the column EventId, while the CLR
                // property EventId is stored in Uuid. SQL written against the table must use the
                // column names.
                b.Property<long>("SequenceId")
                    .ValueGeneratedOnAdd()
                    .HasColumnType("bigint")
                    .HasColumnName("EventId");

                SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<long>("SequenceId"), 1L, 1);

                b.Property<Guid>("EventId")
                    .HasColumnType("uniqueidentifier")
                    .HasColumnName("Uuid");

                b.Property<DateTime>("Lc")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LC");

                b.Property<DateTime>("Lm")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LM");

                b.Property<DateTimeOffset>("Timestamp")
                    .HasColumnType("datetimeoffset");

                b.Property<byte>("Type")
                    .HasColumnType("tinyint");

                b.Property<int?>("Uc")
                    .HasColumnType("int")
                    .HasColumnName("UC");

                b.Property<int?>("Um")
                    .HasColumnType("int")
                    .HasColumnName("UM");

                b.Property<int>("Version")
                    .HasColumnType("int");

                b.HasKey("SequenceId");

                b.ToTable("Absence_Events", (string)null);

                // All event subtypes share Absence_Events and are told apart by the tinyint Type
                // column.
                b.HasDiscriminator<byte>("Type");

                b.UseTphMappingStrategy();
            });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+AbstractStorableStream<int>", b => {
                // No value generation is configured for the stream key, unlike the identity keys
                // above, so a StreamId must already be set when a stream is inserted.
                b.Property<int>("Id")
                    .HasColumnType("int")
                    .HasColumnName("StreamId");

                b.Property<DateTimeOffset>("Created")
                    .HasColumnType("datetimeoffset");

                b.Property<DateTime>("Lc")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LC");

                b.Property<DateTime>("Lm")
                    .HasColumnType("smalldatetime")
                    .HasColumnName("LM");

                b.Property<DateTimeOffset>("Modified")
                    .HasColumnType("datetimeoffset");

                b.Property<byte>("Type")
                    .HasColumnType("tinyint");

                b.Property<int?>("Uc")
                    .HasColumnType("int")
                    .HasColumnName("UC");

                b.Property<int?>("Um")
                    .HasColumnType("int")
                    .HasColumnName("UM");

                b.Property<int>("Version")
                    .HasColumnType("int");

                b.HasKey("Id");

                b.ToTable("Absence_Streams", (string)null);

                // Streams use the same single-table hierarchy as events, with a tinyint Type
                // column on Absence_Streams.
                b.HasDiscriminator<byte>("Type");

                b.UseTphMappingStrategy();
            });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableEvent<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b => {
                b.HasBaseType("TinyEventStore.Ef.Storables+AbstractStorableEvent<int>");

                // Data is the only required column added by the concrete event type, while Header
                // may be null.
                b.Property<string>("Data")
                    .IsRequired()
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("Data");

                b.Property<string>("Header")
                    .HasColumnType("nvarchar(max)")
                    .HasColumnName("Header");

                b.Property<int>("StreamId")
                    .HasColumnType("int")
                    .HasColumnName("StreamId");

                b.HasIndex("StreamId");

                // Each stream can hold at most one event per Version. A second event with the same
                // StreamId and Version is rejected by the database.
                b.HasIndex("Version", "StreamId")
                    .IsUnique()
                    .HasFilter("[StreamId] IS NOT NULL");

                // Rows with Type 1 map to the absence request event type. Streams also use
                // discriminator 1, but in their own table, so the two values do not collide.
                b.HasDiscriminator().HasValue((byte)1);
            });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableStream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b => {
                b.HasBaseType("TinyEventStore.Ef.Storables+AbstractStorableStream<int>");

                b.HasDiscriminator().HasValue((byte)1);
            });

            // This second block for PersonStatus adds only the owned approver collection. The
            // columns and indexes were declared above.
            modelBuilder.Entity("Absents.PersonStatus", b => {
                // Approvers are owned entities stored in Absence_LeaveRequestApprover. They are
                // loaded and saved through their PersonStatus rather than as a separate entity
                // set.
                b.OwnsMany("Absents.LeaveRequestApprover", "Approvers", b1 => {
                    b1.Property<int>("AbsenceApproverId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

                    // Each approver row has its own identity key, so one PersonStatus can own any
                    // number of approver rows.
                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b1.Property<int>("AbsenceApproverId"), 1L, 1);

                    b1.Property<DateTime>("Lc")
                        .HasColumnType("smalldatetime")
                        .HasColumnName("LC");

                    b1.Property<DateTime>("Lm")
                        .HasColumnType("smalldatetime")
                        .HasColumnName("LM");

                    b1.Property<string>("Note")
                        .HasColumnType("nvarchar(max)");

                    b1.Property<int>("PersonStatusId")
                        .HasColumnType("int");

                    b1.Property<Guid?>("StageNodeId")
                        .HasColumnType("uniqueidentifier");

                    b1.Property<byte>("Status")
                        .HasColumnType("tinyint");

                    b1.Property<int?>("Uc")
                        .HasColumnType("int")
                        .HasColumnName("UC");

                    b1.Property<int?>("Um")
                        .HasColumnType("int")
                        .HasColumnName("UM");

                    b1.Property<int?>("UserId")
                        .HasColumnType("int");

                    b1.HasKey("AbsenceApproverId");

                    b1.HasIndex("UserId");

                    // Prevents the same user from being listed twice for the same status and stage
                    // node. The filter exempts rows where UserId or StageNodeId is null, so such
                    // rows can repeat.
                    b1.HasIndex("PersonStatusId", "UserId", "StageNodeId")
                        .IsUnique()
                        .HasFilter("[UserId] IS NOT NULL AND [StageNodeId] IS NOT NULL");

                    b1.ToTable("Absence_LeaveRequestApprover", (string)null);

                    // PersonStatusId is the foreign key back to the owning PersonStatus row.
                    b1.WithOwner()
                        .HasForeignKey("PersonStatusId");
                });

                b.Navigation("Approvers");
            });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableEvent<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b => {
                // Every event must belong to a stream. Deleting a stream row cascades to its
                // events through the foreign key constraint named stream_events.
                b.HasOne("TinyEventStore.Ef.Storables+StorableStream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", "Stream")
                    .WithMany("Children")
                    .HasForeignKey("StreamId")
                    .OnDelete(DeleteBehavior.Cascade)
                    .IsRequired()
                    .HasConstraintName("stream_events");

                b.Navigation("Stream");
            });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableStream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b => {
                // Children is the inverse of Stream, giving each stream its collection of events.
                b.Navigation("Children");
            });
#pragma warning restore 612, 618
        }
    }
}
