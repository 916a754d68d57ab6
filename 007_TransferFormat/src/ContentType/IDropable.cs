namespace TransferFormat.ContentType
{
    /// <summary>
    /// Element that can be dropped onto a DroptargetInput (AddSolution/RemoveSolution).
    /// </summary>
    public interface IDropable
    {
    }
}
