/*
 * Keeps an ordered list of owned 2D point holders for figures made of a chain of points. Start,
 * end, centroid, open or closed status and point snapshots are all derived from that list. Outside
 * the constructors, each method that adds, removes, reorders or replaces holders calls
 * resetCachedData afterward. Holders created here are owned by this figure, while the Sequence
 * constructor adopts the holders passed in and sets their Owner.
 */
namespace com.renvonix.geometry
{

      using System;
      using Array = com.objectspace.jgl.Array;
      using Container = com.objectspace.jgl.Container;
      using Sequence = com.objectspace.jgl.Sequence;


      public abstract class PolyPointUV : SimpleFigureUV
      {
          /// <summary>
          /// Holds OwnedPointHolderUV objects in figure order; the casts throughout assume no other
          /// element type.
          /// </summary>
          private Array polyPoints = new Array();


          protected internal PolyPointUV() : base()
          {
          }

          /// <summary>
          /// Copies the holders in and then sets each source holder's Owner to this figure. Every
          /// element must be an OwnedPointHolderUV, or the cast throws.
          /// </summary>
          public PolyPointUV(Sequence points)
          {
            com.objectspace.jgl.algorithms.Copying.copy(points, this.polyPoints);
            com.objectspace.jgl.ForwardIterator e = points.start();
            while (!e.atEnd())
            {
              ((OwnedPointHolderUV)e.nextElement()).Owner = this;
            }
          }

          protected internal PolyPointUV(PointUV[] points)
          {
            addPoints(points);
          }

          /// <summary>
          /// Averages the vertex coordinates rather than the enclosed area, so a stored closing
          /// point is counted twice. Example: (0,0),(2,0),(2,2),(0,2) gives (1,1). With no points
          /// the double division is 0/0 and yields NaN.
          /// </summary>
          public override PointUV Centroid
          {
            get
            {
              double XCumulative = 0;
              double YCumulative = 0;

              Sequence pointHolders = getPointHolders();

              for (int i = 0; i < pointHolders.size(); i++)
              {
                XCumulative += ((OwnedPointHolderUV)pointHolders.at(i)).getPoint().u;
                YCumulative += ((OwnedPointHolderUV)pointHolders.at(i)).getPoint().v;
              }

              double XCentroid = XCumulative / pointHolders.size();
              double YCentroid = YCumulative / pointHolders.size();
              return new PointUV(XCentroid, YCentroid);
            }
          }

          /// <summary>
          /// Inserting at index 0 makes the new point the Start.
          /// </summary>
          public virtual OwnedPointHolderUV addHead(PointUV newPoint)
          {
            OwnedPointHolderUV holder = new OwnedPointHolderUV(this);
            holder.setPoint(newPoint);
            this.polyPoints.insert(0, holder);
            this.resetCachedData();
            return holder;
          }

          /// <summary>
          /// Appends in array order and returns the internal list itself, so changes made through
          /// the result reach this figure.
          /// </summary>
          public virtual Sequence addPoints(PointUV[] points)
          {
            for (int i = 0; i < points.Length; i++)
            {
                PointUV point = points[i];

              OwnedPointHolderUV holder = new OwnedPointHolderUV(this);
              holder.setPoint(point);
              polyPoints.add(holder);
            }

            resetCachedData();
            return polyPoints;
          }

          /// <summary>
          /// Unlike the Sequence constructor, expects bare PointUV elements and wraps each one in a
          /// new holder owned by this figure.
          /// </summary>
          public virtual Sequence addPoints(Sequence newPoints)
          {
            com.objectspace.jgl.ForwardIterator it = newPoints.start();

            while (!it.atEnd())
            {
              PointUV point = (PointUV)it.nextElement();
              OwnedPointHolderUV holder = new OwnedPointHolderUV(this);
              holder.setPoint(point);
              this.polyPoints.add(holder);
            }

            this.resetCachedData();
            return this.polyPoints;
          }

          public virtual OwnedPointHolderUV addTail(PointUV newPoint)
          {
            OwnedPointHolderUV holder = new OwnedPointHolderUV(this);
            holder.setPoint(newPoint);
            this.polyPoints.add(holder);
            this.resetCachedData();
            return holder;
          }

          /// <summary>
          /// A figure is closed when Start equals End. ClosedFigures and OpenFigures are
          /// complements: each returns either this figure alone or an empty sequence.
          /// </summary>
          public override Sequence ClosedFigures
          {
            get
            {
              Sequence figures = new Array();
              if (Start.Equals(End))
                figures.add(this);
              return figures;
            }
          }

          /// <summary>
          /// Moves each point in place through its holder, so the holder objects and their order
          /// stay the same.
          /// </summary>
          public override void applyTransform(TransformUV transform)
          {
            com.objectspace.jgl.ForwardIterator it = this.polyPoints.start();
            while (!it.atEnd())
            {
              OwnedPointHolderUV pointHolder = (OwnedPointHolderUV)it.nextElement();
              pointHolder.setPoint(transform.transform(pointHolder.getPoint()));
            }
          }

          /// <summary>
          /// Returns a new array with the current points in order; replacing entries in it does not
          /// touch the holder list.
          /// </summary>
          public virtual PointUV[] asPoints()
          {
            PointUV[] ptArray = new PointUV[this.polyPoints.size()];
            for (int i = 0; i < ptArray.Length; i++)
            {
              OwnedPointHolderUV ph = (OwnedPointHolderUV)this.polyPoints.at(i);
              ptArray[i] = ph.getPoint();
            }
            return ptArray;
          }

          public virtual int countPoints()
          {
            return this.polyPoints.size();
          }

          public override PointUV End
          {
            get
            {
                    return ((OwnedPointHolderUV)polyPoints.back()).getPoint();
            }
          }

          public virtual PointUV getPoint(int index)
          {
                return ((OwnedPointHolderUV)polyPoints.at(index)).getPoint();
          }

          public override IPointHolderUV getEndHolder()
          {
            return (OwnedPointHolderUV)this.polyPoints.back();
          }

          /// <summary>
          /// Returns the live list, so changes made through it skip resetCachedData.
          /// </summary>
          public override Sequence getPointHolders()
          {
            return polyPoints;
          }

          public override IPointHolderUV getStartHolder()
          {
            return (OwnedPointHolderUV)this.polyPoints.front();
          }

          public virtual void removeTail()
          {
            this.polyPoints.popBack();
            this.resetCachedData();
          }

          public override void reverse()
          {
            com.objectspace.jgl.algorithms.Reversing.reverse(this.polyPoints);
            this.resetCachedData();
          }

          /// <summary>
          /// Clears the list before copying the given holders in; their Owner is left as it is.
          /// </summary>
          public virtual void setPointHolders(Sequence pointHolders)
          {
            polyPoints.clear();
            com.objectspace.jgl.algorithms.Copying.copy(pointHolders, polyPoints);
            resetCachedData();
          }

          public override Sequence OpenFigures
          {
            get
            {
              Sequence figures = new Array();
              if (! (Start.Equals(End)))
                figures.add(this);
              return figures;
            }
          }

          /// <summary>
          /// Exposes every vertex as a bare PointUV in a new sequence.
          /// </summary>
          public override Sequence ReferencePoints
          {
            get
            {
              object[] array = asPoints();
              return new Array(array);
            }
          }

          public override PointUV Start
          {
            get
            {
                    return ((OwnedPointHolderUV)polyPoints.front()).getPoint();
            }
          }

          /// <summary>
          /// Degenerate only when there are no points; a single point or coincident points do not
          /// count.
          /// </summary>
          public override bool Degenerate
          {
            get
            {
                return polyPoints.size() == 0;
            }
          }

          /// <summary>
          /// Prints the count, then each point with its index right-aligned to a width of four.
          /// </summary>
          protected void debugDumpPointHolders(String prefix)
          {
            Console.WriteLine(prefix + "polyPoints.size() = " + polyPoints.size());
            prefix += "  ";

            for (int i = 0; i < polyPoints.size(); i++)
            {
              PointUV point = ((OwnedPointHolderUV)polyPoints.at(i)).getPoint();
              Console.WriteLine("{0}[{1,4:D}] {2}", prefix, i, point.toString(12, 4));
            }
          }

      }

    }
