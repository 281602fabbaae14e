namespace Jalbeno.DataClasses.Warnings
{
    /// <summary>A kind of data warning, which finds and possibly resolves its warnings.</summary>
    public interface IWarningType
    {
    }
}
