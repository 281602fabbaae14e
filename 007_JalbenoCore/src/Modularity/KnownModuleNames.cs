/*
 * String names of the application's modules, kept as constants so that code refers to a module
 * without repeating the literal. Each dotted name, such as Core.Jobs, Library.Shared or
 * PaymentOrders.SepaExport, extends a base name that is also listed on its own here. A changed
 * value no longer matches a module that still carries the old name.
 */
namespace Jalbeno.Core.Modularity
{
    public static class KnownModuleNames
    {
        public const string PaymentOrders = "PaymentOrders";
        public const string PaymentOrdersSepaExport = "PaymentOrders.SepaExport";
        public const string OrderShared = "Order.Shared";
        public const string ContactShared = "Contact.Shared";
        public const string Costume = "Costume";
        public const string Fund = "Fund";
        public const string Artistic = "Artistic";
        public const string ArtisticPublic = "Artistic.Public";
        public const string Disposition = "Disposition";
        public const string DispositionPublic = "Disposition.Public";
        public const string ProductionChart = "ProductionChart";
        public const string Contract = "Contract";
        public const string CoreServicesAttachments = "Core.Services.Attachments";
        public const string CoreFileTransfer = "Core.FileTransfer";
        /// <summary>
        /// Core is the base for all the Core.* names in this class.
        /// </summary>
        public const string Core = "Core";
        public const string CoreJobs = "Core.Jobs";
        public const string CoreServicesAttachmentsForms = "Core.Services.AttachmentsForms";
        public const string CoreServicesCommon = "Core.Services.Common";
        public const string CoreTaskScheduler = "Core.TaskScheduler";
        public const string Budget = "Budget";
        /// <summary>
        /// BudgetManagement and ExportCore have no dot, so a check for names starting with Budget.
        /// or Export. would not include them.
        /// </summary>
        public const string BudgetManagement = "BudgetManagement";
        public const string Ballett = "Ballett";
        public const string Chor = "Chor";
        public const string Statisterie = "Statisterie";
        public const string Contact = "Contact";
        public const string Staff = "Staff";
        /// <summary>
        /// Dispo and Disposition are different strings; a match on one does not match the other.
        /// </summary>
        public const string Dispo = "Dispo";
        public const string Export = "Export";
        public const string ExportCore = "ExportCore";
        public const string Intern = "Intern";
        public const string Library = "Library";
        public const string LibraryShared = "Library.Shared";
        public const string ChorAndOrchestraReport = "ChorAndOrchestraReport";
        public const string Orchestra = "Orchestra";
        public const string Order = "Order";
        public const string Works = "Works";
        public const string Travel = "Travel";
        public const string Perso = "Perso";
        public const string PersoPublic = "Perso.Public";
        public const string Mask = "Mask";
        public const string CostumeShared = "Costume.Shared";
        public const string Invoice = "Invoice";
    }
}
