namespace Jalbeno.DataClasses
{
    /// <summary>A resource (costume part) made for a person within an order, which an invoice can be for (table ResourceCreationPartLists).</summary>
    [ts_Table("ResourceCreationPartListId", "ResourceCreationPartLists", "ResourceCreationPartList")]
    public class ts_DataResourceCreationPartList : ts_DataBase
    {
        public int ResourceCreationPartListId => Get<int>("ResourceCreationPartListId");
        public int OrderId { get => Get<int>("OrderId"); set => Set("OrderId", value); }
        public int PersonId { get => Get<int>("PersonId"); set => Set("PersonId", value); }
        public int ResourceId { get => Get<int>("ResourceId"); set => Set("ResourceId", value); }
    }
}
