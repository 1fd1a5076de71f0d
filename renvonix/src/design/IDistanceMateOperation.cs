
/*
 * Extends IMateOperation with three read-only boolean flags for a distance mate.
 */
namespace com.renvonix.design
{
    public interface IDistanceMateOperation : IMateOperation
    {
        bool Aligned { get; }
       
        bool Oriented { get; }

        bool CreatedBeforeV11 { get; }
    }
}
