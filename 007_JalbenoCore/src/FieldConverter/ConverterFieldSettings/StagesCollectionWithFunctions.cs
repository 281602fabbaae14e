/*
 * A collection of stage keys whose captions come from TreeViewHelper.GetStageCaption.
 */
using System.Collections.Generic;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Properties;
using Jalbeno.Framework.Converter;
using Resources = Jalbeno.DataClasses.Properties.Resources;

namespace Jalbeno.Core.FieldConverter.ConverterFieldSettings;

public class StagesCollectionWithFunctions : CollectionWithFunctions<string>
{
    /// <summary>
    /// A single key is wrapped in a one-element list for GetStageCaption. The whole collection is
    /// copied into a new list, with null passed through, and the resource caption is given as an
    /// extra argument.
    /// </summary>
    public StagesCollectionWithFunctions() : base(s => TreeViewHelper.GetStageCaption(new List<string>(1) { s }, false), s => TreeViewHelper.GetStageCaption(new List<string>(1) { s }, false), items => TreeViewHelper.GetStageCaption(items != null ? new List<string>(items) : null, true, Resources.TreeViewHelper_GetAllStageCaption))
    {
    }
}
