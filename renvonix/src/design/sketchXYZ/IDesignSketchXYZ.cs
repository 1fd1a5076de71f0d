using com.renvonix.utils;
using com.renvonix.topology;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.design;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.design.sketchXYZ
{
    /// <summary>	
    /// FigureConversionTarget
    /// </summary>	
    public enum FigureConversionTarget
    {
        /// <summary>
        /// The values are explicit, so any code that casts this enum to or from int relies on 0
        /// meaning a normal figure. NormalFigureTarget is also the value of
        /// default(FigureConversionTarget).
        /// </summary>
        NormalFigureTarget = 0,
        /// <summary>
        /// Changing this value changes what an int of 1 maps to wherever the enum is cast.
        /// </summary>
        ConstructionFigureTarget = 1
    }

    /// <summary>	
    /// IDesignSketchXYZ
    /// </summary>	
    public interface IDesignSketchXYZ : IDesignComponent, IDesignDeletable, IRemoteNameProducer, ILoftable
    {
        /// <summary>	
        /// Gets all the proxies
        /// </summary>	
        Sequence AllProxies{
            // Like the other collections here, this is an untyped jgl Sequence.
            get;
        }

        /// <summary>
        /// The sketch-xyz to sketch-uv wrapper
        /// </summary>
        ISketchXYZ SketchXYZ
        {
            get;
        }
      
        /// <summary>	
        /// Gets the parent operation
        /// </summary>	
        ITopologyOperation Operation
        {
            get;
        }
      
        /// <summary>	
        /// Gets the unique sketch XYZ ID for this sketch XYZ
        /// </summary>	
        int SketchID
        {
            // Documented as unique per sketch XYZ, so it can serve as a key for this sketch.
            get;
        }
      
        /// <summary>	
        /// Gets the define sketch operation.
        /// </summary>	
        IDefineSketchXYZOperation DefineSketchOperation
        {
            get;
        }
        
        /// <summary>	
        /// Debug dump method
        /// </summary>	
        void debugDump();
        
        /// <summary>	
        /// Returns the figure XYZ
        /// </summary>	
        FigureXYZ getFigureXYZ();

        /// <summary>	
        /// Returns the figure XYZ
        /// </summary>	
        FigureXYZ getFigureXYZ(bool updateSignature);
        
        /// <summary>	
        /// Populate the UV to XYZ primitive cache using a more accurate mapping policy
        /// </summary>	
        void updateDependencies(ITopologyOperation operation);
    }
    
    /// <summary>	
    /// IDimensionPrimitiveXYZ
    /// </summary>	
    public interface IDimensionPrimitiveXYZ : IPrimitiveXYZ, IPlanarFigureProducer, IDimensionProducer
    {
        /// <summary>	
        /// Gets the owning sketch
        /// </summary>	
        ISketchXYZ Sketch
        {
            get;
        }

        /// <summary>	
        /// Gets the dimension
        /// </summary>	
        IDimensionXYZ DimensionXYZ
        {
            get;
        }
    }

    /// <summary>	
    /// IFigurePrimitiveXYZ is the primitive for figures
    /// </summary>	
    public interface IFigurePrimitiveXYZ : IPrimitiveXYZ, IPlanarFigureProducer
    {
        /// <summary>	
        /// Gets the primary reference figure
        /// </summary>	
        IReferenceFigureXYZ PrimaryReferenceFigure
        {
            get;
        }

        /// <summary>	
        /// Gets the reference figures
        /// </summary>	
        Sequence ReferenceFigures
        {
            // An untyped Sequence. PrimaryReferenceFigure is exposed separately from this list.
            get;
        }

        /// <summary>	
        /// Gets the displayable reference points
        /// </summary>	
        Sequence getDisplayableReferencePoints();

        /// <summary>	
        /// Gets the source object of this primitive
        /// </summary>	
        object Source
        {
            // Typed as object, so callers must test the runtime type before using it.
            get;
        }

        /// <summary>	
        /// Gets the value which determines whether this primitive is helper
        /// </summary>	
        bool Helper
        {
            get;
        }

        /// <summary>	
        /// Find the nearest reference point for a point
        /// </summary>	
        IReferencePointXYZ findNearestReferencePoint(PointXYZ point);

        /// <summary>	
        /// Find the nearest reference axis for a point
        /// </summary>	
        IReferenceAxisXYZ findNearestReferenceAxis(PointXYZ targetPoint);

        /// <summary>	
        /// Returns the persistent id of this figure
        /// </summary>	
        int getID();

        /// <summary>	
        /// Returns a copy of this primitive with all the data transformed by the specified transform
        /// </summary>	
        IFigurePrimitiveXYZ getTransformedCopy(TransformXYZ transform);

        /// <summary>	
        /// Returns a reference point on this figure which is used to identify the location of the figure selection
        /// </summary>	
        IReferencePointXYZ getReferencePoint(PointXYZ point);
    }
}
