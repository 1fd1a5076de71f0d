namespace com.renvonix.geometry
{
    /// <summary>
    /// Operation applied to a FigureUV that returns an untyped result.
    /// </summary>
    public interface IFigureFunctionUV
    {
        object execute(FigureUV figure);
    }
}
