/*
 * Represents a rectangular grid of translated copies of one source figure, storing only the grid
 * parameters and building the copies when they are first needed. ArrayedFigure expands the
 * parameters into a CompositeFigureUV, and the transform, copy, centroid, offset, degeneracy,
 * primitive and mesh members forward to that expansion. modifyArray, the SourceFigure setter and
 * resetCachedData discard the expansion, so the next access rebuilds it from the current
 * parameters.
 */
using System;

namespace com.renvonix.geometry
{
    public sealed class ArrayFigureUV:ComplexFigureUV
    {
        private AngleUV patternAngle;
        private int uNumber;
        private int vNumber;
        private double uSpacing;
        private double vSpacing;
        private FigureUV sourceFigure;
        private PointUV patternOrigin;
        private PointUV sourceOrigin;

        /// <summary>
        /// Not serialized, so after deserialization it is null and ArrayedFigure rebuilds it on
        /// first use.
        /// </summary>
        [NonSerialized]
        private CompositeFigureUV arrayedFigure;

        public ArrayFigureUV(FigureUV sourceFigure, PointUV sourceOrigin, PointUV patternOrigin, double uSpacing, double vSpacing, int uNumber, int vNumber, AngleUV patternAngle)
        {
            modifyArray(sourceFigure, sourceOrigin, patternOrigin, uSpacing, vSpacing, uNumber, vNumber, patternAngle);
        }

        public override void applyTransform(TransformUV transform)
        {
            // The transform is applied to the built grid, which is kept in the cache; only the
            // base cached data is cleared.
            base.resetCachedData();
            // Only the built grid changes, so a later modifyArray, SourceFigure set or
            // resetCachedData rebuilds the copies from the stored parameters without this
            // transform.
            ArrayedFigure.applyTransform(transform);
        }

        public override FigureUV copy()
        {
            // The result is a copy of the expanded composite, not an ArrayFigureUV, so it holds
            // the individual copies and no longer carries the grid parameters.
            return this.ArrayedFigure.copy();
        }

        public override Object Clone()
        {
            return this.copy();
        }

        public override double getLength()
        {
            // Computed from the counts and the source length without building the grid; a 3 by 2
            // array of a figure of length 4 gives 24.
            return uNumber * vNumber * sourceFigure.getLength();
        }

        public FigureUV ArrayedFigure
        {
            get
            {
                if (arrayedFigure == null)
                {
                    arrayedFigure = new CompositeFigureUV();
                    // Rows step along the direction 90 degrees counterclockwise from the column
                    // direction.
                    AngleUV patternAngleNew = patternAngle.add(AngleUV.HALF_PI);
                    FigureUV lineNew;
                    // Column step is uSpacing along patternAngle and row step is vSpacing along
                    // the perpendicular; for patternAngle 0, uSpacing 10 and vSpacing 5 these are
                    // (10, 0) and about (0, 5).
                    double patternAngleCos = patternAngle.Cosine * uSpacing;
                    double patternAngleSin = patternAngle.Sine * uSpacing;
                    double patternAngleCosNew = patternAngleNew.Cosine * vSpacing;
                    double patternAngleSinNew = patternAngleNew.Sine * vSpacing;
                    TransformUV newTransform;
                    // The first copy is moved so that the source origin lands on the pattern
                    // origin.
                    double uNew = patternOrigin.u - sourceOrigin.u;
                    double vNew = patternOrigin.v - sourceOrigin.v;
                    // Zero or negative counts skip the loops and leave the composite empty.
                    for (int j = 0; j < vNumber; j++)
                    {
                        for (int i = 0; i < uNumber; i++)
                        {
                            // Pure translation: copies keep the source orientation even when
                            // patternAngle is not zero.
                            newTransform = new TransformUV(1, 0, 0, 1, uNew, vNew);
                            lineNew = sourceFigure.copy();
                            lineNew.applyTransform(newTransform);
                            arrayedFigure.addFigure(lineNew);

                            uNew = uNew + patternAngleCos;
                            vNew = vNew + patternAngleSin;
                        }

                        // Each row start is recomputed from the pattern origin plus (j + 1) row
                        // steps rather than continuing from the last column; with the example
                        // steps row 1 starts at offset (0, 5).
                        uNew = patternOrigin.u - sourceOrigin.u + patternAngleCosNew * (j + 1);
                        vNew = patternOrigin.v - sourceOrigin.v + patternAngleSinNew * (j + 1);
                    }
                }
                return arrayedFigure;
            }
        }

        public override PointUV Centroid
        {
            get { return ArrayedFigure.Centroid; }
        }

        public override FigureUV getOffsetFigure(double distance, Boolean isOutside)
        {
            return ArrayedFigure.getOffsetFigure(distance, isOutside);
        }

        public FigureUV SourceFigure
        {
            get { return sourceFigure; }
            set
            {
                sourceFigure = value;
                resetCachedData();
            }
        }

        public override bool Degenerate
        {
            get { return ArrayedFigure.Degenerate; }

        }

        public void modifyArray(FigureUV sourceFigure, PointUV sourceOrigin, PointUV patternOrigin, double uSpacing, double vSpacing, int uNumber, int vNumber, AngleUV patternAngle)
        {
            this.uSpacing = uSpacing;
            this.vSpacing = vSpacing;
            this.uNumber = uNumber;
            this.vNumber = vNumber;
            this.patternAngle = patternAngle;
            this.sourceOrigin = sourceOrigin;
            this.patternOrigin = patternOrigin;
            this.sourceFigure = sourceFigure;
            resetCachedData();
        }

        public override void processPrimitives(IFigureFunctionUV function)
        {
            ArrayedFigure.processPrimitives(function);
        }

        public override void resetCachedData()
        {
            base.resetCachedData();
            // Clearing the field makes ArrayedFigure rebuild the grid on its next access.
            arrayedFigure = null;
        }

        public override void generateMeshData()
        {
            setMeshData(ArrayedFigure.VertexData.get(), ArrayedFigure.FaceData.get());
        }
    }
}
