/*
 * Named drafting component. It holds annotation and redline holders, a block definition, scale
 * values and a sheet. It reports UV extents, with or without reference points, and a separate
 * tight extent.
 */
#region

using System.Collections.Generic;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.engineering;
using com.renvonix.geometry;

#endregion



namespace com.renvonix.drawing
{
    public interface IDraftingComponent : IRemoteNameProducer
    {
        Sequence AnnotationHolders { get; }
        IAnnotationHolder getAnnotationHolder(Annotation annotation);
        IBlockDefinition BlockDefinition { get; }
        /// <summary>
        /// The scale, its numerator and denominator, and a design-unit adjusted scale are separate
        /// read-only doubles.
        /// </summary>
        double DesignUnitAdjustedScale { get; }
        ExtentUV getExtents();
        ExtentUV getExtents(bool includeReferencePoints);
        /// <summary>
        /// Returns a jgl HashSet, not a generic collection.
        /// </summary>
        HashSet getViewDefiningPrimitives();
        Sequence RedlineHolders { get; }
        double Scale { get; }
        double ScaleDenominator { get; }
        double ScaleNumerator { get; }
        IDrawingSheet Sheet { get; }
        ExtentUV TightExtents { get; }
        bool hasBrokenOutSectionAnnotations();
        /// <summary>
        /// Returns a generic List, while the other holder collections are jgl Sequences; a separate
        /// bool call asks whether any such annotations exist.
        /// </summary>
        List<IAnnotationHolder> getBrokenOutSectionAnnotationHolders();
    }
}
