/*
 * Maps the absence-approval entities onto database tables for Entity Framework Core, and supplies
 * the value conversions those mappings need. Each configuration class takes an entity builder,
 * adds the shared audit columns, then sets keys, indexes and conversions. Module lists are stored
 * as an integer bit mask through the ToFlags/FromFlags pair. Approval configs, outbox side effects
 * and results are stored as JSON text. The small sealed FSharpFunc subclasses are single shared
 * instances, so F# list functions and conversion lambdas can call plain C# logic.
 */
namespace AbsenceApprovalHelpers
{
    using System;
    using System.Security.Claims;
    using System.Text.Json;
    using System.Threading.Channels;
    using Absents;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Jalbeno.Absences.Config;
    using Jalbeno.DataTypes.Enums;
    using Absents.Db;

    internal static class EntityConfigHelpers
    {
        /// <summary>
        /// An unbounded channel, so writers never wait for free capacity; readers get items in the
        /// order they were written.
        /// </summary>
        internal static readonly Channel<object> Outbox = Channel.CreateUnbounded<object>();

        internal static int Counter;

        /// <summary>
        /// Configures the four audit properties by name, so EF maps them whether or not the entity
        /// class declares them, as shadow properties otherwise. The date columns use smalldatetime,
        /// which keeps whole minutes only.
        /// </summary>
        internal static void ConfigureAuditColumns<TEntity>(EntityTypeBuilder<TEntity> entity) where TEntity : class
        {
            entity.Property<DateTime>("Lc").HasColumnType("smalldatetime").HasColumnName("LC");
            entity.Property<DateTime>("Lm").HasColumnType("smalldatetime").HasColumnName("LM");
            entity.Property<int?>("Uc").HasColumnName("UC");
            entity.Property<int?>("Um").HasColumnName("UM");
        }

        /// <summary>
        /// Maps the same four audit columns as ConfigureAuditColumns. It needs its own copy because
        /// owned collections are configured through OwnedNavigationBuilder, not EntityTypeBuilder.
        /// </summary>
        internal static void ConfigureOwnedAuditColumns<TOwner, TDependent>(OwnedNavigationBuilder<TOwner, TDependent> entity)
            where TOwner : class
            where TDependent : class
        {
            entity.Property<DateTime>("Lc").HasColumnName("LC").HasColumnType("smalldatetime");
            entity.Property<DateTime>("Lm").HasColumnName("LM").HasColumnType("smalldatetime");
            entity.Property<int?>("Uc").HasColumnName("UC");
            entity.Property<int?>("Um").HasColumnName("UM");
        }

        internal static FSharpFunc<T, T> Identity<T>()
        {
            return IdentityFunction<T>.Instance;
        }

        /// <summary>
        /// Turns each module into the bit 1 &lt;&lt; value, then ORs them together starting from 0.
        /// Modules 0 and 2 give 1 | 4 = 5, and an empty list gives 0. Duplicates set the same bit
        /// again, so they leave no trace. C# masks int shift counts to five bits, so a module value
        /// of 32 lands on the same bit as 0.
        /// </summary>
        internal static int ToFlags(FSharpList<ts_Module> values)
        {
            return ListModule.Fold<int, int>(FlagUnionFunction.Instance, 0, ListModule.Map<ts_Module, int>(ModuleToFlagFunction.Instance, values));
        }

        /// <summary>
        /// Checks every declared module against the mask and keeps those whose bit is set. The
        /// result follows enum declaration order, not the order of the stored list. Mask 5 gives
        /// modules 0 and 2. Bits with no matching module are dropped.
        /// </summary>
        internal static FSharpList<ts_Module> FromFlags(int value)
        {
            ts_Module[] enumValues = Enum.GetValues<ts_Module>();
            return SeqModule.ToList<ts_Module>(SeqModule.Filter<ts_Module>(new ModuleFlagFilter(value), enumValues));
        }

        /// <summary>
        /// Matches only claims whose type is exactly the standard WS-Federation name-identifier
        /// URI, using an ordinal, case-sensitive comparison.
        /// </summary>
        internal static class NameIdentifierClaimPredicate
        {
            internal static bool Invoke(Claim x)
            {
                return string.Equals(x.Type, "http://schemas.xmlsoap.org/ws/2005/05/identity/claims/nameidentifier");
            }
        }

        internal static class OutboxItemConfiguration
        {
            /// <summary>
            /// Both the side-effect payload and its optional outcome, a success-or-error string
            /// paired with a timestamp, are written as JSON strings. They are read back through the
            /// same TinyEventStore serializer, so the two directions stay symmetric.
            /// </summary>
            internal static void Invoke(EntityTypeBuilder<OutboxItem> entity)
            {
                entity.ToTable("Outbox");
                entity.HasKey(x => x.OutboxId);
                ConfigureAuditColumns(entity);
                entity.Property(x => x.Data).HasConversion<string>(
                    x => TinyEventStore.Json.serialize(x),
                    x => TinyEventStore.Json.deserialize<SideEffect>(x));
                entity.Property(x => x.Result).HasConversion<string>(
                    x => TinyEventStore.Json.serialize(x),
                    x => TinyEventStore.Json.deserialize<FSharpOption<Tuple<FSharpResult<string, string>, DateTimeOffset>>>(x));
            }
        }

        /// <summary>
        /// A reusable identity function for F# APIs that need an FSharpFunc; Instance avoids
        /// allocating one per call.
        /// </summary>
        [Serializable]
        internal sealed class IdentityFunction<T> : FSharpFunc<T, T>
        {
            internal IdentityFunction()
            {
            }

            public override T Invoke(T x)
            {
                return x;
            }

            internal static readonly IdentityFunction<T> Instance = new IdentityFunction<T>();
        }

        [Serializable]
        internal sealed class AbsenceRequestStreamConfiguration : FSharpFunc<TinyEventStore.Ef.DbContext.ConfigureStream<int, int, Discriminator>, Unit>
        {
            internal AbsenceRequestStreamConfiguration()
            {
            }

            /// <summary>
            /// Registers absence-request events and their header type as the event stream tagged
            /// Discriminator.AbsenceRequest. Returning null is how F# represents the unit value.
            /// </summary>
            public override Unit Invoke(TinyEventStore.Ef.DbContext.ConfigureStream<int, int, Discriminator> configure)
            {
                configure.WithStreamType<AbsenceRequestEvent, AbsenceRequestEventHeader>(Discriminator.AbsenceRequest);
                return null;
            }

            internal static readonly AbsenceRequestStreamConfiguration Instance = new AbsenceRequestStreamConfiguration();
        }

        internal static class PersonStatusConfiguration
        {
            /// <summary>
            /// Both orders of the start and end dates are indexed, each with an explicit name, so
            /// range filters can lead with either column.
            /// </summary>
            internal static void Invoke(EntityTypeBuilder<PersonStatus> entity)
            {
                ConfigureAuditColumns(entity);
                entity.HasKey(e => e.PersonStatusId);
                entity.ToTable("PersonStatus");
                entity.HasIndex(e => new { e.EndDate, e.StartDate }, "IX_PersonStatus_EndDate_StartDate");
                entity.HasIndex(e => new { e.PersonId, e.EndDate, e.StartDate }, "IX_PersonStatus_PersonId_EndDate_StartDate");
                entity.HasIndex(e => e.ShiftTypeId, "IX_PersonStatus_ShiftTypeId");
                entity.HasIndex(e => new { e.StartDate, e.EndDate }, "IX_PersonStatus_StartDate_EndDate");
                // ApprovalStatus is stored as a byte through Helper in both directions.
                entity.Property(e => e.ApprovalStatus).HasConversion<byte>(x => Helper.toByte(x), x => Helper.toEnum(x));
                // Precision 0 stores the times without fractional seconds.
                entity.Property(x => x.EndTime).HasPrecision(0);
                entity.Property(e => e.Note).IsUnicode(false);
                entity.Property(x => x.StartTime).HasPrecision(0);

                // Approvers are an owned collection in their own table, so they load and save only
                // through their PersonStatus.
                var approvers = entity.OwnsMany(x => x.Approvers);
                approvers.ToTable("Absence_LeaveRequestApprover");
                ConfigureOwnedAuditColumns(approvers);
                approvers.HasKey(x => x.AbsenceApproverId);
                approvers.HasIndex(x => x.UserId);
                // This unique index allows one approver row per person status, user and workflow
                // stage. Adding the same user twice to one stage fails on save.
                approvers.HasIndex(x => new { x.PersonStatusId, x.UserId, x.StageNodeId }).IsUnique(true);
                approvers.Property(x => x.Note).HasConversion<string>(x => Helper.toRawString(x), x => Helper.fromRawString(x));
                // Stage and user identifiers are wrapper types, stored as their raw Guid and int
                // values and rebuilt on read.
                approvers.Property(x => x.StageNodeId).HasConversion<Guid>(nodeId => nodeId.ToRawValue(), nodeId => AbstractWorkflow.NodeId.FromRawValue(nodeId));
                approvers.Property(x => x.UserId).HasConversion<int>(userId => userId.ToRawValue(), rawValue => UserId.FromRawValue(rawValue));
            }
        }

        /// <summary>
        /// Derives from OptimizedClosures so that Fold can call it with both arguments at once,
        /// without the curried two-step call.
        /// </summary>
        [Serializable]
        internal sealed class FlagUnionFunction : OptimizedClosures.FSharpFunc<int, int, int>
        {
            internal FlagUnionFunction()
            {
            }

            public override int Invoke(int acc, int x)
            {
                return acc | x;
            }

            internal static readonly FlagUnionFunction Instance = new FlagUnionFunction();
        }

        [Serializable]
        internal sealed class ModuleToFlagFunction : FSharpFunc<ts_Module, int>
        {
            internal ModuleToFlagFunction()
            {
            }

            public override int Invoke(ts_Module x)
            {
                return 1 << (int)x;
            }

            internal static readonly ModuleToFlagFunction Instance = new ModuleToFlagFunction();
        }

        [Serializable]
        internal sealed class ModuleListToFlagsFunction : FSharpFunc<FSharpList<ts_Module>, int>
        {
            internal ModuleListToFlagsFunction()
            {
            }

            public override int Invoke(FSharpList<ts_Module> values)
            {
                return ToFlags(values);
            }

            internal static readonly ModuleListToFlagsFunction Instance = new ModuleListToFlagsFunction();
        }

        /// <summary>
        /// Carries the mask being decoded, so FromFlags can test each module against it inside
        /// Filter.
        /// </summary>
        [Serializable]
        internal sealed class ModuleFlagFilter : FSharpFunc<ts_Module, bool>
        {
            public int value;

            internal ModuleFlagFilter(int value)
            {
                this.value = value;
            }

            public override bool Invoke(ts_Module x)
            {
                return (value & (1 << (int)x)) != 0;
            }
        }

        [Serializable]
        internal sealed class FlagToModulesFunction : FSharpFunc<int, FSharpList<ts_Module>>
        {
            internal FlagToModulesFunction()
            {
            }

            public override FSharpList<ts_Module> Invoke(int value)
            {
                return FromFlags(value);
            }

            internal static readonly FlagToModulesFunction Instance = new FlagToModulesFunction();
        }

        [Serializable]
        internal sealed class ApprovalConfigSerializer : FSharpFunc<AbsentApprovalConfig, string>
        {
            internal ApprovalConfigSerializer()
            {
            }

            /// <summary>
            /// Converts to the DTO before serializing, so the stored JSON follows the DTO's shape
            /// rather than the domain type's.
            /// </summary>
            public override string Invoke(AbsentApprovalConfig x)
            {
                return JsonSerializer.Serialize(AbsentApprovalConfigDto.From(x), TinyEventStore.Json.serializerOptions);
            }

            internal static readonly ApprovalConfigSerializer Instance = new ApprovalConfigSerializer();
        }

        [Serializable]
        internal sealed class ApprovalConfigDeserializer : FSharpFunc<string, AbsentApprovalConfig>
        {
            internal ApprovalConfigDeserializer()
            {
            }

            public override AbsentApprovalConfig Invoke(string x)
            {
                // Deserializing yields the DTO, which Convert turns back into the domain config.
                return JsonSerializer.Deserialize<AbsentApprovalConfigDto>(x, TinyEventStore.Json.serializerOptions).Convert();
            }

            internal static readonly ApprovalConfigDeserializer Instance = new ApprovalConfigDeserializer();
        }

        internal static class AbsenceConfigStorageConfiguration
        {
            internal static void Invoke(EntityTypeBuilder<AbsenceConfigStorageObject> entity)
            {
                ConfigureAuditColumns(entity);
                entity.HasKey(v => v.Id);
                // The key property Id is stored in the column AbsenceConfigId.
                entity.Property(x => x.Id).HasColumnName("AbsenceConfigId");
                // The function instances are held in locals so the conversion lambdas below
                // capture them and call Invoke directly.
                FSharpFunc<FSharpList<ts_Module>, int> toFlag = ModuleListToFlagsFunction.Instance;
                FSharpFunc<int, FSharpList<ts_Module>> fromFlag = FlagToModulesFunction.Instance;
                // Modules round-trip through the bit mask, so a list read back is in enum order
                // and has no duplicates.
                entity.Property(x => x.Modules).HasConversion<int>(x => toFlag.Invoke(x), x => fromFlag.Invoke(x));
                entity.ToTable("Absence_Config");
                FSharpFunc<AbsentApprovalConfig, string> serialize = ApprovalConfigSerializer.Instance;
                FSharpFunc<string, AbsentApprovalConfig> deserialize = ApprovalConfigDeserializer.Instance;
                // The approval config is stored as one JSON string column, written by the
                // serializer and read back by the deserializer above.
                entity.Property(x => x.Data).HasConversion<string>(x => serialize.Invoke(x), x => deserialize.Invoke(x));
            }
        }
    }
}
