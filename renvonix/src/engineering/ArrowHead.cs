/*
 * Builds the line geometry for arrow heads and other end symbols on dimension lines, either in a
 * 2D UV plane or mapped into 3D. Each style code picks an outline drawn in unit coordinates, with
 * the tip at toPoint and the shape reaching up to one unit along +u and about half a unit either
 * side in v. That outline is then scaled about the tip by length and width times a caller scale,
 * and rotated about the tip by the line's angle. getFillFigure adds hatch strokes inside filled
 * styles using the same transform, so the strokes line up with the outline. The 3D getFigure maps
 * both points into a plane, calls the 2D version and maps the strokes back.
 */
using System;


using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	[Serializable()] 
	public class ArrowHead : ICloneable
    {
		/// <summary>
		/// Style codes kept in style; each selects a case in the 2D getFigure, and the filled ones
		/// also select a case in getFillFigure. A code with no case of its own, such as NONE or any
		/// unknown value, falls to the default single unit line.
		/// </summary>
		public const int CLOSED_BLANK = 0;
		public const int CLOSED = 1;
		public const int OBLIQUE = 2;
		public const int OPEN = 3;
		public const int ORIGIN_INDICATOR = 4;
		public const int ORIGIN_INDICATOR_2 = 5;
		public const int DOT_BLANK = 6;
		public const int BOX = 7;
		public const int DATUM_TRIANGLE = 8;
		public const int UPPER_TRIANGLE_BLANK = 9;
		public const int LOWER_TRIANGLE_BLANK = 10;
		public const int NONE = 12;
        public const int CLOSED_FILLED = 13;
        public const int DOT = 14;
        public const int BOX_FILLED = 15;
        public const int DATUM_TRIANGLE_FILLED = 16;
        public const int UPPER_TRIANGLE_FILLED = 17;
        public const int LOWER_TRIANGLE_FILLED = 18;
        public const int ARC_END_TRIANGLE_FILLED = 19;
        public const int PLUS = 20;
        public const int CROSS = 21;
        public const int DOUBLE_TRIANGLE_BLANK = 22;
        public const int DOUBLE_TRIANGLE_FILLED = 23;

        /// <summary>
        /// Multiplied by the caller's scale to get the drawn size along the line; width is the
        /// factor across the line and is used only for non-isotropic styles and the arc ratio.
        /// </summary>
        private double arrowHeadLength;
		private double width;
		private int style;

		//----------------------------  constructors  ----------------------------

		public ArrowHead (double length, double width, int style) 
		{
			// Values are stored as given, with no range check.
			arrowHeadLength = length;
			this.width = width;
			this.style = style;
		}

		//-------------------------  instance methods  ---------------------------

		public virtual int ArrowStyle {
            get {
                return style;
            }
            set {
                style = value;
            }
        }

		/// <summary>
		/// All three fields are value types, so the clone shares no state with this instance.
		/// </summary>
		public virtual object Clone() {
			return new ArrowHead(arrowHeadLength, width, style);
		}

		/// <summary>
		/// A null or non-ArrowHead argument fails the is test and gives false, so isEqualTo never
		/// receives null from here.
		/// </summary>
		public override bool Equals(object obj) {
			if (!(obj is ArrowHead))
				return false;

			ArrowHead target = (ArrowHead) obj;
			return isEqualTo(target);
		}

		public virtual double Length {
            get {
                return arrowHeadLength;
            }
            set {
                arrowHeadLength = value;
            }
        }

		/// <summary>
		/// Isotropic styles are scaled by length alone on both axes, which keeps circles round and
		/// boxes square. Other styles scale u by length and v by width. For example, with length 3,
		/// width 1 and scale 2, an isotropic style scales both axes by 6, while any other style
		/// scales u by 6 and v by 2.
		/// </summary>
		public virtual bool IsIsotropic {
            get {
                switch (style) {
                    case ORIGIN_INDICATOR:
                    case ORIGIN_INDICATOR_2:
                    case DOT_BLANK:
                    case BOX:
                    case DOT:
                    case BOX_FILLED:
                    case PLUS:
                    case CROSS:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Fraction of the head's length that the symbol reaches back from the tip along the line.
        /// Centred symbols only reach half a unit, and the default 1.0 matches outlines ending at
        /// u+1. For the arc style, length 4 and width 2 give 1 - 0.5*2/4 = 0.75, which is the u of
        /// the arc's deepest point in getFigure.
        /// </summary>
        public virtual double EndpointOffsetLengthRatio {
            get {
                switch (style) {
                    case OBLIQUE:
                    case ORIGIN_INDICATOR:
                    case ORIGIN_INDICATOR_2:
                    case DOT_BLANK:
                    case BOX:
                    case DOT:
                    case BOX_FILLED:
                        return 0.5;
                    case ARC_END_TRIANGLE_FILLED:
                        return 1.0 - 0.5 * width / arrowHeadLength;
                    default:
                        return 1.0;
                }
            }
        }

        public virtual double Width {
            get {
                return width;
            }
            set {
                width = value;
            }
        }

		/// <summary>
		/// Exactly the styles that have a hatch case in getFillFigure; for every other style
		/// getFillFigure returns an empty composite.
		/// </summary>
		public virtual bool Filled {
            get {
                return (style == CLOSED_FILLED || 
                        style == DOT           || 
                        style == DATUM_TRIANGLE_FILLED || 
                        style == UPPER_TRIANGLE_FILLED || 
                        style == LOWER_TRIANGLE_FILLED || 
                        style == BOX_FILLED || 
                        style == ARC_END_TRIANGLE_FILLED || 
                        style == DOUBLE_TRIANGLE_FILLED);
            }
        }

		public virtual FigureXYZ getFigure(PointXYZ toPoint, PointXYZ fromPoint, double fontHeight) {

			// normal1 is the tip as a position vector. Zero vectors are swapped for fixed axes so
			// that the cross product below has non-zero inputs.
			VectorXYZ direction = new VectorXYZ(toPoint, fromPoint);
			VectorXYZ normal1 = toPoint.asVector();
			if (normal1.Equals(new VectorXYZ(0.0, 0.0, 0.0)))
				normal1 = new VectorXYZ(1.0, 0.0, 0.0);
			if (direction.Equals(new VectorXYZ(0.0, 0.0, 0.0)))
				direction = new VectorXYZ(0.0, 0.0, 1.0);


			// normal2 is perpendicular to direction, so when it is non-zero the line between the
			// two points lies in the plane built below. If the two inputs are parallel, the plane
			// falls back to the Z normal.
			VectorXYZ normal2 = normal1.crossProduct(direction);
			if (normal2.Equals(new VectorXYZ(0.0, 0.0, 0.0)))
				normal2 = VectorXYZ.UNIT_NORMAL_Z;


			PlaneXYZ plane = new PlaneXYZ(toPoint, normal2);

			// Get the XY figure
			PointUV toPtUV = plane.mapXYZtoUV(toPoint);
			// fontHeight is passed through as the 2D scale factor.
			PointUV fromPtUV = plane.mapXYZtoUV(fromPoint);
			FigureUV uvFigure = getFigure(toPtUV, fromPtUV, fontHeight);
			

			// Map the result back into X,Y,Z
			float[] fArr = uvFigure.VertexData.get();
			// No vertices means no strokes, so an empty composite is returned rather than reading
			// the face data.
			if ((fArr == null) || (fArr.Length == 0))
				return new CompositeFigureXYZ();

			CompositeFigureXYZ compFig = new CompositeFigureXYZ();

			// Vertex data is read in triples. The first two values become u and v, and the loop's
			// own increment skips the third. Nine floats give three points in an array of four
			// slots.
			PointXYZ[] points = new PointXYZ[fArr.Length / 3 + 1];
			int cnt = 0;
			for (int i=0; i<fArr.Length; i++) {
				points[cnt++] = plane.mapUVtoXYZ(new PointUV(fArr[i++], fArr[i++]));
			}

			// Each face record is a vertex count followed by that many vertex indices, one record
			// per stroke; the vertices of a record are joined by line segments, so separate
			// strokes stay apart as in the 2D figure.
			int[] faces = uvFigure.FaceData.get();
			for (int f = 0; faces[f] > 0; f += faces[f] + 1) {
				for (int j = f + 2; j <= f + faces[f]; j++)
					compFig.addFigure(new LineXYZ(points[faces[j-1]], points[faces[j]]));
			}

			return compFig;
		}

		public virtual FigureUV getFigure(PointUV toPoint, PointUV fromPoint, double scale) {
			// Derives the rotation from findAngle between the two points and delegates to the
			// angle overload.
			return getFigure(toPoint, toPoint.findAngle(fromPoint), scale);
		}

		public virtual FigureUV getFigure(PointUV toPoint, AngleUV angle, double scale) {
			
			FigureUV figure;
			// Used only by PLUS and CROSS: a second part that gets its own rotation instead of the
			// line's angle.
			CompositeFigureUV extraPart = null;
			AngleUV extraAngle = AngleUV.ZERO;


			switch (style) {
                // Closed triangle outline: from the tip to base corners at u+1, v±0.5 and back to
                // the tip. The hatching for CLOSED_FILLED comes from getFillFigure.
                case CLOSED_BLANK:
                case CLOSED_FILLED:
                    figure = new PolyLineUV(new PointUV[]
                                           {toPoint, 
                                            new PointUV(toPoint.u + 1.0,  toPoint.v + 0.5),
                                            new PointUV(toPoint.u + 1.0,  toPoint.v - 0.5), 
                                            toPoint});
					break;
                case CLOSED:
					// Same triangle, but the polyline continues to the base midpoint, adding a
					// centre line from the tip.
					figure = new PolyLineUV(new PointUV[]
                                           {toPoint,                                            
                                            new PointUV(toPoint.u + 1.0,  toPoint.v + 0.5),
                                            new PointUV(toPoint.u + 1.0,  toPoint.v - 0.5), 
                                            toPoint, 
                                            new PointUV(toPoint.u + 1.0,  toPoint.v)});
					break;
                case OBLIQUE:
					// A slash through the tip plus a half-unit stub along u. This style is not
					// isotropic, so width changes the slash's slope.
					CompositeFigureUV comp = new CompositeFigureUV();
					LineUV tail = new LineUV(new PointUV(toPoint.u - 0.5, toPoint.v-0.5),
											 new PointUV(toPoint.u + 0.5, toPoint.v+0.5));
					LineUV pt = new LineUV(toPoint, new PointUV(toPoint.u + 0.5, toPoint.v));

					comp.addFigure(tail);
					comp.addFigure(pt);
					figure = comp;
					break;
                case OPEN:
					// Three open strokes from the tip, one to each base corner and one to the base
					// midpoint.
					CompositeFigureUV comp1 = new CompositeFigureUV();
					LineUV l1 = new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v + 0.5));
					LineUV l2 = new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v));
					LineUV l3 = new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v - 0.5));
					comp1.addFigure(l1);
					comp1.addFigure(l2);
					comp1.addFigure(l3);
					figure = comp1;
					break;

                case ORIGIN_INDICATOR:
					// A circle of radius 0.5 centred on the tip, with a radius line along u.
					CompositeFigureUV comp2 = new CompositeFigureUV();
					CircleUV c1 = new CircleUV(toPoint, 0.5);
					c1.setSegmentCount(NONE); //smaller circle
					LineUV l4 = new LineUV(toPoint, new PointUV(toPoint.u + 0.5, toPoint.v));
					comp2.addFigure(c1);
					comp2.addFigure(l4);
					figure = comp2;
					break;

                case ORIGIN_INDICATOR_2:
					// As ORIGIN_INDICATOR with a second concentric circle of radius 0.25.
					CompositeFigureUV comp3 = new CompositeFigureUV();
					CircleUV c2 = new CircleUV(toPoint, 0.5);
					c2.setSegmentCount(NONE); //smaller circle
					CircleUV c3 = new CircleUV(toPoint, 0.25);
					c3.setSegmentCount(NONE); //smaller circle
					LineUV l5 = new LineUV(toPoint, new PointUV(toPoint.u + 0.5, toPoint.v));
					comp3.addFigure(c2);
					comp3.addFigure(c3);
					comp3.addFigure(l5);
					figure = comp3;
					break;

                case DOT_BLANK:
                case DOT:
					// A circle of radius 0.5 centred on the tip; isotropic scaling keeps it round.
					// DOT's fill comes from getFillFigure.
					figure = new CircleUV(toPoint, 0.5);
					((CircleUV) figure).setSegmentCount(NONE); //smaller circle
					break;

				case BOX_FILLED:
                case BOX:
                    // Unit square centred on the tip, closed by repeating the first corner.
                    figure = new PolyLineUV(new PointUV[] 
                                           {new PointUV(toPoint.u - 0.5, toPoint.v + 0.5),
                                            new PointUV(toPoint.u + 0.5, toPoint.v + 0.5),
                                            new PointUV(toPoint.u + 0.5, toPoint.v - 0.5),
                                            new PointUV(toPoint.u - 0.5, toPoint.v - 0.5),
                                            new PointUV(toPoint.u - 0.5, toPoint.v + 0.5)});
                    break;
                case DATUM_TRIANGLE_FILLED:
				case DATUM_TRIANGLE:
					// Triangle with its base across the tip (v±0.5) and its apex one unit along u,
					// the reverse of CLOSED.
					figure = new PolyLineUV(new PointUV[] 
                                           {new PointUV(toPoint.u, toPoint.v + 0.5),
                                            new PointUV(toPoint.u +1, toPoint.v),
                                            new PointUV(toPoint.u, toPoint.v - 0.5),
                                            new PointUV(toPoint.u, toPoint.v + 0.5)});
					break;

                case DOUBLE_TRIANGLE_BLANK:
                case DOUBLE_TRIANGLE_FILLED:
                    // Traced: the first triangle runs from the tip to a base at u+0.5 spanning
                    // v±0.5. The second has its apex at (u+0.5, v) and its base at u+1 spanning
                    // v±0.5.
                    figure = new PolyLineUV(new PointUV[] 
                                        {
					                    new PointUV(toPoint.u + 0.5, toPoint.v),
                                        new PointUV(toPoint.u + 0.5, toPoint.v - 0.5),
                                        toPoint, 
                                        new PointUV(toPoint.u + 0.5, toPoint.v + 0.5),
                                        new PointUV(toPoint.u + 0.5, toPoint.v),
                                        new PointUV(toPoint.u + 0.5, toPoint.v),
                                        new PointUV(toPoint.u + 1.0, toPoint.v + 0.5),
                                        new PointUV(toPoint.u + 1.0,  toPoint.v - 0.5), 
                                        new PointUV(toPoint.u + 0.5, toPoint.v)
                                        });
                    break;

                case UPPER_TRIANGLE_FILLED:
				case UPPER_TRIANGLE_BLANK:					
					// Right triangle on the +v side: tip, (u+1, v+0.9), (u+1, v). LOWER mirrors it
					// on the -v side.
					figure = new PolyLineUV(new PointUV[] 
                                           {toPoint, 
                                            new PointUV(toPoint.u + 1.0,  toPoint.v + 0.9),
                                            new PointUV(toPoint.u + 1.0,  toPoint.v), 
                                            toPoint});
					break;

				case LOWER_TRIANGLE_FILLED:
				case LOWER_TRIANGLE_BLANK:
					figure = new PolyLineUV(new PointUV[] 
                                           {toPoint, 
                                            new PointUV(toPoint.u + 1.0,  toPoint.v),
                                            new PointUV(toPoint.u + 1.0,  toPoint.v - 0.9), 
                                            toPoint});
					break;

                case ARC_END_TRIANGLE_FILLED:
                    // The u offsets are multiplied by width/length so that after the non-isotropic
                    // scale they equal offsets of the scaled width. Length 4, width 2 and scale 1
                    // give a ratio of 0.5, so the deepest arc point sits at u 0.75, scaled to 3.
                    // That is 1 back from the base, which equals half the width. The result is a
                    // curve close to a circular arc centred on the base midpoint.
                    double ratio = width / arrowHeadLength;
					figure = new PolyLineUV(new PointUV[] 
                                           {toPoint, 
                                            new PointUV(toPoint.u + 1.0,  toPoint.v + 0.5),
                                            new PointUV(toPoint.u + 1.0 - 0.25 * ratio, toPoint.v + 0.42),
                                            new PointUV(toPoint.u + 1.0 - 0.433 * ratio, toPoint.v + 0.25),
                                            new PointUV(toPoint.u + 1.0 - 0.5 * ratio, toPoint.v), 
                                            new PointUV(toPoint.u + 1.0 - 0.433 * ratio, toPoint.v - 0.25),
                                            new PointUV(toPoint.u + 1.0 - 0.25 * ratio, toPoint.v - 0.42), 
                                            new PointUV(toPoint.u + 1.0,  toPoint.v - 0.5), 
                                            toPoint});
					break;

                case PLUS:
				case CROSS:
					// The main part is one unit line along the arrow's direction. The plus from
					// getPlusFigure is rotated only by extraAngle (0 or 45 degrees), not by the
					// line angle, so it stays aligned with the UV axes.
					CompositeFigureUV comp4 = new CompositeFigureUV();
					comp4.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v)));
					figure = comp4;
					extraPart = getPlusFigure(toPoint);
					if (style == CROSS) {
						extraAngle = AngleUV.fromDegrees(45.0); //rotate to make a cross
					}
					break;

                default:
					// Default: a single unit line along the direction.
					figure = new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v));
					break;
			}			

			TransformUV scaleTransform;
			if (IsIsotropic) {
				// Isotropic styles ignore width and scale both axes by scale*length.
				scaleTransform = TransformUV.newScaleAboutPoint(scale * arrowHeadLength, toPoint);
			} else {
				scaleTransform = TransformUV.newScaleAboutPoint(scale * arrowHeadLength, scale * width, toPoint);
			}
			TransformUV angleTransform = TransformUV.newRotationAboutPoint(angle, toPoint);
			// Both transforms are taken about toPoint, so the tip stays fixed while the outline is
			// scaled and turned in place.
			figure.applyTransform(scaleTransform.multiply(angleTransform));
			if (extraPart != null) {
				// The cast below holds because only PLUS and CROSS set extraPart, and both build
				// figure as a CompositeFigureUV.
				TransformUV extraTransform = TransformUV.newRotationAboutPoint(extraAngle, toPoint);
				extraPart.applyTransform(scaleTransform.multiply(extraTransform));
				((CompositeFigureUV)figure).addFigure(extraPart);
			}
			return figure;
		}

		public virtual FigureUV getFillFigure(PointUV toPoint, PointUV fromPoint, double fontHeight) {
			// Uses the same findAngle derivation as getFigure, so the hatching matches the outline
			// when given the same points.
			return getFillFigure(toPoint, toPoint.findAngle(fromPoint), fontHeight);
		}


		public virtual FigureUV getFillFigure(PointUV toPoint, AngleUV angle, double fontHeight) {
			CompositeFigureUV compFigure = new CompositeFigureUV();

			// Non-filled styles get an empty composite, which callers can draw without a special
			// case.
			if (!Filled)
				return compFigure;

			switch (style) {
				
                case CLOSED_FILLED:
					// Five rays from the tip to the base at v offsets of -1/3 to 1/3 in sixth
					// steps, shading the closed triangle.
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v - 0.333)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v - 0.167)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v + 0.167)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 1.0,  toPoint.v + 0.333)));
					break;

                case DOT:
					// Concentric circles inside the radius-0.5 outline shade the dot.
					compFigure.addFigure(new CircleUV(toPoint, 0.375));
					compFigure.addFigure(new CircleUV(toPoint, 0.25));
					compFigure.addFigure(new CircleUV(toPoint, 0.125));
					break;

                case BOX_FILLED:
					// Inner squares of side 0.8 and 0.4 plus both diagonals shade the unit box.
					compFigure.addFigure(new PolyLineUV(new PointUV[] 
                                           {new PointUV(toPoint.u - 0.4, toPoint.v + 0.4),
                                            new PointUV(toPoint.u + 0.4, toPoint.v + 0.4),
                                            new PointUV(toPoint.u + 0.4, toPoint.v - 0.4),
                                            new PointUV(toPoint.u - 0.4, toPoint.v - 0.4),
                                            new PointUV(toPoint.u - 0.4, toPoint.v + 0.4)}));

                    compFigure.addFigure(new PolyLineUV(new PointUV[] 
                                           {new PointUV(toPoint.u - 0.2, toPoint.v + 0.2),
                                            new PointUV(toPoint.u + 0.2, toPoint.v + 0.2),
                                            new PointUV(toPoint.u + 0.2, toPoint.v - 0.2),
                                            new PointUV(toPoint.u - 0.2, toPoint.v - 0.2),
                                            new PointUV(toPoint.u - 0.2, toPoint.v + 0.2)}));

                    compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 0.4, toPoint.v + 0.4), 
                                           new PointUV(toPoint.u - 0.4, toPoint.v - 0.4)));
                    compFigure.addFigure(new LineUV(new PointUV(toPoint.u - 0.4, toPoint.v + 0.4), 
                                           new PointUV(toPoint.u + 0.4, toPoint.v - 0.4)));
                    break;

                case DATUM_TRIANGLE_FILLED:
					// Rays fan from the apex at u+1 back to the base at the tip, matching the
					// datum triangle's orientation.
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 1.0, toPoint.v), 
											 new PointUV(toPoint.u, toPoint.v-0.333)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 1.0, toPoint.v), 
											 new PointUV(toPoint.u, toPoint.v-0.167)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 1.0, toPoint.v), 
											 new PointUV(toPoint.u, toPoint.v)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 1.0, toPoint.v), 
											 new PointUV(toPoint.u, toPoint.v+0.167)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 1.0, toPoint.v), 
											 new PointUV(toPoint.u, toPoint.v+0.333)));
					break;

                case DOUBLE_TRIANGLE_FILLED:
                    // Two fans: one from the tip to the first base at u+0.5, and one from the
                    // shared point (u+0.5, v) to the outer base at u+1.
                    compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 0.5,  toPoint.v - 0.333)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 0.5,  toPoint.v - 0.167)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 0.5,  toPoint.v)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 0.5,  toPoint.v + 0.167)));
					compFigure.addFigure(new LineUV(toPoint, new PointUV(toPoint.u + 0.5,  toPoint.v + 0.333)));
                    compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 0.5, toPoint.v), 
											 new PointUV(toPoint.u + 1.0, toPoint.v-0.333)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 0.5, toPoint.v), 
											 new PointUV(toPoint.u + 1.0, toPoint.v-0.167)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 0.5, toPoint.v), 
											 new PointUV(toPoint.u + 1.0, toPoint.v)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 0.5, toPoint.v), 
											 new PointUV(toPoint.u + 1.0, toPoint.v+0.167)));
					compFigure.addFigure(new LineUV(new PointUV(toPoint.u + 0.5, toPoint.v), 
											 new PointUV(toPoint.u + 1.0, toPoint.v+0.333)));
                    break;

                case UPPER_TRIANGLE_FILLED:
					// Rays from the tip to the vertical side at u+1, stopping below the 0.9
					// corner.
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v+0.833)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v+0.667)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v+0.5)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v+0.333)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v+0.167)));
					break;

				case LOWER_TRIANGLE_FILLED:
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v-0.833)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v-0.667)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v-0.5)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v-0.333)));
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0, toPoint.v-0.167)));
					break;

                case ARC_END_TRIANGLE_FILLED:
                    double ratio = width / arrowHeadLength;
					// Rays from the tip to points on the arc, using the same width/length ratio as
					// getFigure so that they end on the outline.
					compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0 - 0.25 * ratio,  toPoint.v + 0.433)));
                    compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0 - 0.433 * ratio,  toPoint.v + 0.250)));
                    compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0 - 0.5 * ratio,  toPoint.v)));
                    compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0 - 0.433 * ratio,  toPoint.v - 0.250)));
                    compFigure.addFigure(new LineUV(toPoint, 
											 new PointUV(toPoint.u + 1.0 - 0.25 * ratio,  toPoint.v - 0.433)));
					break;
			}

			TransformUV scaleTransform;
			if (IsIsotropic) {
				// Mirrors getFigure's scaling, so the hatching is scaled exactly as the outline
				// when fontHeight equals that call's scale.
				scaleTransform = TransformUV.newScaleAboutPoint(fontHeight * arrowHeadLength, toPoint);
			} else {
				scaleTransform = TransformUV.newScaleAboutPoint(fontHeight * arrowHeadLength, fontHeight * width, toPoint);
			}
			TransformUV angleTransform = TransformUV.newRotationAboutPoint(angle, toPoint);

			compFigure.applyTransform(scaleTransform.multiply(angleTransform));
			return compFigure;
		}

		public virtual double getEndpointOffsetLength(double scale) {
            // Converts the ratio to a distance. CLOSED with length 3 and scale 2 gives 1.0*3*2 =
            // 6; DOT gives 0.5*3*2 = 3.
            return EndpointOffsetLengthRatio * arrowHeadLength * scale;
        }

		public virtual bool isEqualTo(ArrowHead target) {
			// Doubles are compared exactly. A null target throws NullReferenceException on the
			// first field access.
			if (arrowHeadLength != target.arrowHeadLength)
				return false;
			if (width != target.width)
				return false;
			if (style != target.style)
				return false;
			return true;
		}

		public virtual void debugDump(string prefix) {

			// A null prefix becomes three spaces, and the field lines are indented by three more.
			if (prefix == null)
				prefix = "   ";

			System.Console.WriteLine(prefix+ApplicationContext.getShortClassNameAndHash(this));
			prefix = prefix + "   ";

			System.Console.WriteLine(prefix+"arrowHeadLength = "+ApplicationContext.formatNumber(arrowHeadLength, 6, NONE));
			System.Console.WriteLine(prefix+"width           = "+ApplicationContext.formatNumber(width, 6, NONE));
			System.Console.WriteLine(prefix+"style           = "+style);
		}

		//--------------------------  private methods  ---------------------------

		private CompositeFigureUV getPlusFigure(PointUV centerPt) {
			// Four unit arms from the centre along +u, -u, +v and -v. getFigure scales them with
			// the arrow's scale transform, which is uniform because PLUS and CROSS are isotropic.
			CompositeFigureUV compFigure = new CompositeFigureUV();

			LineUV l1 = new LineUV(centerPt, new PointUV(centerPt.u + 1.0, centerPt.v));
			LineUV l2 = new LineUV(centerPt, new PointUV(centerPt.u - 1.0, centerPt.v));
			LineUV l3 = new LineUV(centerPt, new PointUV(centerPt.u, centerPt.v + 1.0));
			LineUV l4 = new LineUV(centerPt, new PointUV(centerPt.u, centerPt.v - 1.0));

			compFigure.addFigure(l1);
			compFigure.addFigure(l2);
			compFigure.addFigure(l3);
			compFigure.addFigure(l4);

			return compFigure;
		}
	}
}
