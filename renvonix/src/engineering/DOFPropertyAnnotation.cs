/*
 * Annotates a block primitive with a straight leader ending in a closed filled arrowhead and no
 * text, and reports which size property of that primitive is undefined. PropertyDetails picks a
 * localized message and an image name from the primitive's figure type, and for elliptical figures
 * also from Status. copyTransform rebuilds the annotation through the constructor, so a copy gets
 * its own leader. It then copies base state and the attachment point index onto it.
 */
using System;

using com.renvonix.executive.locale;
using com.objectspace.jgl;

using com.renvonix.geometry;

namespace com.renvonix.engineering
{
    public class DOFPropertyAnnotation : PropertyAnnotation
    {
        private const string DIM_TEXT = "?";
        private const double LINE_LENGTH = 15.0;
        private const double EXT_LENGTH = 10.0;
        private const double DIM_DISTANCE = 6.0;
        private const double ARROW_HEAD_LENGTH = 2.5;
        private const double LEADER_GAP = 2.0;
        private const double EXT_GAP = 1.0;
        private const double CIRCLE_RADIUS = 7.0;
        private const double CIRCLE_ARROW_HEAD_LENGTH = 3.5;
        private const double CIRCLE_DIM_DISTANCE = 3.0;
        private const double CIRCLE_EXT_LENGTH = 7.0;
        private const double ARC_RADIUS = 10.0;
        private const double MAJOR_RADIUS = 10.0;
        private const double MINOR_RADIUS = 5.0;
        private const double ELLIPSE_MAJOR_DIM_DIST = 8.0;
        private const double ELLIPSE_MINOR_DIM_DIST = 14.0;
        private const double ELLIPSE_MAJOR_EXT_LENGTH = 11.0;
        private const double ELLIPSE_MINOR_EXT_LENGTH = 16.0;
        /// <summary>
        /// Primitive whose figure type drives PropertyDetails; copies made by copyTransform refer
        /// to the same primitive rather than a duplicate.
        /// </summary>
        private IBlockPrimitive primitive;
        private CompositeFigureUV annotationFigure;

        /// <summary>
        /// Sets the closed filled style on the arrowhead taken from the options before the single
        /// leader is built from it, then marks the annotation as having a straight, unbent leader.
        /// </summary>
        public DOFPropertyAnnotation(IBlockPrimitive primitive, int propertyType, AnnotationOptions annotationOptions,
            EntityHeaderProperties headerProperties) : base(propertyType, annotationOptions, headerProperties)
        {
            this.primitive = primitive;
            ArrowHead arrowHead = annotationOptions.annotationArrowHead;
            arrowHead.ArrowStyle = ArrowHead.CLOSED_FILLED;
            addLeader(new Leader(arrowHead));
            HasLeader = true;
            BentLeader = false;
        }

     	/// <summary>
     	/// Only the header properties are duplicated, through copy(); the primitive, property type
     	/// and options are passed as they are. superCopy then transfers base-class state, and the
     	/// attachment point index is copied last.
     	/// </summary>
     	public override Annotation copyTransform(Sequence roots, PointXYZ shoulder) {
    		DOFPropertyAnnotation copy = new DOFPropertyAnnotation(primitive, PropertyType, getAnnotationOptions(), HeaderProperties.copy());
            superCopy(copy);
            copy.setAttachmentPointIndex(getAttachmentPointIndex());
    	    return copy;
    	}

     	public virtual IBlockPrimitive Primitive
        {
            get
            {
                return primitive;
            }
        }

        public override Pair PropertyDetails
        {
            get
            {
                string detailsText = null;
                string detailsImageName = null;

                // determine the details text for the property type
                FigureUV figure = primitive.Figure;
                // The first matching type wins: a line reports length and an arc reports radius,
                // while a circle reports its diameter text but the same radius image name as an
                // arc.
                if (figure is LineUV)
                {
                    detailsText = LString.getLocalizedString("LENGTH_UNDEFINED");
                    detailsImageName = "LENGTH_NOT_DEFINED_IMAGE";
                }
                else if (figure is CircleUV)
                {
                    detailsText = LString.getLocalizedString("DIAMETER_UNDEFINED");
                    detailsImageName = "RADIUS_NOT_DEFINED_IMAGE";
                }
                else if (figure is CircularArcUV)
                {
                    detailsText = LString.getLocalizedString("RADIUS_UNDEFINED");
                    detailsImageName = "RADIUS_NOT_DEFINED_IMAGE";
                }
                else if (figure is EllipticalFigureUV)
                {
                    // Only MAJOR_RADIUS_STATUS selects the major-radius text and image; any other
                    // Status value selects the minor-radius pair.
                    detailsText = (Status == DegreeOfFreedomProvider.MAJOR_RADIUS_STATUS) ? LString.getLocalizedString("MAJOR_RADIUS_UNDEFINED") :
                        LString.getLocalizedString("MINOR_RADIUS_UNDEFINED");
                    detailsImageName = (Status == DegreeOfFreedomProvider.MAJOR_RADIUS_STATUS) ? "MAJOR_RADIUS_NOT_DEFINED_IMAGE" :
                        "MINOR_RADIUS_NOT_DEFINED_IMAGE";
                }

                // A figure of any other type leaves both values null, and the property then
                // returns null rather than a Pair holding nulls.
                if (detailsText == null)
                {
                    return null;
                }
                return new Pair(detailsText, detailsImageName);
            }
        }

        public override string ToString()
        {
            return LString.getLocalizedString("DOF_PROPERTY_ANNOTATION");
        }
	    
        /// <summary>
        /// Returns a new empty sequence on each call, in line with TextObjectsAlwaysEmpty answering
        /// true.
        /// </summary>
        protected internal override Sequence createTextObjects()
        {
            return new com.objectspace.jgl.Array();
        }
	
         public override bool TextObjectsAlwaysEmpty
         {
            get { return true; }
        }

        protected internal override FigureUV AnnotationFigure
        {
            get { return annotationFigure; }
        }

        protected internal override bool updateLeaderWithAnchorPt()
        {
            return false;
        }
    }
}
