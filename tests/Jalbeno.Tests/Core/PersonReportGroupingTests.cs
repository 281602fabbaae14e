/*
 * Builds the person report in code for three bonus items of one person that have no activity, and
 * checks that all three land in a single table. A fixture schema holds the one person row, and the
 * test's constructor points the static legacy connection at it. While the report is filled, a
 * service locator swapped in hands out a footer builder that does nothing and a report manager
 * whose GetBonus returns the three items. The test keeps the previous locator provider and puts it
 * back in a finally block, so tests that run later see the locator they had before.
 */
using CommonServiceLocator;
using Jalbeno.Core;
using Jalbeno.Core.Forms.Plan;
using Jalbeno.Core.Forms.Plan.PersonReportWidgets;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Budget;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework.Document;
using Jalbeno.Framework.Tools;
using Jalbeno.Tests.DataClasses;
using Xunit;

namespace Jalbeno.Tests.Core;

/// <summary>A schema of its own with the one person the report's bonus items belong to.</summary>
public sealed class PersonReportTestDatabase() : LegacySchemaDatabase("jalbeno_test_person_report")
{
    /// <summary>
    /// Dropping and recreating the schema gives every run an empty start, and the search path makes
    /// the table and its row land in it. PersonId 1 is the person the test's contract refers to.
    /// </summary>
    public override Task InitializeAsync() => ExecuteAsync("""
        DROP SCHEMA IF EXISTS jalbeno_test_person_report CASCADE; CREATE SCHEMA jalbeno_test_person_report;
        SET search_path TO jalbeno_test_person_report;
        CREATE TABLE "Persons" ("PersonId" int PRIMARY KEY, "FirstName" text NULL, "LastName" text NULL, "KeyName" text NULL, "PersonnelNo" text NULL);
        INSERT INTO "Persons" VALUES (1, 'Anna', 'Berg', 'BERG ANNA', '42');
        """);
}

/// <summary>The person report built in code (no template), its items sorted by activity time.</summary>
[Collection(nameof(TsEvtCollection))]
public class PersonReportGroupingTests : IClassFixture<PersonReportTestDatabase>
{
    public PersonReportGroupingTests(PersonReportTestDatabase db)
    {
        // Points the static legacy connection at this schema and clears the static cache, so
        // entries loaded through an earlier connection are not reused.
        ts_evt.aktConnection = db.Connection;
        ts_evt.ClearCache();
    }

    [Fact]
    public void BonusItemsWithoutActivityShareOneTable()
    {
        var contract = new ts_DataContract { PersonId = 1 };
        // Three items on 2, 3 and 4 March, all inside the report period. Because none has an
        // activity, ActivityIdOrDateIdentifier gives them the distinct values 2, 3 and 4.
        var items = new IRoleBonusFee[]
        {
            new Item(contract, new DateTime(2026, 3, 2), 10),
            new Item(contract, new DateTime(2026, 3, 3), 20),
            new Item(contract, new DateTime(2026, 3, 4), 30),
        };
        var doc = new TsDocument();
        // ServiceLocator is static state; the current locator, if one is set, is kept here so the
        // finally block can restore it.
        var saved = ServiceLocator.IsLocationProviderSet ? ServiceLocator.Current : null;
        // Only these two service types can be resolved; looking up any other type fails in the
        // dictionary lookup.
        var locator = new Locator(new Dictionary<Type, object> { [typeof(IDocumentBuilder)] = new Footer(), [typeof(IRapportManager)] = new Rapport(items) });
        ServiceLocator.SetLocatorProvider(() => locator);
        try
        {
            // One empty person node and a period covering all of March, which contains the three
            // item days.
            new PersonReportDocumentBuilder(null!).FillDocument(doc, new ts_DataPersonReport(), new PersonReportConfiguration
            {
                Report = new ts_DataPersonReport(),
                Period = new Zeitraum(new DateTime(2026, 3, 1), new DateTime(2026, 3, 31)),
                Persons = new List<PersonSelectorNodeData> { new() },
                Module = ts_Module.Spväd,
                Sorting = ts_DataPersonReport.SortingBy.ActivityTimeRetp,
            });
        }
        finally
        {
            // With no earlier provider, null is set back; otherwise a lambda returns the saved
            // locator. The cache is cleared again so report data loaded here does not carry over
            // into later tests of the collection.
            ServiceLocator.SetLocatorProvider(saved == null ? null! : () => saved);
            ts_evt.ClearCache();
        }

        // Assert.Single fails if the items were spread over more than one table.
        var table = Assert.Single(doc.Elements.OfType<TableElement>());
        // The header row, the three items and the sum row.
        Assert.Equal(5, table.Rows.Count);
    }

    /// <summary>
    /// Resolves a service by its type alone and ignores the key; GetAllInstances yields either the
    /// one registered instance or nothing.
    /// </summary>
    sealed class Locator(Dictionary<Type, object> services) : ServiceLocatorImplBase
    {
        protected override object DoGetInstance(Type serviceType, string key) => services[serviceType];
        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => services.TryGetValue(serviceType, out var s) ? [s] : [];
    }

    sealed class Footer : IDocumentBuilder
    {
        public void SetFooterDefault(TsDocument doc) { }
        public void AddFooterDefault(SectionElement section) { }
    }

    /// <summary>
    /// GetBonus returns the given items whatever its arguments are; creating duty cash positions
    /// throws NotSupportedException.
    /// </summary>
    sealed class Rapport(IList<IRoleBonusFee> items) : IRapportManager
    {
        public IList<ts_DataContract> Contracts { get; set; } = new List<ts_DataContract>();
        public ReportPeriod ReportPeriod { get; set; } = null!;
        public bool NoArtisticFees { get; set; }
        public IList<IRoleBonusFee> GetBonus(bool wageTypeRequired, ts_DataCostUnit? defaultCostUnit, bool onlyCurrencyValues = false) => items;
        public IList<DutyCashCommandPosInfo> CreateDutyCashCommandPositions(IList<ts_DataDepartment> departments, IList<ts_DataPerson> persons, Zeitraum period, ts_DataWageType? defaultDutyWageType) => throw new NotSupportedException();
    }

    /// <summary>A report bonus of the person on a day, without activity, cost unit or bonus.</summary>
    sealed class Item(ts_DataContract contract, DateTime day, double value) : IRoleBonusFee
    {
        public ts_DataContract Contract => contract;
        public ts_DataContractEngagement ContractEngagement => null!;
        public ts_DataActivity Activity => null!;
        public ts_DataCostCenter CostCenter => null!;
        /// <summary>
        /// A period of the single day of the item.
        /// </summary>
        public Zeitraum Period => new(day);
        public string Title => "Zulage";
        public string RoleBonusDescription => "Zulage";
        public string Note => string.Empty;
        public ts_DataCostUnit CostUnit => null!;
        public ts_DataBonus Bonus => null!;
        public ts_DataRole Role => null!;
        public int? ActivityId => null;
        public int ActivityIdOrDateIdentifier => day.Day;
        public ts_DataBudgetItem BudgetItem => null!;
        /// <summary>
        /// Every value part, the bonus value and the value in contract currency all return the same
        /// given value, while sales tax and day fee are zero.
        /// </summary>
        public double GetValue(FeeValuePart part) => value;
        public double GetBonusValue() => value;
        public double GetSalesTaxValue() => 0;
        public ts_DataTaxes SalesTax => null!;
        public double GetBonusValueInContractCurrency() => value;
        public ts_DataCurrency Currency => null!;
        public double GetDayFee() => 0;
        public IList<ts_DataCast> Casts => new List<ts_DataCast>();
        public string CastNote => string.Empty;
        public bool IsReplacement => false;
        public ts_DataTimeAccount Account => null!;
        public ts_DataWageType WageType { get; set; } = null!;
        public string Name => "Zulage";
        public IDataDienstplanEintrag DutyRosterEntry { get; set; } = null!;
    }
}
