/*
 * Builds the EF Core model of the event store. configureEventStore maps the shared event and
 * stream rows to their two tables, with keys and shadow audit columns. It then wraps the same
 * ModelBuilder in ConfigureStream and passes it to the caller's F# function. Each WithStreamType
 * call adds one event type and one stream type to those tables as subtypes, told apart by a byte
 * in the "Type" column.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.FSharp.Core;
using TinyEventStore.Ef.Storables;

namespace TinyEventStore.Ef
{
    /// <summary>Maps the event store's rows into an EF model: one events and one streams table, each stream type a discriminator value.</summary>
    public static class DbContext
    {
        /// <summary>Registers the stream types of one model; TUserId is the type of the audit columns UC and UM.</summary>
        public sealed class ConfigureStream<TId, TUserId, TDiscriminator> where TUserId : struct
        {
            private readonly ModelBuilder _modelBuilder;

            internal ConfigureStream(ModelBuilder modelBuilder) => _modelBuilder = modelBuilder;

            public void WithStreamType<TEvent, THeader>(TDiscriminator discriminator)
            {
                // Convert.ToByte turns an enum discriminator into its underlying number, so enum
                // value 3 becomes byte 3; a value above 255 throws OverflowException.
                var value = Convert.ToByte(discriminator);
                _modelBuilder.Entity<AbstractStorableEvent<TId>>().HasDiscriminator<byte>("Type").HasValue<StorableEvent<TId, TEvent, THeader>>(value);
                _modelBuilder.Entity<AbstractStorableStream<TId>>().HasDiscriminator<byte>("Type").HasValue<StorableStream<TId, TEvent, THeader>>(value);
                _modelBuilder.Entity<StorableEvent<TId, TEvent, THeader>>(e =>
                {
                    e.Property(x => x.Data).HasColumnName("Data").IsRequired();
                    e.Property(x => x.Header).HasColumnName("Header");
                    e.Property(x => x.StreamId).HasColumnName("StreamId");
                    e.HasIndex(x => x.StreamId);
                    // Two events saved with version 5 for the same stream fail on save, so
                    // concurrent appends to one stream can't both succeed.
                    e.HasIndex(x => new { x.Version, x.StreamId }).IsUnique();
                    // Deleting a stream row deletes its event rows too.
                    e.HasOne(x => x.Stream).WithMany(x => x.Children).HasForeignKey(x => x.StreamId)
                        .OnDelete(DeleteBehavior.Cascade).HasConstraintName("stream_events");
                });
            }
        }

        /// <summary>
        /// These are shadow properties: EF keeps the columns without matching properties on the row
        /// classes.
        /// </summary>
        private static void Audit<T>(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<T> e) where T : class
        {
            e.Property<DateTime>("Lc").HasColumnName("LC");
            e.Property<DateTime>("Lm").HasColumnName("LM");
        }

        /// <summary>Maps the events and streams tables, with audit columns, and lets <paramref name="configure"/> add the stream types.</summary>
        public static void configureEventStore<TId, TUserId, TDiscriminator>(ModelBuilder modelBuilder, string eventsTable, string streamsTable,
            FSharpFunc<ConfigureStream<TId, TUserId, TDiscriminator>, Unit> configure) where TUserId : struct
        {
            modelBuilder.Entity<AbstractStorableEvent<TId>>(e =>
            {
                e.ToTable(eventsTable);
                e.HasKey(x => x.SequenceId);
                // The database fills SequenceId on insert, and GetAllEvents sorts by it to read
                // events in write order; the event's Guid goes in the Uuid column.
                e.Property(x => x.SequenceId).HasColumnName("EventId").ValueGeneratedOnAdd();
                e.Property(x => x.EventId).HasColumnName("Uuid");
                Audit(e);
                e.Property<TUserId?>("Uc").HasColumnName("UC");
                e.Property<TUserId?>("Um").HasColumnName("UM");
            });
            modelBuilder.Entity<AbstractStorableStream<TId>>(e =>
            {
                e.ToTable(streamsTable);
                e.HasKey(x => x.Id);
                // Stream ids are never generated: HandleCommand sets Id from the command's
                // StreamId.
                e.Property(x => x.Id).HasColumnName("StreamId").ValueGeneratedNever();
                Audit(e);
                e.Property<TUserId?>("Uc").HasColumnName("UC");
                e.Property<TUserId?>("Um").HasColumnName("UM");
            });
            // Runs after both base types are mapped, so the subtypes registered by configure find
            // their bases and tables already in place.
            configure.Invoke(new ConfigureStream<TId, TUserId, TDiscriminator>(modelBuilder));
        }
    }
}
