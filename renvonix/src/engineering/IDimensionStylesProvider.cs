/*
 * Exposes an ordered map of dimension styles, the next style id, the set of used ids, and the
 * default style with its id.
 */
namespace com.renvonix.engineering
{
  public interface IDimensionStylesProvider
  {
    com.objectspace.jgl.OrderedMap DimStyles { get; }
    int NextDimStyleId { get; }
    com.objectspace.jgl.HashSet IdsOfUsedDimStyles { get; }
    com.renvonix.engineering.DimensionStyle DefaultDimStyle { get; }
    int DefaultDimStyleId { get; }
  }
}
