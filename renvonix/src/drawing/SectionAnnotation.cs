namespace com.renvonix.drawing
{
	using System;
	using System.Collections.Generic;
	using System.Linq;


	using com.renvonix.engineering;
	using com.renvonix.geometry;
	using com.renvonix.utils;
	using com.objectspace.jgl;
	using Array = com.objectspace.jgl.Array;

	/// <summary>
	/// A SectionAnnotation marks the cutting path of a section view on a drawing.
	/// 
	/// It consists of the cutting path (the view definition figure), an arrow head at the start
	/// and at the end of the path, short transition strokes along the path segments and the
	/// section name placed next to each arrow head.
	/// 
	///    TransitionFigures:
	///				For the ISO styles the outer segments are extended by half the transition length.
	///				Otherwise half the transition length is drawn at each end of a segment.
	/// 
	///    Text:
	///				The start and end texts are placed beyond the arrow heads and can be moved
	///				by the user text offsets, which are applied before rotation.
	/// </summary>
	public class SectionAnnotation : ViewDefinitionProducer
	{
		/// <summary>
		/// Ratio applied to figure points and text displacements; the displacement accessors below
		/// note it as the mm-to-pt step. It is multiplied on the way in and divided on the way out,
		/// so both directions must keep using this same value.
		/// </summary>
		private static double FIGURE_SCALE_FACTOR = 2.834645669291339;

		/// <summary>
		/// the origin UV pre-transform
		/// </summary>
		private static PointUV START_POINT = new PointUV(3.0, 1.0);
		/// <summary>
		/// the end point UV pre-transform
		/// </summary>
		private static PointUV END_POINT   = new PointUV(3.0, -1.0);

		/// <summary>
		/// standard section DirectionAnnotation arrowhead length
		/// </summary>
		private const double SECTION_ANNOTATION_ARROW_LENGTH = 1.524;
		/// <summary>
		/// standard section DirectionAnnotation arrowhead width
		/// </summary>
		private const double SECTION_ANNOTATION_ARROW_WIDTH = 0.635;

		/// <summary>
		/// the default renvonix Detailing options
		/// </summary>
		private DetailingOptions detailingOptions;

		/// <summary>
		/// toggle for determing if the leaders were already added 
		/// </summary>
		private bool leadersAdded = false;

		/// <summary>
		/// a cache for the SectionAnnotations child annotations
		/// </summary>
		private Array childAnnotations = null;

		/// <summary>
		/// The arrow head for this annotation when not linked to the ViewDefinitionFigure.
		/// </summary>
		private ArrowHead arrowHead = null;

		/// <summary>
		/// flag for the reversed direction of the section line
		/// </summary>
		private bool reverseSectionLineDirection;

		/// <summary>
		/// the section view type
		/// </summary>
		private SectionViewType sectionViewType;

		/// <summary>
		/// the section alignment type
		/// </summary>
		private ViewAlignmentOrientation alignmentOrientation;

		/// <summary>
		/// Replaced in the constructor by a copy of the given line, or by null when none is given.
		/// The accessors and setAnchorPoint dereference it, so they need a non-null line.
		/// </summary>
		private LineUV viewDirectionDefiningLine = new LineUV(PointUV.ORIGIN_UV, new PointUV(1.0, 0.0));

		/// <summary>
		/// offset value for the placement of the start side text
		/// </summary>
		private VectorUV startTextOffset = new VectorUV(0, 0);
		/// <summary>
		/// offset value for the placement of the end side text
		/// </summary>
		private VectorUV endTextOffset = new VectorUV(0, 0);

        /// <summary>
        /// default constructor to be used with the standard Renvonix Section DirectionCommand
        /// </summary>
        /// <param name="annotationOptions">the default Renvonix AnnotationOptions</param>
        /// <param name="detailingOptions">the default Renvonix DetailingOptions</param>
        /// <param name="headerProperties">the default Renvonix EntityHeaderProperties</param>
        /// <param name="sectionWireCompositeFigure">the section direction wire definition</param>
        /// <param name="planeDefinitionLine">the cutting plane border line</param>
        /// <param name="name">the drawing-unique name</param>
        /// <param name="targetSectionViewType">the section view type</param>
        /// <param name="targetAlignmentOrientation">the section alignment type</param>
        /// <param name="owningView">optional owning drawing view</param>
        public SectionAnnotation(AnnotationOptions   annotationOptions,
		                         DetailingOptions    detailingOptions,
		                         EntityHeaderProperties headerProperties,
		                         CompositeFigureUV   sectionWireCompositeFigure, 
		                         LineUV              planeDefinitionLine, 
		                         String              name, 
		                         SectionViewType     targetSectionViewType, 
		                         ViewAlignmentOrientation targetAlignmentOrientation, 
		                         IDrawingView owningView = null) : this(annotationOptions, detailingOptions, headerProperties, sectionWireCompositeFigure, planeDefinitionLine, name, new VectorUV(0, 0), new VectorUV(0, 0), targetSectionViewType, targetAlignmentOrientation, owningView)
		{
		}

        /// <summary>
        /// special constructor to be used with drawing api
        /// </summary>
        /// <param name="annotationOptions">the default Renvonix AnnotationOptions</param>
        /// <param name="detailingOptions">the default Renvonix DetailingOptions</param>
        /// <param name="headerProperties">the default Renvonix EntityHeaderProperties</param>
        /// <param name="sectionWireCompositeFigure">the section direction wire definition</param>
        /// <param name="planeDefinitionLine">the cutting plane border line</param>
        /// <param name="name">the drawing-unique name</param>
        /// <param name="targetStartTextOffset">the offset for the start text</param>
        /// <param name="targetEndTextOffset">the offset for the end text</param>
        /// <param name="targetSectionViewType">the section view type</param>
        /// <param name="targetAlignmentOrientation">the section alignment type</param>
        /// <param name="owningView">optional owning drawing view</param>
        public SectionAnnotation(AnnotationOptions   annotationOptions,
		                         DetailingOptions    detailingOptions,
		                         EntityHeaderProperties headerProperties,
		                         CompositeFigureUV   sectionWireCompositeFigure, 
		                         LineUV              planeDefinitionLine, 
		                         String              name, 
                                 VectorUV targetStartTextOffset, 
                                 VectorUV targetEndTextOffset, 
		                         SectionViewType     targetSectionViewType, 
                                 ViewAlignmentOrientation targetAlignmentOrientation, 
		                         IDrawingView owningView = null) 
		: base(annotationOptions, headerProperties, name, owningView)
		{
			// Kept by reference, so later changes to the shared options show up in arrow sizes and
			// transition strokes here.
			this.detailingOptions = detailingOptions;
			// Copied so that reversing or translating this line later does not change the caller's
			// line.
			viewDirectionDefiningLine = (planeDefinitionLine!=null)?(LineUV)planeDefinitionLine.copy():null;
			if (sectionWireCompositeFigure != null)
			{
				// The anchor starts at the start of the cutting path.
				// getAnchoredViewDefinitionFigure measures every later anchor move from that
				// start.
				ViewDefinitionFigure = sectionWireCompositeFigure;
				setAnchorPoint(sectionWireCompositeFigure.Start.asXYZ());
			}
			// Fresh vectors are made here, so later changes to the caller's offsets do not move
			// this annotation's text.
			startTextOffset = new VectorUV(targetStartTextOffset.u, targetStartTextOffset.v);
			endTextOffset = new VectorUV(targetEndTextOffset.u, targetEndTextOffset.v);
			sectionViewType = targetSectionViewType;
			alignmentOrientation = targetAlignmentOrientation;
		}

		///
	    /// <returns> the dependent section view, or null if there is none </returns>
	    ///
        public ISectionView SectionView
	    {
	        get
	        {
	            IDrawingView owningView = OwningView;
	            // This is null when there is no owning view, or when the view has no dependent
	            // section view. IsPreviewAnnotation treats that null as preview.
	            return owningView?.getDependentSectionView(this);
	        }
	    }

	    /// <summary>
	    /// indicates rather this sectionview is a preview annotation
	    /// </summary>
	    public bool IsPreviewAnnotation => !IsForDragging && SectionView == null;

	    /// <returns> true if there are Child DirectionAnnotations. (except for 'preview mode' 
	    /// SectionAnnotations (=not edited) ) </returns>
	    public override bool hasChildAnnotations()
		{
			// In cutting-plane alignment there is never any text, so there are never any children.
			if (alignmentOrientation == ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
			{
				return false;
			}
			// Omit child annotations for 'default', non-edited Sections in the drawing  
			// workflow.  The existence of a section DirectionAnnotation means that the 
			// section view in 'edit mode' and the child annotations exists for this 
			// DirectionAnnotation. As a result, the child annotations are true even 
			// before they are CREATED (during after section finish and before finish of
			// the section create section)
			return !ChildAnnotations.isEmpty();
		}

		///
		/// <summary>
		/// Returns the SectionAnnotations child annotatins. These two new SectionAnnotations
		/// are primarily used to get exact dimensions for the start and end texts.</summary>
		///
		public override Sequence ChildAnnotations
		{
			get
			{
				if (alignmentOrientation == ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					return new Array();
				}
				// The result is cached. resetCachedData clears it, and so does every text-offset
				// setter, so a new offset is picked up on the next read.
				if (childAnnotations == null)
				{
					childAnnotations = new Array();
					// generateTextPoint returns a point already divided by MILLIMETER_PER_POINTS.
					// This scale undoes that division, so the child's anchor offset ends up in the
					// same units as the parent's anchor.
					TransformUV scale = TransformUV.newScale(MILLIMETER_PER_POINTS);
					IDrawingView view = OwningView;
					Sequence sequence = OrderedViewDefinitionFigure.Figures;
					PointUV fromPoint = ((LineUV) sequence.front()).Start;
					// Clipping can move the path's end node or drop it. Translating by the clipped
					// position minus the raw position makes the text follow the node that is
					// actually drawn.
					NodeUV node = view.clipAndTransformByClipperSet(new NodeUV(fromPoint), IsPreviewAnnotation) as NodeUV;
				    // A clipped-away start node adds no child. The array may then hold only the
				    // end-side child, or nothing at all.
				    if (node != null)
				    {
				        TransformUV translate = TransformUV.newTranslation(node.ReferencePoint
				            .subtract(fromPoint));
				        PointUV textPoint = scale.transform(generateTextPoint(true, startTextOffset));

				        childAnnotations.add(createChildAnnotation(translate.transform(textPoint)
				            .asXYZ()));
				    }



					// The end-side text belongs to the last segment's end point, not to the start
					// of the path.
					fromPoint = ((LineUV) sequence.back()).End;
					node = view.clipAndTransformByClipperSet(new NodeUV(fromPoint), IsPreviewAnnotation) as NodeUV;
				    if (node != null)
				    {
				        TransformUV translate = TransformUV.newTranslation(node.ReferencePoint
				            .subtract(fromPoint));
				        PointUV textPoint = scale.transform(generateTextPoint(false, endTextOffset));
				        childAnnotations.add(createChildAnnotation(translate.transform(textPoint)
				            .asXYZ()));
				    }
				}
				return childAnnotations;
			}
		}

		/// <summary>
		/// Gets the Annotation option for default Renvonix detailing options</summary>
		/// returns: detailing options
		///
		public virtual DetailingOptions DefaultDetailingOptions
		{
			get
			{
				return detailingOptions;
			}
			set
			{
				detailingOptions = value;
			}
		}


		private CompositeFigureUV getCuttingPlaneAlignmentOrientationDisplayFigure()
		{
			// The display figure is built in cutting-plane alignment. When there is an aligned
			// section view with extents, one extra line is added toward it.
			CompositeFigureUV viewDefinitionFigure = getAnchoredViewDefinitionFigure(true);

			// {[DP-351065]
			//
			// Get Extents of child view, check if is section view and not a variant
			// if so, add additional figure
			//
			ISectionView sectionView = SectionView;
			if (sectionView != null && sectionView.Aligned)
			{
				ExtentUV tightExtents = sectionView.TightExtents;
				
				if (tightExtents != null && !tightExtents.Empty)
				{
					PointUV subViewCenter = tightExtents.Center;
					PointUV start = viewDefinitionFigure.Start;
					PointUV end = viewDefinitionFigure.End;

					double distanceToStart = start.distance(subViewCenter);
					double distanceToEnd = end.distance(subViewCenter);
					
					// anchor point is the one closest to parent view
					PointUV anchor = start;
					// The anchor is whichever path end lies closer to the centre of the section
					// view's extents. The new line starts there.
					if (distanceToEnd < distanceToStart)
					{
						anchor = end;
					}

					// create figure parallel to violet figure
					IDrawingView parentView = sectionView.ReferenceView;
					// The defining line is clipped in the parent view. If clipping gives something
					// other than a line, the unclipped copy is used, so lengthsXY is always a
					// LineUV.
					FigureUV clippedFigure = CompositeFigureUV.makeCompositeFigure( parentView.clipAndTransformByClipperSet(viewDirectionDefiningLine, null)).getAt(0);
					LineUV lengthsXY = (clippedFigure is LineUV) ? (LineUV)clippedFigure : (LineUV)viewDirectionDefiningLine.copy();

					TransformUV worldTransform = parentView.viewToSheet();
					lengthsXY.applyTransform(worldTransform);
					VectorUV dir2d = lengthsXY.asVector();
					
					FigureUV firstLine = (FigureUV)viewDefinitionFigure.Figures.front();
					FigureUV lastLine =  (FigureUV)viewDefinitionFigure.Figures.back();
					
					
					VectorUV targetVectorUV = null;
					VectorUV oppositeVectorUV = null;
					
					// The direction comes from the first segment when the defining line matches
					// it, and otherwise from the last segment. If neither applies, nothing is
					// added.
					if (lengthsXY.isEquivalent(firstLine))
					{
						targetVectorUV = ((LineUV)firstLine).asVector().reverse() ;
				
					}
					else if (lastLine is LineUV)
					{
						targetVectorUV = ((LineUV) lastLine).asVector().reverse() ;
					}
				
					if (targetVectorUV != null)
					{
						oppositeVectorUV = targetVectorUV.reverse();
						VectorUV directionVector;
						// This is the same end test as the anchor choice above, so the direction
						// flips together with the anchor.
						if (distanceToEnd < distanceToStart)
						{
							directionVector =oppositeVectorUV;
						}
						else
						{
							directionVector = targetVectorUV;
						}

						directionVector = directionVector.normalize();

						LineUV cutLine = lengthsXY.boundToExtent(tightExtents);

						if (cutLine != null)
						{
							VectorUV startToMiddle = new VectorUV(anchor, cutLine.Start);
							VectorUV endToMiddle = new VectorUV(anchor, cutLine.End);

							// Both ends of the extent-bounded cut line are projected onto the
							// direction, measured from the anchor. The larger value reaches the
							// far end. Example: projections of 4 and 9 give a line of 9 plus the
							// offset.
							double midStart = directionVector.dotProduct(startToMiddle);
							double midEnd = directionVector.dotProduct(endToMiddle);

							double longestDistance = Math.Max(midStart, midEnd);  

							// If both projections are zero or negative, the extents lie behind the
							// anchor and no line is added.
							if ( longestDistance > 0)
							{
								PointUV point = anchor.add(directionVector.scale(longestDistance).asPoint());
								// add offset to make arrow appear at proper distance
								double parentViewOffset = detailingOptions.brokenViewAnnotationOffset;
								// The line is lengthened past the extents by
								// brokenViewAnnotationOffset so the arrow sits clear of the view.
								point = point.add(directionVector.scale(parentViewOffset).asPoint());
								LineUV verticalLengthsLine = new LineUV(anchor, point);
								viewDefinitionFigure.addFigure(verticalLengthsLine);
							}
						}
					}
				}
			}
			return viewDefinitionFigure;
		}


		/// <summary>
		/// Gets the CompositeFigureUV which represents the overridden leader (dashed line) in
		/// a section DirectionAnnotation</summary>
		///
		public override CompositeFigureUV OverriddenLeaderFigureForDWGExport
		{
			get
			{
				return overriddenLeaderFigureInternal(true);
			}
		}

		public override CompositeFigureUV OverriddenLeaderFigure
		{
			get
			{
				return overriddenLeaderFigureInternal(false);
			}
		}

		private CompositeFigureUV overriddenLeaderFigureInternal(bool forDWGExport)
		{
			CompositeFigureUV result = new CompositeFigureUV();

			// Closed and ANSI styles draw the whole cutting path. The open styles draw no path
			// unless they are in cutting-plane alignment.
			if (Style == SectionAnnotationStyle.ANSI_STYLE_CLOSED || Style == SectionAnnotationStyle.ISO_STYLE_CLOSED)
			{
				if (AlignmentOrienation == ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					CompositeFigureUV lengthProtrudedFigure = getCuttingPlaneAlignmentOrientationDisplayFigure();
					result.addFigures(lengthProtrudedFigure.Figures);
				}
				else
				{
					result.addFigures(getAnchoredViewDefinitionFigure(true).Figures);
				}
			}
			else if (Style == SectionAnnotationStyle.ISO_STYLE_OPEN || Style == SectionAnnotationStyle.ANSI_STYLE_OPEN)
			{
				if (AlignmentOrienation == ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					CompositeFigureUV lengthProtrudedFigure = getCuttingPlaneAlignmentOrientationDisplayFigure();
					result.addFigures(lengthProtrudedFigure.Figures);
				}
			}
			// Only DWG export puts the arrow heads into this figure. For screen display they come
			// from OverriddenLeaders instead.
			if (forDWGExport)
			{
				if(AlignmentOrienation != ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					foreach (FigureUV figure in getArrowHeadFigureFigures(forDWGExport))
					{
						result.addFigure(figure);
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Gets the OverriddenLeaders for the SectionAnnotation.
		/// </summary>
		/// returns: null value for the geometry drawn as a leader</returns>
		///
		public override Sequence OverriddenLeaders
		{
			get
			{
				// [DP-276111] in original section style, we should not show the red arrow.
				if (AlignmentOrienation == ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					if (!IsPreviewAnnotation)
					{
						return null;
					}
				}
				List<FigureUV> result = getArrowHeadFigureFigures(false);
		
				Sequence leaderFigures = new Array();
		
				foreach (FigureUV figureUV in result)
				{
					leaderFigures.add(figureUV);
				}
		
				// Transition strokes are added only once a section view exists. A preview shows
				// only the arrows.
				if (!IsPreviewAnnotation)
				{
					bool isIsoCut = Style == SectionAnnotationStyle.ISO_STYLE_CLOSED || Style == SectionAnnotationStyle.ISO_STYLE_OPEN;
					ThickCompositeFigureUV transitionFigure = getTransitionsFigure(detailingOptions.sectionTransitionsWeight, detailingOptions.sectionTransitionsLength, isIsoCut);
					leaderFigures.add(transitionFigure);
				}
				return leaderFigures;
			}
		}

		private ThickCompositeFigureUV getTransitionsFigure(double thickness, double segmentLength, bool isIsoStyle)
		{
			ThickCompositeFigureUV transitionFigures = new ThickCompositeFigureUV(thickness);

			// Only the first figure of the closed and open figures is used. An empty sequence
			// gives null.
			Sequence sequence = ViewDefinitionFigure.ClosedAndOpenFigures;
			
			if (sequence.isEmpty())
			{
				return null;
			}
			FigureUV currentFigure = (FigureUV) sequence.front();

			// Extra nesting can happen.  Get rid of it.  
			if (currentFigure is CompositeFigureUV && ((CompositeFigureUV)currentFigure).Figures.size() == 1)
			{
				currentFigure = (FigureUV) ((CompositeFigureUV) currentFigure).Figures.front();
			}
			if (currentFigure is CompositeFigureUV)
			{
				Sequence figures =((CompositeFigureUV) currentFigure).Figures;
				// Merging first means one run of parallel lines gets strokes only at its outer
				// ends, not at each inner joint.
				figures = cosolidateColinearLinesAndCoradialCircles(figures);

				int size = figures.size();
				int indexOfFigure = 1;
				ForwardIterator child = figures.start();
				while (child.hasMoreElements())
				{
					FigureUV fig = (FigureUV) child.get();
					PositionCode positionCode = PositionCode.Internal;
					// With exactly one merged figure, the index equals both 1 and size. Start
					// wins, so that line gets no ISO extension at its end.
					if (indexOfFigure == 1) positionCode = PositionCode.Start;
					else if (indexOfFigure == size) positionCode = PositionCode.End;
					if (fig is LineUV)
					{
						LineUV line = (LineUV) fig;
						addLineTransition(positionCode, line, segmentLength, isIsoStyle, transitionFigures);
					}
					else if (fig is CircularArcUV)
					{
						CircularArcUV circularArc = (CircularArcUV) fig;
						addCircleTransition(circularArc, segmentLength, transitionFigures);
					}
					indexOfFigure++;
					child.advance();
				}
			}
			else
			{
				// Anything other than a composite is cast to LineUV here. A lone arc would not get
				// through this cast.
				LineUV line = (LineUV) currentFigure;
				addLineTransition(PositionCode.Isolated, line, segmentLength, isIsoStyle, transitionFigures);
			}
			return transitionFigures;
		}
	
		/// <summary>
		/// Merges consecutive parallel lines and consecutive concentric arcs.
		/// </summary>
		/// <param name="compositeFigures"></param>
		/// <returns></returns>
		private Sequence cosolidateColinearLinesAndCoradialCircles(Sequence compositeFigures)
		{

			// hold all the found figures to return
			Array result = new Array();
		
			FigureUV previous = null;

			ForwardIterator child = compositeFigures.start();
			while(child.hasMoreElements())
			{
				// Gets the current figure.
				FigureUV current = (FigureUV)child.get(); 
			
				// if it is the start..hold it and move on.
				if (previous == null)
				{
				previous = current;
				}
				else
				{
					// if not the start..the figures are either both lines or 
					// circles..look for well-behaved situations...              
					if (previous is LineUV && current is LineUV)
					{
					LineUV previousLine = (LineUV)previous;
					LineUV currentLine = (LineUV)current;

					if (previousLine.isParallel(currentLine))
					{
						// The merged line runs from the first line's start to the last line's end.
						// Any gap or bend between parallel pieces is dropped.
						previous = new LineUV(previousLine.Start, currentLine.End);
					}
					else
					{                
						result.add(previous);
						previous = current;
					}               
					}
					else if (previous is CircularArcUV && current is CircularArcUV)
					{
					CircularArcUV previousArc = (CircularArcUV) previous;
					CircularArcUV currentArc = (CircularArcUV) current;

					if (previousArc.isConcentric(currentArc))
					{
						// The merged arc keeps the first arc's centre and runs from its start to
						// the later arc's end.
						previous = new CircularArcUV(previousArc.Center, previousArc.Start, currentArc.End);
					}
					else
					{      
						result.add(previous);
						previous = current;
					}
					}
					// no additions for mixed figures...
					else
					{
					result.add(previous);
					previous = current;
					}
				}
				child.advance();
			}

			// clean up and exit
			result.add(previous);
			return result;
		}

		/// <summary>
		/// Adds the line transition to the given section figure.
		/// </summary>
		/// <param name="positionCode"> </param>
		/// <param name="targetLine"> </param>
		/// <param name="segmentLength"> </param>
		/// <param name="isIsoStyle"> </param>
		/// <param name="transitionsFigure"> </param>
		private void addLineTransition(PositionCode positionCode, LineUV targetLine, double segmentLength, bool isIsoStyle, CompositeFigureUV transitionsFigure)
		{
			IDrawingView view = OwningView;
			NodeUV start = null;
			NodeUV end =  null;
			PointUV startPoint = targetLine.Start;
			PointUV endPoint = targetLine.End;
			VectorUV difference = new VectorUV(startPoint, endPoint);
			double distance = difference.Length;
			difference = difference.normalize();
			PointUV newStart = startPoint;
			PointUV newEnd = endPoint;
		
			// correctly show in iso style
			if (isIsoStyle)
			{
				// In ISO style the outer ends of the path are pushed outward by half a segment.
				// The stroke drawn there is a full segment long, so it straddles the original end.
				// Example: with a segment length of 6, the start moves back 3 and a stroke of 6
				// ends 3 inside the line.
				if (positionCode == PositionCode.Start || positionCode == PositionCode.Isolated)
				{
					newStart = startPoint.subtract(difference.scale(segmentLength / 2).asPoint());
				}
			}
			if (isIsoStyle)
			{
				if (positionCode == PositionCode.End || positionCode == PositionCode.Isolated)
				{
					newEnd = endPoint.add(difference.scale(segmentLength / 2).asPoint());
				}
			}
		
			// Adds the transition strokes at both ends of the line if it fits.
			if (distance > segmentLength)
			{
				// Each end is clipped and added separately. A clipped-away end loses only its own
				// stroke.
				start = view.clipAndTransformByClipperSet(new NodeUV(newStart), false) as NodeUV;
		
				if (start != null)
				{
					// The smaller length of the line segment
					double length;
					if (isIsoStyle && (positionCode == PositionCode.Start || positionCode == PositionCode.Isolated))
					{
						length = segmentLength;
					}
					else
					{
						length = segmentLength / 2;
					}
					LineUV line = new LineUV(start.ReferencePoint, difference.scale(length));
					transitionsFigure.addFigure(line);
				}
				end = view.clipAndTransformByClipperSet(new NodeUV(newEnd), false) as NodeUV;
				if (end != null)
				{
					double length;
					if (isIsoStyle && (positionCode == PositionCode.End || positionCode == PositionCode.Isolated))
					{
						length = segmentLength;
					}
					else
					{
						length = segmentLength / 2;
					}
					// The end stroke points back along the line, so it lies inside the segment.
					LineUV line = new LineUV(end.ReferencePoint, difference.scale(length).reverse());
					transitionsFigure.addFigure(line);
				}
			}
			else
			{
				start = view.clipAndTransformByClipperSet(new NodeUV(newStart), false) as NodeUV;
				end = view.clipAndTransformByClipperSet(new NodeUV(newEnd), false) as NodeUV;
				// A short line is drawn only when both ends survive clipping.
				if (start != null && end !=null)
				{
					LineUV line = new LineUV(start.ReferencePoint, end.ReferencePoint);
					transitionsFigure.addFigure(line);
				}
			}
		}
	
		/// <summary>
		/// Adds the circle transition to the given section figure.
		/// </summary>
		/// <param name="targetArc"> </param>
		/// <param name="segmentLength"> </param>
		/// <param name="transitionsFigure"> </param>
		private void addCircleTransition(CircularArcUV targetArc, double segmentLength, CompositeFigureUV transitionsFigure)
		{
			NodeUV node = null;
			NodeUV start = null;
			NodeUV end = null;
			IDrawingView view = OwningView;

			// An arc no longer than one segment is drawn in full, rebuilt from its clipped centre,
			// start and end.
			if (targetArc.getLength() <= segmentLength)
			{
				CircularArcUV clone = (CircularArcUV) targetArc.Clone();
			
				node = view.clipAndTransformByClipperSet(new NodeUV(clone.Center), false) as NodeUV;
				start = view.clipAndTransformByClipperSet(new NodeUV(clone.Start), false) as NodeUV;
				end = view.clipAndTransformByClipperSet(new NodeUV(clone.End), false) as NodeUV;
			
				if (node != null && start != null && end != null)
				{
					clone = new CircularArcUV(node.ReferencePoint, start.ReferencePoint, end.ReferencePoint, clone.isRightHandRule());
					transitionsFigure.addFigure(clone);
				}
			}
			else
			{
				// First, setup the arcs
				PointUV arcStart = targetArc.Start;
				PointUV arcEnd = targetArc.End;
				PointUV center = targetArc.Center;
				double radius = targetArc.Radius;
				bool isClockwise = targetArc.isRightHandRule();

				// angle of rotation to keep constant length
				double angle = segmentLength / (2 * radius);
				// The rotation sign follows the arc's handedness, so the start stroke runs into
				// the arc.
				TransformUV transform = TransformUV.newRotation(isClockwise ? AngleUV.fromRadians(angle) : AngleUV.fromRadians(angle).reverse());
				VectorUV difference = new VectorUV(center, arcStart);
				PointUV offset = transform.transform(difference).asPoint();
				PointUV middle = center.add(offset);
			
				node = view.clipAndTransformByClipperSet(new NodeUV(center), false) as NodeUV;
				start = view.clipAndTransformByClipperSet(new NodeUV(arcStart), false) as NodeUV;
				end = view.clipAndTransformByClipperSet(new NodeUV(middle), false) as NodeUV;
			
				if (node != null && start != null && end != null)
				{
					CircularArcUV firstArc = new CircularArcUV(node.ReferencePoint, start.ReferencePoint, end.ReferencePoint, isClockwise);

					transitionsFigure.addFigure(firstArc);
				}

				// The end stroke rotates the opposite way from the end point. It is then built
				// with the opposite handedness so that it stays on the arc.
				transform = TransformUV.newRotation(isClockwise ? AngleUV.fromRadians(angle).reverse() : AngleUV.fromRadians(angle));
				difference = new VectorUV(center, arcEnd);
				offset = transform.transform(difference).asPoint();
				middle = center.add(offset);
			
				node = view.clipAndTransformByClipperSet(new NodeUV(center), false) as NodeUV;
				start = view.clipAndTransformByClipperSet(new NodeUV(arcEnd), false) as NodeUV;
				end = view.clipAndTransformByClipperSet(new NodeUV(middle), false) as NodeUV;
			
				if (node != null && start != null && end != null)
				{
					CircularArcUV secondArc = new CircularArcUV(node.ReferencePoint, start.ReferencePoint, end.ReferencePoint, !isClockwise);

					transitionsFigure.addFigure(secondArc);
				}
			}
		}
	
		/// <summary>
		/// Gets the view direction defining line in model space that generated this view.
		/// </summary>
		/// returns: view direction defining line
		///
		public virtual LineUV ViewDirectionDefiningLine
		{
			get
			{
				// A copy is returned and a copy is stored, so outside edits never reach the field.
				return (LineUV) viewDirectionDefiningLine.copy();
			}
			set
			{
				viewDirectionDefiningLine = (LineUV)value.copy();
			}
		}

		/// <summary>
		/// Gets the style for the given SectionAnnotation
		/// </summary>
		/// returns:
		///
		public virtual SectionAnnotationStyle Style
		{
			get
			{
				// The style comes from the detailing options. Changing those options changes the
				// style of every annotation that shares them.
				return (SectionAnnotationStyle) detailingOptions.sectionViewStyle;
			}
		}
	
		public override void updateAnchorPoint()
		{
			setAnchorPoint(new PointHolderXYZ(ViewDefinitionFigure.Start.asXYZ()));
		}

		protected internal override FigureUV AnnotationFigure => new CompositeFigureUV();

	    /// <summary>
		/// Gets the CompositeFigureUV which represents the VIEW DIRECTION DEFINING FIGURE, which forms
		/// the shape of the section directioncommand going in the negative Z direction.
		/// </summary>
		/// returns: anchored, view definition figure
		///
		protected internal override CompositeFigureUV getAnchoredViewDefinitionFigure(bool forDisplay = false)
		{
			PointXYZ anchorPoint = getAnchorPoint().getPoint();
			PointUV newAnchorPoint = new PointUV(anchorPoint.x, anchorPoint.y);
			PointUV viewDefinitionStart = ViewDefinitionFigure.Start;
			// The stored path is not moved. A copy is shifted so that its start sits at the
			// anchor.
			TransformUV anchorTM = TransformUV.newTranslation(newAnchorPoint.subtract(viewDefinitionStart));
			CompositeFigureUV viewDefinitionFigure = (CompositeFigureUV) ViewDefinitionFigure.copy();
			viewDefinitionFigure.applyTransform(anchorTM);

			if (forDisplay)
			{
				// The display form is clipped and converted through the owning view, so it needs a
				// non-null OwningView.
				return CompositeFigureUV.makeCompositeFigure(OwningView.clipAndTransformByClipperSet(viewDefinitionFigure, IsPreviewAnnotation));
			}
			return viewDefinitionFigure;
		}

		public override void setAnchorPoint(IPointProducerXYZ anchorPoint, IAnnotationHolder holder)
		{
			if (holder != null && holder.Owner is IDrawingView)
			{
				PointXYZ point = anchorPoint.getPoint();
				PointUV newAnchorPointInWorld = new PointUV(point.x, point.y);
				PointUV viewDefinitionStartInWorld = ViewDefinitionFigure.Start;
				VectorUV vectorInWorld = newAnchorPointInWorld.subtract(viewDefinitionStartInWorld).asVector();
				// The anchor shift is a world vector. The inverse of viewToSheet maps it into the
				// view's space, and the defining line is moved by that same amount there.
				VectorUV vectorInSheet = ((IDrawingView)holder.Owner).viewToSheet().invert().transform(vectorInWorld);

				viewDirectionDefiningLine.applyTransform(TransformUV.newTranslation(vectorInSheet.asPoint()));
			}
			// The base anchor is always set, even when no view holder is given and the defining
			// line stays where it is.
			base.setAnchorPoint(anchorPoint);
		}
		
		///
		/// <summary>
		/// Update the anchorpoint and push the Section View Line along the same vector </summary>
		///
		public override void setAnchorPoint(IPointProducerXYZ anchorPoint)
		{
			setAnchorPoint(anchorPoint, null);
		}

		public void debugDump(String prefix)
		{
			if (prefix == null)
			{
				prefix = "";
			}
			Console.WriteLine(prefix + "SectionAnnotaion.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
			prefix += "   ";
			Console.WriteLine("viewDirectionDefiningLine:");
			viewDirectionDefiningLine.debugDump(prefix + "   ");
			Console.WriteLine("ViewDefinitionFigure:");
			ViewDefinitionFigure.debugDump("   ");
		}
	
		private List<FigureUV> getArrowHeadFigureFigures(bool forDWGExport)
		{
			List<FigureUV> aList = new List<FigureUV>();
			IDrawingView dView = OwningView;
			Sequence orderedViewDefinitionFigure = OrderedViewDefinitionFigure.Figures;
			PointUV startPt = ((LineUV)orderedViewDefinitionFigure.front()).Start;
			NodeUV start = dView.clipAndTransformByClipperSet(new NodeUV(startPt), IsPreviewAnnotation) as NodeUV;
			PointUV endPt = ((LineUV)orderedViewDefinitionFigure.back()).End;
			NodeUV end = dView.clipAndTransformByClipperSet(new NodeUV(endPt), IsPreviewAnnotation) as NodeUV;
			// When both ends are clipped away, nothing is drawn. When only one survives, only that
			// end's arrow and tail are drawn.
			if (start == null && end == null)
			{
				return aList;
			}
			
			bool isIsoCut = (Style == SectionAnnotationStyle.ISO_STYLE_OPEN || Style == SectionAnnotationStyle.ISO_STYLE_CLOSED);

			// Draw Arrows or information defining how arrowheads should be drawn
			double arrowLength = 0;
			double arrowWidth = 0;
			double arrowTail = 0;
			double transitionsOffset = 0;

			getArrowDimensions(ref arrowLength, ref arrowWidth, ref arrowTail,ref transitionsOffset);

			if (forDWGExport)
			{
				// DWG export leaves out the half-weight gap, so arrows touch the path.
				transitionsOffset = 0;
			}

			PolyLineUV arrowHeadPoints = null;
			if (isIsoCut)
			{
				// The arrow is built at the origin pointing along v. ISO arrows point toward
				// negative v, and ANSI arrows stand beyond the tail on positive v.
				PointUV peak = new PointUV(0, -transitionsOffset);
				PointUV cornerLeft = new PointUV(-1 * arrowWidth / 2, -transitionsOffset - arrowLength);
				PointUV cornerRight = new PointUV(arrowWidth / 2, -transitionsOffset - arrowLength);
				PointUV[] points = {peak, cornerRight, cornerLeft, peak};
				arrowHeadPoints = new PolyLineUV(points);
			}
			else
			{
				PointUV tip = new PointUV(0, (arrowTail + transitionsOffset + arrowLength));
				PointUV cornerLeft = new PointUV(-1 * arrowWidth / 2, arrowTail + transitionsOffset);
				PointUV cornerRight = new PointUV(arrowWidth / 2, arrowTail + transitionsOffset);
				PointUV[] points = {tip, cornerRight, cornerLeft, tip};
				arrowHeadPoints = new PolyLineUV(points);
			}
			PolyLineUV newStart = (PolyLineUV) arrowHeadPoints.Clone();
			PolyLineUV newEnd = (PolyLineUV) arrowHeadPoints.Clone();

			TransformUV startTransform = TransformUV.IDENTITY_TRANSFORM;
			TransformUV endTransform = TransformUV.IDENTITY_TRANSFORM;
		
			if (start != null)
			{
				TransformUV rotation = TransformUV.newRotation(StartArrowAngle);
				TransformUV translation = TransformUV.newTranslation(start.ReferencePoint);
				// The shape is rotated about the origin first and then moved to the clipped node.
				// The other order would swing the arrow around the sheet origin.
				startTransform = rotation.multiply(translation);
				newStart.applyTransform(startTransform);
			}
			if (end != null)
			{
				TransformUV rotation = TransformUV.newRotation(EndArrowAngle);
				TransformUV translation = TransformUV.newTranslation(end.ReferencePoint);
				endTransform = rotation.multiply(translation);
				newEnd.applyTransform(endTransform);
			}

			LineUV startLine = null;
			// The tail stroke joins the arrow base to the path: below the arrow in ISO style, and
			// from the tail to the path in ANSI style.
			if (isIsoCut)
			{
				PointUV tip = new PointUV(0, -transitionsOffset - arrowLength);
				PointUV cornerRight = new PointUV(0, -arrowLength - transitionsOffset - arrowTail);
				startLine = new LineUV(tip, cornerRight);
			}
			else
			{
				PointUV cornerRight = new PointUV(0, arrowTail + transitionsOffset);
				PointUV tip = new PointUV(0, transitionsOffset);
				startLine = new LineUV(cornerRight, tip);
			}
			LineUV startLineDisplay = (LineUV) startLine.Clone();
			LineUV endLineDisplay   = (LineUV) startLine.Clone();

			startLineDisplay.applyTransform(startTransform);
			endLineDisplay.applyTransform(endTransform);
		
			CompositeFigureUV lineThinCompositeFigureUV = new CompositeFigureUV();
		
			if (start != null)
			{
				lineThinCompositeFigureUV.addFigure(startLineDisplay);
			}
			if (end != null)
			{
				lineThinCompositeFigureUV.addFigure(endLineDisplay);
			}

			if (forDWGExport)
			{
				if (Style == SectionAnnotationStyle.ANSI_STYLE_OPEN || Style == SectionAnnotationStyle.ISO_STYLE_OPEN)
				{
					// draw a transition
					double length = detailingOptions.sectionTransitionsLength / 2;
					LineUV startTransition = null;
					LineUV endTransition = null;
					if (isIsoCut)
					{
						// iso cut has a double dash to get a full line
						PointUV middle = new PointUV(-1 * length, 0);
						PointUV end2 = new PointUV(length, 0);
						startTransition = new LineUV(middle, end2);
						endTransition = new LineUV(middle, end2);
					}
					else
					{
						// ansi cut triangles dash to end
						PointUV middle = new PointUV(0, 0);
						PointUV middle2 = new PointUV(length, 0);
						PointUV middle3 = new PointUV(-1 * length, 0);
						startTransition = new LineUV(middle, middle2);
						endTransition = new LineUV(middle, middle3);
					}

					startTransition.applyTransform(startTransform);
					endTransition.applyTransform(endTransform);
				
					if (start != null)
					{
						lineThinCompositeFigureUV.addFigure(startTransition);
					}
					if (end != null)
					{
						lineThinCompositeFigureUV.addFigure(endTransition);
					}
				}
			}
			if (start != null)
			{
				aList.Add(newStart);
			}
			if (end != null)
			{
				aList.Add(newEnd);
			}
			aList.Add(lineThinCompositeFigureUV);
		
			return aList;
		}
	
		/// <summary>
		/// Gets the starting point of the direction of the view.
		/// </summary>
		/// returns: start point
		///
		private PointUV StartArrowPoint => ((LineUV)OrderedViewDefinitionFigure.Figures.front()).Start.subtract(ViewDefinitionFigure.Start).scale(FIGURE_SCALE_FACTOR);

	    /// <summary>
		/// Gets the ending point of the direction of the view.
		/// </summary>
		/// returns: end point
		///
		private PointUV EndArrowPoint => ((LineUV)OrderedViewDefinitionFigure.Figures.back()).End.subtract(ViewDefinitionFigure.Start).scale(FIGURE_SCALE_FACTOR);

	    /// <summary>
		/// Gets the angle of the arrow head..for the start side of the view direction..
		/// </summary>
		/// returns: start arrow angle
		///
		private AngleUV StartArrowAngle
		{
			get
			{
				AngleUV angle = ((LineUV) OrderedViewDefinitionFigure.Figures.front()).Angle;
				// In cutting-plane alignment the arrows turn 90° away from the segment: plus at
				// the start and minus at the end. Both then point the same way across the path.
				if (AlignmentOrienation == ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					angle = angle.add(AngleUV.fromDegrees(90));
				}
				return angle;
			}
		}
	
		/// <summary>
		/// Gets the angle of the arrow head..for the end side of the view direction..
		/// </summary>
		/// returns: end arrow angle
		///
		private AngleUV EndArrowAngle
		{
			get
			{
				AngleUV angle = ((LineUV) OrderedViewDefinitionFigure.Figures.back()).Angle;
				if (AlignmentOrienation == ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					angle = angle.add(AngleUV.fromDegrees(-90));
				}
				return angle;
			}
		}
	
		private TransformUV StartSideTransform
		{
			get
			{
				TransformUV scale = TransformUV.newScale(getScale());
				TransformUV rotate = TransformUV.newRotation(StartArrowAngle);
				return scale.multiply(rotate);
			}
		}

		private TransformUV EndSideTransform
		{
			get
			{
				// The end-side text is placed relative to the start arrow. This offset is applied
				// after scale and rotation, so it is not rotated.
				PointUV zAxis = EndArrowPoint.subtract(StartArrowPoint);
				TransformUV scale = TransformUV.newScale(getScale());
				TransformUV rotation = TransformUV.newRotation(EndArrowAngle);
				TransformUV translation = TransformUV.newTranslation(zAxis);
			    return scale.multiply(rotation).multiply(translation);
			}
		}
	
		private CompositeFigureUV OrderedViewDefinitionFigure
		{
			get
			{
				CompositeFigureUV result = new CompositeFigureUV();
				// Only the first open figure is used. A path with several open pieces gets arrows
				// and text only on that first piece.
				FigureUV openFigure = (FigureUV) ViewDefinitionFigure.OpenFigures.front();
				if (openFigure is CompositeFigureUV)
				{
					// The returned composite is the stored figure itself, not a copy.
					result = (CompositeFigureUV) openFigure;
				}
				else
				{
					result.addFigure(openFigure);
				}
				return result;
			}
		}

		///
		/// <returns> the user text offset for the start side text </returns>
		///
		public virtual VectorUV StartTextOffset
		{
			get
			{
				return startTextOffset;
			}
			set
			{
				startTextOffset = value;
				resetCachedData();
			}
		}


		/// <returns> the text displacement for the start side </returns>
		public virtual VectorUV StartTextDisplacement
		{
			get
			{
				// Getter steps: rotate by the arrow angle, apply the drawing scale, then go from
				// mm to pt. Example: scale 2, angle 0 and offset (1,0) give 2 / 2.8346 ≈ 0.7056.
				VectorUV result = new VectorUV(startTextOffset.u, startTextOffset.v);
				result = TransformUV.newRotation(StartArrowAngle).transform(result);
				result = result.scale(getScale());
				// from mm to pt:
				result = result.scale(1 / FIGURE_SCALE_FACTOR);
				return result;
			}
			set
			{
				// to mm first
				value = value.scale(FIGURE_SCALE_FACTOR);
				// inverse the scale manipulation for serialization
				value = value.scale(1 / getScale());
				value = TransformUV.newRotation(StartArrowAngle).invert().transform(value);
				startTextOffset = value;
				resetCachedData();
			}
		}

		///
		/// <returns> the ser defined text offset </returns>
		///
		public virtual VectorUV EndTextOffset
		{
			get
			{
				return endTextOffset;
			}
			set
			{
				endTextOffset = value;
				resetCachedData();
			}
		}
		///
		/// <returns> the text displacement for the end side </returns>
		///
		public virtual VectorUV EndTextDisplacement
		{
			get
			{
				VectorUV result = new VectorUV(endTextOffset.u, endTextOffset.v);
				result = TransformUV.newRotation(EndArrowAngle).transform(result);
				result = result.scale(getScale());
				// from mm to pt:
				result = result.scale(1 / FIGURE_SCALE_FACTOR);
				return result;
			}
			set
			{
				// to mm first
				value = value.scale(FIGURE_SCALE_FACTOR);
				// inverse the scale manipulation for serialization
				value = value.scale(1 / getScale());
				value = TransformUV.newRotation(EndArrowAngle).invert().transform(value);
				endTextOffset = value;
				resetCachedData();
			}
		}


		/// <summary>
		/// positions the leaders to be added to a leader parent annotation </summary>
		/// <param name="leader"> the leader to be side-checked </param>
		/// <param name="transform"> the transform to be applied </param>
		private void positionLeader(Leader leader, TransformUV transform)
		{
			PointUV origin = PointUV.ORIGIN_UV;
			switch (Style)
			{
			case SectionAnnotationStyle.ANSI_STYLE_CLOSED:
			case SectionAnnotationStyle.ANSI_STYLE_OPEN:
				// ANSI leaders run from MILLIMETER_PER_POINTS toward a small fixed offset above
				// the origin. ISO leaders end at the origin itself.
				leader.ToPoint = new PointHolderXYZ(transform.transform(origin.offset(0, 0.7055555555555555)).asXYZ());
				leader.FromPoint = new PointHolderXYZ(transform.transform(origin.offset(0, MILLIMETER_PER_POINTS)).asXYZ());
				break;
			case SectionAnnotationStyle.ISO_STYLE_CLOSED:
			case SectionAnnotationStyle.ISO_STYLE_OPEN:
				leader.ToPoint = new PointHolderXYZ(transform.transform(origin).asXYZ());
				leader.FromPoint = new PointHolderXYZ(transform.transform(origin.offset(0, -0.35277777777777775)).asXYZ());
				break;
			default:
				break;
			}
			return;
		}

		/// <summary>
		/// Applies the given transformation by translating the anchor point from shoulder.
		/// </summary>
		/// <param name="transform"> the transform to apply
		///  </param>
		public override void applyTransform(TransformUV transform)
		{
			base.applyTransform(transform);
			// After the figure is transformed, the anchor is put back on the path start. Otherwise
			// getAnchoredViewDefinitionFigure would shift the figure back.
			setAnchorPoint(ViewDefinitionFigure.Start.asXYZ());
		}

		///
		/// <summary>
		/// Copies the SectionAnnotation based upon the given set of copied Entities. </summary>
		/// </summary>
		/// <param name="roots"> the Entities to base the copy upon </param>
		/// <param name="shoulder"> the anchor point
		/// </param>
		/// returns: copied SectionAnnotation
		///
		public override Annotation copyTransform(Sequence roots, PointXYZ shoulder)
		{ // DP-230509 since the Name picked up an unwanted prefix the same leaders passed broke the connection of the start arrow end arrow
			// other offsets where not even passed when copy/pasting/duplicating an DirectionAnnotation, so the attributes set for the new one
			// have been wrong until restart.
			return new SectionAnnotation(OverrideAnnotationOptions, 
                detailingOptions, 
                HeaderProperties.copy(), 
				ViewDefinitionFigure, 
				ViewDirectionDefiningLine, 
				Name, 
                startTextOffset, 
				endTextOffset, 
                sectionViewType, 
                alignmentOrientation,
				OwningView);
		}
	
		/// <summary>
		/// Reverses the points of the verify direction defining line
		/// </summary>
		public virtual void reverseSectionLine()
		{
			// The defining line and the path are reversed together, and the anchor moves to the
			// new start. Reversing twice restores the original.
			viewDirectionDefiningLine.reverse();
			CompositeFigureUV figure = ViewDefinitionFigure;
			figure.reverse();
			setAnchorPoint(figure.Start.asXYZ());
			reverseSectionLineDirection = !reverseSectionLineDirection;
			resetCachedData();
		}

		/// <summary>
		/// Resets all the cached data 
		/// </summary>
		///
		public override void resetCachedData()
		{
			// reset cached data
			base.resetCachedData();
			// Clearing this cache rebuilds the child text anchors on the next access.
			childAnnotations = null;
		}

		/// <summary>
		/// gets the variable flag to set the reversal..
		/// </summary>
		///
		public virtual bool ReverseSectionLineDirection
		{
			get
			{
				return reverseSectionLineDirection;
			}
			set
			{
				reverseSectionLineDirection = value;
			}
		}

		/// <summary>
		/// Returns whether the children of this node should be rendered with a bent leader.
		/// In this case, not at all since child annotations are markers.
		/// </summary>
		///
		public override bool showBentLeader()
		{
			return false;
		}

		/// <summary>
		/// Gets the Text Objects..
		/// </summary>
		///
		public override Sequence TextObjects
		{
			get
			{
				if (Visible && alignmentOrientation != ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
				{
					return base.TextObjects;
				}
				// Null is returned, not an empty sequence, when the annotation is hidden or in
				// cutting-plane alignment.
				return null;
			}
		}

		/// <summary>
		/// Creates the text associated with the annotation. Refactored..
		/// </summary>
		///
		protected internal override Sequence createTextObjects()
		{
			Sequence textObjects = new Array();
			if (alignmentOrientation != ViewAlignmentOrientation.SECTION_CUTTING_PLANE_ALIGNMENT)
			{
				TextBundle textBundle = new TextBundle(getFont(), 34);
				TransformUV scale = TransformUV.newScale(MILLIMETER_PER_POINTS);
				Sequence sequence = OrderedViewDefinitionFigure.Figures;
				PointUV startPt = ((LineUV) sequence.front()).Start;
				PointUV endPoint = ((LineUV)sequence.back()).End;
				NodeUV start = OwningView.clipAndTransformByClipperSet(new NodeUV(startPt), IsPreviewAnnotation) as NodeUV;
				NodeUV end = OwningView.clipAndTransformByClipperSet(new NodeUV(endPoint), IsPreviewAnnotation) as NodeUV;
				if (start != null)
				{
					TransformUV translate = TransformUV.newTranslation(start.ReferencePoint.subtract(startPt));
					PointUV textPoint = scale.transform(generateTextPoint(true, startTextOffset));
					textPoint = translate.transform(textPoint);
					// The offset from generateTextPoint is scaled up, moved with the clipped node,
					// and scaled back, so the text lands on the same spot as the child anchors.
					textPoint = scale.invert().transform(textPoint);
					Text text = new Text(textPoint, textBundle, Name);
					textObjects.add(text);
				}
				if (end != null)
				{
					TransformUV translate = TransformUV.newTranslation(end.ReferencePoint.subtract(endPoint));
					PointUV textPoint = scale.transform(generateTextPoint(false, endTextOffset));
					textPoint = translate.transform(textPoint);
					textPoint = scale.invert().transform(textPoint);
					Text text = new Text(textPoint, textBundle, Name);
					textObjects.add(text);
				}
			}
			return textObjects;
		}

		/// <summary>
		/// convenice to for child annotations which are done immediately during child implementation.
		/// </summary>
		/// <param name="anchor"></param>
		private SectionAnnotation createChildAnnotation(PointXYZ anchor)
		{
			IDrawingView view = OwningView;

			SectionAnnotation childAnnotation = new ChildSectionAnnotation(this, getAnnotationOptions(), detailingOptions,
                HeaderProperties, ViewDefinitionFigure,
                ViewDirectionDefiningLine, Name, view);

			PointXYZ anchorPoint = getAnchorPoint().getPoint();
			// The child's anchor is the parent anchor plus the computed text offset. Its own text
			// sits at its local origin.
			childAnnotation.setAnchorPoint(anchorPoint.add(anchor));

			return childAnnotation;
		}

		/// <summary>
		/// convenience method to calculate the dimensions of the characteristical arrowheads
		/// </summary>
		/// <param name="arrowLength"> the predefined length </param>
		/// <param name="arrowWidth"> the predefined width </param>
		/// <param name="arrowTail"> the predefined offset </param>
		private void getArrowDimensions(ref double arrowLength, ref double arrowWidth, ref double arrowTail, ref double transitionsOffset)
		{
			arrowLength = detailingOptions.sectionArrowLength;
			arrowWidth = detailingOptions.sectionArrowWidth;
			arrowTail = detailingOptions.sectionArrowTail;
			// Half the stroke weight is used as the gap, so the arrow starts at the edge of the
			// thick transition stroke.
			transitionsOffset = detailingOptions.sectionTransitionsWeight / 2;

			if (detailingOptions.sectionArrowLinkedToFont)
			{
				// When arrows follow the font, the sizes are in scaled point units. The tail is
				// chosen so that arrow plus tail is 3 units for ISO and 2 units for ANSI.
				double unit = getScale() * MILLIMETER_PER_POINTS;
				arrowLength = SECTION_ANNOTATION_ARROW_LENGTH * unit;
				arrowWidth = SECTION_ANNOTATION_ARROW_WIDTH * unit;
				if (Style == SectionAnnotationStyle.ISO_STYLE_CLOSED || Style == SectionAnnotationStyle.ISO_STYLE_OPEN)
				{
					arrowTail = 3 * unit - arrowLength;
				}
				else
				{
					arrowTail = 2 * unit - arrowLength;
				}
			}
		}

		private PointUV generateTextPoint(bool isStartSide, VectorUV userTextOffset)
		{
			double arrowLength = 0, arrowWidth = 0, arrowTail = 0, transitionOffset = 0;
			getArrowDimensions(ref arrowLength, ref arrowWidth, ref arrowTail, ref transitionOffset);

			double textOffset = 0;
			if (Style == SectionAnnotationStyle.ISO_STYLE_CLOSED || Style == SectionAnnotationStyle.ISO_STYLE_OPEN)
			{
				// ISO text clears two arrow lengths plus the tail and the gap. ANSI text clears
				// one arrow length plus the gap.
				textOffset = arrowLength + arrowTail + transitionOffset + arrowLength;
			}
			else
			{
				textOffset = arrowLength + transitionOffset;
			}
			// This divides by the same factors that ChildAnnotations and the side transforms
			// multiply by later. Example: an ANSI offset of 3.5 returns to 3.5 after both are
			// applied.
			textOffset /= MILLIMETER_PER_POINTS * getScale();

			textOffset = -textOffset;

			PointUV point = PointUV.ORIGIN_UV.offset(0, textOffset);
			point = point.add(userTextOffset.asPoint());
			// The user offset is added before the side transform, so it turns and scales with the
			// arrow.
			return (isStartSide?StartSideTransform:EndSideTransform).transform(point);
		}


		public ILinePattern ContinuousLinePattern
		{
			get
			{
				IAbstractAnnotationHolder owner = AnnotationHolder;

				if (owner != null)
				{
					// This reads the line pattern of the layer with id 0 in the sheet owner's
					// layer manager. It is null when there is no holder.
					return owner.Owner.Sheet.Owner.EntityLayerManager.getEntityLayerById(0, true).LinePattern;
				}

				return null;
			}
		}

		public SectionViewType ViewType => sectionViewType;

	    public ViewAlignmentOrientation AlignmentOrienation => alignmentOrientation;

	    public void setAlignmentOrientation(ViewAlignmentOrientation targetAlignmentOrientation)
		{
			alignmentOrientation = targetAlignmentOrientation;
		}
			
		/// <summary>
		/// Child class which is used to create the child SectionAnnotations. It can't create any 
		/// additional child annotations.  
		/// </summary>
		private class ChildSectionAnnotation : SectionAnnotation
		{
			private SectionAnnotation enclosingInstance;

			/// <summary>
			/// A child takes its view type and orientation from the parent, with zero text offsets.
			/// </summary>
			public ChildSectionAnnotation(SectionAnnotation enclosingInstance, AnnotationOptions options, DetailingOptions detailingOptions, EntityHeaderProperties headerProperties, CompositeFigureUV sectionLine, LineUV planeDefinitionLine, String name, IDrawingView owningView) : base(options, detailingOptions, headerProperties, sectionLine, planeDefinitionLine, name, enclosingInstance.ViewType, enclosingInstance.AlignmentOrienation, owningView)
			{
				this.enclosingInstance = enclosingInstance;
			}

			///
			/// <summary>
			/// special method overridden to hide all child DirectionAnnotations </summary>
			///
			public override bool hasChildAnnotations()
			{
				return false;
			}
			///
			/// <summary>
			/// Gets the FigureUV which represents the arrow line to draw from the START and END
			/// POINTS. </summary>
			///
			protected internal override FigureUV AnnotationFigure => null;


		    ///
			/// <summary>
			/// Creates the only text entry. We need to match the child with the parent's value and
			/// offset. That way, we can take the value and set it on the proper side then. </summary>
			///
			protected internal override Sequence createTextObjects()
			{
				TextBundle textBundle = new TextBundle(enclosingInstance.getFont(), 34);
				// The single text sits at the origin. Its position comes only from the anchor that
				// createChildAnnotation sets.
				return new Array(1, new Text(PointUV.ORIGIN_UV, textBundle, enclosingInstance.Name));
			}
			

		}

		private enum PositionCode
		{
			Start,
			End,
			Internal,
			Isolated
		}
	}

}
