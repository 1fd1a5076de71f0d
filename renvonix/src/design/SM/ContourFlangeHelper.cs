using System;
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.topology;
using com.objectspace.jgl;

namespace com.renvonix.design.SM {
	/// <summary>
	/// The class implementing the contour flange functionality.
	/// </summary>
	public class ContourFlangeHelper {

        public static String CONTOUR_FLANGE_ERROR_UNKNOWN = "CONTOUR_FLANGE_ERROR_UNKNOWN";

		private IDesignWorkspace workspace;
		private IDesignSketch profileSketch;
        private double depth;
		private int depthType;
		private bool reverseThickness;
		private IBlockPrimitive tabPrimitive;
		private VectorXYZ tabMaterialDirXYZ;
		private VectorXYZ tabPrimitiveDirection;
		private double radius;
		private double thickness;
		private double kFactor;
		private double unfoldLength;
		private bool useUnfoldLength;
		private SMFeatureTree flangeMap = new SMFeatureTree();
        private HashSet processedPrimitives = new HashSet();
        private IDesignState designState;
        private FlangeParameterDefinition globalParameters;
		private string error;
		private bool closedSketch;

		public ContourFlangeHelper(IDesignWorkspace workspace,
						 IDesignSketch sketch,
						 double depth,
						 int depthType,
						 double radius,
						 double thickness,
						 bool reverseThickness,
						 bool tabAutomatic,
						 IBlockPrimitive tabPrimitive,
						 double kFactor,
						 double unfoldLength,
						 bool useUnfoldLength) : this(
                             workspace, 
                             sketch, 
                             depth, 
                             depthType, 
                             radius, 
                             thickness, 
                             reverseThickness, 
                             tabAutomatic, 
                             tabPrimitive, 
                             kFactor, 
                             unfoldLength, 
                             useUnfoldLength,
                             null) {
		}


		public ContourFlangeHelper(IDesignWorkspace workspace,
						 IDesignSketch sketch,
						 double depth,
						 int depthType,
						 double radius,
						 double thickness,
						 bool reverseThickness,
						 bool tabAutomatic,
						 IBlockPrimitive tabPrimitive,
						 double kFactor,
						 double unfoldLength,
						 bool useUnfoldLength,
                         IDesignState designState) {
			this.workspace = workspace;
            profileSketch = sketch;
			this.depthType = depthType;
			this.depth = depth;
			this.radius = radius;
			this.reverseThickness = reverseThickness;
			this.thickness = thickness;

			if (tabAutomatic) {
				findTabPrimitive();
			}
			else {
				this.tabPrimitive = tabPrimitive;
			}

			this.kFactor = kFactor;
			this.unfoldLength = unfoldLength;
			this.useUnfoldLength = useUnfoldLength;
            this.designState = designState;

            globalParameters = new FlangeParameterDefinition();
            globalParameters.Radius = radius;
            globalParameters.KFactor = kFactor;
            globalParameters.UseUnfoldLength = useUnfoldLength;
            globalParameters.UnfoldLength = unfoldLength;
            globalParameters.Offset1 = 0.0;
            globalParameters.Offset2 = 0.0;
		}

		/// <summary>This routine attempts to determine the tab of the contour sketch
		/// by simply finding the First Line
		/// in the sketch definition. This is the best that can be done
		/// at this point and will probably end up wrong when the user's
		/// sketch profile is other than simple.
		/// 
		/// It remains to be seen if the user can be made to 
		/// specify the tab in the interface. This might not be necessary
		/// in most cases, depending on user behavior.
		/// </summary>
		private void findTabPrimitive() {
            Sequence primitives = getSketch().BlockDefinition.DisplayPrimitives;
            IBlockPrimitive firstLine = null;
            int tabID = -1;
            // A tab ID that was set before is looked up again among the display primitives. Only
            // when it is missing does the first line become the tab.
            if (tabPrimitive != null) {
                tabID = tabPrimitive.ID;
            }
			tabPrimitive = null;

            ForwardIterator pIter = primitives.start();
            while (!pIter.atEnd()) {
                IBlockPrimitive primitive = (IBlockPrimitive)pIter.nextElement();
                FigureUV figure = primitive.Figure;
                if (figure is LineUV) {
                    if (firstLine == null) {
                        firstLine = primitive;
                    }

                    if (primitive.ID == tabID) {
                        tabPrimitive = primitive;
                        break;
                    }
                }
            }

            if (tabPrimitive == null) {
                tabPrimitive = firstLine;
            }

		}

		/// <summary>
		/// This is the primary routine of ContourFlangeHelper. It produces
		/// an SMFeatureTree constructed from a design part sketch. It locates
		/// the primitive which is being used for the TAB of the flange (the primitive
		/// which lays on the face of the current design part). It then
		/// locates all of the flanges attached to the TAB and calculates the data
		/// associated with each.
		/// </summary>
		/// <returns>An SMFeatureTree with flange and tab info</returns>
		private SMFeatureTree computeFlangeData() {
			SMFeatureTree featureTree = new SMFeatureTree();
			IDesignSketch sketch = getSketch();
			PlaneXYZ sketchPlane = sketch.getPlane();
			Sequence primitives = sketch.BlockDefinition.DisplayPrimitives;
			error = null;

			try {
				PointUV tabStartUV = tabPrimitive.Figure.Start;
				PointUV tabEndUV = tabPrimitive.Figure.End;

				double length = tabStartUV.distance(tabEndUV);
				VectorUV tabDirectionUV = new VectorUV(tabEndUV, tabStartUV);

				/* we have to figure out if we are in a reverseThickness mode */
				VectorUV materialDirUV = tabDirectionUV.perpendicular();
				if (reverseThickness) {
					materialDirUV = materialDirUV.reverse();
				}

				/* save the material dir for status feedback */
				tabMaterialDirXYZ = sketchPlane.mapUVtoXYZ(materialDirUV).normalize();

				/* save the tab dir to use for orientation (BOUT) */
				tabPrimitiveDirection = sketchPlane.mapUVtoXYZ(tabDirectionUV).normalize();

				processedPrimitives.clear();

                IBlockPrimitive startPrimitive = tabPrimitive;
                IBlockPrimitive endPrimitive = tabPrimitive;
                // Walks outward over parallel lines joined to the tab, so the flanges attach at
                // the ends of the whole collinear run and not at the ends of the tab segment
                // alone.
                getPrimitiveExtremes(profileSketch, tabPrimitive, out startPrimitive, out tabStartUV, out endPrimitive, out tabEndUV);

				ContourChildFlange startFlange = getAttachedFlangeData(startPrimitive,
												 tabStartUV,
												 materialDirUV,
												 null);

				ContourChildFlange endFlange = getAttachedFlangeData(endPrimitive,
												 tabEndUV,
												 materialDirUV,
												 null);



				/* check to see if there is a Z offset to the tab due to internal radii */
				ContourChildTab childTab = new ContourChildTab();
				double bendOffsets = 0;
				if (startFlange != null) {
					bendOffsets = startFlange.computeBendOffset(thickness);
					childTab.attachFeature(startFlange);
				}
				if (endFlange != null) {
					bendOffsets += endFlange.computeBendOffset(thickness);
					childTab.attachFeature(endFlange);
				}

				// Reject when the two end bend offsets together exceed the tab length. Example: a
				// 10.0 tab with offsets 6.0 and 5.0 gives 11.0 - 10.0 = 1.0, which throws. Equal
				// values pass thanks to the 1e-10 tolerance.
				if ((bendOffsets - length) > 1.0e-10) {
					recordErrorAndThrow("CONTOUR_FLANGE_ERROR_PROCESSING");
				}

				featureTree.addFeature(childTab);
			}
			catch (Exception e) {
				if (!(e is ContourFlangeException)) {
					error = CONTOUR_FLANGE_ERROR_UNKNOWN;
				}
				return null;
			}


			return featureTree;
		}

		public static void getPrimitiveExtremes(IDesignSketch sketch, IBlockPrimitive tabPrimitive, out IBlockPrimitive startPrimitive, out PointUV startPoint, out IBlockPrimitive endPrimitive, out PointUV endPoint) {

            startPrimitive = endPrimitive = tabPrimitive;
			startPoint = tabPrimitive.Figure.Start;
			endPoint = tabPrimitive.Figure.End;
			LineUV baseFigure = tabPrimitive.Figure as LineUV;
			// A tab that is not a line has no run to extend, so its own ends are returned as the
			// extremes.
			if (baseFigure == null) {
				return;
			}

            PointUV startPoint2 = startPoint;
            PointUV endPoint2 = endPoint;

            // check the start point to see if there are more primitives
            bool done = true;
            startPrimitive = tabPrimitive;
            // The flag is really a "keep walking" flag. It is cleared on each pass and set again
            // only when a parallel line continues the run, so the loop stops at the first
            // non-parallel or missing neighbour.
            while (done) {
                FigureUV fig = startPrimitive.Figure;
                // Take the end of the current figure that is away from the point just arrived
                // from, with a 1e-06 tolerance, so the walk never turns back on itself.
                startPoint = fig.Start.equals(endPoint2, 1e-06) ? fig.End : fig.Start;

                Sequence prims = sketch.BlockDefinition.findAttachedPrimitives(startPrimitive, startPoint);
                done = false;
                if (prims != null && !prims.isEmpty()) {
                    // Only the first attached primitive is looked at. A junction with several
                    // attachments follows whichever one the sequence lists first.
                    IBlockPrimitive fromSeq = prims.front() as IBlockPrimitive;
                    if (fromSeq.Figure is LineUV && (fromSeq.Figure as LineUV).isParallel(baseFigure)) {
                        startPrimitive = fromSeq;
                        endPoint2 = startPoint;
                        done = true;
                    }
                }
            }

            done = true;
            endPrimitive = tabPrimitive;
            while (done) {
                FigureUV fig = endPrimitive.Figure;
                endPoint = fig.End.equals(startPoint2, 1e-06) ? fig.Start : fig.End;

                Sequence prims = sketch.BlockDefinition.findAttachedPrimitives(endPrimitive, endPoint);
                done = false;
                if (prims != null && !prims.isEmpty()) {
                    IBlockPrimitive fromSeq = prims.front() as IBlockPrimitive;
                    if (fromSeq.Figure is LineUV && (fromSeq.Figure as LineUV).isParallel(baseFigure)) {
                        endPrimitive = fromSeq;
                        startPoint2 = endPoint;
                        done = true;
                    }
                }
            }
		}


		public static bool isSketchValid(IDesignSketch sketch) {
			bool valid = true;

			if (sketch.hasComplexFigures()) {
				return false;
			}

            IBlockDefinition definition = sketch.BlockDefinition;

            FigureUV compositeFigure = definition.Figure;
            if (compositeFigure is CompositeFigureUV) {
                // A profile made of more than one separate closed or open figure is rejected.
                if ((compositeFigure as CompositeFigureUV).ClosedAndOpenFigures.size() > 1) {
                    valid = false;
                }
            }

            Sequence primitives = definition.DisplayPrimitives;
            bool foundLine = false;
            bool foundBad = false;
            ForwardIterator pIter = primitives.start();
            while (!pIter.atEnd()) {
                compositeFigure = ((IBlockPrimitive)pIter.nextElement()).Figure;
                if (compositeFigure is LineUV) {
                    foundLine = true;
                }
                else if (!(compositeFigure is CircularArcUV) && !(compositeFigure is NodeUV)) {
                    foundBad = true;
                }
            }

            if (foundBad || !foundLine) {
                valid = false;
            }

			return valid;
		}

		public SMFeatureTree getFeatureTree() {
			// Each call rebuilds the tree from the sketch. On failure the field holds null, and
			// getError gives the reason.
			if (flangeMap != null) flangeMap.clear();
			flangeMap = computeFlangeData();
			if (flangeMap == null) {
				return null;
			}
			return flangeMap;
		}


		public Sequence getAllFlanges() {
			if (flangeMap != null) flangeMap.clear();
			flangeMap = computeFlangeData();
			if (flangeMap != null) {
				return flangeMap.getAllFlanges();
			}
			return null;
		}

        protected ITopologyOperation getOldOperationForPrimitive(int? primitiveID) {

            if (designState != null) {
                IDesignOperation op = designState.Operation;
                if (op != null && op is IContourFlangeOperation) {
                    return (op as IContourFlangeOperation).getChildOperationForPrimitive(primitiveID);
                }
            }
            return null;
        }

		/// <summary>
		/// This method takes a seed primitive and an endpoint (usually from a previous
		/// primitive). It then uses the sketch's findAttachedPrimitives method, get a sequence
		/// of attched primitives - normally no more than one. Then, all the necessary
		/// information about the primitive is refreshed into the local globals, and a
		/// ContourFlangeInfo structure is created from this.
		/// 
		/// It is a recursive function that then calls itself to get a chained primitive.
		/// 
		/// It returns NULL when no more primitives can be found.
		///
		/// It will stop if it tried to find a primitive, but left it unprocessed in which
		/// case it will set the closedSketch flag. Ultimately you need to check this flag
		/// before you finish processing. Yeah there are possible conditions when partial
		/// data is added to the tree, but a closedSketch flag is also set, but this is
		/// an obscure corner case that most people would consider a bug - since the UI
		/// must prevent it at other levels.
		/// </summary>
		/// <param name="seedPrimitive">The starting primitive for the recursion</param>
		/// <param name="endPoint">The endPoint of the primitive to use as the seed for the next recursion</param>
		/// <param name="baseFlange">A "seed" flange for the recursion - sort of a hack but it means you get the distances
		/// right when consecutive line segments have the same direction - lets you do offsetted flanges</param>
		private ContourChildFlange getAttachedFlangeData(IBlockPrimitive seedPrimitive,
										 PointUV endPoint,
										 VectorUV thicknessVector,
										 ContourChildFlange baseFlange) {

			IDesignSketch sketch = getSketch();

			/*
			 * Find the primitive that is attached to the old primitive. We will
			 * also use this later on if we have already processed the attachment.
			 * It works for it since we pass in the material dir vector, and
			 * the "object is empty" test below doesnt look at it.
			 */
			Sequence attachedPrimitives = sketch.BlockDefinition.findAttachedPrimitives(seedPrimitive, endPoint);

			if (!attachedPrimitives.isEmpty()) {
				/* do a sanity check that there is only a single
				 * as it can legitimately be attached to 2 inside this file 
				 * we sum up  number of non-NODE attached primitives
				**/

				IBlockPrimitive attachedPrimitive = null;
				int validAttached = 0;
				ForwardIterator pIter = attachedPrimitives.start();
				while (!pIter.atEnd()) {
					IBlockPrimitive testPrimitive = (IBlockPrimitive)pIter.nextElement();
					if (!(testPrimitive.FullFigure is NodeUV)) {
						if (attachedPrimitive == null) {
							attachedPrimitive = testPrimitive;
						}
						++validAttached;
					}
				}

				// More than one non-node primitive at a single point is a branching profile, which
				// one chain of flanges cannot describe.
				if (validAttached > 1) {
					recordErrorAndThrow("CONTOUR_FLANGE_INVALID_SKETCH_ERROR");
				}

				/* make sure we didn't already process it */
				if (processedPrimitives.get(attachedPrimitive) != null || (attachedPrimitive == tabPrimitive)) {
					closedSketch = true;
					return null;
				}

				/* Don't allow a circle to intersect a non-tangent something */
				if (attachedPrimitive.Figure is CircularArcUV || seedPrimitive.Figure is CircularArcUV) {

					if (!(sketch.BlockDefinition.arePrimitivesTangential(attachedPrimitive,
						seedPrimitive))) {
						recordErrorAndThrow("CONTOUR_FLANGE_INVALID_SKETCH_ERROR");
					}
				}

				/*
				 * Okay, we have our new primitive. We now want to do some
				 * additional processing to set up contexts for the next
				 * call to obtain the new primitive - which will be the
				 * next flange! (or... we want to find out that there are
				 * no more flanges).
				 */

				FigureUV newFigure = attachedPrimitive.Figure;
				FigureUV oldFigure = seedPrimitive.Figure;

				/* find the attachment points. These are easy. However, we need
				 * to come up with the data in the third dimension of the figures.
				 */
				PointUV newPointStart = endPoint;
				PointUV oldPointStart = endPoint;

				/* reverse computation to find the other end */
				PointUV newPoint = null;
				PointUV oldPoint = null;
				if (endPoint.Equals(newFigure.Start)) {
					newPoint = newFigure.End;
				}
				else {
					newPoint = newFigure.Start;
				}

				if (endPoint.Equals(oldFigure.Start)) {
					oldPoint = oldFigure.End;
				}
				else {
					oldPoint = oldFigure.Start;
				}

				VectorUV tabDirectionUV = new VectorUV(newPointStart, newPoint);

				VectorUV ourTabDirectionUV = null;
				ourTabDirectionUV = new VectorUV(oldPoint, oldPointStart);

				AngleUV angle = computeAngleBetweenVectors(ourTabDirectionUV, tabDirectionUV);

				/* a circular arc needs special treatment, it will not give us the right answers, because
				 * the "start" and "end" have nothing much to do with the angle: it can be a full circle,
				 * for example. This code will take the circle - which has the shortest primitive in it,
				 * gets to the start and end, and then takes the vectors and measures the internal angle.
				 */
				if (newFigure is CircularArcUV) {
					angle = computeIncludedAngle(newFigure as CircularArcUV);
				}


				double length = newPoint.distance(newPointStart);

				/* get first class flange info. We need to first normalize the direction vector into
				 * a unit vector, so that when we use this vector elsewhere, we can assume
				 * unit length.
				 */
				VectorUV vectorBase = tabDirectionUV.normalize();

				ContourChildFlange info = getFlangeInfo(newFigure,
							oldFigure,
												  endPoint,
												  angle,
												  length,
												  vectorBase,
												  thicknessVector,
												  baseFlange);

                if (info != null) {
                    info.setPrimitiveID(attachedPrimitive.ID);

                    ITopologyOperation oldOperation = getOldOperationForPrimitive(attachedPrimitive.ID);
                    if (info.IsEditable && oldOperation != null && oldOperation is IFlangeOperation) {
                        IFlangeOperation oldFlangeOperation = (IFlangeOperation)oldOperation;
                        double oldRadius = oldFlangeOperation.BendRadius.DoubleValue;
                        // A radius stored on a previous operation for this primitive is kept only
                        // where it differs from the global radius. The operation's name is carried
                        // over too, so the edit keeps its identity.
                        if (oldRadius != globalParameters.Radius as double?) {
                            info.RadiusLocal = oldRadius;
                        }
                        string name = oldFlangeOperation.State.getName();
                        info.Name = name;
                    }
                }

				processedPrimitives.add(attachedPrimitive);

				/* calculate the new thicknessVector. This is just the thickness
				 * vector "rotated" by the angle of the new primitive.
				 */
				VectorUV newThicknessVector = null;
				// When getFlangeInfo hands back the same object it was given, a collinear line
				// only lengthened the previous flange, so the thickness direction stays unrotated.
				if (info != baseFlange) {
					/* there is a "real" change in direction (well, there are
					 * cases when they are different - but the angle is calculated by its
					 * mistake to 0 degree bend  - the first case check. We have this
					 * if/else set up rather that just comparing this to this is null to
					 * make debugging easier.
					 */
					AngleUV rotationAngle = null;
					if (newFigure is CircularArcUV) {
						/* This is a major special case. The rotation angle is NOT to the RADIUS,
						 * it's to the center point!
						 */
						CircularArcUV circularArc = newFigure as CircularArcUV;
						// For an arc, the thickness vector turns by the sweep seen from the
						// centre, not by the chord direction.
						VectorUV vectorStart = new VectorUV(circularArc.Center, newPointStart);
						VectorUV vectorEnd = new VectorUV(circularArc.Center, newPoint);

						rotationAngle = computeAngleBetweenVectors(vectorStart, vectorEnd);
					}
					else {
						rotationAngle = angle;
					}
					TransformUV newRotation = TransformUV.newRotation(rotationAngle);
					newThicknessVector = newRotation.transform(thicknessVector);
				}
				else {
					/* no change in angle, we want the same transformation values,
					 * although that don't matter = we just want the same thickness
					 * vector.
					 */
					newThicknessVector = thicknessVector;
				}


				PointUV nextEnterPoint = endPoint.Equals(newFigure.Start) ? newFigure.End : newFigure.Start;

				/* recurse through to process the next primitive */
				ContourChildFlange childInfo = getAttachedFlangeData(attachedPrimitive, nextEnterPoint, newThicknessVector, info);
				// Lengths are checked after the recursion returns, because the bend offset of the
				// next flange eats into this flange's leg. A negative remainder beyond 1e-10 means
				// the bends overlap.
				if (info != null) {
					double effLength = info.computeEffectiveLength(thickness);
					if (effLength < -1.0e-10) {
						recordErrorAndThrow("CONTOUR_FLANGE_ERROR_PROCESSING");
					}

					if (childInfo != null) {
						double childGap = childInfo.computeBendOffset(thickness);
						double netLength = effLength - childGap;
						/* check to see if the child gap is smaller than the bend radius */
						if (netLength < -1.0e-10) {
							recordErrorAndThrow("CONTOUR_FLANGE_ERROR_PROCESSING");
						}
					}
					else if (closedSketch) {
						double shorten = 9.999999999999999e-06;
						/* last flange in a closed sketch - needs to be fudged - a flange connecting to itself
						 * "looks open" because the material is in the wrong position - so make it longer.
						 * This gets the bend to "close" properly. The user never sees this alteration. 
						 */
						if (reverseThickness) {
							info.LengthLocal = info.LengthLocal - (thickness + shorten);
						}
						else {
							info.LengthLocal = info.LengthLocal - shorten;
						}
					}

					if (useUnfoldLength) {
						double calcKFactor = info.calculateKFactor(unfoldLength, thickness);
						// A K-factor worked back from the requested unfold length has to lie in
						// [0, 1]. Anything outside that range cannot be reached for this
						// thickness.
						if (calcKFactor < 0 || calcKFactor > 1) {
							recordErrorAndThrow("SERVER_SMFLNG_VAL_UNFOLD_LENGTH");
						}
					}
				}

				/*
				 * Now we want to attach the child info to the current info
				 */
				if (childInfo != null && info != childInfo) {
					info.attachFlange(childInfo);
				}

				return info; /* return first attached */
			}
			else {
				return null; /* nothing left */
			}
		}

		/// <summary>
		/// Get FlangeInfo for a single flange
		/// </summary>
		/// <param name="figure">The figure that defines the flange</param>
		/// <param name="previousFigure">The figure that defined the flange before this one - allows your
		/// to compute various rotational transformations and direction changes</param>
		/// <param name="attachPoint">A UV point that is attached to both the previous primitive and the
		/// figure for this flange</param>
		private ContourChildFlange getFlangeInfo(FigureUV figure,
											   FigureUV previousFigure,
											   PointUV attachPoint,
											   AngleUV angle,
											   double length,
											   VectorUV bendDirVector,
											   VectorUV thicknessDirVector,
											   ContourChildFlange baseFlangeInfo) {
			ContourChildFlange flangeInfo = null;
			int alignment = 0;
			int lengthType = 1;
			bool reverseBend = false;

			/* get the current sketch plane  | thickness is in the part anchor | */
			IParameter thicknessParam = getDesignSession().SheetMetalAnchor.Thickness;
			PlaneXYZ sketchPlane = getSketchPlane();
			PointXYZ flangeBasePoint = sketchPlane.mapUVtoXYZ(attachPoint);
			VectorXYZ depthVector = sketchPlane.normal.normalize().scale(depth);
	
			/* Handle symmetric depth - shift the base point back by half the depth */
			if ( depthType == IContourFlangeOperationConstants.MID_PLANE ) {
				VectorXYZ offsetVector = depthVector.scale(-0.5);
				flangeBasePoint = flangeBasePoint.add(offsetVector.asPoint());
			}

			/* we do something quite different based on what type of
			 * figure we are appending
			 */
			if (figure is LineUV) {
				if (previousFigure is LineUV) {
					// if the sketch is defined in reverse, then the endpoints
					// on THIS vector are normally reversed as compared to the
					// offset-corrected section above - so we change it here

                    LineUV lineFigure = figure as LineUV;

					// Whether the thickness side lies against the bend direction decides the
					// alignment, length type and bend reversal.
					if (thicknessDirVector.dotProduct(bendDirVector) < 0) {
						alignment = 1;
						lengthType = 0;
						reverseBend = false;
					}
					else {
						alignment = 0;
						lengthType = 1;
						reverseBend = true;
					}

                    // The signed difference between the two angles is brought into [0, 180].
                    // Example: -270 becomes 270, which becomes 90.
                    double angleAsDegrees = Math.Abs(angle.Degrees);
                    if (angleAsDegrees > 180.0) {
                        angleAsDegrees = 360.0 - angleAsDegrees;
                    }
                    angle = AngleUV.fromDegrees(angleAsDegrees);

					// A zero angle between lines adds its length to the flange before it. When
					// there is no previous flange, for example straight after the tab, nothing is
					// created.
					if (angle.equals(AngleUV.ZERO, 1.0e-10)) {
						/* extending a flange, and no need to create a new flange */
						if (baseFlangeInfo != null) {
							baseFlangeInfo.LengthLocal = baseFlangeInfo.LengthLocal + length;
							flangeInfo = baseFlangeInfo;
						}
					}
					else {
						flangeInfo = new ContourChildFlange(flangeBasePoint,
											  depthVector,
											  globalParameters,
											  null,
											  angle.Radians,
											  length,
											  alignment,
											  lengthType,
											  false,
											  reverseBend);
					}
				}
				else if (previousFigure is CircularArcUV) {
					/* This is the end of a corner, where there is no flange -
					 * just length - BTS.
					 */
					if (baseFlangeInfo != null) {
						// A line after an arc becomes the leg of the bend-only flange the arc
						// made. It overwrites the length, which the arc set to 0, and turns off
						// bend-only.
						baseFlangeInfo.LengthLocal = length;
						baseFlangeInfo.BendOnlyLocal = false;
						flangeInfo = baseFlangeInfo;
					}
				}
			}
			else if (figure is CircularArcUV) {
				if (previousFigure is LineUV || previousFigure is CircularArcUV) {
					/* this isn't the end of a corner, this is a corner - no flange -
					 * just bend - BTS.
					 */
					CircularArcUV arc = (CircularArcUV)figure;
					alignment = 2;
					lengthType = 2;
					double bendRadius = arc.Radius;

					/* fixup REVERSE setting based on the TANGENT edges - remember - we are revolving! */
					if (thicknessDirVector.dotProduct(bendDirVector) >= 0) {
						bendRadius -= thicknessParam.DoubleValue;
						reverseBend = true;
					}

					/* validate the bend radius - should be not limited by thickness */
					double minBend = getDesignSession().SheetMetalAnchor.MinimumBendRadius.DoubleValue;
					// A radius below the anchor minimum is rejected, with a 1e-06 tolerance.
					if (bendRadius < (minBend - 1e-06)) {
						recordErrorAndThrow("SERVER_BEND_RADIUS_IS");
					}

					angle = AngleUV.fromDegrees(Math.Abs(angle.Degrees));
					length = 0.0;
					flangeInfo = new ContourChildFlange(flangeBasePoint,
											depthVector,
											  globalParameters,
											  bendRadius,
											  angle.Radians,
											  length,
											  alignment,
											  lengthType,
											  true,
											  reverseBend);
					// Bends made from arcs are fixed by the sketch, so they are marked not
					// editable and old operation radii are not applied to them.
					flangeInfo.IsEditable = false;
					flangeInfo.RadiusLocal = bendRadius;
				}
			}

			return flangeInfo;
		}

		/// <summary>
		/// Given a UV point, Find the edge that lies between the point on the sketch
		/// and the one on the part, extended along the vector of the sketch normal
		/// </summary>
		/// <param name="startRef">The point on the sketch plane from which to start</param>
		public IEdge locateEdgeOnPart(PointXYZ startRef) {
			PointXYZ referencePoint = startRef.add(getSketchNormal().asPoint());

			ISolidBody body = getDesign().SolidBody;
			if (body != null) {

                ForwardIterator edges = body.getEdges(true).start();
                while (!edges.atEnd()) {
					IEdge edge = (IEdge)edges.nextElement();

					PointXYZ start = edge.StartPointWithOutBodyTransf;
					PointXYZ end = edge.EndPointWithOutBodyTransf;
					PointXYZ center = edge.Center;
					VectorXYZ v = edge.Direction;

                    VectorXYZ dir = new VectorXYZ(startRef, referencePoint);
                    if (dir.isParallel(v)) {
						// An edge matches when it is parallel to the sketch normal and its start,
						// end or centre is exactly the given point.
						if (startRef.Equals(center) || startRef.Equals(start) || startRef.Equals(end)) {
							return edge;
						}
					}
				}

			}
			return null;
		}

		public bool isEdgeAvailable(IEdge edge) {
			ISolidBody body = getDesign().SolidBody;
			if (body != null) {

                ForwardIterator edges = body.getEdges(true).start();
                while (!edges.atEnd()) {
					if ((IEdge)edges.nextElement() == edge) {
						return true;
					}
				}
			}

			return false;
		}


		private IDesignPart getDesign() {
			IDesign design = workspace.OwnedDesign;
			if (design is IDesignPart) {
				return (IDesignPart)design;
			}
			return null;
		}

		private IDesignSession getDesignSession() {
			return workspace.DesignSession;
		}

		public IDesignSketch getSketch() {
			return profileSketch;
		}

		private PlaneXYZ getSketchPlane() {
			IDesignSketch sketch = getSketch();
			if (sketch != null) {
				return sketch.getPlane();
			}
			return null;
		}

		private VectorXYZ getSketchNormal() {
			IDesignSketch sketch = getSketch();
			if (sketch != null) {
				return sketch.getPlane().normal;
			}
			return null;
		}

		public IBlockPrimitive getTabPrimitive() {
			return tabPrimitive;
		}

		public VectorXYZ getTabMaterialDirection() {
            return tabMaterialDirXYZ;
		}

		private PointUV findCommonPoint(FigureUV figure1, FigureUV figure2) {
			if (figure1.Start.Equals(figure2.Start) || figure1.Start.Equals(figure2.End)) {
				return figure1.Start;
			}
			else if (figure1.End.Equals(figure2.Start) || figure1.End.Equals(figure2.End)) {
				return figure1.End;
			}
			return null;
		}

		private FigureUV getBaseFigure(IBlockPrimitive primitive, PlaneXYZ sketchPlane) {
			FigureUV primitiveFigure = primitive.Figure;
			PointXYZ point = null;

			if (primitiveFigure is LineUV) {
				LineUV lineUV = (LineUV)primitiveFigure;
				PointUV startUV = lineUV.Start;
				PointUV endUV = lineUV.End;

				point = sketchPlane.mapUVtoXYZ(startUV);

				/* first try for a face */
				IEdge edge = locateEdgeOnPart(point);
				if (edge == null) {
					point = sketchPlane.mapUVtoXYZ(endUV);
					edge = locateEdgeOnPart(point);
				}

				/* Figure out the direction from the edge that we know has the normal flange material on
				 * it, and the plane of the sketch. The matrix is based on a right-hand rule. By convention
				 * a flange tab (in contour mode) is going in the X dir - with Y composed from it against
				 * the positive Z (remember the 2D sketch will always have positive Z coming off it). This
				 * will take advantage of that to calculate in the thickness vector direction. We need
				 * this so we can automatically (for simple flanges) track if we are creating metal
				 * normally or in the reverse albeit we still need the user to tell us if its simple or
				 * comple and what thickness is.
				 */
				VectorXYZ startNormal = null;
				VectorXYZ edgeDirection = null;
				VectorXYZ yVector = null;
				if (edge != null) {
                    IFace face = getLayerFace(edge);
                    if (face != null) {
                        startNormal = face.Normal.reverse();
                        edgeDirection = sketchPlane.normal;
                        yVector = startNormal.crossProduct(edgeDirection);
                    }
				}

				/* this presumes that there is a perpendicular bend in the direction of
				 * normal material. If the vector from the material is roughly reverse of
				 * the perpendicular vector that we create from the tab, then we are
				 * implicitly in "reverse" mode.
				 */
				if (yVector.perpendicular().dotProduct(startNormal) < 0) {
					// This changes reverseThickness as a side effect. yVector is set only when an
					// edge with a layer face was found.
					reverseThickness = true;
				}

				/* create a new axis from the face intersection, to the Y vector */
				AxisXYZ newAxisXYZ = new AxisXYZ(point, yVector);
				return sketchPlane.mapXYZtoUV(newAxisXYZ).asLine();
			}
			return null;
		}

		private void recordErrorAndThrow(string errorStr) {
			error = errorStr;
			throw new ContourFlangeException();
		}

		public string getError() {
			return error;
		}

		private AngleUV computeIncludedAngle(CircularArcUV arc) {
			VectorUV vectorStart = new VectorUV (arc.Center, arc.Start);
			VectorUV vectorEnd = new VectorUV (arc.Center, arc.End);

			AngleUV angle = computeAngleBetweenVectors(vectorStart, vectorEnd);
			if (arc.isRightHandRule() == false) {
				// The sign of the full turn added or taken away follows the arc's winding, so the
				// direction of the sweep is kept.
				return angle.subtract(AngleUV.TWO_PI);
			}
			else {
				return angle.add(AngleUV.TWO_PI);
			}
		}



		private AngleUV computeAngleBetweenVectors(VectorUV vectorStart, VectorUV vectorEnd) {
			AngleUV aStart = vectorStart.asAngle();
			AngleUV aEnd = vectorEnd.asAngle();
			// The result is a plain signed difference of the two direction angles. It is not
			// normalised, so callers fold or take its absolute value.
			return aEnd.subtract(aStart);
		}


		/// <summary>
		/// Retrieve the actual designed layer face of an edge.
		/// </summary>
		private IFace getLayerFace(IEdge edge) {
			IFace face;
			ForwardIterator pIter = edge.getFaces().start();
			while (!pIter.atEnd()) {
				face = (IFace)pIter.nextElement();
				if (face.LayerFace) {
					return face;
				}
			}            
			return null;
		}


		/// <summary>
		/// This exception extends TopologyException simply overriding the constructor
		/// so that recordErrorAndThrow has a unique throw class to catch. The alternative
		/// is using standard exceptions of some sort - which could clash with better
		/// ways to catch CreateOperation exceptions.
		/// </summary>
		public class ContourFlangeException : TopologyException {
			public ContourFlangeException()
				: base("", true) {
			}
		}

	}

	/** The ContourChildFlange class actually implements SMFlangeInfo - pretty messy, but it
	 * means you can access the required fields without sorting things out later.
	 */
	public class ContourChildFlange : SMFlangeInfo {

		private PointXYZ startPoint;
		private VectorXYZ edgeVector;

        private int primitiveID = -1;

        public ContourChildFlange (PointXYZ startPoint, VectorXYZ edgeVector, FlangeParameterDefinition globalParameters, double? radius, double angle, double legLength, int alignment, int lengthType, bool bendOnly, bool reverseBend) {
            RadiusLocal = radius;
            AngleLocal = AngleUV.fromRadians(angle);
			LengthLocal = legLength;
			AlignmentLocal = alignment;
			LengthTypeLocal = lengthType;
			BendOnlyLocal = bendOnly;
			ReverseBendLocal = reverseBend;
			this.startPoint = startPoint;
			this.edgeVector = edgeVector;

			ReliefTypeLocal = 0;
            ReliefWidthLocal = 0.0;
            ReliefDepthLocal = 0.0;

            GlobalParameterDefinition = globalParameters;
		}

        public int getPrimitiveID() {
            return primitiveID;
        }

        public void setPrimitiveID(int value) {
            primitiveID = value;
        }

		public PointXYZ getStart() {
			return startPoint;
		}

		public override RayXYZ getAttachEdge() {
			return new RayXYZ(startPoint, edgeVector);
		}

	}

	/// <summary>
	/// The tab of a contour flange, holding the flanges attached to it.
	/// </summary>
	public class ContourChildTab : SMTabInfo {
		public ContourChildTab() : base() {
		}
	}

}
