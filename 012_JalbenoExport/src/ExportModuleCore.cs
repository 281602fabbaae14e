/*
 * Registers the export services with the dependency container when the module loads. The export
 * manager is registered as a singleton and the export job under the name exportjob. Each activity
 * export implementation is registered as IActivityExport under its own name, and OnInitialized
 * does no further work.
 */
using Jalbeno.Core;
using Jalbeno.DataClasses.Security;
using Jalbeno.Export.Csv1_0;
using Jalbeno.Export.Csv1_1;
using Jalbeno.Export.Csv1_10;
using Jalbeno.Export.Csv1_2;
using Jalbeno.Export.Csv1_3;
using Jalbeno.Export.Csv1_4;
using Jalbeno.Export.Csv1_5;
using Jalbeno.Export.Csv1_6;
using Jalbeno.Export.Csv1_7;
using Jalbeno.Export.Csv1_8;
using Jalbeno.Export.Csv1_9;
using Jalbeno.Export.Csv2_0;
using Jalbeno.Export.Csv2_1;
using Jalbeno.Export.Csv2_2;
using Jalbeno.Export.Eventim;
using Jalbeno.Export.Xml;
using Jalbeno.Export.XmlProductionRoot;
using Jalbeno.Framework.Composite.Ioc;
using Jalbeno.Framework.Composite.Modularity;

namespace Jalbeno.Export
{
    [Module(ModuleName = "ExportCore")]
    [JalbenoProduct(JalbenoProduct.Dispo)]
    public class ExportModuleCore : IModule
    {
        #region IModule Members

        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            // As a singleton, every consumer shares one registry, so exports added through
            // RegisterActivityExport are visible to all of them.
            containerRegistry.RegisterSingleton<IExportManager, ExportManager>();

            // Plain Register rather than RegisterSingleton gives a new job instance per resolve,
            // so no job state carries over between runs.
            containerRegistry.Register<Core.Jobs.IJob, RunExportJob>("exportjob");

            // Each production-root version is its own type with its own registration name, twelve
            // in all. Registering them all against IActivityExport keeps several versions
            // available side by side, told apart by those names.
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot>("JalbenoExportProductionRoot");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot2>("JalbenoExportProductionRoot2");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot3>("JalbenoExportProductionRoot3");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot4>("JalbenoExportProductionRoot4");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot5>("JalbenoExportProductionRoot5");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot6>("JalbenoExportProductionRoot6");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot7>("JalbenoExportProductionRoot7");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot8>("JalbenoExportProductionRoot8");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot9>("JalbenoExportProductionRoot9");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot10>("JalbenoExportProductionRoot10");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot11>("JalbenoExportProductionRoot11");
            containerRegistry.Register<IActivityExport, JalbenoExportProductionRoot12>("JalbenoExportProductionRoot12");

            // This is a single unversioned registration, unlike the numbered families around it.
            containerRegistry.Register<IActivityExport, JalbenoExport>("JalbenoExport");

            // All fourteen CSV exports share the type name CsvExport in separate version
            // namespaces, so the fully qualified type is needed to tell them apart. Versions 1.0
            // through 1.10 and 2.0 through 2.2 are registered, and each registration name carries
            // its version.
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_0.CsvExport>("CsvExport_1.0");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_1.CsvExport>("CsvExport_1.1");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_2.CsvExport>("CsvExport_1.2");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_3.CsvExport>("CsvExport_1.3");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_4.CsvExport>("CsvExport_1.4");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_5.CsvExport>("CsvExport_1.5");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_6.CsvExport>("CsvExport_1.6");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_7.CsvExport>("CsvExport_1.7");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_8.CsvExport>("CsvExport_1.8");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_9.CsvExport>("CsvExport_1.9");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv1_10.CsvExport>("CsvExport_1.10");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv2_0.CsvExport>("CsvExport_2.0");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv2_1.CsvExport>("CsvExport_2.1");
            containerRegistry.Register<IActivityExport, Jalbeno.Export.Csv2_2.CsvExport>("CsvExport_2.2");

            containerRegistry.Register<IActivityExport, EventimExport>("EventimExport");
        }

        /// <summary>
        /// Nothing is needed after initialization; all setup happens in RegisterTypes.
        /// </summary>
        public void OnInitialized(IContainerProvider containerProvider)
        {
        }

        #endregion
    }
}
