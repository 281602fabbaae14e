using Jalbeno.DataClasses.Connection;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.DataClasses.Dispo
{
    public class ts_DataActivityType_C : ts_DataBase_C<ts_DataActivityType>
    {
        public ts_DataActivityType_C(TsDBA connection) : base(connection) { }
        public ts_DataActivityType_C(TsDBA connection, int id) : base(connection, id) { }

        /// <summary>The base selections of activity types a filter can ask for.</summary>
        public enum ts_BaseCategorys
        {
            /// <summary>All types.</summary>
            Dispo = 0,
            /// <summary>Types persons are cast in: rehearsals and performances (no technical jobs, no work processes).</summary>
            Cast = 1,
            /// <summary>Types played before an audience: public rehearsals and performances.</summary>
            Stage = 2,
            /// <summary>Performances.</summary>
            Performance = 3,
            /// <summary>Rehearsals and performances.</summary>
            Both = 4,
            /// <summary>The types of the production work persons are cast in (as Cast).</summary>
            Erzeugung = Cast,
            Performances = Performance,
            /// <summary>The types persons serve in (as Cast).</summary>
            Dienst = Cast,
            /// <summary>Types not played before an audience.</summary>
            AllInternal = 5,
            /// <summary>Types played before an audience (as Stage).</summary>
            AllExternal = Stage,
            /// <summary>All types but performances.</summary>
            NoPerformances = 6,
            // The names the export versions (012) select their activities with. The enum is no set of flags: a version's
            // names, joined with | and & ~, stand for the whole selection (Dispo, all types), which the export's own
            // activity-category settings narrow; the two names used alone for performances stand for Performance.
            bc_Performance = Performance,
            Stuecke = Performance,
            /// <summary>All but rehearsals and holidays: the types played before an audience (as Stage).</summary>
            AllWithoutProbeHoliday = Stage,
            All = Dispo,
            Gastspiel = Dispo,
            Rehearsal = Dispo,
            Probe = Dispo,
            gesamt = Dispo,
            cService = Dispo,
            cRepetition = Dispo,
            cRehearsal = Dispo,
            cPremiere = Dispo,
            cPerformance = Dispo,
            cMeeting = Dispo,
            cImmediate = Dispo,
            cGeneric = Dispo,
            cAppointment = Dispo,
            Workshop = Dispo,
            WS = Dispo,
            Visit = Dispo,
            Veranstaltung = Dispo,
            Tours = Dispo,
            Tour = Dispo,
            Theater = Dispo,
            TR = Dispo,
            TK = Dispo,
            TG = Dispo,
            TE = Dispo,
            TA = Dispo,
            Strichfassung = Dispo,
            Standard = Dispo,
            SpielTanz = Dispo,
            Sonstiges = Dispo,
            Sonderveranstaltung = Dispo,
            Sales = Dispo,
            ST = Dispo,
            SD = Dispo,
            Relevante_Veranstaltung = Dispo,
            PublicActParent = Dispo,
            PublicActChild = Dispo,
            PublicActBoth = Dispo,
            Production = Dispo,
            PR = Dispo,
            PP = Dispo,
            PL = Dispo,
            Online = Dispo,
            NotPublicActParent = Dispo,
            NonPrivate = Dispo,
            Kultur = Dispo,
            Konzert = Dispo,
            Keks = Dispo,
            Kantine = Dispo,
            JoinSplit = Dispo,
            IstWirklich = Dispo,
            Internal = Dispo,
            INF = Dispo,
            GR = Dispo,
            Foyer = Dispo,
            Extern = Dispo,
            Evening = Dispo,
            Engagement = Dispo,
            EmptyTimeAlgo = Dispo,
            Einzelveranstaltungen = Dispo,
            EX = Dispo,
            Diverses = Dispo,
            DefaultPublic = Dispo,
            Default = Dispo,
            Damenwahl = Dispo,
            Concert = Dispo,
            BetreutAnwesend = Dispo,
            BU = Dispo,
            BE = Dispo,
            Aufführung = Dispo,
            AuffVerkauf = Dispo,
            Auff = Dispo,
            Anfangsreparatur = Dispo,
            Allocation = Dispo,
            AlleKategorien = Dispo,
            AllExpect_outside = Dispo,
            AllActivitys = Dispo,
            ActInOut = Dispo,
            Abo = Dispo,
            AT = Dispo,
            AF = Dispo
        }

        /// <summary>The base selection of performances ("Aufführungen").</summary>
        public const ts_BaseCategorys AuffuehrungsBaseCategorys = ts_BaseCategorys.Performance;

        /// <summary>Whether the type belongs to the base selection.</summary>
        public static bool IsInBaseCategory(ts_DataActivityType type, ts_BaseCategorys baseCategory)
        {
            var c = (int)type.Category;
            var rehearsalOrPerformance = c >= (int)Jalbeno.DataTypes.Enums.ActivityTypeCategory.SoloRehearsal && !(c >= (int)Jalbeno.DataTypes.Enums.ActivityTypeCategory.TechnicalJob && c < (int)Jalbeno.DataTypes.Enums.ActivityTypeCategory.MiscRehearsal);
            switch (baseCategory)
            {
                case ts_BaseCategorys.Cast:
                case ts_BaseCategorys.Both: return rehearsalOrPerformance;
                case ts_BaseCategorys.Stage: return type.IsPublic;
                case ts_BaseCategorys.Performance: return type.IsPerformance;
                case ts_BaseCategorys.AllInternal: return type.IsInternal;
                case ts_BaseCategorys.NoPerformances: return !type.IsPerformance;
                default: return true;
            }
        }

        /// <summary>The keys of the types of the base selection.</summary>
        public static System.Collections.Generic.List<int> GetTypeIds(ts_BaseCategorys baseCategory)
            => System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select(System.Linq.Enumerable.Where(
                Global.ts_evt.DataCache.GetMasterDataList<ts_DataActivityType_C, ts_DataActivityType>(), n => IsInBaseCategory(n, baseCategory)), n => n.ActivityTypeId));

        /// <summary>
        /// The type a new activity gets from the given types (null when none): the first active rehearsal type by sort order
        /// in the morning, the first active performance type otherwise, else the first active type. Stage and weekday
        /// change nothing (the tables keep no defaults per stage or day).
        /// </summary>
        public static ts_DataActivityType GetDefault(ts_DataLocation stage, bool isMorning, System.DayOfWeek dayOfWeek, System.Collections.Generic.IEnumerable<ts_DataActivityType> types)
        {
            var active = System.Linq.Enumerable.ToList(System.Linq.Enumerable.OrderBy(System.Linq.Enumerable.Where(types ?? new ts_DataActivityType[0], n => !n.IsInactive), n => n.Sort ?? short.MaxValue));
            var wanted = isMorning ? Jalbeno.DataTypes.Enums.ActivityTypeCategory.Rehearsal : Jalbeno.DataTypes.Enums.ActivityTypeCategory.Performance;
            return System.Linq.Enumerable.FirstOrDefault(active, n => n.Category == wanted) ?? System.Linq.Enumerable.FirstOrDefault(active);
        }
    }
}
