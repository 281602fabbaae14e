/*
 * Builds a cast list Word document for a production from a template, and stores the print settings
 * models that drive it. CreateCastDocument loads the casts through the production manager, filters
 * them by the model and groups them by the production id of each role, then loads the template and
 * an emptied clone of it as the target. Depending on whether the template has a partsdata region,
 * either one copy holds all casts or one copy per part is filled. Each copy goes through
 * MergeCastDocumentData and is appended to the target, which is then saved. The settings methods
 * keep models as global settings under one section name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Aspose.Words;
using Aspose.Words.MailMerging;
using Jalbeno.Core.FieldConverter;
using Jalbeno.Core.Documents;
using Jalbeno.Core.FieldConverter.Converter;
using Jalbeno.Core.FieldConverter.ConverterFields;
using Jalbeno.Dispo.Cast;
using Jalbeno.Framework.Aspose;
using Jalbeno.Framework.Aspose.Word;
using Jalbeno.Framework.Tools;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Perso;
using Jalbeno.DataClasses.Plan;
using Jalbeno.DataClasses.Security;
using ActivityCastPlan = Jalbeno.DataClasses.Plan.ActivityCastPlan;

namespace Jalbeno.Dispo.Productions
{
    public class BasicCastPrintManager
    {
        /// <summary>
        /// Section under which print models are stored, loaded, listed and deleted.
        /// </summary>
        private const string Section = "BasicCastPrint";

        /// <summary>
        /// Source of the production casts read in CreateProductionCast.
        /// </summary>
        private readonly IProductionManager m_manager;

        public BasicCastPrintManager(IProductionManager manager)
        {
            m_manager = manager;
        }

        /// <summary>
        /// Fills one template copy region by region: category lists, fixed cast lists, role-person
        /// lists, chorus work-area groups, checklist items and, if supported, the parts region. The
        /// plain merge over the item itself runs after all region merges, and a RemoveEmptyRegions
        /// visitor is then applied to the document.
        /// </summary>
        private static void MergeCastDocumentData(Document castDoc, BasicCastDocumentData data, BasicCastPrintModel model)
        {
            var season = data.Season;

            // Each category's leading-team list is merged under three region names: the bare code,
            // "leadingTeam:" plus the code, and "leadingTeam:" plus the name, so a template may
            // use any of them. The grouped list gets the code and name forms.
            foreach (var cat in ts_evt.DataCache.GetMasterDataList<ts_DataRoleTypeCategory_C, ts_DataRoleTypeCategory>())
            {
                MergeBasicCastList(data.GetProductionCast(cat), season, castDoc, cat.Code, model);
                MergeBasicCastList(data.GetProductionCast (cat), season, castDoc, "leadingTeam:" + cat.Code, model);
                MergeBasicCastList(data.GetProductionCast (cat), season, castDoc, "leadingTeam:" + cat.Name, model);
                MergeGroupedBasicCastList(data.GetProductionCastGroupedByRole(cat), season, castDoc, "leadingTeamGroupedByRole:" + cat.Code, model);
                MergeGroupedBasicCastList(data.GetProductionCastGroupedByRole(cat), season, castDoc, "leadingTeamGroupedByRole:" + cat.Name, model);
            }

            MergeBasicCastList(data.ProductionCast, season, castDoc, "productionCast", model);
            MergeBasicCastList(data.LeadingTeam, season, castDoc, "leadingTeam", model);
            MergeGroupedBasicCastList(data.LeadingTeamGroupedByRole, season, castDoc, "leadingTeamGroupedByRole", model);
            MergeBasicCastList(data.Actors, season, castDoc, "actors", model);
            MergeGroupedBasicCastList(data.ActorsGroupedByRole, season, castDoc, "actorsGroupedByRole", model);
            MergeGroupedBasicCastList(data.SoloRoleActorsGrouped, season, castDoc, "soloRoleActorsGroupedByRole", model);
            MergeGroupedBasicCastList(data.GroupRoleActorsGrouped, season, castDoc, "groupRoleActorsGroupedByRole", model);
            MergeBasicCastList(data.Collectives, season, castDoc, "collectives", model);
            MergeGroupedBasicCastList(data.CollectivesGroupedByRole, season, castDoc, "collectivesGroupedByRole", model);

            MergeRolePersonList(data.ChorusCast, castDoc, "chorusCast");
            MergeRolePersonList(data.ChorusCastPersons, castDoc, "chorusCastPersons");
            MergeRolePersonList(data.OrchestraCast, castDoc, "orchestraCast");
            MergeRolePersonList(data.OrchestraCastPersons, castDoc, "orchestraCastPersons");
            MergeRolePersonList(data.BalletCast, castDoc, "balletCast");
            MergeRolePersonList(data.BalletCastPersons, castDoc, "balletCastPersons");
            MergeGroupedBasicCastByWorkArea(data.ChorusCastPersons3, castDoc, "chorusWorkAreaGroups", model);

            // Orders items so children follow their main item: a main item with Sort 2 gets key
            // 2000, its child with Sort 5 gets 2*1000+5 = 2005, and the next main item with Sort 3
            // gets 3000. This ordering holds while child Sort values stay below 1000.
            var items = new ts_DataCheckListItem_C(ts_evt.aktConnection, data.Production).OrderBy(i => i.MainCheckListItemId.HasValue ? i.MainCheckListItem.Sort * 1000 + i.Sort : i.Sort * 1000).ToList();

            // The main region gets only items without a main item; the all region gets the full
            // ordered list.
            WordTools.MailMergeWithRegions(castDoc, "MainCheckListItems", () => new FieldConverterDataSource(new CheckListItemConverter(items.Where(i => !i.MainCheckListItemId.HasValue).ToList()), "MainCheckListItems"));
            WordTools.MailMergeWithRegions(castDoc, "AllCheckListItems", () => new FieldConverterDataSource(new CheckListItemConverter(items), "AllcheckListitems"));

            // The parts region is filled from ProductionPartsData through a
            // BasicCastDocumentDataConverter over that list, with the same lock flag.
            if (data.AreProductionPartsSupported)
            {
                var fieldMergingHandler = new ConverterFilterMergeFieldHandler(true);
                var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();

                WordTools.MailMergeWithRegions(castDoc, "partsdata", () => new FieldConverterDataSource(new BasicCastDocumentDataConverter(data.ProductionPartsData, model.WithLocked), "partsdata") , fieldMergingHandler, nodeChangingHandler);
            }

            WordTools.ExecuteMailMerge(castDoc, new FieldConverterDataSource(new BasicCastDocumentDataConverter(data, model.WithLocked), string.Empty), null);
            castDoc.Accept(new RemoveEmptyRegions());
        }

        /// <summary>
        /// Picks the multi-part template when more than one part group exists. The source is read
        /// from the template stream, which is closed after loading. The target is a clone with all
        /// sections removed, so it keeps the template's document-level settings while the appended
        /// copies supply the content.
        /// </summary>
        private static void InitializeTemplate(BasicCastPrintModel model, bool isMultiPart, out Document srcDoc, out Document dstDoc, out ts_DataTemplate templateFile, IDocumentOutputService dos)
        {
            templateFile = isMultiPart ? model.MultiPartTemplate : model.SinglePartTemplate;

            using (Stream wordDocStream = dos.GetTemplateStream(templateFile, true))
            {
                srcDoc = new Document(wordDocStream);
                dstDoc = srcDoc.Clone();
            }

            dstDoc.Sections.Clear();
        }

        /// <summary>
        /// Merges the region named field with the given cast list. Each merge helper below creates
        /// fresh handler instances per call and passes a factory that builds the data source.
        /// </summary>
        private static void MergeBasicCastList(IList<ProductionCast> productionCast, ts_DataSeason season, Document castDoc, string field, BasicCastPrintModel model)
        {
            var fieldMergingHandler = new ConverterFilterMergeFieldHandler(true);
            var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();

            WordTools.MailMergeWithRegions(castDoc, field, () => new FieldConverterDataSource(new ProductionCastConverter(productionCast, season, model.WithLocked), field), fieldMergingHandler, nodeChangingHandler);
        }

        private static void MergeGroupedBasicCastList(IList<IGrouping<ts_DataRole, ProductionCast>> productionCastGroup, ts_DataSeason season, Document castDoc, string field, BasicCastPrintModel model)
        {
            var fieldMergingHandler = new ConverterFilterMergeFieldHandler(true);
            var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();

            WordTools.MailMergeWithRegions(castDoc, field, () => new FieldConverterDataSource(new ProductionCastGroupConverter(productionCastGroup, season, model.WithLocked), field), fieldMergingHandler, nodeChangingHandler);
        }

        private static void MergeGroupedBasicCastByWorkArea(IList<IGrouping<ts_DataWorkArea, RolePersonConverterData>> cast, Document castDoc, string field, BasicCastPrintModel model)
        {
            var fieldMergingHandler = new ConverterFilterMergeFieldHandler(true);
            var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();

            WordTools.MailMergeWithRegions(castDoc, field, () => new FieldConverterDataSource(new BasicCastWorkAreaGroupConverter(cast), field), fieldMergingHandler, nodeChangingHandler);
        }

        private static void MergeRolePersonList(IList<RolePersonConverterData> rolepersons, Document castDoc, string field)
        {
            var fieldMergingHandler = new ConverterFilterMergeFieldHandler(true);
            var nodeChangingHandler = new ConverterFilterMergeFieldNodeChangingHandler();

            WordTools.MailMergeWithRegions(castDoc, field, () => new FieldConverterDataSource(new RolePersonConverter(rolepersons), field), fieldMergingHandler, nodeChangingHandler);
        }

        /// <summary>
        /// The Aspose license is loaded before any document is opened. The layout is chosen by
        /// whether the source template's merge field names contain exactly "tablestart:partsdata".
        /// </summary>
        public void CreateCastDocument(ts_DataProduction production, ts_DataSeason season, IList<ts_DataOwnerGroup> owners, BasicCastPrintModel model, string documentFile, IDocumentOutputService dos)
        {
            AsposeTools.LoadLicense();

            var groupedBasicCasts = CreateProductionCast(season, production, owners, model);
            var isMultiPart = groupedBasicCasts.Count > 1;

            InitializeTemplate(model, isMultiPart, out var srcDoc, out var dstDoc, out var templateFile, dos);

            if (!srcDoc.MailMerge.GetFieldNames().Contains("tablestart:partsdata"))
            {
                BuildDocumentWithOwnDocumentPerPart(groupedBasicCasts, production, season, srcDoc, dstDoc, model);
            }
            else
            {
                BuildDocumentWithInlinedParts(groupedBasicCasts, production, season, srcDoc, dstDoc, model);
            }

            WordTools.Save(dstDoc, documentFile);
        }

        /// <summary>
        /// All part groups are flattened into one list and merged once, keyed by the production's
        /// own id. True is passed as the fifth argument to BasicCastDocumentData, where the
        /// per-part build passes false.
        /// </summary>
        private void BuildDocumentWithInlinedParts(IList<IGrouping<int, ProductionCast>> groupedBasicCasts, ts_DataProduction production, ts_DataSeason season, Document srcDoc, Document dstDoc, BasicCastPrintModel model)
        {
            var allBasicCastsList = groupedBasicCasts.SelectMany(g => g).ToList();
            var castData = new BasicCastDocumentData(production, season, allBasicCastsList, production.ProductionId, true, model);
            var castDoc = srcDoc.Clone();

            MergeCastDocumentData(castDoc, castData, model);
            WordTools.AppendDoc(dstDoc, castDoc);
        }

        /// <summary>
        /// With several groups, the group keyed by the production's own id is not printed alone but
        /// appended after each part's casts. For groups 10 (the production), 11 and 12, two copies
        /// are produced: part 11 with casts of 11 then 10, part 12 with casts of 12 then 10. A
        /// single group is printed as it is, whatever its key.
        /// </summary>
        private void BuildDocumentWithOwnDocumentPerPart(IList<IGrouping<int, ProductionCast>> groupedBasicCasts, ts_DataProduction production, ts_DataSeason season, Document srcDoc, Document dstDoc, BasicCastPrintModel model)
        {
            if (groupedBasicCasts.Count > 0)
            {
                // Null when no role belongs to the production itself; the parts are then printed
                // with their own casts only.
                var productionBasicCastsList = groupedBasicCasts.FirstOrDefault(g => g.Key == production.ProductionId);
                
                foreach (var groupedBasicCast in groupedBasicCasts)
                {
                    var sortedBasicCastList = groupedBasicCast.AsEnumerable();

                    if (groupedBasicCasts.Count > 1) // Mehrteilig
                    {
                        if (groupedBasicCast.Key == production.ProductionId) // Gesamtveranstaltung
                        {
                            continue;
                        }

                        if (productionBasicCastsList != null) // Veranstaltungsteil
                        {
                            sortedBasicCastList = sortedBasicCastList.Concat(productionBasicCastsList);
                        }
                    }

                    var castData = new BasicCastDocumentData(production, season, sortedBasicCastList.ToList(), groupedBasicCast.Key, false, model);
                    var castDoc = srcDoc.Clone();

                    MergeCastDocumentData(castDoc, castData, model);
                    WordTools.AppendDoc(dstDoc, castDoc);
                }
            }
            else // Einteilig
            {
                // Without any cast a single copy is still produced, with an empty list keyed by
                // the production's id.
                var castData = new BasicCastDocumentData(production, season, new List<ProductionCast>(0), production.ProductionId, false, model);
                var castDoc = srcDoc.Clone();

                MergeCastDocumentData(castDoc, castData, model);
                WordTools.AppendDoc(dstDoc, castDoc);
            }
        }

        /// <summary>
        /// Returns a default model when no setting exists under the name. SettingsName is always
        /// set to the requested name, so a later save writes back under it.
        /// </summary>
        public BasicCastPrintModel LoadCastSetting(string name)
        {
            var setting = ts_DataSetting_C.GetGlobalSetting<BasicCastPrintModel>(Section, name);

            if (setting == null)
            {
                setting = new BasicCastPrintModel();
            }

            setting.SettingsName = name;

            return setting;
        }

        /// <summary>
        /// Writes under the model's SettingsName; LoadCastSetting sets that name for loaded and new
        /// models alike.
        /// </summary>
        public void SaveCastSettings(BasicCastPrintModel pm)
        {
            ts_DataSetting_C.SetGlobalSetting(Section, pm.SettingsName, pm);
        }

        public void DeleteCastSettings(BasicCastPrintModel cs)
        {
            // Models without a name are skipped, and no delete call is made for them.
            if (!string.IsNullOrEmpty(cs.SettingsName))
            {
                ts_DataSetting_C.DeleteSetting(Section, cs.SettingsName);
            }
        }

        public string[] GetListOfSettingNames()
        {
            // Returns the keys of all global settings in the section, the names LoadCastSetting
            // accepts.
            return ts_DataSetting_C.GetGlobalSettings(Section).Select(s => s.Key).ToArray();
        }

        /// <summary>
        /// Roles marked as not used are always dropped. The two SelectSort values add a filter on
        /// the role's PublishByLeporello or Publish flag; any other value keeps all remaining
        /// casts.
        /// </summary>
        private IList<IGrouping<int, ProductionCast>> CreateProductionCast(ts_DataSeason season, ts_DataProduction production, IEnumerable<ts_DataOwnerGroup> owners, BasicCastPrintModel model)
        {
            var q = m_manager.GetProductionCasts(season, production, owners, false);

            q = q.Where(pc => !pc.RoleNotUsed);

            switch (model.SelectAndSort)
            {
                case ActivityCastPlan.SelectSort.ActivityCastsWithLeporelloFlag:
                    q = q.Where(pc => pc.Role.PublishByLeporello);
                    break;
                case ActivityCastPlan.SelectSort.ActivityPrintCastLogic:
                    q = q.Where(pc => pc.Role.Publish);
                    break;
            }

            // Groups by the production id of each role, so the parts and the whole production form
            // separate groups. ToList runs the query once, so Count and later loops see the same
            // groups.
            return q.GroupBy(pc => pc.Role.ProductionId).ToList();
        }
    }
}
