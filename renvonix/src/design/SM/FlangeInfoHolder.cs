using System;
using com.renvonix.executive;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.design.SM;
using com.renvonix.topology;


using Array = com.objectspace.jgl.Array;

namespace com.renvonix.design.SM
{
	/// <summary>
	/// Per-flange bend settings plus a tree of flanges attached to it. Angle is held in radians;
	/// the sign from reverseBend is applied only by getSignedAngle.
	/// </summary>
	public class FlangeInfoHolder
	{
        public FlangeInfoHolder()
        {
        }

        /// <summary>
        /// Stores the values as given; overrideRadius stays false, so a radius passed here does not
        /// count as an override until setRadius is called.
        /// </summary>
        public FlangeInfoHolder(PointXYZ startPoint, double radius, double angle, double legLength, int alignment, int lengthType, bool bendOnly, bool reverseBend)
        {
            this.startPoint = startPoint;
            this.radius = radius;
            this.angle = angle;
            this.legLength = legLength;
            this.alignment = alignment;
            this.lengthType = lengthType;
            this.bendOnly = bendOnly;
            this.reverseBend = reverseBend;
        }

        public void setName(String name)
        {
            this.name = name;
        }

        public void setEdge(IEdge edge)
        {
            this.edge = edge;
        }

        public PointXYZ getStart()
        {
            return startPoint;
        }

        public String getName()
        {
            return name;
        }

        public IEdge getEdge()
        {
            return edge;
        }

        public AngleUV getAngle()
        {
            return AngleUV.fromRadians(angle);
        }

        /// <summary>
        /// Negates the angle when reverseBend is set, e.g. 1.5708 becomes -1.5708 radians; getAngle
        /// always returns the unsigned value.
        /// </summary>
        public AngleUV getSignedAngle()
        {
            return AngleUV.fromRadians(reverseBend ? -angle : angle);
        }

        public double getLength()
        {
            return legLength;
        }

        public int getLengthType()
        {
            return lengthType;
        }

        public int getAlignment()
        {
            return alignment;
        }

        public bool getBendOnly()
        {
            return bendOnly;
        }

        public bool getReverseBend()
        {
            return reverseBend;
        }

        public double getRadius()
        {
            return radius;
        }

        public bool getOverrideRadius()
        {
            return overrideRadius;
        }

        public bool isEditable()
        {
            return isEditableField;
        }

        /// <summary>
        /// Setting a radius through this method marks it as overridden; cancelOverride clears the
        /// flag but leaves the stored radius in place.
        /// </summary>
        public void setRadius(double radius)
        {
            this.radius = radius;
            this.overrideRadius = true;
        }

        public void cancelOverride()
        {
            overrideRadius = false;
        }

        public void setLength(double length)
        {
            this.legLength = length;
        }

        public void setLengthType(int lengthType)
        {
            this.lengthType = lengthType;
        }

        public void setAlignment(int alignment)
        {
            this.alignment = alignment;
        }

        public void setBendOnly(bool value)
        {
            this.bendOnly = value;
        }

        public void setIsEditable(bool value)
        {
            this.isEditableField = value;
        }

        /// <summary>
        /// Arc length of the bend's neutral line: (k*t + r) * angle. With k = 0.44, t = 2, r = 3
        /// and a 90 degree bend (1.5708 rad) this gives (0.88 + 3) * 1.5708 = 6.095.
        /// </summary>
        public double calculateUnfoldLenth(double kFactor, double thickness)
        {
            double unfoldLength = 0;

            // The unsigned angle is used, so a reversed bend unfolds to the same length.
            unfoldLength = (kFactor * thickness + getRadius()) * getAngle().Radians;

            return unfoldLength;
        }

        /// <summary>
        /// Inverse of calculateUnfoldLenth: k = (L / angle - r) / t. A zero angle or zero thickness
        /// makes the division yield infinity or NaN rather than throwing.
        /// </summary>
        public double calculateKFactor(double unfoldLength, double thickness)
        {
            double kFactor = 0;

            kFactor = ((unfoldLength / getAngle().Radians) - getRadius()) / thickness;

            return kFactor;
        }

        /// <summary>
        /// This method calculates the offset (whether the length reported by the flange to the user is inner, outter, etc)
        /// from the 'inner dimension'.
        /// </summary>
        /// <param name="thickness">Thickness of the material</param>
        /// <remarks>The alignment value uses a "backwards" (w.r.t. Renvonix) convention - the equations use a reversed convention:<ul>
        /// <li> 0 = inner/fixed leg</li>
        /// <li> 1 = middle</li>
        /// <li> 2 = Outer Setback, not currently implemented in Renvonix</li>
        /// <li> 3 = outer</li></ul>
        /// </remarks>
        public double computeBendOffset(double thickness)
        {
            // Any alignment other than 0, 1 or 3 (including 2) falls through and returns 0.
            double offsetFromInner = 0.0;
            // Reads the fields directly rather than the getters, so the raw unsigned radian angle
            // is used.
            double angle = this.angle;
            double radius = this.radius;

            if (alignment == 0)
            {
                //From the bend spreadsheet:
                //double newLegLength = legLength - (innerRadius + mt) * tan(bendAngle/2.0);
                // correspond to new leg length, with LLT option set to 'Inside'

                //where mt = material thickness

                // Start with inside leg and compute length
                double inverseTangent = Math.Tan(Math.PI - angle);
                // For a 90 degree bend tan(angle/2) = 1, so with r = 3 and t = 2 the offset is (3
                // + 2) * 1 = 5.
                double tanHalf = Math.Tan(angle / 2.0);
                offsetFromInner = (radius + thickness) * tanHalf;
            }
            else if (alignment == 3)
            {
                //From the bend spreadsheet:
                //double newLegLength = legLength - (innerRadius + mt) * tan(bendAngle/2.0) + mt *(innerRadius+mt)/(-mt*cos(bendAngle)*sin(bendAngle/2.0)+mt*cos(bendAngle/2.0)*sin(bendAngle)+(innerRadius+mt) * sin(bendAngle/2.0))
                // correspond to new leg length, with LLT option set to 'Outside'

                //where mt = material thickness

                // Start with inside leg and compute length
                double inverseTangent = Math.Tan(Math.PI - angle);
                // The subtracted term is t / tan(pi - angle). At exactly 90 degrees the tangent is
                // very large, so the term is close to zero and the result is about (r + t) *
                // tan(angle/2).
                double tanHalf = Math.Tan(angle / 2.0);
                offsetFromInner = (radius + thickness) * tanHalf - (thickness / inverseTangent);
            }
            else if (alignment == 1)
            {
                //From the bend spreadsheet:
                //double newLegLength = legLength - innerRadius * tan(bendAngle/2.0)
                // correspond to new leg length, with LLT option set to 'Neutral'
                double tanHalf = Math.Tan(angle / 2.0);

                // Start with inside leg and compute length
                offsetFromInner = radius * tanHalf;
            }

            // Outside the handled alignments the offset stays 0, which treats the length as
            // already measured from the inner dimension.
            return offsetFromInner;
        }

        /// <summary>
        /// Converts the stored leg length into the length measured past the bend. The value is
        /// interpreted by lengthType: 1 subtracts (r + t) * tan(angle/2), 0 subtracts r *
        /// tan(angle/2), and any other value is returned unchanged.
        /// </summary>
        public double computeEffectiveLength(double thickness)
        {
            double effectiveLength = 0.0;
            double lengthHolder = getLength();

            // -1 is sent in with "Closed Corners" in the GUI
            if (lengthHolder <= 0.0)
            {
                // A zero or negative length, including the -1 sentinel, always yields 0 and skips
                // the bend arithmetic.
                return 0.0;
            }

            double angle = getAngle().Radians;
            double radius = getRadius();

            if (lengthType == 1)
            {
                double tanHalf = Math.Tan(angle / 2.0);

                // Example: length 20, r = 3, t = 2, 90 degrees gives 20 - 5 = 15. The result can
                // go negative when the leg is shorter than the setback.
                effectiveLength = (lengthHolder - (radius + thickness) * tanHalf);
            }
            else if (lengthType == 0)
            {
                double tanHalf = Math.Tan(angle / 2.0);

                // Old Length, for conversion makes a difference
                effectiveLength = lengthHolder - radius * tanHalf;
            }
            else
            {
                effectiveLength = lengthHolder;
            }

            return effectiveLength;
        }

        /// <summary>
        /// The list is created lazily on the first attach, so a flange with no children keeps a
        /// null list. Duplicates are not checked, and the same flange added twice appears twice.
        /// </summary>
        public void attachFlange(FlangeInfoHolder flange)
        {
            if (attachedFlanges == null)
            {
                attachedFlanges = new Array();
            }
            attachedFlanges.add(flange);
        }

        /**
         * Returns the flange features attached to this flange.
         * 
         * @param recursive if true attached are analyzed to get all the attached
         *                  flanges recursively.
         * 
         * @return the flanges attached a list. Null if there are none.
         */
        public Sequence getAttachedFlanges(bool recursive)
        {
            // Null, not an empty sequence, when nothing was ever attached; callers must check for
            // this.
            if (attachedFlanges == null)
                return null;

            // The non-recursive result is a clone of the list, so changing it does not alter this
            // flange's own list.
            if (recursive == false)
                return (Sequence)attachedFlanges.Clone();
            
            // Depth-first pre-order: each child is followed immediately by its own descendants. A
            // cycle in the attachment graph would recurse without end.
            Sequence masterFlangeList = new Array();
            ForwardIterator flangeIterator = attachedFlanges.start();
            
            while (flangeIterator.atEnd() == false)
            {
                FlangeInfoHolder attachedFlange = (FlangeInfoHolder)flangeIterator.nextElement();

                masterFlangeList.add(attachedFlange);

                Sequence childFlangeList = attachedFlange.getAttachedFlanges(true);

                if (childFlangeList != null)
                {
                    Copying.copy(childFlangeList, masterFlangeList);
                }
            }
            return masterFlangeList;
        }

        // Flange information
        private String name;
        private IEdge edge;
        private PointXYZ startPoint;
        private double angle;
        private double radius;
        private double legLength;
        private int alignment;
        private int lengthType;
        private bool bendOnly;
        private bool reverseBend;
        private bool overrideRadius;
        private bool isEditableField = true;

        // tree child
        private Sequence attachedFlanges = null;
	}
}
