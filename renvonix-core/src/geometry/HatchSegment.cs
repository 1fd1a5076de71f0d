using System;

namespace com.renvonix.geometry
{
	/// <summary>
	/// This class represents a single line segment in a hatch pattern.
	/// The x-axis of a hatch pattern is parallel to the angle it is 
	/// placed at on a plane, i.e. If it's assigned to a 45 degree
	/// angle, it's x-axis would run along the length of the hex or 
	/// brick ceramics which are offset such as the following:
	///                         * * * *
	///                          * * * *
	///                         * * * *
	///                          * * * *
	///                         * * * *
	/// The line would start at the startX and startY location of the 
	/// pattern (where Y is perpendicular to the X axis) Then the 
	/// x_offset or y_offset which ever is greater is incremented until
	/// the line is over.
	/// 
	/// Typical hatching maybe only one HatchSegement if is does'n require
	/// a user to define where to start the line using this convention.
	/// A segment line can have only one HatchSegement.
	/// 
	/// In cases of hex, diamond and slanted lines a third HatchSegegement 
	/// maybe required to intersect (verticaly or horizontaly, 
	/// respectively, the first two HatchSegments.
	/// </summary>
	[Serializable]
	public class HatchSegment
	{
		virtual public AngleUV Angle
		{
			get
			{
				return angle;
			}
			set
			{
				this.angle = value;
			}
		}


		virtual public double DeltaX
		{
			get
			{
				return deltaX;
			}
			set
			{
				this.deltaX = value;
			}
		}


		virtual public double DeltaY
		{
			get
			{
				return deltaY;
			}
			set
			{
				this.deltaY = value;
			}
		}


		/// <summary>
		/// Setting the pattern also recomputes the dashed flag, so the value must not be null.
		/// </summary>
		virtual public LinePattern LinePattern
		{
			get
			{
				return linePattern;
			}
			set
			{
				this.linePattern = value;
				// The line is dashed when its pattern has more than one length segment. A single
				// segment means a solid line.
				hasDashedLines_Renamed_Field = value.LengthSegments.size() > 1;
			}
		}


		virtual public PointUV StartPoint
		{
			get
			{
				return startPoint;
			}
			set
			{
				this.startPoint = value;
			}
		}

		private AngleUV angle;
		private PointUV startPoint;
		private double deltaX;
		private double deltaY;
		private LinePattern linePattern;
		private bool hasDashedLines_Renamed_Field;

		public HatchSegment()
		{
		}

		/// <summary>
		/// The line pattern must not be null, because its segment count sets the dashed flag.
		/// </summary>
		public HatchSegment(AngleUV angle, PointUV startPoint, double deltaX, double deltaY, LinePattern linePattern)
		{
			this.angle = angle;
			this.startPoint = startPoint;
			this.deltaX = deltaX;
			this.deltaY = deltaY;
			this.linePattern = linePattern;
			hasDashedLines_Renamed_Field = linePattern.LengthSegments.size() > 1;
		}

		public virtual bool hasDashedLines()
		{
			return hasDashedLines_Renamed_Field;
		}

		public override string ToString()
		{
			return base.ToString() + "\n" + "         .angle          = " + angle + "\n" + "         .startPoint     = " + startPoint + "\n" + "         .deltaX         = " + deltaX + "\n" + "         .deltaY         = " + deltaY + "\n" + "         .hasDashedLines = " + hasDashedLines_Renamed_Field + "\n" + "         .linePattern    = " + linePattern + "\n";
		}
	}
}
