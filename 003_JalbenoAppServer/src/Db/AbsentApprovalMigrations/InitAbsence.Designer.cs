using System;
using Absents.Db;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace Jalbeno.AppServer.Db.AbsentApprovalMigrations
{
    [DbContext(typeof(AbsentApprovalWorkflowDb))]
    [Migration("20240704144333_InitAbsence")]
    partial class InitAbsence
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
            modelBuilder
                .HasAnnotation("ProductVersion", "8.0.6")
                .HasAnnotation("Relational:MaxIdentifierLength", 128);

            SqlServerModelBuilderExtensions.UseIdentityColumns(modelBuilder, 1L, 1);

            modelBuilder.Entity("Absents.Db.AbsenceConfigStorageObject", b =>
                {
                    b.Property<int>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int")
                        .HasColumnName("AbsenceConfigId");

                    SqlServerPropertyBuilderExtensions.UseIdentityColumn(b.Property<int>("Id"), 1L, 1);

                    b.Property<string>("Data")
                        .HasColumnType("nvarchar(max)");

                    b.Property<bool>("IsActive")
                        .HasColumnType("bit");

                    b.Property<DateTime>("Lc")
                        .HasColumnType("smalldatetime")
                        .HasColumnName("LC");

                    b.Property<DateTime>("Lm")
                        .HasColumnType("smalldatetime")
                        .HasColumnName("LM");

                    b.Property<int?>("Modules")
                        .HasColumnType("int");

                    b.Property<int?>("Uc")
                        .HasColumnType("int")
                        .HasColumnName("UC");

                    b.Property<int?>("Um")
                        .HasColumnType("int")
                        .HasColumnName("UM");

                    b.HasKey("Id");

                    b.ToTable("Absence_Config", (string)null);
                });

            modelBuilder.Entity("Absents.Db.OutboxItem", b =>
                {
                    b.Property<int>("OutboxId")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("int");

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

            modelBuilder.Entity("Absents.PersonStatus", b =>
                {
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

                    b.HasKey("PersonStatusId")
                        .IsClustered(false);

                    b.HasIndex(new[] { "EndDate", "StartDate" }, "IX_PersonStatus_EndDate_StartDate");

                    b.HasIndex(new[] { "EndDate", "StartDate" }, "IX_PersonStatus_EndDate_StartDate")
                        .IsClustered();

                    b.HasIndex(new[] { "PersonId", "EndDate", "StartDate" }, "IX_PersonStatus_PersonId_EndDate_StartDate");

                    b.HasIndex(new[] { "ShiftTypeId" }, "IX_PersonStatus_ShiftTypeId");

                    b.HasIndex(new[] { "StartDate", "EndDate" }, "IX_PersonStatus_StartDate_EndDate");

                    b.ToTable("PersonStatus", (string)null);
                });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+AbstractStorableEvent<int>", b =>
                {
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

                    b.HasDiscriminator<byte>("Type");

                    b.UseTphMappingStrategy();
                });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+AbstractStorableStream<int>", b =>
                {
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

                    b.HasDiscriminator<byte>("Type");

                    b.UseTphMappingStrategy();
                });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableEvent<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b =>
                {
                    b.HasBaseType("TinyEventStore.Ef.Storables+AbstractStorableEvent<int>");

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

                    b.HasIndex("Version", "StreamId")
                        .IsUnique()
                        .HasFilter("[StreamId] IS NOT NULL");

                    b.HasDiscriminator().HasValue((byte)1);
                });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableStream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b =>
                {
                    b.HasBaseType("TinyEventStore.Ef.Storables+AbstractStorableStream<int>");

                    b.HasDiscriminator().HasValue((byte)1);
                });

            modelBuilder.Entity("Absents.PersonStatus", b =>
                {
                    b.OwnsMany("Absents.LeaveRequestApprover", "Approvers", b1 =>
                        {
                            b1.Property<int>("AbsenceApproverId")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("int");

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

                            b1.HasIndex("PersonStatusId", "UserId", "StageNodeId")
                                .IsUnique()
                                .HasFilter("[UserId] IS NOT NULL AND [StageNodeId] IS NOT NULL");

                            b1.ToTable("Absence_LeaveRequestApprover", (string)null);

                            b1.WithOwner()
                                .HasForeignKey("PersonStatusId");
                        });

                    b.Navigation("Approvers");
                });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableEvent<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b =>
                {
                    b.HasOne("TinyEventStore.Ef.Storables+StorableStream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", "Stream")
                        .WithMany("Children")
                        .HasForeignKey("StreamId")
                        .OnDelete(DeleteBehavior.Cascade)
                        .IsRequired()
                        .HasConstraintName("stream_events");

                    b.Navigation("Stream");
                });

            modelBuilder.Entity("TinyEventStore.Ef.Storables+StorableStream<int, Absents.AbsenceRequestEvent, Absents.AbsenceRequestEventHeader>", b =>
                {
                    b.Navigation("Children");
                });
#pragma warning restore 612, 618
        }
    }
}
