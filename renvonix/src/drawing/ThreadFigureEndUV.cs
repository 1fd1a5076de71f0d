using com.renvonix.geometry;

namespace com.renvonix.drawing
{
	/// <summary>
	/// ThreadFigureEndUV
	/// </summary>
	
	public class ThreadFigureEndUV:ThreadFigureUV, IThreadFigureAxialUV
	{
		/// <summary>
		/// The end figure has only the closing line, which uses ID 2 so it does not clash with the
		/// axial IDs 0 and 1. Any other ID returns null.
		/// </summary>
		virtual public LineUV getConstituentLine(int lineID)
		{
			if (lineID == 2)
			{
				return closeLine;
			}
			return null;
		}
		virtual public int getConstituentLineID(PointUV startPt, PointUV endPt)
		{
			LineUV tempLine = new LineUV(startPt, endPt);
			if (tempLine.isEquivalent(closeLine))
			{
				return 2;
			}
			// Thread Line not Found - return -1.
			return - 1;
		}
		// Get nearest line to a point. 
		virtual public LineUV getNearestLine(PointUV point)
		{
			// There is only one line, so it is returned whatever point is given.
			return closeLine;
		}
        /// <summary>
        /// Draws a single line across the locator end, spanning the full major diameter. It is
        /// centred on the axis, perpendicular to it.
        /// </summary>
        public override void generateFigure()
        {
            clearFigure();

            LineUV lineLocator = (LineUV)Locator;

            double majorRadius = MajorDiameter * 0.5;

            // Construct half the width perpendicular
            VectorUV offsetVectorEnd = lineLocator.asVector().normalize().perpendicular();

            // Compute start points of thread line
            VectorUV firstOffsetVectorEnd = offsetVectorEnd.scale(majorRadius);
            PointUV firstThreadlineEndPt = lineLocator.End.offset(firstOffsetVectorEnd);

            // Compute end points of thread line
            VectorUV secondOffsetVectorEnd = offsetVectorEnd.reverse().scale(majorRadius);
            PointUV secondThreadlineEndPt = lineLocator.End.offset(secondOffsetVectorEnd);

            closeLine = new LineUV(firstThreadlineEndPt, secondThreadlineEndPt);
            addFigure(closeLine);


        }
        virtual public double MajorDiameter
		{
			get
			{
				return majorDiameter;
			}
		}
		private double majorDiameter;
		/// <summary>
		/// Not serialized. It is rebuilt by generateFigure.
		/// </summary>
		[System.NonSerialized] private LineUV closeLine;
		
		/// <summary> Construct a ThreadFigureEndUV given a thread locator, minor dia 
		/// and major dia.
		/// </summary>
		public ThreadFigureEndUV(LineUV locator, double minorDiameter, double majorDiameter)
            : base(locator, minorDiameter)
		{
			this.majorDiameter = majorDiameter;
			generateFigure();
		}
	}
}
