namespace com.renvonix.geometry
{
	using System;
	using com.objectspace.jgl;
	
    //
    // Centerline for convolutions and twists
    //
    public class BendCenterFigureUV : CompositeFigureUV, IDecoratorFigure, ICenterFigureUV
	{
		// reference(locator) object
		protected internal FigureUV locator;
		// centerline parameters
		protected internal CenterLineBundle centerLineBundle;
		// paper scale for scaling centerline attributes on rescale
		protected internal double paperScale;
		// store pts here in world units
		PointUV lineStart = PointUV.ORIGIN_UV;
        PointUV lineEnd = PointUV.ORIGIN_UV;
        // Stores the computed extensions of the line end points
		HashMap endPointsExtensionMap = new HashMap(false);

		public BendCenterFigureUV(FigureUV locator, CenterLineBundle centerLineBundle, double paperScale, HashMap endPointsExtensionMap)
		{
			this.locator = locator;
			this.centerLineBundle = centerLineBundle;
			this.paperScale = paperScale;
			// The map is stored by reference, so extensions updated later are visible to whoever
			// passed it in, and the reverse also holds. It must be set before generateFigure,
			// because getExtension reads it.
			this.endPointsExtensionMap = endPointsExtensionMap;

			generateFigure();
		}

		public static BendCenterFigureUV createBendCenterFigureUV(FigureUV locator, CenterLineBundle centerLineBundle, double paperScale, HashMap endPointsExtensionMap)
		{
		    // Make sure we construct ONLY if the locator is line.
			if (!(locator is LineUV))
				return null;

			return new BendCenterFigureUV(locator, centerLineBundle, paperScale, endPointsExtensionMap);
		}

		/// <summary>
        /// Gets/Sets the centerline bundle
        /// </summary>
		public virtual CenterLineBundle CenterlineBundle 
		{
			get { return centerLineBundle; }
			set 
			{
				// The figure is regenerated only when the value changes. Assigning an equal bundle
				// does no extra work.
				if (!centerLineBundle.equals(value))
				{
					centerLineBundle = value;
					generateFigure();
				}
			}
		}

		/// <summary>
        /// Gets the paperScale
        /// </summary>
		public virtual double PaperScale
		{
			get { return paperScale; }
		}

		/// <summary>
        /// set the paperScale property
        /// </summary>
		public virtual double PaperSpaceScale
		{
			set 
			{	paperScale = value;
				// Extensions that have no override scale with paperScale, so the geometry has to
				// be rebuilt.
				generateFigure();			
			}
		}

		/// <summary>
        /// Gets the locator object
        /// </summary>
		public virtual FigureUV Locator
		{
			get { return locator; }
		}

		/// <summary>
        /// Gets the first point on the line
        /// </summary>
		public virtual PointUV LineStart 
		{
			get { return lineStart; }
		}

		/// <summary>
        /// Gets the second point on the line
        /// </summary>
		public virtual PointUV LineEnd
		{
			get { return lineEnd; }
		}

		/// <summary>
        /// Gets the centroid of this object
        /// </summary>
		public virtual PointUV getCentroid()
		{
			return null;
		}

		// This function returns an ID of a line's end point. The extension ID's can be used to 
		// adjust the extension of a certain endpoint using the UpdateEndPointsExtensionMap function.
		//
		// endPoint - the line end point we are looking for.
		//
		// Returns:
		// The endpoint ID - It's okay to call UpdateEndPointsExtensionMap with the returned value.
		// -1 - If the point is not an endpoint of the line - No Update can take place.
		public virtual int getEndPointIndicator(PointUV endPoint, Sequence clipperSet)
		{
			// Endpoints are compared after clipping, so a raw unclipped point will not match.
			// Index 0 is the start and index 1 is the end, matching the keys used by getExtension.
			if (endPoint.Equals(lineStart.getClippedPoint(clipperSet, false)))
				return 0;
			else if (endPoint.Equals(lineEnd.getClippedPoint(clipperSet, false)))
				return 1;

			return -1;
		}

		// Gets the endpoints of the line.
		// 
		// returns a collection of the point objects that are the endpoints of the line
		public virtual Sequence getEndPoints()
		{
			com.objectspace.jgl.Array EndPoints = new com.objectspace.jgl.Array();

			EndPoints.add( lineStart );
			EndPoints.add( lineEnd );

			return EndPoints;
		}

		// returns the default extension based on the current zoom
		public virtual double getDefaultExtension()
		{
			// Example: an extension of 2 at a paper scale of 10 gives 20 world units.
			return (centerLineBundle.Extension * paperScale);
		}
		
		// Get the computed end points extension map
		public virtual HashMap getEndPointsExtensionMap()
		{
			return endPointsExtensionMap;
		}

		// This function calculates the corrected extension of the line - In case it has
		// been modified via the UpdateEndPointsExtensionMap function, the new extension of the
		// endpoint on the given side is returned. Otherwise, the function returns the extension
		// which is based on the current zoom factor of the drawing sheet etc.
		public virtual double getExtension(int endPointID)
		{
			double extension = 0.0;

			Object obj = endPointsExtensionMap.get(endPointID);
			// An override is used only when a double is stored. A missing key or a value of any
			// other type falls back to the scaled default.
			if (obj is double)
				extension = (double)obj;
			else
				extension = getDefaultExtension();

			return extension;
		}

		// This function checks whether the minimum length for a bend centerline needs to be enforced.
        public virtual bool isMinimumLength()
        {
			// The threshold is a fixed 0.254 world units, measured after the extensions have been
			// applied, because generateFigure overwrites these points.
			return (lineStart.distance(lineEnd) <= 0.254);
        }

		// This function updates the extensions of an endpoint specified by the end point ID and generates
		// the figure again to set the modified extensions.
		//
		//  endPointID - the id of the appropriate end point.
		//
		//  set to zero for the start point (lineStart) or one for the end point (lineEnd)
		//
		//  gets an ID from the getEndPointIndicator function.
		//
		//  extension - the extension of the centerline for the specified ID.
		//
		public virtual void updateEndPointsExtensionMap(int endPointID, double extension)
		{
            // This overwrites any earlier override for the same end. Until it is removed from the
            // map, that end no longer follows changes to paperScale.
            endPointsExtensionMap.put(endPointID, extension);

            generateFigure();
        }

		// generate figures, e.g. if point, size, color properties are set.
		protected internal virtual void generateFigure()
		{
			// we do this so that we don't have to worry about overlaps etc.
			clearFigure();

			// Only lines
			LineUV line = (LineUV)Locator;
			if (line != null)
			{
				// The points are re-read from the locator on every regeneration, so extensions
				// never accumulate across calls.
				lineStart = line.Start;
				lineEnd = line.End;

				// extend the line
				// Get extension vectors along the lines
				VectorUV dirStart = line.asAxis().direction.normalize();
				// Both ends share the line's unit direction. The start is pushed backwards and the
				// end forwards, so the line grows outward at both ends.
				VectorUV dirEnd = dirStart;

				VectorUV vectorStart = dirStart.scale(getExtension(0));
				VectorUV vectorEnd = dirEnd.scale(getExtension(1));

				// Reset the points with the new values
				lineStart = lineStart.offset(vectorStart.reverse());
                lineEnd = lineEnd.offset(vectorEnd);

				// add actual centerline;
				addFigure(new LineUV(lineStart, lineEnd));
				
				// mesh data
				generateMeshData();
			}
		}
	}
}
