/*
 * A collection of production type keys whose captions come from TreeViewHelper, with the whole
 * list shown as the joined captions.
 */
using Jalbeno.DataClasses;
using Jalbeno.Framework.Converter;
using Jalbeno.Framework.Extensions;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings;

public class ProductionTypesCollectionWithFunctions : CollectionWithFunctions<string>
{
    /// <summary>
    /// The first two delegates map a single item, and both use GetBranchGenreCaption. The third
    /// maps the whole collection.
    /// </summary>
    public ProductionTypesCollectionWithFunctions()
        : base(TreeViewHelper.GetBranchGenreCaption, TreeViewHelper.GetBranchGenreCaption, items => TreeViewHelper.GetBranchGenreCaptions(items, true, false).JoinToString())
    {
    }
}
