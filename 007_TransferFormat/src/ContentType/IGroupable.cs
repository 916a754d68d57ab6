/*
 * Contract for named items that carry a settable evaluated flag.
 */
namespace TransferFormat.ContentType
{
    public interface IGroupable
    {
        string Name { get; }

        bool IsEvaluated { get; set; }
    }
}
