using System;
using System.Collections;
using System.Collections.Generic;
using com.objectspace.jgl;
using com.objectspace.jgl.algorithms;
using com.objectspace.jgl.adapters;
using Array = com.objectspace.jgl.Array;

using com.renvonix.utils;

namespace com.renvonix.geometry
{
	// ==============================================================================
	//
	// CLASS com.renvonix.geometry.CompositeFigureUV
	//
	// ==============================================================================
	public class CompositeFigureUV : ComplexFigureUV, IDataAlongPathUV
	{
		protected static double DEFAULT_CLOSED_FIGURE_TOLERANCE = 1e-6;

		private Sequence figures = new Array();

		// The set of figures that forms a closed boundary.
		[NonSerialized]
		private Sequence closedFigures = new Array();

		// The set of figures that forms a open boundary.  If a figure has an open boundary then try to find
		// a figure that can be combined with another to form a closed boundary.
		[NonSerialized]
		private Sequence openFigures = new Array();

		[NonSerialized]
		private bool isFigureSetReady;

		public CompositeFigureUV()
		{
		}


		public CompositeFigureUV(Sequence figures)
		{
			addFigures(figures);
		}

		//  The root object, which is typically a SimpleFigure or ComplexFigure,
		//  contains Primitives. While traversing the object tree, if a Composite Figure
		//  is encountered, a new Composite Figure is created and the figures are
		//  extracted recursively from the Root Object.
		public static CompositeFigureUV makeCompositeFigure(FigureUV figure)
		{
			// The new composite figure.
			CompositeFigureUV ret_val = new CompositeFigureUV();
			Sequence constituentFigures = new Array();

			if (figure is CompositeFigureUV)
				((CompositeFigureUV)figure).getRecursiveFigures(constituentFigures);
			else
				constituentFigures.add(figure);

			ret_val.addFigures(constituentFigures);

			return ret_val;
		}


		/// <summary>
		/// Uses the shoelace sum over every child's start and end points in list order. It throws
		/// for an open figure. A negative signed area means clockwise.
		/// </summary>
		public override bool Clockwise
		{
			get
			{

				if (!isClosed())
					throw new Exception("Figure is not closed!");

				// Each child adds two vertices, its start and its end. So three lines forming a
				// triangle give six vertices, and each shared corner appears twice in a row.
				int v_count = (2 * figures.size());

				// First convert to total primitives.
				double first = 0;

				Array fig_x = new Array();
				Array fig_y = new Array();

				ForwardIterator fig_iter = figures.start();
				while (!fig_iter.atEnd())
				{
					FigureUV fig = (FigureUV)fig_iter.nextElement();
					fig_x.add(fig.Start.u);
					fig_y.add(fig.Start.v);
					fig_x.add(fig.End.u); // Redundant within some sets..
					fig_y.add(fig.End.v);
				}

				int prev;
				int cur;

				// Starting prev at the last vertex closes the polygon, pairing the final point
				// back to the first.
				prev = v_count - 1;

				for (cur = 0; cur < v_count; cur++)
				{
					// For one edge from (0,0) to (1,0) to (0,1), the terms add up to 1, which is
					// twice the area, positive and therefore counter-clockwise. Points repeated
					// next to each other add zero.
					first = first + ((double)fig_x.at(prev) * (double)fig_y.at(cur) - (double)fig_x.at(cur) * (double)fig_y.at(prev));
					prev = cur;

				}

				// Only the sign is used. Arcs count only through their endpoints, so the result
				// assumes the chord polygon has the same winding as the curved path.
				return (first < 0);
			}
		}


		public override PointUV Centroid
		{
			get
			{
				// A lone closed child that is not a composite gives its own centroid. Otherwise
				// the answer is the center of the bounding box, or the origin when the composite
				// is empty.
				if (Figures.size() == 1 && !(Figures.front() is CompositeFigureUV) && ((FigureUV)Figures.front()).isClosed())
					return ((FigureUV)Figures.front()).Centroid;

				if (figures.size() != 0)
					return Extents.Center;

				return PointUV.ORIGIN_UV;
			}
		}


		public override Sequence ClosedFigures
		{
			get
			{
				return getClosedFigures(DEFAULT_CLOSED_FIGURE_TOLERANCE);
			}
		}

		//  This method assumes that all field values are valid and that a "composite figure"
		//  is just a collection of figures+points from which to construct a composite figure.
		//  If we have a number of items: F1, F2, F3, P1, P2, P3, then we have to figure out all
		//  combinations that would be valid within the composite.  For example:
		//
		//     + --- F1 --- P1 --- F2 ---*
		//  Outer !        SubFigure  Inner
		//  Figure!                    Figure
		//
		//  Assume the following combinations:
		//      F1, P1, F2:           valid SubFigure
		//      F3, P2, F1, P1, F2:   valid SubFigure
		//      F3:                   valid SubFigure
		//
		//      F1, F2:               invalid - the points of F1 and F2 do not connect
		//      F2:                   invalid
		//
		//  FAILURE is giving a F1, F2 can contribute nothing, or give the wrong SubFigure.

		/// <summary>
		/// Returns the closed figures for a supplied tolerance.
		/// </summary>
		/// <param name="closedFigureTolerance">Tolerance</param>
		/// <returns>A sequence of closed figures</returns>
		public Sequence getClosedFigures(double closedFigureTolerance)
		{
			analyzeFigureSet(closedFigureTolerance);
			return closedFigures;
		}

		/// <summary>
		/// Returns the figure sets contained in an enclosed cut.
		/// </summary>
		/// <returns>A sequence of figures sets</returns>
		public Sequence getContainedFigureSets(double closedFigureTolerance)
		{
			// Tracks processed figures by set membership, so each closed figure goes into exactly
			// one group.
			HashSet processedClosedFigures = new HashSet(false);
			Sequence allClosedFigures = new Array();

			// Sort the figures from largest extents to smallest.
			Sequence sortedClosedFigures = sortClosedFigures(closedFigureTolerance);

			IEnumerator figureIterator = sortedClosedFigures.elements();
			while (figureIterator.MoveNext())
			{
				FigureUV figure = figureIterator.Current as FigureUV;

				// Process any figure that has not been processed
				if (processedClosedFigures.get(figure) == null)
				{
					CompositeFigureUV containedFigures=new CompositeFigureUV();
					
					// Get all of the figures composing a figure.
					Sequence constituentFigures = new Array();
					figure.getRecursiveFigures(constituentFigures);
					containedFigures.addFigures(constituentFigures);

					// Mark the test figure as having been processed.
					// Since we are within the figure iterator, do not remove it.
					processedClosedFigures.add(figure);

					// Find any other figures contained within the test composite.
					foreach (FigureUV closedFigure in sortedClosedFigures)
					{
						if (processedClosedFigures.get(closedFigure) == null)
						{
							// Containment is tested by bounding box only, so a figure inside the
							// outer figure's box but outside its boundary is still grouped with
							// it.
							if (closedFigure.isInsideExtents(figure.Extents))
							{
								// Clear the container and get all of the figures composing the figure.
								constituentFigures.clear();
								closedFigure.getRecursiveFigures(constituentFigures);
								containedFigures.addFigures(constituentFigures);

								// Mark the test figure as having been processed.
								processedClosedFigures.add(closedFigure);
							}
						}
					}

					// Add the new composite figure to the container.
					allClosedFigures.add(containedFigures);
				}
			}

			return allClosedFigures;
		}

		/// <summary>
		/// This method returns the HashSet of unique figure signatures.
		/// </summary>
		/// <remarks>
		/// A figure signature is a value that allows the higher layers to indentify the figure
		/// of a set of figures as uniquely as possible. In the case of pocket figures, this signature
		/// would be the featureId of the contour.
		/// </remarks>
		/// <returns>The signature set</returns>
		public override HashSet getFigureSignitures()
		{
			HashSet signaturesSet = new HashSet();

			Sequence constituentFigures = new Array();
			getRecursiveFigures(constituentFigures);

			ForwardIterator it = constituentFigures.start();
			while (it.hasMoreElements())
			{
				FigureUV figure=(FigureUV)it.get();
				signaturesSet.add(figure.Signature);
				it.advance();
			}

			return signaturesSet;
		}

		/// <summary>
		/// This method clears all of the figure signitures.
		/// </summary>
		public override void clearFigureSignitures()
		{
			Sequence constituentFigures = new Array();
			getRecursiveFigures(constituentFigures);

			ForwardIterator it = constituentFigures.start();
			while (it.hasMoreElements())
			{
				FigureUV figure=(FigureUV)it.get();
				figure.Signature = null;
				it.advance();
			}
		}

		/// <summary>
		/// This method returns a map of the constituent figures in the pocket.
		/// Keyed by a unique integer generated to the caller.
		/// </summary>
		public HashMap getLoopIdMap(Int32[] baseLoopId)
		{
			HashMap loopIdPocketMap=new HashMap();

			Sequence openFigures=this.OpenFigures;
			Sequence closedFigures=this.ClosedFigures;

			// If there is only one open figure then they are asking for that figure
			if (openFigures.size()==1 & closedFigures.size()==0)
			{
				FigureUV figure=(FigureUV)openFigures.front();

				// Add the figure signatures to the pocket
				loopIdPocketMap.add(baseLoopId[0], figure.getFigureSignitures());
				baseLoopId[0]=baseLoopId[0] + 1;

				// Return the new map
				return loopIdPocketMap;
			}
			// If there is only one closed figure then they are asking for that figure
			else if (openFigures.size()==0 & closedFigures.size()==1)
			{
				FigureUV figure=(FigureUV)closedFigures.front();
				// Check to see if there is any geometry at all
				loopIdPocketMap.add(baseLoopId[0], figure.getFigureSignitures());
				baseLoopId[0]=baseLoopId[0] + 1;

				// Return the new map
				return loopIdPocketMap;
			}

			// We need to figure out a ordering to assign our loop ids. I am going to order
			// them by the size of there extents.
			Array sortedClosedFigures=new Array((Array)closedFigures);
			BinaryPredicate sortClosedFigures = (BinaryPredicate)new GreaterFigureExtent();
			try
			{
				Sorting.sort(sortedClosedFigures, sortClosedFigures);

				// Use the sorted list
				closedFigures = sortedClosedFigures;
			}
			catch (Exception)
			{
				Console.WriteLine("!!! --- Exception in Sorting.sort() within CompositeFigure.getLoopIdMap() --- !!!");
			}

			// Set the map
			ForwardIterator Cit=closedFigures.start();

			Int32 loopId=baseLoopId[0];
			while (Cit.hasMoreElements())
			{
				FigureUV figure=(FigureUV)Cit.get();

				// Add the figure signatures to the pocket
				loopIdPocketMap.add(loopId, figure.getFigureSignitures());
				loopId=loopId + 1;

				// Increment
				Cit.advance();
			}

			ForwardIterator Oit=openFigures.start();
			while (Oit.hasMoreElements())
			{
				FigureUV figure=(FigureUV)Oit.get();

				// Add the figure signatures to the pocket
				loopIdPocketMap.add(loopId, figure.getFigureSignitures());
				loopId=loopId + 1;

				// Increment
				Oit.advance();
			}

			baseLoopId[0]=loopId;

			// Return the new map
			return loopIdPocketMap;
		}

		public virtual Sequence ClosedAndOpenFigures
		{
			get
			{
				// Always go to the max tolerance so we are completely initialized.
				analyzeFigureSet(DEFAULT_CLOSED_FIGURE_TOLERANCE);

				Sequence closedAndOpenFigures = new Array();

				Copying.copy(closedFigures, closedAndOpenFigures);
				Copying.copy(openFigures, closedAndOpenFigures);

				
				return closedAndOpenFigures;
			}
		}

		public override PointUV End
		{
			get
			{
				// Return the end of the last figure in the path.
				if (figures.isEmpty())
					return null;

				FigureUV tempFigure = (FigureUV)figures.back();
				return tempFigure.End;
			}
		}

		public virtual Sequence Figures
		{
			get
			{
				// Returns a shallow copy of the list. Callers can reorder or resize the copy
				// freely, but they share the child figure objects.
				ICloneable cl=(ICloneable) figures;
				return (Sequence) cl.Clone();
			}
		}


		public override Sequence OpenFigures
		{
			get
			{
				analyzeFigureSet(DEFAULT_CLOSED_FIGURE_TOLERANCE);
				return openFigures;
			}
		}


		public override PointUV ReferencePoint
		{
			get
			{
				ForwardIterator iter = figures.start();
				while (!iter.atEnd())
				{
					return ((FigureUV)iter.nextElement()).ReferencePoint;
				}
				return null;
			}
		}


		public override PointUV Start
		{
			get
			{
				// Return the start of the first figure in the path.
				if (figures.isEmpty())
					return null;

				FigureUV tempFigure = (FigureUV)figures.front();
				return tempFigure.Start;
			}
		}


		public override Sequence SelfIntersections
		{
			get
			{
				Sequence intersections = new Array();
				Sequence figures = Figures;

				for (int i = 0; i < figures.size(); i++)
				{
					FigureUV figure = (FigureUV)figures.at(i);

					// Get all of the self intersections from the figure.
					Copying.copy(figure.SelfIntersections, intersections);

					// Now intersect with the remainder of the figures.
					for (int j = i + 1; j < figures.size(); j++)
					{
						FigureUV intersectFigure = (FigureUV)figures.at(j);
						Sequence tempIntersections = figure.getIntersections(intersectFigure);

						// The special case of two open figures connected
						// end-to-end call be ignored as these becomes a common
						// situation with our initial quasi-composite figures.
						if (figure.Open && intersectFigure.Open)
						{
							ForwardIterator iterator = tempIntersections.start();
							while (!iterator.atEnd())
							{
								PointUV intersectPoint = (PointUV)iterator.nextElement();

								if ((figure.Start.Equals(intersectPoint) || figure.End.Equals(intersectPoint)) && (intersectFigure.Start.Equals(intersectPoint) || intersectFigure.End.Equals(intersectPoint)))
								{
								}
								else
								{
									intersections.add(intersectPoint);
								}
							}
						}
						else
						{
							Copying.copy(tempIntersections, intersections);
						}
					}
				}
				return intersections;
			}
		}


		public override bool Degenerate
		{
			get
			{
				return false;
			}

		}

		public override double getLength()
		{
			double length = 0.0;

			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				length = length + ((FigureUV)iter.nextElement()).getLength();
			}

			return length;
		}

		public virtual void addFigure(FigureUV figure)
		{
			figures.add(figure);

			// Our extents list will no longer be valid.
			resetCachedData();
			isFigureSetReady = false;
		}

		public virtual void addFigures(ExtentUV targetExtent)
		{
			LineUV[] sides = targetExtent.Sides;

			for (int i = 0; i < sides.Length; i++)
			{
				figures.add(sides[i]);
			}

			// Our extents list will no longer be valid.
			resetCachedData();
			isFigureSetReady = false;
		}

		public virtual void addFigures(Sequence figures)
		{
			Copying.copy(figures, this.figures);

			// Our extents list will no longer be valid.
			resetCachedData();
			isFigureSetReady = false;
		}

		public virtual void clearFigure()
		{
			figures.clear();

			// Our extents list will no longer be valid.
			resetCachedData();
			isFigureSetReady = false;
		}

		public virtual bool containsEquivalent(FigureUV figure, bool allowReversed)
		{
			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				FigureUV curFigure = (FigureUV)iter.nextElement();
				if (curFigure.isEquivalent(figure))
					return true;

				if (allowReversed)
				{
					FigureUV reversedFigure = figure.copy();
					reversedFigure.reverse();
					if (curFigure.isEquivalent(reversedFigure))
						return true;
				}
			}
			return false;
		}


		/// <summary>
		/// Gathers the points where hatchLine crosses every child, recursing into nested
		/// composites. Children also report points where a crossing falls on a junction, as tagged
		/// pairs. The steps below keep such a point only when two distinct pieces meet at it, so a
		/// crossing is not counted twice or lost.
		/// </summary>
		public Sequence getHatchLineIntersections(LineUV hatchLine, double tolerance)
		{
			PointCollectionUV pointsCollection = new PointCollectionUV();
			Sequence pointsPairs = new Array();

			IEnumerator fileIterator = figures.elements();
			while (fileIterator.MoveNext())
			{
				FigureUV currentFigure = (FigureUV)fileIterator.Current;

				// Recurse sub figures.
				if (currentFigure is CompositeFigureUV)
				{
					Sequence currentIntersections = ((CompositeFigureUV)currentFigure).getHatchLineIntersections(hatchLine, tolerance);
					pointsCollection.addPoints(currentIntersections);
				}
				// For each curve / mesh figure , get the intersections 
				else
				{
					Sequence currentIntersections = new Array();
					currentFigure.getHatchLineMeshIntersections(hatchLine, tolerance, currentIntersections, pointsPairs);
					pointsCollection.addPoints(currentIntersections);
				}
			}

			// Go through and check to see that we recorded any points that were not in the hatch line.
			if (pointsPairs.isEmpty() == false)
			{
				// Create a few vectors for organizing the points.
				Array thisStartThatEnd=new Array();
				Array thisEndThatStart=new Array();
				Array thisStartThatStart=new Array();
				
				// Go through each point pair and determine if the first point is on this
				// figure and the other on another. If so place in the appropriate buckets.
				IEnumerator pairsIter=pointsPairs.elements();
				while (pairsIter.MoveNext())  
				{
					Pair pair=(Pair) pairsIter.Current;

					// The tag 1 marks a point at this piece's start where another piece ends, -1
					// marks the reverse, and any other value carries a pair of points.
					int pairKey=(int) pair.first;
					if (pairKey==1)
					{
						thisStartThatEnd.add(pair.second);
					}
					else if (pairKey==-1)
					{
						thisEndThatStart.add(pair.second);
					}
					else
					{
						thisStartThatStart.add(pair.second);
					}

				}
				
				// Now go through the combinations. If the points match then just ignore the pair altogether
				// as we have a legal meshes that have overlapping ends.
				Array thisPointsFound=new Array();
				Array thatPointsFound=new Array();
				while (thisStartThatEnd.isEmpty()==false)
				{
					// Remove the point for processing.
					PointUV currentPoint=(PointUV) thisStartThatEnd.popBack();

					// Try to remove a second.
					if (PointCollectionUV.findAndRemove(thisStartThatEnd, currentPoint, tolerance)==true)
					{
						// Do nothing
					}
					else if (PointCollectionUV.findAndRemove(thisEndThatStart, currentPoint, tolerance)==true)
					{
						pointsCollection.addPoint(currentPoint);
					}
					else
					{
						thisPointsFound.pushBack(currentPoint);
					}
				}

				// Now do the same with the other
				while (thisEndThatStart.isEmpty()==false)
				{
					// Remove the point for processing.
					PointUV currentPoint=(PointUV) thisEndThatStart.popBack();

					// Try to remove a second.
					if (PointCollectionUV.findAndRemove(thisEndThatStart, currentPoint, tolerance)==false)
					{
						thatPointsFound.pushBack(currentPoint);
					}
				}

				// Begin to pop off of this start/that end and see if the point is advertised in one of the
				// "this" or "that" vectors.
				while (thisStartThatStart.isEmpty()==false)
				{

					// Get the pair.
					Pair pair=(Pair) thisStartThatStart.popBack();

					PointUV point1=(PointUV) pair.first;
					int foundPoint1=0;
					if (PointCollectionUV.findAndRemove(thisPointsFound, point1, tolerance)==true)
					{
						// Found on "this"
						foundPoint1=1;
					}
					else if (PointCollectionUV.findAndRemove(thatPointsFound, point1, tolerance)==true)
					{
						// Found on that
						foundPoint1=-1;
					}

					if (foundPoint1!=0)
					{
						PointUV point2=(PointUV) pair.second;
						int foundPoint2=0;
						if (PointCollectionUV.findAndRemove(thisPointsFound, point2, tolerance)==true)
						{
							// Found on "this"
							foundPoint2=1;
						}
						else if (PointCollectionUV.findAndRemove(thatPointsFound, point2, tolerance)==true)
						{
							// Found on that
							foundPoint2=-1;
						}

						if (foundPoint2!=0)
						{
							// The pair's first point is added only when its two points were found
							// on different lists.
							if (foundPoint1!=foundPoint2)
							{
								pointsCollection.addPoint(point1);
							}
						}
					}
				}
			}

			// Get the final set of points.
			Sequence points=pointsCollection.Points;
			return points;
		}

		/// <summary>
		/// Uses the same junction handling as getHatchLineIntersections, but against the infinite
		/// extension of targetLine.
		/// </summary>
		public override Sequence getInfiniteLineIntersections(LineUV targetLine, double tolerance)
		{
			PointCollectionUV pointsCollection = new PointCollectionUV();
			Sequence pointsPairs = new Array();

			IEnumerator fileIterator = figures.elements();
			while (fileIterator.MoveNext())
			{
				FigureUV currentFigure = (FigureUV)fileIterator.Current;

				// Recurse sub figures.
				if (currentFigure is CompositeFigureUV)
				{
					Sequence currentIntersections = ((CompositeFigureUV)currentFigure).getInfiniteLineIntersections(targetLine, tolerance);
					pointsCollection.addPoints(currentIntersections);
				}
				// For each curve / mesh figure , get the intersections 
				else
				{
					Sequence currentIntersections = new Array();
					currentFigure.getInfiniteLineMeshIntersections(targetLine, tolerance, currentIntersections, pointsPairs);
					pointsCollection.addPoints(currentIntersections);
				}
			}

			// Go through and check to see that we recorded any points that were not in the hatch line.
			if (pointsPairs.isEmpty() == false)
			{
				// Create a few vectors for organizing the points.
				Array thisStartThatEnd=new Array();
				Array thisEndThatStart=new Array();
				Array thisStartThatStart=new Array();
				
				// Go through each point pair and determine if the first point is on this
				// figure and the other on another. If so place in the appropriate buckets.
				IEnumerator pairsIter=pointsPairs.elements();
				while (pairsIter.MoveNext())  
				{
					Pair pair=(Pair) pairsIter.Current;

					int pairKey=(int) pair.first;
					if (pairKey==1)
					{
						thisStartThatEnd.add(pair.second);
					}
					else if (pairKey==-1)
					{
						thisEndThatStart.add(pair.second);
					}
					else
					{
						thisStartThatStart.add(pair.second);
					}

				}
				
				// Now go through the combinations. If the points match then just ignore the pair altogether
				// as we have a legal meshes that have overlapping ends.
				Array thisPointsFound=new Array();
				Array thatPointsFound=new Array();
				while (thisStartThatEnd.isEmpty()==false)
				{
					// Remove the point for processing.
					PointUV currentPoint=(PointUV) thisStartThatEnd.popBack();

					// Try to remove a second.
					if (PointCollectionUV.findAndRemove(thisStartThatEnd, currentPoint, tolerance)==true)
					{
						// Do nothing
					}
					else if (PointCollectionUV.findAndRemove(thisEndThatStart, currentPoint, tolerance)==true)
					{
						pointsCollection.addPoint(currentPoint);
					}
					else
					{
						thisPointsFound.pushBack(currentPoint);
					}
				}

				// Now do the same with the other
				while (thisEndThatStart.isEmpty()==false)
				{
					// Remove the point for processing.
					PointUV currentPoint=(PointUV) thisEndThatStart.popBack();

					// Try to remove a second.
					if (PointCollectionUV.findAndRemove(thisEndThatStart, currentPoint, tolerance)==false)
					{
						thatPointsFound.pushBack(currentPoint);
					}
				}

				// Begin to pop off of this start/that end and see if the point is advertised in one of the
				// "this" or "that" vectors.
				while (thisStartThatStart.isEmpty()==false)
				{

					// Get the pair.
					Pair pair=(Pair) thisStartThatStart.popBack();

					PointUV point1=(PointUV) pair.first;
					int foundPoint1=0;
					if (PointCollectionUV.findAndRemove(thisPointsFound, point1, tolerance)==true)
					{
						// Found on "this"
						foundPoint1=1;
					}
					else if (PointCollectionUV.findAndRemove(thatPointsFound, point1, tolerance)==true)
					{
						// Found on that
						foundPoint1=-1;
					}

					if (foundPoint1!=0)
					{
						PointUV point2=(PointUV) pair.second;
						int foundPoint2=0;
						if (PointCollectionUV.findAndRemove(thisPointsFound, point2, tolerance)==true)
						{
							// Found on "this"
							foundPoint2=1;
						}
						else if (PointCollectionUV.findAndRemove(thatPointsFound, point2, tolerance)==true)
						{
							// Found on that
							foundPoint2=-1;
						}

						if (foundPoint2!=0)
						{
							if (foundPoint1!=foundPoint2)
							{
								pointsCollection.addPoint(point1);
							}
						}
					}
				}
			}

			// Get the final set of points.
			Sequence points=pointsCollection.Points;
			return points;
		}

		/// <summary>
		/// Crossings are collected only from the direct children, with no recursion. Duplicates are
		/// removed using Array.contains, so exact equality applies. When sort is true, points are
		/// ordered by distance from the line's start.
		/// </summary>
		public override Sequence getIntersectionsWithLine(LineUV intersectLine, bool sort)
		{
			Sequence allIntersections = new Array();

			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				FigureUV curFigure = (FigureUV)iter.get();

				Sequence curIntersections = curFigure.getIntersectionsWithLine(intersectLine, false);

				ForwardIterator intIter = curIntersections.start();
				while (!intIter.atEnd())
				{
					PointUV curPoint = (PointUV)intIter.get();
					if (!allIntersections.contains(curPoint))
					{
						allIntersections.add(curPoint);
					}

					intIter.advance();
				}

				iter.advance();
			}

			if (sort)
			{
				Sorting.sort(allIntersections, new FigureUV.DistanceSortPredicate(intersectLine.Start));
			}

			return allIntersections;
		}


		public virtual FigureUV getAt(int index)
		{
			if (figures.isEmpty())
				return null;

			return (FigureUV)figures.at(index);
		}

		/// <summary>
		/// A composite is closed when every open child endpoint is matched by another endpoint;
		/// each point that matches is removed from the list in pairs. Children that are closed on
		/// their own are skipped. An empty composite is never closed.
		/// </summary>
		public override bool isClosed()
		{
			Array endPoints = new Array();

			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				FigureUV curFigure = (FigureUV)iter.nextElement();
				if (!curFigure.isClosed())
				{
					PointUV start = curFigure.Start;
					PointUV end = curFigure.End;

					// Remove one if it is in there.
					if (start != null && !removePoint(endPoints, start))
						endPoints.add(start);

					if (end != null && !removePoint(endPoints, end))
						endPoints.add(end);

				}
			}

			return ((endPoints.size() == 0) && (figures.size() > 0));
		}


		public virtual bool isIdentical(FigureUV figure)
		{
			if (figure is CompositeFigureUV == false)
			{
				return false;
			}

			Sequence items1 = Figures;
			Sequence items2 = ((CompositeFigureUV)figure).Figures;

			if (items1.size() != items2.size())
				return false;

			IEnumerator iter1 = items1.elements();
			IEnumerator iter2 = items2.elements();
			while (iter1.MoveNext())
			{
				iter2.MoveNext();

				FigureUV curFigure1 = (FigureUV)iter1.Current;
				FigureUV curFigure2 = (FigureUV)iter2.Current;
				if (!curFigure1.isEquivalent(curFigure2))
				{
					return false;
				}
			}

			return true;
		}

		public override bool isIntersectingExtents(ExtentUV extents)
		{
			Sequence figures = new Array();
			getRecursiveFigures(figures);

			// Get an extents object to test to see if we have any intersecting figures
			RectangleUV targetExtent=new RectangleUV(extents);

			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				FigureUV curFigure = (FigureUV)iter.nextElement();
				Sequence curLineIntersects = curFigure.getIntersections(targetExtent);
				if (!curLineIntersects.isEmpty())
					return true;
			}
			return false;
		}

		public override void applyTransform(TransformUV transform)
		{
			// Apply the transformation to all figures
			IEnumerator fileIterator = figures.elements();
			while (fileIterator.MoveNext())
			{
				((FigureUV)fileIterator.Current).applyTransform(transform);
			}

			// The closed and open split is kept here; it holds references to the same child
			// objects, which are transformed in place.
			resetCachedData();
		}
		

		public override FigureUV copy()
		{
			CompositeFigureUV newComposite = new CompositeFigureUV();
			copyFiguresInto(newComposite);
			return newComposite;
		}

		protected void copyFiguresInto(CompositeFigureUV newComposite)
		{
			int size = countFigures();
			for (int i = 0; i < size; i++)
			{
				FigureUV sourceFigure = getFigure(i);
				FigureUV copyFigure = sourceFigure.copy();

				// Does the type have a signature?
				if (sourceFigure is SimpleFigureUV)
				{
					string sig = ((SimpleFigureUV)sourceFigure).Signature;
					copyFigure.Signature = sig;
				}

				// Add the copy to the composite.
				newComposite.addFigure(copyFigure);
			}
		}

		public override Object Clone()
		{
			return copy();
		}

		public virtual int countFigures()
		{
			return figures.size();
		}

		/// <summary>
		/// This method visits all contained figures, even those within composites.
		/// </summary>
		/// <returns>The count</returns>
		public virtual int countFiguresRecursive()
		{
			int figureCount = 0;

			ForwardIterator iter = figures.start();
			while (iter.hasMoreElements())
			{
				FigureUV curFigure = (FigureUV)iter.get();
				if (curFigure is CompositeFigureUV)
				{
					figureCount = figureCount + ((CompositeFigureUV)curFigure).countFiguresRecursive();
				}
				else
				{
					figureCount++;
				}

				iter.advance();
			}

			return figureCount;
		}



		public virtual FigureUV getFigure(int index)
		{
			return (FigureUV)figures.at(index);
		}



		/// <summary>
		/// Returns only the leaf figures, in depth-first order, keeping those the filter accepts or
		/// all of them when the filter is null.
		/// </summary>
		public virtual void getRecursiveFigures(Sequence constituentFigures, UnaryPredicate filterPredicate=null)
		{
			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				FigureUV curFigure = (FigureUV)iter.nextElement();
				if (curFigure is CompositeFigureUV)
				{
					((CompositeFigureUV)curFigure).getRecursiveFigures(constituentFigures, filterPredicate);
				}
				else
				{
					if (filterPredicate == null || filterPredicate.execute(curFigure))
					{
						constituentFigures.add(curFigure);
					}
				}
			}
		}

		//  Picture the following shape:
		//
		//    P1            P2
		//    +------*-------+
		//
		//  If we are asking the composite if it has "bad'' points then we could see three places as
		//  a poly-valent point:  P1, P2 and their common coincident point.  Is the true answer
		//  two points or three?
		//
		//    1. Check if we have 2 points each compared to all figure starts and ends in the collection.

		public override bool hasPolyvalentPoints()
		{
			// First create two sequences with copies of the figures. This will be more reliable in the long run.
			Sequence figureTestSet = new Array();
			Sequence figureCompareSet = new Array();
			Copying.copy(figures, figureTestSet);
			Copying.copy(figures, figureCompareSet);

			ForwardIterator testFigureIter = figureTestSet.start();
			while (!testFigureIter.atEnd())
			{
				// Get the test figure and reset the match counter.
				FigureUV curTestFigure = (FigureUV)testFigureIter.nextElement();
				bool foundMatch = false;

				ForwardIterator compareFigureIter = figureCompareSet.start();
				while (!compareFigureIter.atEnd())
				{
					// Get the compare figure.
					FigureUV curCompareFigure = (FigureUV)compareFigureIter.nextElement();

					if (!curCompareFigure.Equals(curTestFigure) && !curTestFigure.Extents.Empty && !curCompareFigure.Extents.Empty)
					{
						if (curTestFigure.Start.Equals(curCompareFigure.Start) || curTestFigure.Start.Equals(curCompareFigure.End))
						{
							// We matched at least one point now. If this is the second match into the set
							// then return true to indicate we have a poly-valent point.
							if (!foundMatch)
								foundMatch = true;
							else
								return true;
						}
					}
				}
			}


			// All of our points passed a poly-valency test.
			return false;
		}

		public override void processPrimitives(IFigureFunctionUV function)
		{
			Applying.forEach(figures, new ProcessPrimativesFunction(function));
		}

		public virtual void removeFigure(FigureUV figureToRemove)
		{
			bool figureSetChanged = false;

			// Removing items from the list while iterating over it with foreach can break the
			// enumeration if anything matches.
			foreach (FigureUV curFigure in figures)
			{
				if (curFigure.Equals(figureToRemove))
				{
					// Sequence.remove takes out every equal element, not just the one being
					// visited.
					figures.remove(curFigure);
					figureSetChanged = true;
				}
			}

			if (figureSetChanged)
			{
				// Our extents list will no longer be valid.
				resetCachedData();
				isFigureSetReady = false;
			}
		}

		public override void reverse()
		{
			// Reverse all constituent figures.
			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				((FigureUV)iter.nextElement()).reverse();
			}

			// Reverse the sequence.
			Reversing.reverse(figures);

			// Our extents list will no longer be valid.
			resetCachedData();
			isFigureSetReady = false;
		}

		public override void setSegmentCount(int segmentCount)
		{
			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				((FigureUV)iter.nextElement()).setSegmentCount(segmentCount);
			}
		}


		/// <summary>
		/// Each child adds its clipped pieces to result in turn, so their order follows the child
		/// order.
		/// </summary>
		protected internal override CompositeFigureUV addClipResult(
			FigureUV clippingFigure, 
			CompositeFigureUV result, 
			bool isClippingFigureClosed, 
			ExtentUV clippingFigureExtents)
		{
			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				result =
					((FigureUV)iter.nextElement()).addClipResult(
					clippingFigure,
					result,
					isClippingFigureClosed,
					clippingFigureExtents);
			}
			return result;
		}

		/// <summary>
		/// Similar to a simple figure, this method will load the constituent figure meshes into
		/// a single array one after the other. The key difference here is that each figure is
		/// repeated by adding an additional vertex between figures. The data can then be used
		/// to create a single sequential mesh.
		/// </summary>
		/// <returns>The list of paired vertex data.</returns>
		public float[] generateSingleCiruitSequentialMeshData()
		{
			int totalPointCount=0;
			int pointsFound=0;

			IEnumerator figuresList = figures.elements();
			while (figuresList.MoveNext())
			{
				FigureUV currentFigure = (FigureUV)figuresList.Current;
                if (currentFigure.VertexCount > 0)
                    pointsFound++;
				totalPointCount = totalPointCount + currentFigure.VertexCount;
			}

			// Add a return pair for each figure except the last figure.
			totalPointCount=totalPointCount - (pointsFound - 1);

			// Create the output arrays.
			float[] meshVertices = new float[totalPointCount * 3];

			// Now go through all figures and set the point and index values. This is the same
			// conversion process used in SimpleFigure.
			int targetVertexIndex=0;
			figuresList = figures.elements();
            int figureCount = 0;
			while (figuresList.MoveNext())
			{
				FigureUV currentFigure = (FigureUV)figuresList.Current;
				FloatArray currentVertexData=currentFigure.VertexData;
				int vertexDataSize=currentVertexData.size();
				
				// Copy the data from the current figure to our composite target set.
                int currentVertexIndex = figureCount == 0 ? 0 : 3;
                // The second and each subsequent loop will skip the first xyz coordinate since that
                // coordinate corresponds to the end of the previous figure.
                for (int i=currentVertexIndex; i<vertexDataSize; i++)
				{
					meshVertices[targetVertexIndex]=currentVertexData.floatAt(i);
					targetVertexIndex++;
				}

                figureCount += 1;
            };

			return meshVertices;
		}



		// This will return a composite figure containing intersection points with another
		// figure.  This will be suitable for converting a FiguresOperation to a composite
		// as seen in the GeomUtils.makeComplex() method.
		public Sequence getCompositeIntersections(FigureUV that)
		{
			Array intersections = new Array();

			if (that is CompositeFigureUV)
			{
				return intersections;
			}

			ForwardIterator iter = figures.start();
			while (iter.hasMoreElements())
			{
				// fig is this (self)
				FigureUV fig = iter.get() as FigureUV;

				if (fig is CompositeFigureUV)
				{
					// "Copy" intersections from the result into this container.
					Copying.copy(((CompositeFigureUV)fig).getCompositeIntersections(that), intersections);
				}
				else
				{
					// "Copy" intersections from the result into this container.
					Copying.copy(fig.getIntersections(that), intersections);
				}
				iter.advance();
			}
			return intersections;
		}


		// For every figure within this figure, set the mesh data.
		// This is different from the GeomUtils/Simple version in that
		// we use a separate vertex buffer.
		public override void generateMeshData()
		{
			int totalPointCount=0;
			int totalIndexCount=0;

			IEnumerator figuresList = figures.elements();
			while (figuresList.MoveNext())
			{
				FigureUV currentFigure = (FigureUV)figuresList.Current;
				totalPointCount = totalPointCount + currentFigure.VertexCount;
				// Each child's closing zero is dropped, and one zero is added back below. For
				// example, two face lists of sizes 5 and 7 give 4 + 6 + 1 = 11 entries.
				totalIndexCount = totalIndexCount + currentFigure.FaceDataSize - 1;
			}
			totalIndexCount=totalIndexCount+1;

			// Create the output arrays.
			float[] meshVertices=new float[totalPointCount * 3];
			int[] meshFaces=new int[totalIndexCount];

			// Now go through all figures and set the point and index values. This is the same
			// conversion process used in SimpleFigure.
			int bufferIndexOffset=0;
			int targetVertexIndex=0;
			int targetFaceIndex=0;
			figuresList = figures.elements();
			while (figuresList.MoveNext())
			{
				FigureUV currentFigure = (FigureUV)figuresList.Current;
				FloatArray currentVertexData=currentFigure.VertexData;
				IntArray currentFaceData=currentFigure.FaceData;

				// Copy the data from the current figure to our composite target set.
				int currentFaceDataSize=currentFaceData.size();
				for (int i=0; i<currentFaceDataSize; i++)
				{
					// Shifts every entry by the number of vertices already written, so the indices
					// point into the merged vertex buffer. This also shifts the count fields,
					// which the loop below corrects.
					meshFaces[targetFaceIndex + i]=currentFaceData.intAt(i) + bufferIndexOffset;
				}
				int sizeFaces=0;
				int j = 0;
				// Walks the records, putting the unshifted count back at each record head, and
				// stops at the child's closing zero. The next child then writes over that zero.
				while ((sizeFaces=currentFaceData.intAt(j))>0)
				{
					meshFaces[targetFaceIndex]=sizeFaces;
					targetFaceIndex=targetFaceIndex + sizeFaces + 1;
					j+=sizeFaces + 1;
				}
				
				int currentVertexDataSzie=currentVertexData.size();
				for (int i=0; i<currentVertexDataSzie; i++)
				{
					meshVertices[targetVertexIndex + i]=currentVertexData.floatAt(i);
				}

				// Three floats make one vertex, so the index offset grows by the child's vertex
				// count.
				bufferIndexOffset=bufferIndexOffset + currentVertexDataSzie / 3;
				targetVertexIndex=targetVertexIndex + currentVertexDataSzie;
			}

			meshFaces[totalIndexCount-1] = 0;
			setMeshData(meshVertices, meshFaces);
		}



		/// <summary>
		/// Fills closedFigures and openFigures from the children once, then caches them until the
		/// figure set changes. The tolerance is used only on the first call after a change; later
		/// calls reuse the cached split whatever tolerance they pass.
		/// </summary>
		private void analyzeFigureSet(double closedFigureTolerance)
		{
			if (!isFigureSetReady)
			{
				// The ready flag is set before the work is done, so a call made again during the
				// analysis gets the partial split instead of starting over.
				isFigureSetReady = true;
				closedFigures = new Array();
				openFigures = new Array();

				ForwardIterator iter = figures.start();
				while (!iter.atEnd())
				{
					FigureUV curFigure = (FigureUV)iter.nextElement();

					// Each child reports its own closed and open parts, so nested composites are
					// split through their own analysis.
					Copying.copy(curFigure.ClosedFigures, closedFigures);
					Copying.copy(curFigure.OpenFigures, openFigures);
				}

				analyzeOpenFigureSet(closedFigureTolerance);
			}
		}


		/// <summary>
		/// Joins open figures end to end into chains. Each chain starts from the front open figure
		/// and grows at both ends until no figure touches either free end or the ends meet. A chain
		/// whose ends meet within tolerance becomes a closed composite; any other chain of two or
		/// more figures stays open as a composite, and a lone figure goes back to the open set
		/// unchanged.
		/// </summary>
		private void analyzeOpenFigureSet(double closedFigureTolerance)
		{
			Sequence convertedClosedFigures = new Array();
			Sequence unconvertedOpenFigures = new Array();

			DList subComposite = new DList();

			FigureUV lftFigure, rgtFigure;
			PointUV lftPoint = PointUV.ORIGIN_UV;
			PointUV rgtPoint = PointUV.ORIGIN_UV;
			bool formNewComposite = true;
			bool haveLeftFigure = true;
			bool haveRightFigure = true;

			// Refactored from the use of an external iterator which caused a ConcurrentModificationException in JDK1.4
			while ((!openFigures.isEmpty()))
			{
				if (formNewComposite)
				{
					// Popping from the front means each pass removes at least one figure from
					// openFigures, so the outer loop always ends.
					rgtFigure = (FigureUV)openFigures.popFront();

					subComposite.clear();
					subComposite.add(rgtFigure);

					formNewComposite = false;

					// Grab the start and end points. Get at least one extra operation in there ...
					lftPoint = rgtFigure.Start;
					rgtPoint = rgtFigure.End;
					haveLeftFigure = true;
					haveRightFigure = true;
				}

				if (haveLeftFigure)
				{
					// Go through the open figures until we can not find a figure any longer that we capture.
					lftFigure = (FigureUV)Finding.detect(openFigures, new ContinuityUnaryPredicate(lftPoint, closedFigureTolerance));
					if (lftFigure != null)
					{
						// Add the left figure as we got a match.
						subComposite.insert(0, lftFigure);

						// Remove the figure from the processing cue.
						openFigures.remove(lftFigure);

						// Reorient the figure if neccessary
						if (lftPoint.equals(lftFigure.Start, closedFigureTolerance))
						{
							// A figure added on the left must end at the current left point. If
							// its start is the touching end, it is reversed in place, which also
							// changes the caller's figure object.
							lftFigure.reverse();
						}

						// Set the left point from the new ...
						lftPoint = lftFigure.Start;
						// When the two free ends meet, the chain is a loop and growth stops on
						// both sides, even if more open figures remain.
						if (lftPoint.equals(rgtPoint, closedFigureTolerance))
						{
							haveLeftFigure = false;
							haveRightFigure = false;
						}
					}
					else
					{
						haveLeftFigure = false;
					}
				}

				if (haveRightFigure)
				{
					// Grab the right figure until we no longer find a figure in the cue that fits.
					rgtFigure = (FigureUV)Finding.detect(openFigures, new ContinuityUnaryPredicate(rgtPoint, closedFigureTolerance));
					if (rgtFigure != null)
					{
						// Add the right figure as we got a match.
						subComposite.add(rgtFigure);

						// Remove the figure from the processing cue.
						openFigures.remove(rgtFigure);

						// Reorient the figure if neccessary
						if (rgtPoint.equals(rgtFigure.End, closedFigureTolerance))
						{
							// A figure added on the right must start at the current right point.
							// If its end is the touching end, it is reversed in place.
							rgtFigure.reverse();
						}

						// Set the left point from the new ...
						rgtPoint = rgtFigure.End;
						if (lftPoint.equals(rgtPoint, closedFigureTolerance))
						{
							haveLeftFigure = false;
							haveRightFigure = false;
						}
					}
					else
					{
						haveRightFigure = false;
					}
				}

				// A chain is finished when no open figures remain or neither end can grow. With an
				// empty queue this also fires while one side could still grow, which is harmless
				// because nothing is left to add.
				if (openFigures.isEmpty() || (!haveRightFigure && !haveLeftFigure))
				{
					if (subComposite.size() > 1)
					{
						CompositeFigureUV newComposite = new CompositeFigureUV();

						// The chain is cloned because subComposite is cleared and reused for the
						// next chain.
						newComposite.addFigures((Sequence)subComposite.Clone());

						// Before we can put this figure in the open set or the converted set
						// we must prepare a test. If the sub-composite is closed BEFORE adding
						// it to the converted closed figures then we need to not check that any
						// further!
						if (rgtPoint.equals(lftPoint, closedFigureTolerance))
						{
							convertedClosedFigures.add(newComposite);
						}
						else
						{
							unconvertedOpenFigures.add(newComposite);
						}
					}
					else
					{
						// If the figure did not get turned into a group then the single
						// item is returned to the open set.
						unconvertedOpenFigures.add(subComposite.at(0));
					}

					// Reset the flag so a new sub composite is created.
					formNewComposite = true;
				}
			}

			// Swap the converted open figures to the main stack.
			openFigures = unconvertedOpenFigures;

			// Add the closed figures from both the normal closed and converted closed
			// figures to the closedFigures variable.
			IEnumerator converted_figures = convertedClosedFigures.elements();
			while (converted_figures.MoveNext())
			{
				closedFigures.add(converted_figures.Current);
			}
		}


		/// <summary>
		/// Returns true only once a second figure touches the point, and always false when there
		/// are fewer than two figures.
		/// </summary>
		private bool isPointDivalent(PointUV point)
		{
			bool foundPointMatch = false;

			// If we are initializing this must be a dead point in the collection; there it
			// is true that it is poly-valent (a single point).
			if (figures.size() > 1)
			{

				ForwardIterator iter = figures.start();
				while (!iter.atEnd())
				{
					FigureUV curFigure = (FigureUV)iter.nextElement();

					if (curFigure.Start.Equals(point) || curFigure.End.Equals(point))
					{
						// We matched at least one point now. If this is the second match into the set
						// then return true to indicate we have a poly-valent point.
						if (!foundPointMatch)
						{
							foundPointMatch = true;
						}
						else
						{
							return true;
						}
					}
				}
			}

			// This point was not matched in any way.
			return false;
		}


		public override void modifyFigure(PointUV referencePoint)
		{
			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				((FigureUV)iter.nextElement()).modifyFigure(referencePoint);
			}
		}


		/// <summary>
		/// Reports whether at least one equal point was taken out of the list.
		/// </summary>
		private bool removePoint(Sequence points, PointUV pointToRemove)
		{
			return (points.remove(pointToRemove) > 0);
		}
		#region IDataAlongPathUV Members

		/// <summary>
		/// Evaluates only the first open figure, or the first closed figure when there are no open
		/// ones; any other loops or chains in the composite are ignored.
		/// </summary>
		public bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint)
		{
			// Return the data for the first open figure or, if no open figures exist,
			// return data for the first closed figure.
			FigureUV pFigure = null;
			Sequence openFigSequence = this.OpenFigures;
			if (openFigSequence.size() > 0)
				pFigure = (FigureUV)openFigSequence.front();
			else
			{
				Sequence closedFigSeq = this.ClosedFigures;
				if (closedFigSeq.size() > 0)
					pFigure = (FigureUV)closedFigSeq.front();
			}
			
			IDataAlongPathUV alongPathUVFigure = pFigure as IDataAlongPathUV;
			if (alongPathUVFigure == null)
			{
				paramAt = 0.0;
				pointAt = null;
				tangentAt = null;
				bIsAtTerminalPoint = null;
				return false;
			}
			if (!(alongPathUVFigure is CompositeFigureUV))
				return alongPathUVFigure.evaluateAtPercentAlong(percentAlong, out paramAt, out pointAt, out tangentAt, out bIsAtTerminalPoint);
			else
				return (alongPathUVFigure as CompositeFigureUV).localEvaluateAtPercentAlong(percentAlong, out paramAt, out pointAt, out tangentAt, out bIsAtTerminalPoint);
		}

		/// <summary>
		/// Maps a percentage over the whole composite onto the single child that holds that
		/// distance. Every child must be a non-composite IDataAlongPathUV, or nothing is evaluated
		/// and false is returned.
		/// </summary>
		private bool localEvaluateAtPercentAlong(double percentAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint)
		{
			int iLengthCounter = -1;
			double[] dTotalLengths = new double[figures.size()];
			double dTotalLength = 0.0;
			foreach (FigureUV pFigure in figures)
			{
				iLengthCounter++;
				IDataAlongPathUV dataPath = pFigure as IDataAlongPathUV;
				if ((dataPath == null) || (dataPath is CompositeFigureUV))
				{
					paramAt = 0.0;
					pointAt = null;
					tangentAt = null;
					bIsAtTerminalPoint = null;
					return false;
				}
				dTotalLengths[iLengthCounter] = dataPath.TotalLength;
				dTotalLength += dTotalLengths[iLengthCounter];
			}

			bIsAtTerminalPoint = false;

			// Clamp the percent if necessary
			percentAlong = percentAlong > 100.0 ? 100.0 : percentAlong;
			percentAlong = percentAlong < 0.0 ? 0.0 : percentAlong;
			// Convert the condition to a distance along
			double dConvertedToDistance = percentAlong / 100.0 * dTotalLength;
			// Going forward, we assume that the percent along should start off as a distance since we're
			// dealing with composite figures.
			double dTotalDistanceAlong = 0.0d;
			// Iterate through all of the figures:
			iLengthCounter = 0;
			for (; iLengthCounter < figures.size(); ++iLengthCounter)
			{
				double dOldDistanceAlong = dTotalDistanceAlong;

				// Sum the total distance.
				dTotalDistanceAlong += dTotalLengths[iLengthCounter];
				// If the distance desired is less than the distance summation, then that means the given percent along
				// (now a distance) lies along that particular figure:
				if (!(dConvertedToDistance > dTotalDistanceAlong))
				{
					// However, we need to remap it to a 0-100% of this particular figure:
					double dConvertedPercentAlong = (dConvertedToDistance - dOldDistanceAlong) / dTotalLengths[iLengthCounter] * 100.0;
					// If the figure in question is also an IData instance, then evaluate the figure:
					((IDataAlongPathUV)figures.at(iLengthCounter)).evaluateAtPercentAlong(dConvertedPercentAlong, out paramAt, out pointAt, out tangentAt, out bIsAtTerminalPoint);
					if (!bIsAtTerminalPoint.Value)
					{
						return true;
					}

					// At a figure's own end, the next figure is the neighbour; at its start, the
					// previous figure is.
					int iOtherFigure = dConvertedPercentAlong > 50.0d ? iLengthCounter + 1 : iLengthCounter - 1;

					if (iOtherFigure < 0 || iOtherFigure > figures.size() - 1)
					{
						return true;
					}

					// The neighbour is sampled at its touching end: 0% when it follows, 100% when
					// it comes before.
					double dOtherFigureCp = dConvertedPercentAlong > 50.0d ? 0.0d : 100.0d;

					double dOtherParamAt = 0.0;
					PointUV otherPointAt;
					VectorUV otherTangentAt;
					bool? bTTAtTerminalPoint;
					((IDataAlongPathUV)figures.at(iOtherFigure)).evaluateAtPercentAlong(dOtherFigureCp, out dOtherParamAt, out otherPointAt, out otherTangentAt, out bTTAtTerminalPoint);
					// At a joint the tangent is the normalized sum of both tangents, which bisects
					// the corner. When the two cancel, the neighbour's tangent is used only if it
					// was sampled at its start.
					VectorUV sumVectors = tangentAt.add(otherTangentAt);
					if (sumVectors.Length > 1e-6) // Do not attempt to normalize symmetric.
					{
						tangentAt = sumVectors.normalize();
					}
					else if (dOtherFigureCp > 1e-6)
					{
						tangentAt = otherTangentAt;
					}

					return true;
				}
			}
			paramAt = 0.0;
			pointAt = null;
			tangentAt = null;
			bIsAtTerminalPoint = null;
			return false;
		}

		/// <summary>
		/// Picks the figure to evaluate the same way evaluateAtPercentAlong does.
		/// </summary>
		public bool evaluateAtDistanceAlong(double distanceAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint, out bool? bIsBeyondTerminalPoints)
		{
			paramAt = 0.0;
			pointAt = null;
			tangentAt = null;
			bIsAtTerminalPoint = null;
			bIsBeyondTerminalPoints = null;

			// Return the data for the first open figure or, if no open figures exist,
			// return data for the first closed figure.
			FigureUV pFigure = null;
			Sequence openFigSequence = this.OpenFigures;
			if (openFigSequence.size() > 0)
				pFigure = (FigureUV)openFigSequence.front();
			else
			{
				Sequence closedFigSeq = this.ClosedFigures;
				if (closedFigSeq.size() > 0)
					pFigure = (FigureUV)closedFigSeq.front();
			}
			
			IDataAlongPathUV alongPathUVFigure = pFigure as IDataAlongPathUV;
			if (alongPathUVFigure == null)
			{
				paramAt = 0.0;
				pointAt = null;
				tangentAt = null;
				bIsAtTerminalPoint = null;
				return false;
			}
			if (!(alongPathUVFigure is CompositeFigureUV))
				return alongPathUVFigure.evaluateAtDistanceAlong(distanceAlong, out paramAt, out pointAt, out tangentAt, out bIsAtTerminalPoint, out bIsBeyondTerminalPoints);
			else
				return (alongPathUVFigure as CompositeFigureUV).localEvaluateAtDistanceAlong(distanceAlong, out paramAt, out pointAt, out tangentAt, out bIsAtTerminalPoint, out bIsBeyondTerminalPoints);
		}

		/// <summary>
		/// Works like localEvaluateAtPercentAlong but takes an absolute distance. For a closed
		/// composite the distance wraps around. Distances before the start or past the end go to
		/// the first or last figure, which reports them as beyond its terminals.
		/// </summary>
		private bool localEvaluateAtDistanceAlong(double distanceAlong, out double paramAt, out PointUV pointAt, out VectorUV tangentAt, out bool? bIsAtTerminalPoint, out bool? bIsBeyondTerminalPoints)
		{
			int iLengthCounter = -1;
			double[] dTotalLengths = new double[figures.size()];
			double dTotalLength = 0.0;
			foreach (FigureUV pFigure in figures)
			{
				iLengthCounter++;
				IDataAlongPathUV dataPath = pFigure as IDataAlongPathUV;
				if ((dataPath == null) || (dataPath is CompositeFigureUV))
				{
					paramAt = 0.0;
					pointAt = null;
					tangentAt = null;
					bIsAtTerminalPoint = null;
					bIsBeyondTerminalPoints = null;
					return false;
				}
				dTotalLengths[iLengthCounter] = dataPath.TotalLength;
				dTotalLength += dTotalLengths[iLengthCounter];
			}
			bIsAtTerminalPoint = false;
			bIsBeyondTerminalPoints = false;

			double dConvertedDistance = distanceAlong;
			if (this.isClosed())
			{
				// Update the distance along for problems with cycle times
				dConvertedDistance = dConvertedDistance % dTotalLength;

				// Handle a negative time for a closed, return the total - time
				if (dConvertedDistance < 0.0)
				{
					dConvertedDistance = dTotalLength + dConvertedDistance;
				}
			}


			// Going forward, we assume that the percent along should start off as a distance since we're
			// dealing with composite figures.
			double dTotalDistanceAlong = 0.0d;
			// Iterate through all of the figures:
			iLengthCounter = 0;
			for (; iLengthCounter < figures.size(); ++iLengthCounter)
			{
				double dOldDistanceAlong = dTotalDistanceAlong;

				// Sum the total distance.
				dTotalDistanceAlong += dTotalLengths[iLengthCounter];
				// If the distance desired is less than the distance summation, then that means the given percent along
				// (now a distance) lies along that particular figure unless it is the last figure in the set in which
				// case we adjust the distance along.
				if (dConvertedDistance < 0.0 || !(dConvertedDistance > dTotalDistanceAlong) || iLengthCounter == figures.size() - 1)
				{
					// However, we need to remap it to a 0-something distance along, the segment of this particular figure:
					double dConvertedDistanceAlong = dConvertedDistance - dOldDistanceAlong;

					// If the figure in question is also an IData instance, then evaluate the figure:
					IDataAlongPathUV pathUV = (IDataAlongPathUV)figures.at(iLengthCounter);
					pathUV.evaluateAtDistanceAlong(dConvertedDistanceAlong, out paramAt, out pointAt, out tangentAt, out bIsAtTerminalPoint, out bIsBeyondTerminalPoints);
					if (!bIsAtTerminalPoint.Value)
					{
						return true;
					}

					// The local position is turned into a percentage only to decide whether the
					// terminal is the figure's start or its end.
					double dPC = dConvertedDistanceAlong / pathUV.TotalLength * 100.0;
					int iOtherFigure = dPC > 50.0d ? iLengthCounter + 1 : iLengthCounter - 1;
					if (iOtherFigure < 0 || iOtherFigure > figures.size() - 1)
					{
						return true;
					}

					// The neighbour is sampled at its touching end: distance 0 when it follows,
					// its full length when it comes before.
					double dOtherFigureCp = dPC > 50.0d ? 0.0d : ((IDataAlongPathUV)figures.at(iOtherFigure)).TotalLength;

					double dOtherParamAt = 0.0;
					PointUV otherPointAt;
					VectorUV otherTangentAt;
					bool? bTTAtTerminalPoint;
					bool? bBeyondTerminalPoints;
					((IDataAlongPathUV)figures.at(iOtherFigure)).evaluateAtDistanceAlong(dOtherFigureCp, out dOtherParamAt, out otherPointAt, out otherTangentAt, out bTTAtTerminalPoint, out bBeyondTerminalPoints);
					VectorUV sumVectors = tangentAt.add(otherTangentAt);
					if (sumVectors.Length > 1e-6) // Do not attempt to normalize symmetric.
					{
						tangentAt = sumVectors.normalize();
					}
					else if (dOtherFigureCp > 0.0)
					{
						tangentAt = otherTangentAt;
					}

					return true;
				}
			}
			paramAt = 0.0;
			pointAt = null;
			tangentAt = null;
			bIsAtTerminalPoint = null;
			bIsBeyondTerminalPoints = null;
			return false;
		}

		public double TotalLength
		{
			get
			{
				double totalLengths = 0.0;
				// Returns zero as soon as any child cannot report a length along the path.
				foreach (FigureUV pFigure in figures)
				{
					IDataAlongPathUV dataPath = pFigure as IDataAlongPathUV;
					if (dataPath == null)
						return 0.0;
					totalLengths += dataPath.TotalLength;
				}
				return totalLengths;
			}
		}

		#endregion

		// =======================================================
		// Use the closed figures to sort from largest to smallest.
		// =======================================================
		private Sequence sortClosedFigures(double closedFigureTolerance)
		{
			// Get the closed figues: Synchronizes the closedFigures and openFigures. 
			Sequence closedFigures=getClosedFigures(closedFigureTolerance);

			// Sort by size.
			try
			{
				// The sort is done in place on the cached closedFigures, so ClosedFigures keeps
				// the largest-first order afterwards.
				BinaryPredicate sortClosedFigures = (BinaryPredicate)new GreaterFigureExtent();
				Sorting.sort(closedFigures, sortClosedFigures);
			}
			catch (Exception)
			{
				Console.WriteLine("!!! --- Exception in Sorting.sort() within CompositeFigure.sortClosedFigures() --- !!!");
			}

			return closedFigures;
		}

		// ==================================================================================
		// Debug code
		// ==================================================================================

		public override string ToString()
		{
			string baseToStr = base.ToString();
			baseToStr = baseToStr.Substring(baseToStr.LastIndexOf(".") + 1, (baseToStr.Length) - ((baseToStr.LastIndexOf(".") + 1)));

			string strValue = base.ToString();
			strValue = strValue + " --- BEGIN\n";
			strValue = strValue + "Number of figures = " + figures.size().ToString() + "\n";

			int figCnt = 0;
			{
				ForwardIterator iter = figures.start();
				while (iter.hasMoreElements())
				{
					FigureUV curFigure = (FigureUV)iter.get();

					strValue = strValue + "figure[" + figCnt.ToString() + "]: --" + baseToStr + "\n";
					strValue = strValue + (curFigure == null ? null : curFigure.ToString()) + "\n";

					figCnt++;

					iter.advance();
				}
				strValue = strValue + baseToStr + " --- END\n";

				return strValue;
			}
		}

		sealed public class GreaterFigureExtent : BinaryPredicate
		{
			public bool execute(Object first, Object second)
			{
				ExtentUV firstExtents = ((FigureUV)first).Extents;
				ExtentUV secondExtents = ((FigureUV)second).Extents;			

				// The 1e-6 margin makes areas that are nearly equal compare as not greater, which
				// keeps the sort from flipping their order.
				return (firstExtents.Area - 1e-6 > secondExtents.Area);
			}
		}

		public override void debugDump(String prefix)
		{
			if (prefix == null)
			{
				prefix="";
			}
			System.Console.WriteLine(prefix + ApplicationContext.getShortClassNameAndHash(this));
			prefix = prefix + "   ";
			System.Console.WriteLine(prefix + "===========================");
			System.Console.WriteLine(prefix + "figures.size ()      = " + figures.size().ToString());
			debugDumpFigures(prefix + "   ", false);

			Object currentClosedFigures=ClosedFigures;

			Object currentOpenFigures=OpenFigures;
			System.Console.WriteLine(prefix + "===========================");
			System.Console.WriteLine(prefix + "closedFigures.size() = " + closedFigures.size().ToString());
			debugDumpClosedFigures(prefix + "   ");
			System.Console.WriteLine(prefix + "===========================");
			System.Console.WriteLine(prefix + "openFigures.size()   = " + openFigures.size().ToString());
			debugDumpOpenFigures(prefix + "   ");
			
			System.Console.WriteLine(prefix + "==========================");
            debugDumpFigures(prefix + "   ", true);
		}

		private void debugDumpFigures(String prefix, bool verbose)
		{
			IEnumerator pFigIter = figures.elements();
			int figCnt = 0;
			while (pFigIter.MoveNext())
			{
				FigureUV pDumpFigure = (FigureUV)pFigIter.Current;
				if (!verbose)
				{
					System.Console.WriteLine(prefix + "figure[" + figCnt.ToString() + "] = " + ApplicationContext.getShortClassName(pDumpFigure) + " start = " + pDumpFigure.Start.toString (10, 3) + "   end = " + pDumpFigure.End.toString(10, 3));
					if (pDumpFigure is CompositeFigureUV)
					{
						((CompositeFigureUV)(pDumpFigure)).debugDumpFigures(prefix + "   ", verbose);
					}
				}
				else
				{
					System.Console.WriteLine(prefix + "START -----> figure[" + figCnt.ToString() + "] <-----");
					pDumpFigure.debugDump(prefix + "   ");
					System.Console.WriteLine(prefix + "END   -----> figure[" + figCnt.ToString() + "] <-----");
				}
				figCnt++;
			}
		}

		private void debugDumpClosedFigures(String prefix)
		{
			Object currentClosedFigures=ClosedFigures;
			IEnumerator pFigIter = closedFigures.elements();
			int figCnt = 0;
			while (pFigIter.MoveNext())
			{
				FigureUV pDumpFigure = (FigureUV)pFigIter.Current;
				System.Console.WriteLine(prefix + "closedFigure[" + figCnt.ToString() + "] " + ApplicationContext.getShortClassNameAndHash(pDumpFigure));
				if (pDumpFigure is CompositeFigureUV)
				{
					((CompositeFigureUV)(pDumpFigure)).debugDumpFigures(prefix + "   ", false);
				}
				figCnt++;
			}
		}


		private void debugDumpOpenFigures(String prefix)
		{
			Object currentOpenFigures=OpenFigures;
			IEnumerator pFigIter = openFigures.elements();
			int figCnt = 0;
			while (pFigIter.MoveNext())
			{
				FigureUV pDumpFigure = (FigureUV)pFigIter.Current;
				System.Console.WriteLine(prefix + "openFigure[" + figCnt.ToString() + "] " + ApplicationContext.getShortClassNameAndHash(pDumpFigure));
				if (pDumpFigure is CompositeFigureUV)
				{
					((CompositeFigureUV)(pDumpFigure)).debugDumpFigures(prefix + "   ", false);
				}
				figCnt++;
			}
		}

		// ==================================================================================
		// Function Definition
		// ==================================================================================
		private class ProcessPrimativesFunction : com.objectspace.jgl.UnaryFunction
		{
			private IFigureFunctionUV function;

			public ProcessPrimativesFunction(IFigureFunctionUV function)
			{
				this.function = function;
			}

			public virtual Object execute(Object obj)
			{
				if (obj is com.renvonix.geometry.FigureUV)
				{
					((FigureUV)obj).processPrimitives(function);
				}
				return obj;
			}
		}


		// ==================================================================================
		// Function Definition
		// ==================================================================================
		private class ContinuityUnaryPredicate : com.objectspace.jgl.UnaryPredicate
		{
			private PointUV sharedPoint;

			private double tolerance;

			public ContinuityUnaryPredicate(PointUV sharedPoint, double tolerance)
			{
				this.sharedPoint = sharedPoint;
				this.tolerance = tolerance;
			}

			/// <summary>
			/// Matches a figure when either endpoint lies within tolerance of the shared point; the
			/// caller then works out which end it is.
			/// </summary>
			public virtual bool execute(Object obj)
			{
				FigureUV figure = (FigureUV)obj;
				return (sharedPoint.equals(figure.Start, tolerance) || sharedPoint.equals(figure.End, tolerance));
			}
		}
	}
}
