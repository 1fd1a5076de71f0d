/*
 * A text note that also carries an IParameter. It reports no property details and no annotation
 * figure. copyTransform builds a new note holding the same parameter object, copies base state
 * through superCopy and keeps the attachment point index.
 */
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.utils;
using jgl = com.objectspace.jgl;

namespace com.renvonix.engineering
{
    public class GenericCalloutAnnotation : TextNote
    {
        private IParameter parameter;
        public GenericCalloutAnnotation(AnnotationOptions annotationOptions, EntityHeaderProperties headerProperties, IParameter parameter) : base(annotationOptions, headerProperties)
        {
            this.parameter = parameter;
        }

        public IParameter Parameter
        {
            get { return parameter; }
            set { parameter = value; }
        }

        public override jgl.Pair PropertyDetails
        {
            get
            {
                // Returning null means this note exposes no property-details pair.
                return null;
            }
        }

        protected internal override FigureUV AnnotationFigure
        {
            get
            {
                return null;

            }
        }

        private CompositeFigureUV box(double length)
        {
            CompositeFigureUV frame = new CompositeFigureUV();
            frame.addFigure(new RectangleUV(new PointUV( -1, 1), length, -10, AngleUV.ZERO));
            return frame;
        }

        public override Annotation copyTransform(jgl.Sequence roots, PointXYZ shoulder)
        {
            // The parameter reference is passed as is, so the original and the copy refer to the
            // same IParameter.
            GenericCalloutAnnotation newTextNote = new GenericCalloutAnnotation(this.getAnnotationOptions(), HeaderProperties.copy(), this.parameter);
            this.superCopy(newTextNote);
            newTextNote.setAttachmentPointIndex(getAttachmentPointIndex());
            return newTextNote;
        }
    }
}
