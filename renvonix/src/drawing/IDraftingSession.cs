/*
 * Block definition session for one drafting component on a sheet, tied back to its drawing
 * session. It declares calls to add, move and remove block dimensions and to drop outdated
 * topology references.
 */
#region

using com.renvonix.utils;
using com.renvonix.design;
using com.objectspace.jgl;
using com.renvonix.geometry;
using com.renvonix.net.collaboration;
using com.renvonix.admin;
using com.renvonix.engineering;
using com.renvonix.repository;

#endregion



namespace com.renvonix.drawing
{
    public interface IDraftingSession :
        IBlockDefinitionSession,
        IReplicatedMethods
    {
        bool MarkupOnly { get; }
        IDraftingComponent ActiveDraftingComponent { get; }
        IDrawingSession DrawingSession { get; }
        IDrawingSheet Sheet { get; }
        PlaneXYZ ViewPlane { get; }
        /// <summary>
        /// Returns the new IBlockDimension. The parameter is an untyped object and the old
        /// dimension a UV dimension.
        /// </summary>
        IBlockDimension addDimension(PlaneXYZ sourceViewPlane, object parameter, DimensionUV oldDimension);
        void addDimension(IBlockDimension shiftingDimension);
        /// <summary>
        /// Unlike the add and remove calls, also receives a second IDraftingSession named
        /// sourceSession.
        /// </summary>
        void moveDimension(IBlockDimension shiftingDimension, IDraftingSession sourceSession);
        void removeDimension(IBlockDimension blockDimension);
        /// <summary>
        /// The second remove overload adds an isMoving flag.
        /// </summary>
        void removeDimension(IBlockDimension selectedDimension, bool isMoving);
        /// <summary>
        /// The flag says whether associated dimensions are removed too.
        /// </summary>
        void removeOutdatedTopologyReferences(bool removeAssociatedDimensions);
    }
}
