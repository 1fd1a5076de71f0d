/*
 * Keeps an ordered list of 3D point holders for figures made of a chain of points, and derives
 * start, end, point snapshots and open or closed status from it. The sequence constructor accepts
 * bare points or holders. Holders created here are made without an owner. addHead, addTail,
 * removeTail, reverse and applyTransform each call resetCachedData after changing the points, and
 * the centroid is left to subclasses.
 */
namespace com.renvonix.geometry
{

      using System.Collections;
      using Array = com.objectspace.jgl.Array;
      using Container = com.objectspace.jgl.Container;
      using Sequence = com.objectspace.jgl.Sequence;


      public abstract class PolyPointXYZ : PathXYZ
      {
          /// <summary>
          /// Holds IPointHolderXYZ objects in figure order.
          /// </summary>
          private Array polyPoints = new Array();


          /// <summary>
          /// Protected empty constructor for serialization.
          /// </summary>
          protected internal PolyPointXYZ() : base()
          {
          }

          /// <summary>
          /// Elements that are neither points nor holders are skipped, so the result can hold fewer
          /// points than the input. Holders passed in are added as they are, and their owner is not
          /// changed.
          /// </summary>
          protected internal PolyPointXYZ(Sequence polyPoints)
          {
            com.objectspace.jgl.ForwardIterator polyPointsIterator = polyPoints.start();
            while (polyPointsIterator.hasMoreElements())
            {
              object element = polyPointsIterator.nextElement();

              // if the object passed is a bare point, create a new OwnedPointHolderXYZ.
              if (element is PointXYZ)
              {
                IPointHolderXYZ point = new OwnedPointHolderXYZ();
                point.setPoint((PointXYZ) element);
                this.polyPoints.add(point);
              }

              // if the object passed is a owned point holder, use it. otherwise, ignore
              if (element is IPointHolderXYZ)
                this.polyPoints.add(element);
            }
          }

          public abstract override PointXYZ Centroid
          {
              get;
          }

          /// <summary>
          /// Inserting at index 0 makes the new point the start.
          /// </summary>
          public virtual IPointHolderXYZ addHead(PointXYZ newPoint)
          {
            IPointHolderXYZ holder = new OwnedPointHolderXYZ();
            holder.setPoint(newPoint);
            polyPoints.insert(0, holder);
            resetCachedData();
            return holder;
          }

          public virtual IPointHolderXYZ addTail(PointXYZ newPoint)
          {
            IPointHolderXYZ holder = new OwnedPointHolderXYZ();
            holder.setPoint(newPoint);
            polyPoints.add(holder);
            resetCachedData();
            return holder;
          }

          /// <summary>
          /// Closed means the start point equals the end point; OpenFigures uses the opposite test.
          /// </summary>
          public override Sequence ClosedFigures
          {
            get
            {
              Sequence figures = new Array();
              if (getStart().Equals(getEnd()))
                figures.add(this);
              return figures;
            }
          }

          /// <summary>
          /// Resets cached data after moving the points.
          /// </summary>
          public override void applyTransform(TransformXYZ transform)
          {
            IEnumerator it = polyPoints.elements();
            while (it.MoveNext())
            {
              IPointHolderXYZ pointHolder = (IPointHolderXYZ)it.Current;
              pointHolder.setPoint(transform.transform(pointHolder.getPoint()));
            }
            resetCachedData();
          }

          public virtual PointXYZ[] asPoints()
          {
            PointXYZ[] ptArray = new PointXYZ[polyPoints.size()];
            for (int i = 0; i < ptArray.Length; i++)
            {
              IPointHolderXYZ ph = (IPointHolderXYZ)this.polyPoints.at(i);
              ptArray[i] = ph.getPoint();
            }
            return ptArray;
          }

          public virtual int countPoints()
          {
            return polyPoints.size();
          }

          /// <summary>
          /// A null holder yields null instead of a dereference; getStart and getPoint use the same
          /// guard.
          /// </summary>
          public override PointXYZ getEnd()
          {
              IPointHolderXYZ ph = (IPointHolderXYZ)polyPoints.back();
              return ph == null ? null : ph.getPoint();
          }

          public virtual PointXYZ getPoint(int index)
          {
              IPointHolderXYZ ph = (IPointHolderXYZ)polyPoints.at(index);
              return ph == null ? null : ph.getPoint();
          }

          /// <summary>
          /// Builds a fresh sequence of bare points on each call, so edits to it leave the figure
          /// unchanged. PolyLineXYZ.copy passes it back into the constructor, which wraps each
          /// point in a new holder.
          /// </summary>
          public virtual Sequence Points
          {
            get
            {
              object[] array = asPoints();
              return new Array(array);
            }
          }

          public override PointXYZ getStart()
          {
                IPointHolderXYZ ph = (IPointHolderXYZ)polyPoints.front();
                return ph == null ? null : ph.getPoint();
          }

          public virtual void removeTail()
          {
            polyPoints.popBack();
            resetCachedData();
          }

          /// <summary>
          /// Reverses the order in place, so the start and end swap.
          /// </summary>
          public override void reverse()
          {
            com.objectspace.jgl.algorithms.Reversing.reverse(polyPoints);
            resetCachedData();
          }

          public override Sequence OpenFigures
          {
            get
            {
              Sequence figures = new Array();
              if (!(getStart().Equals(getEnd())))
                figures.add(this);
              return figures;
            }
          }
      }

    }
