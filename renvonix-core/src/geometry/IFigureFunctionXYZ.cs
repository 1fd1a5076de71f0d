namespace com.renvonix.geometry
{
    /// <summary>
    /// Operation applied to a FigureXYZ that returns an untyped result.
    /// </summary>
    public interface IFigureFunctionXYZ
    {
        object execute(FigureXYZ figure);
    }
}
