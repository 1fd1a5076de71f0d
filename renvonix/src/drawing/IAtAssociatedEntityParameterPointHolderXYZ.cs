/*
 * Associated point holder in sheet UV coordinates. It gives a point for a leader through a
 * view-to-sheet transform, and the center point and figure of its target entity for a given
 * drafting component.
 */
namespace com.renvonix.drawing
{
    public interface IAtAssociatedEntityParameterPointHolderXYZ : com.renvonix.geometry.IAssociatedPointHolderXYZ
    {
        /// <summary>
        /// The caller passes the view-to-sheet transform rather than the holder keeping one.
        /// </summary>
        com.renvonix.geometry.PointUV getAssociatedPoint(com.renvonix.engineering.Leader leader, com.renvonix.geometry.TransformUV viewToSheetTransform);
        com.renvonix.geometry.PointUV getAssociativeEntityCenterPt(com.renvonix.drawing.IDraftingComponent draftingComponent);
        com.renvonix.geometry.FigureUV getAssociatedFigure(com.renvonix.drawing.IDraftingComponent draftingComponent);
        com.renvonix.net.IRemote TargetEntity { get; }
    }
}
