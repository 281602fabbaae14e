namespace Jalbeno.DataClasses.Dispo
{
    /// <summary>Who makes a part of a costume design (ResourceInContainers.CreationBy); the tree names none of the codes, so they print as numbers.</summary>
    public enum ResourceCreationBy : byte
    {
        None = 0
    }
}
