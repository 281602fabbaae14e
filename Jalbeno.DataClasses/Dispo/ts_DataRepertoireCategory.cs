using System.Drawing;

namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>A kind of repertoire entry ("sung", "studied", ...), shown for a cast position in a module (table RepertoireCategories).</summary>
    [ts_Table("RepertoireCategoryId", "RepertoireCategories", "RepertoireCategory")]
    public class ts_DataRepertoireCategory : ts_DataBase
    {
        public int RepertoireCategoryId => Get<int>("RepertoireCategoryId");
        public string Name { get => Get<string>("Name"); set => Set("Name", value); }
        public string Code { get => Get<string>("Code"); set => Set("Code", value); }
        /// <summary>The colour (ARGB) the category is shown in.</summary>
        public Color? BackColor => GetValue("BackColor") is null ? null : Color.FromArgb(Get<int>("BackColor"));
        public ts_Module ShowInModul { get => Get<ts_Module>("ShowInModul"); set => Set("ShowInModul", (int)value); }
        /// <summary>The cast position (group position) the category stands for.</summary>
        public byte UnderstudyPosition { get => Get<byte>("UnderstudyPosition"); set => Set("UnderstudyPosition", value); }

        public override string ToString() => Name;
    }
}
