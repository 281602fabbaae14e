using System.Collections.Generic;
using System.Drawing;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Dispo;
using Jalbeno.DataClasses.Plan;
using Jalbeno.Framework;
using Jalbeno.Framework.Converter;

namespace Jalbeno.Core.Services
{
    /// <summary>
    /// Activity type colours: the type's own colours; where it has none, the colours of the scheduling area
    /// (<see cref="ts_Category.Scheduling"/>). Category colours are stored per category as global settings.
    /// </summary>
    public partial class ColorService
    {
        public BackAndForeColor GetActivityColors(ts_DataActivityType actTyp)
        {
            return new BackAndForeColor(GetActivityBackColor(actTyp), GetActivityForeColor(actTyp));
        }

        public Color GetActivityBackColor(ts_DataActivityType actTyp)
        {
            var color = actTyp?.Colors.BackColor ?? Color.Empty;
            return color.IsEmpty ? GetCategoryColors(ts_Category.Scheduling).BackColor : color;
        }

        public Color GetActivityForeColor(ts_DataActivityType actTyp)
        {
            var color = actTyp?.Colors.ForeColor ?? Color.Empty;
            return color.IsEmpty ? GetCategoryColors(ts_Category.Scheduling).ForeColor : color;
        }

        /// <summary>The type's fore colour frames it; without one, the scheduling area's border colour.</summary>
        public Color GetActivityBorderColor(ts_DataActivityType actTyp)
        {
            var color = actTyp?.Colors.ForeColor ?? Color.Empty;
            return color.IsEmpty ? GetCategoryColors(ts_Category.Scheduling).BorderColor : color;
        }

        /// <summary>Stores the colours of the category and replaces the cached ones.</summary>
        public void SaveCategoryColors(CategoryColors cc)
        {
            ts_DataSetting_C.SetGlobalSetting(SettingsSectionCategoryColors, cc.Category.ToString(), cc);
            m_categoryColorsDictionary[cc.Category] = cc;
        }

        public void SaveCategoryColors(IEnumerable<CategoryColors> ccs)
        {
            foreach (var cc in ccs)
            {
                SaveCategoryColors(cc);
            }
        }

        public void SaveCategoryColors(CollectionWithFunctions<CategoryColors> ccs)
        {
            SaveCategoryColors((IEnumerable<CategoryColors>)ccs);
        }
    }
}
