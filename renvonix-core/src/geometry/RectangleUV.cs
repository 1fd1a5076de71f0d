/*
 * Describes a rotated 2D rectangle by a start corner, a rotation angle, a width and a height, each
 * kept in an owned holder, and derives the corners on demand. The cached perpendicular angle,
 * rotation plus HALF_PI, gives the height direction and has to be recomputed whenever the angle
 * changes. Setters and modifyRectangle write the holders and then call resetCachedData.
 * modifyRectangle also runs normalize, which turns a negative height into a positive one by moving
 * the start corner.
 */
namespace com.renvonix.geometry
{

      using System;
      using com.renvonix.utils;
      using Array = com.objectspace.jgl.Array;
      using Sequence = com.objectspace.jgl.Sequence;

      public class RectangleUV : SimpleFigureUV
      {
		/// <summary>
		/// Only the start holder appears in getPointHolders; the other holders are reached through
		/// their own getters.
		/// </summary>
		private OwnedPointHolderUV startHolder;
		private OwnedAngleHolderUV angleHolder;
		private OwnedDoubleValueHolder heightHolder;
		private OwnedDoubleValueHolder widthHolder;
                /// <summary>
                /// Refreshed by calculatePerpendicularAngle after every angle change, and not
                /// serialized.
                /// </summary>
                [NonSerialized]
                private AngleUV perpendicularAngle;

        /// <summary>
        /// Creates the four holders owned by this rectangle; each constructor calls it before any
        /// holder is read.
        /// </summary>
        private void InitBlock()
        {
            startHolder = new com.renvonix.geometry.OwnedPointHolderUV(this);
            angleHolder = new com.renvonix.geometry.OwnedAngleHolderUV(this);
            heightHolder = new com.renvonix.geometry.OwnedDoubleValueHolder(this);
            widthHolder = new com.renvonix.geometry.OwnedDoubleValueHolder(this);
        }


        public virtual AngleUV Angle
        {
          get
          {
                return angleHolder.getAngle();
          }
          set
          {
            angleHolder.setAngle(value);
            calculatePerpendicularAngle();
            resetCachedData();
          }
        }

        /// <summary>
        /// Midpoint of the diagonal from corner 0 to corner 2. Example: start (0,0), angle 0, width
        /// 4, height 2 give corners (0,0),(4,0),(4,2),(0,2) and a centroid of (2,1).
        /// </summary>
        public override PointUV Centroid
        {
          get
          {
            PointUV[] points = asPoints();

            // return half diagonal between points[0] and points[2]
            double u = points[0].u + (points[2].u - points[0].u) / 2;
            double v = points[0].v + (points[2].v - points[0].v) / 2;
            return new PointUV(u, v);
          }
        }

        /// <summary>
        /// Always holds exactly one element, this rectangle, because the outline is closed.
        /// </summary>
        public override Sequence ClosedFigures
        {
          get
          {
              return new Array(1, this);
          }
        }

        public virtual double Height
        {
          get
          {
                return heightHolder.getValue();
          }
          set
          {
            heightHolder.setValue(value);
            resetCachedData();
          }
        }

        /// <summary>
        /// Perimeter; width 4 and height 2 give 12.
        /// </summary>
        public override double getLength()
        {
            return 2 * (Height + Width);
        }

        public override Sequence SelfIntersections
        {
          get
          {
            return new Array();
          }
        }

        public override PointUV Start
        {
          get
          {
                return startHolder.getPoint();
          }
        }

        public virtual double Width
        {
          get
          {
                return widthHolder.getValue();
          }
          set
          {
            widthHolder.setValue(value);
            resetCachedData();
          }
        }

        /// <summary>
        /// Both sides must be under 1e-6, so a zero-width rectangle with a positive height is not
        /// degenerate.
        /// </summary>
        public override bool Degenerate
        {
          get
          {
                return Width < 0.000001 && Height < 0.000001;
          }
        }

        public virtual PointUV StartPoint
        {
          set
          {
            startHolder.setPoint(value);
            resetCachedData();
          }
        }

        /// <summary>
        /// The perpendicular angle comes from the initial value of the new angle holder.
        /// </summary>
        public RectangleUV() : base()
        {
            InitBlock();
            calculatePerpendicularAngle();
        }

        /// <summary>
        /// Placed at the lower corner of the extent, with zero rotation.
        /// </summary>
        public RectangleUV(ExtentUV extents) : this(extents.lower, extents.Width, extents.Height, AngleUV.ZERO)
        {
        }

        public RectangleUV(PointUV start, double width, double height, AngleUV rotation)
        {
            InitBlock();
            modifyRectangle(start, width, height, rotation);
        }

        public RectangleUV(PointUV start, PointUV widthPoint, PointUV heightPoint)
        {
            InitBlock();
            modifyRectangle(start, widthPoint, heightPoint);
        }

        /// <summary>
        /// Rebuilds from the transformed start, width corner and height corner. The three-point
        /// modifyRectangle keeps only the part of the height perpendicular to the width edge, so
        /// the result stays a rectangle even if the transform shears.
        /// </summary>
        public override void applyTransform(TransformUV transform)
        {
          PointUV[] p = asPoints();
          modifyRectangle(transform.transform(p[0]), transform.transform(p[1]), transform.transform(p[3]));
        }

        /// <summary>
        /// Corners in order: start; start plus width along the rotation; that point plus height
        /// along the perpendicular; start plus height along the perpendicular. Example: start
        /// (1,1), angle 90°, width 3, height 2 give corners (1,1),(1,4),(−1,4),(−1,1).
        /// </summary>
        public virtual PointUV[] asPoints()
        {
          // get stuff out of the various holders
          AngleUV rotation = angleHolder.getAngle();
          PointUV start = startHolder.getPoint();
          double width = widthHolder.getValue();
          double height = heightHolder.getValue();

          // generate xy coordinates
          PointUV p1 = new PointUV(start.u + rotation.Cosine * width, start.v + rotation.Sine * width);

		  return new PointUV[]{start, p1, new PointUV(p1.u + perpendicularAngle.Cosine * height, p1.v + perpendicularAngle.Sine * height), new PointUV(start.u + perpendicularAngle.Cosine * height, start.v + perpendicularAngle.Sine * height)};
	    }

        /// <summary>
        /// Same four corners, with the start repeated at the end to close the outline.
        /// </summary>
        public virtual PointUV[] asPointsClosed()
        {
          // get stuff out of the various holders
          AngleUV rotation = angleHolder.getAngle();
          PointUV start = startHolder.getPoint();
          double width = widthHolder.getValue();
          double height = heightHolder.getValue();

          // generate xy coordinates
          PointUV p1 = new PointUV(start.u + rotation.Cosine * width, start.v + rotation.Sine * width);

              return new PointUV[]{start, p1, new PointUV(p1.u + perpendicularAngle.Cosine * height, p1.v + perpendicularAngle.Sine * height), new PointUV(start.u + perpendicularAngle.Cosine * height, start.v + perpendicularAngle.Sine * height), start};
        }

        /// <summary>
        /// Passes plain values, so the copy gets its own holders from InitBlock.
        /// </summary>
        public override FigureUV copy()
        {
          return new RectangleUV(startHolder.getPoint(), widthHolder.getValue(), heightHolder.getValue(), angleHolder.getAngle());
        }

        public override object Clone()
        {
          return copy();
        }

        public override void debugDump(string prefix)
        {
          if (prefix == null)
            prefix = "";

          Console.WriteLine(prefix + "RectangleUV.debugDump(" + ApplicationContext.getShortClassNameAndHash(this) + ")");
          prefix += "   ";
          Console.WriteLine(prefix + "startHolder  = " + ApplicationContext.getShortClassNameAndHash(startHolder) + "),  startHolder.getPoint() = " + startHolder.getPoint());
          Console.WriteLine(prefix + "angleHolder  = " + ApplicationContext.getShortClassNameAndHash(angleHolder) + ", anlgeHolder.getAngle().getDegrees() = " + angleHolder.getAngle().Degrees);
          Console.WriteLine(prefix + "heightHolder = " + ApplicationContext.getShortClassNameAndHash(heightHolder) + ", heightHolder.getValue() = " + heightHolder.getValue());
          Console.WriteLine(prefix + "widthHolder  = " + ApplicationContext.getShortClassNameAndHash(widthHolder) + ", widthHolder.getValue()  = " + widthHolder.getValue());
        }

		public virtual IAngleHolderUV getAngleHolder()
		{
			return angleHolder;
		}
		public override IPointHolderUV getStartHolder()
		{
			return startHolder;
		}

		public virtual IDoubleValueHolder getHeightHolder()
		{
			return heightHolder;
		}

      /// <summary>
      /// Grows or shrinks every side by distance. The start moves along the rotation plus 45° by
      /// √2·|distance|, backward for outside and forward for inside, and width and height each
      /// change by 2·distance. Example: angle 0, distance 1, outside moves the start by (−1,−1) and
      /// turns width 4, height 2 into 6 and 4.
      /// </summary>
      public override FigureUV getOffsetFigure(double distance, Boolean isOutside)
      {
        // first, we need to do some trig!
        AngleUV lineAngle = angleHolder.getAngle();
        PointUV location = startHolder.getPoint();
        double width = widthHolder.getValue();
        double height = heightHolder.getValue();

        AngleUV addedAngle = lineAngle.add(AngleUV.QUARTER_PI);
        // sqrt(2·d²) equals √2·|d|, so the sign of distance does not change this step; only
        // isOutside does.
        double hypot = -Math.Sqrt(2 * (distance * distance));
        if (!isOutside)
        {
          distance = -distance;
          hypot = -hypot;
        }


        double xOffset = hypot * addedAngle.Cosine;
        double yOffset = hypot * addedAngle.Sine;

        return new RectangleUV(new PointUV(location.u + xOffset, location.v + yOffset), width + 2 * distance, height + 2 * distance, lineAngle);
      }

      /// <summary>
      /// Only the start corner is a shared holder; the other corners are derived and cannot be
      /// moved through this list.
      /// </summary>
      public override Sequence getPointHolders()
      {
        return new Array(1, startHolder);
      }

      public virtual IDoubleValueHolder getWidthHolder()
      {
                return widthHolder;
      }
      public override FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane)
      {
        return null;
      }


        /// <summary>
        /// Width is the distance to widthPoint, and the rotation is the angle from start to
        /// widthPoint. Height is the signed part of heightPoint perpendicular to that edge.
        /// Example: start (0,0), widthPoint (4,0), heightPoint (0,2) give tAngle −90° and vert 2.
        /// With heightPoint (0,−2), vert is −2, which normalize then flips.
        /// </summary>
        public virtual void modifyRectangle(PointUV start, PointUV widthPoint, PointUV heightPoint)
        {
          AngleUV horzAngle = start.findAngle(widthPoint);
          AngleUV tAngle = horzAngle.subtract(start.findAngle(heightPoint));
          double magnitude = start.distance(heightPoint);
          double vert = -(tAngle.Sine * magnitude);
          double width = start.distance(widthPoint);
          modifyRectangle(start, width, vert, horzAngle);
        }


        /// <summary>
        /// Order matters: the angle holder is set before calculatePerpendicularAngle, and normalize
        /// needs that new perpendicular angle to compute the corners.
        /// </summary>
        public virtual void modifyRectangle(PointUV start, double width, double height, AngleUV rotation)
        {
          startHolder.setPoint(start);
          widthHolder.setValue(width);
          heightHolder.setValue(height);
          angleHolder.setAngle(rotation);
          calculatePerpendicularAngle();
          normalize();
          resetCachedData();
        }

        /// <summary>
        /// Restarts at corner 1, facing back toward corner 0, so the same area is covered with a
        /// positive height. Example: start (0,0), angle 0, width 4, height −2 become start (4,0),
        /// angle 180°, width 4, height 2, with corners (4,0),(0,0),(0,−2),(4,−2).
        /// </summary>
        public override void normalize()
        {
            // if height is negative, we need to adjust starting point, angle, width and height to make the normalizable
            if (heightHolder.getValue() < 0)
            {
                PointUV[] points = asPoints();
                angleHolder.setAngle(points[1].findAngle(points[0]));
                // Updated right after the angle, so later corner calculations use the reversed
                // direction.
                calculatePerpendicularAngle();
                startHolder.setPoint(points[1]);
                widthHolder.setValue(points[0].distance(points[1]));
                heightHolder.setValue(points[0].distance(points[3]));
            }
        }

        /// <summary>
        /// Takes ownership of the passed holder and refreshes the perpendicular angle, because the
        /// new holder's angle may differ.
        /// </summary>
        public virtual void setAngleHolder(OwnedAngleHolderUV angleHolder)
        {
          this.angleHolder = angleHolder;
          angleHolder.Owner = this;
          calculatePerpendicularAngle();
          resetCachedData();
        }

        public virtual void setHeightHolder(OwnedDoubleValueHolder heightHolder)
        {
          this.heightHolder = heightHolder;
          resetCachedData();
        }

        public virtual void setWidthHolder(OwnedDoubleValueHolder widthHolder)
        {
          this.widthHolder = widthHolder;
          resetCachedData();
        }
        public virtual void setStartHolder(OwnedPointHolderUV startHolder)
        {
          this.startHolder = startHolder;
          startHolder.Owner = this;
          resetCachedData();
        }

        /// <summary>
        /// Five vertices with z 0, the fifth repeating the start to close the outline. The corner
        /// math matches asPointsClosed, but the sums are done in float.
        /// </summary>
        public override void generateMeshData()
        {
          // get all the points, cast as floats
          AngleUV addedAngle = angleHolder.getAngle();
          PointUV location = startHolder.getPoint();
          double width = widthHolder.getValue();
          double height = heightHolder.getValue();

          float[] data = new float[5 * 3];
          data[0] = (float) location.u;
          data[1] = (float) location.v;
          data[2] = 0;

          data[3] = (float) location.u + (float)(addedAngle.Cosine * width);
          data[4] = (float) location.v + (float)(addedAngle.Sine * width);
          data[5] = 0;

          data[6] = data[3] + (float)(perpendicularAngle.Cosine * height);
          data[7] = data[4] + (float)(perpendicularAngle.Sine * height);
          data[8] = 0;

          data[9] = (float) location.u + (float)(perpendicularAngle.Cosine * height);
          data[10] = (float) location.v + (float)(perpendicularAngle.Sine * height);
          data[11] = 0;

          data[12] = (float) location.u;
          data[13] = (float) location.v;
          data[14] = (float) 0;

          buildSingleFaceMesh(data);
        }

        /// <summary>
        /// Adding HALF_PI to the rotation gives the height direction used by asPoints,
        /// generateMeshData and normalize.
        /// </summary>
        private void calculatePerpendicularAngle()
        {
          perpendicularAngle = angleHolder.getAngle().add(AngleUV.HALF_PI);
        }
      }

    }
