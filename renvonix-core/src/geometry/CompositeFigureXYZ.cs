using System;
using com.objectspace.jgl;
using com.objectspace.jgl.adapters;
using com.objectspace.jgl.algorithms;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.geometry
{
	/// <summary>
	/// A figure made of a list of other figures (ArcXYZ, LineXYZ, etc.,
	/// or further composites). Open and closed figures are derived from
	/// the children by chaining figures that share end points.
	/// </summary>
	public sealed class CompositeFigureXYZ : FigureXYZ, IDataAlongPathXYZ
	{
		/// <summary>
		/// Child figures in insertion order. addFigures replaces this reference with the caller's
		/// sequence, so later changes made by the caller show up here.
		/// </summary>
		private Sequence figures = new Array();

		/// <summary>
		/// Caches filled by analyzeFigureSet and rebuilt whenever isFigureSetReady is false. They
		/// are not serialized, and field initializers do not run on deserialization, so they can be
		/// null until analyzeFigureSet runs.
		/// </summary>
		[NonSerialized()]
		private Sequence closedFigures = new Array();
		[NonSerialized()]
		private bool isFigureSetReady = false;
		[NonSerialized()]
		private Sequence openFigures = new Array();

		public override PointXYZ Centroid
		{
			get
			{
				//Our sketch figure class does not have geometric entities
				//that have centroids, so we set this to the origin.
				return PointXYZ.ORIGIN_XYZ;
			}
		}

		/// End tangent of the first open figure, otherwise of the first
		/// closed figure.
		public override AxisXYZ EndTangent
		{
			get
			{
				// Reading OpenFigures first runs analyzeFigureSet, so ClosedFigures on the next
				// line reads the same analysis.
				Sequence openFigs = this.OpenFigures;
				Sequence closedFigs = this.ClosedFigures;
				if (openFigs.size() > 0)
				{
					FigureXYZ openFigure = (FigureXYZ)openFigs.front();
					// A chained open figure is a composite, so the tangent comes from its last
					// child. This looks one level down only.
					if (openFigure is
						CompositeFigureXYZ)
						return ((FigureXYZ)((CompositeFigureXYZ)
							openFigure).Figures.back()).
							EndTangent;
					else
						return openFigure.EndTangent;
				}
				else if (closedFigs.size() > 0)
				{
					FigureXYZ closedFigure =
						(FigureXYZ)closedFigs.front();
					if (closedFigure is
						CompositeFigureXYZ)
						return ((FigureXYZ)((CompositeFigureXYZ)
							closedFigure).Figures.back()).
							EndTangent;
					else
						return closedFigure.EndTangent;
				}
				else
				{
					// Null when the composite has no open and no closed figures, including when it
					// is empty.
					return null;
				}
			}
		}

		/// Returns a copy of the list of child figures.
		public Sequence Figures
		{
			get
			{
				//now let's return a clone of the figure list.
				return (Sequence)figures.Clone();
			}
		}
		/// \brief A CompositeFigureXYZ provides no PointHolders.
		public Sequence PointHolders
		{
			get
			{
				return null;
			}
		}
		public override AxisXYZ StartTangent
		{
			get
			{
				Sequence openFigs = this.OpenFigures;
				Sequence closedFigs = this.ClosedFigures;
				if (openFigs.size() > 0)
				{
					FigureXYZ openFigure = (FigureXYZ)openFigs.front();
					if (openFigure is
						CompositeFigureXYZ)
						return ((FigureXYZ)((CompositeFigureXYZ)
							openFigure).Figures.front()).
							StartTangent;
					else
						return openFigure.StartTangent;
				}
				else if (closedFigs.size() > 0)
				{
					FigureXYZ closedFigure =
						(FigureXYZ)closedFigs.front();
					if (closedFigure is
						CompositeFigureXYZ)
						return ((FigureXYZ)((CompositeFigureXYZ)
							closedFigure).Figures.front()).
							StartTangent;
					else
						return closedFigure.StartTangent;
				}
				else
				{
					return null;
				}
			}
		}

		/// Gives each primitive figure the signature followed by a running index.
		private class SetSignatureFunctionXYZ : IFigureFunctionXYZ
		{
			private readonly string signature;
			private readonly int[] nextIndex;
			public SetSignatureFunctionXYZ(string signature, int[] nextIndex)
			{
				this.signature = signature;
				this.nextIndex = nextIndex;
			}
			public object execute(FigureXYZ figure)
			{
				FigureXYZ f = figure;
				// nextIndex is a one-element array so every call shares one counter. Three
				// primitives signed "s" get "s.0", "s.1" and "s.2" in processPrimitives order.
				f.Signature = signature + "." + (nextIndex[0]++);
				return null;
			}
		}

		/// Sets the signature passed in, numbered, for all primitive figures in
		/// the children of the CompositeFigureXYZ on which this method is invoked.
		/// This implementation uses processPrimitives to accomplish this task
		/// for this shape.
		public override string Signature
		{
			set
			{
				// A null signature is ignored. The getter always returns null, so copy() and
				// mirror() pass null to nested composites and their primitives keep the signatures
				// they were given.
				if (value != null)
				{
					int[] nextIndex = new int[1];
					this.processPrimitives(new SetSignatureFunctionXYZ(value, nextIndex));
				}
			}
			get
			{
				return null;
			}
		}

		/// Return a JGL Sequence of all open figures in our subtree.
		public override Sequence OpenFigures
		{
			get
			{
				// The returned sequence is the cached field itself, not a copy, so callers that
				// modify it change the cache.
				analyzeFigureSet();
				return openFigures;
			}
		}

		public override Sequence ClosedFigures
		{
			get
			{
				analyzeFigureSet();
				return closedFigures;
			}
		}

		public Sequence ClosedAndOpenFigures
		{
			get
			{
				analyzeFigureSet();
				Sequence seq = new Array();
				// Closed figures come first, then open ones.
				Copying.copy(closedFigures, seq);
				Copying.copy(openFigures, seq);
				return seq;
			}
		}

		/// <summary>
		/// Create a composite with no figures.
		/// </summary>
		public CompositeFigureXYZ()
		{
		}

		/// <summary>
		/// Create a composite with the figures of another.
		/// </summary>
		public CompositeFigureXYZ(Sequence figures)
		{
			///The figures have ref semantics as they are added. This implies
			///destructive modification to these objects is going to be felt
			///throughout the system. While this may be desired, we need to be careful.
			///
			addFigures(figures);
		}

		/// <summary>
		/// adds another figure to the composite
		/// </summary>
		public void addFigure(FigureXYZ figure)
		{
			figures.add(figure);

			// Both the mesh cache and the chain analysis depend on the child list, so each change
			// to the list clears both.
			resetCachedData();

			isFigureSetReady = false;
		}

		/// <summary>
		/// Add a JGL Sequence of figures to this composite. Note: We
		/// may retain a pointer to the passed in object so in order
		/// to be safe, pass in clones :)
		/// </summary>
		/// <param name="figures"></param>
		public void addFigures(Sequence figures)
		{

			///Here we are going to simply replace the exisiting figures
			///with this one. We need to study usage implications here
			///because we may want copy semantics instead of ref semantics.
			this.figures = figures;

			resetCachedData();

			isFigureSetReady = false;
		}


		/// <summary>
		/// Clears all figures.
		/// </summary>
		public void clearFigure()
		{
			figures.clear();

			resetCachedData();

			isFigureSetReady = false;
		}


		/// <summary>
		/// Get figure at specified index.
		/// </summary>
		public FigureXYZ getAt(int p)
		{
			return (FigureXYZ)figures.at(p);
		}

		/// <summary>
		/// mirror this composite about the given plane
		/// </summary>
		public override FigureXYZ mirror(PlaneXYZ plane)
		{
			CompositeFigureXYZ fig = new CompositeFigureXYZ();
			foreach (FigureXYZ item in figures)
			{
				if (item != null)
				{
					FigureXYZ mirrorItem = item.mirror(plane);
					mirrorItem.Signature = item.Signature;
					fig.addFigure(mirrorItem);
				}
			}

			// addFigure has already reset the cache, so this call only repeats that work.
			fig.resetCachedData();

			return fig;

		}


		/// <summary>
		/// applies a transform to each element in the composite
		/// </summary>
		public override void applyTransform(TransformXYZ transform)
		{
			foreach (FigureXYZ fig in figures)
				fig.applyTransform(transform);

			// isFigureSetReady stays true here, so the cached open and closed chains keep the same
			// objects, which were just transformed in place.
			resetCachedData();
		}


		/// <summary>
		/// Returns the number of figures in this composite.
		/// </summary>
		public int countFigures()
		{
			return figures.size();
		}


		/// <summary>
		/// End of last child figure.
		/// </summary>
		public override PointXYZ getEnd()
		{
			// Throws or fails on an empty composite. getStart behaves the same way.
			FigureXYZ figure = (FigureXYZ)figures.back();
			return figure.getEnd();
		}


		/// <summary>
		/// Holder for end.
		/// </summary>
		public override IPointHolderXYZ getEndHolder()
		{
			return null;
		}


		/// <summary>
		/// Holder for start.
		/// </summary>
		public override IPointHolderXYZ getStartHolder()
		{
			return null;
		}


		/// <summary>
		/// Get a figure.
		/// </summary>
		public FigureXYZ getFigure(int index)
		{
			return (FigureXYZ)figures.at(index);
		}


		/// <summary>
		/// Start of first child figure.
		/// </summary>
		public override PointXYZ getStart()
		{
			FigureXYZ figure = (FigureXYZ)figures.front();
			return figure.getStart();
		}

		/// <summary>
		/// Call processPrimitives on each figure in this composite.
		/// </summary>
		public override void processPrimitives(IFigureFunctionXYZ function)
		{
			// Calls processPrimitives on each child in order. Nested composites recurse until the
			// function reaches the primitives.
			Applying.forEach(figures, new ProcessPrimativesFunction(function));
		}

		/// <summary>
		/// Reverses each child figure and the order of the child figures.
		/// </summary>
		public override void reverse()
		{
			/// For each child figure in our sequence we want to
			/// reverse its direction.
			ForwardIterator iter = figures.start();
			while (!iter.atEnd())
			{
				FigureXYZ figure = (FigureXYZ)iter.nextElement();

				// Each child is reversed in place before the list order is flipped, so the old
				// last child now starts the chain at the old end point.
				figure.reverse();
			}

			/// For this CompositeFigureXYZ, we reverse the order of the list
			/// of child figures.
			Reversing.reverse(figures);

			resetCachedData();

			isFigureSetReady = false;
		}

		/// <summary>
		/// Create a duplicate of this composite from copies of its figures.
		/// </summary>
		public override FigureXYZ copy()
		{
			CompositeFigureXYZ fig = new CompositeFigureXYZ();

			int count = countFigures();
			int length = count;
			for (int i = 0; i < length; i++)
			{
				FigureXYZ figure1 = getFigure(i);
				if (figure1 != null)
				{

					FigureXYZ clone = figure1.copy();
					// The child's signature is copied to the new figure. For a nested composite
					// the getter returns null, and that value is ignored.
					clone.Signature = figure1.Signature;
					fig.addFigure(clone);
				}
			}

			return fig;
		}


		public override object Clone()
		{
			return copy();
		}


		/// <summary>
		/// Generate a held array of mesh data from the mesh data of all figures.
		/// </summary>
		public override void generateMeshData()
		{
			#region stage 1 - size determination
			int numVertices = 0;
			int numFaces = 0;

			/// Preallocate memory - numVertices * 3 for corresponding number
			/// of coordinates and numFaces * 1 for corresponding number of
			/// integers in the face data array.
			System.Collections.IEnumerator iter = figures.elements();
			while (iter.MoveNext())
			{
				FigureXYZ figure =
					(FigureXYZ)iter.Current;

				numVertices += figure.VertexCount;
				// Each figure's face data ends with a 0 terminator. Only one shared terminator is
				// kept, so each figure adds FaceDataSize - 1. For example, sizes 9 and 5 give 8 +
				// 4 + 1 = 13 ints.
				numFaces += figure.FaceDataSize - 1;
			}
			numFaces++; //account for terminal 0
			#endregion
			#region stage 2 - preallocation

			float[] mm_verts = new float[numVertices * 3];
			int[] mm_vertexIndices =
			new int[numFaces];
			#endregion
			#region stage 3  - loading
			int vertexOffset = 0, writeOffset = 0, faceOffset = 0;

			iter = figures.elements();
			while (iter.MoveNext())
			{
				FigureXYZ figure = (FigureXYZ)iter.Current;
				IntArray faceData = figure.FaceData;
				FloatArray vertices = figure.VertexData;

				/// Load the array of face data into held array first, shifting
				/// the indices by the vertices of the preceding figures.
				for (int f = 0; f < faceData.size(); f++)
					mm_vertexIndices[faceOffset + f] = faceData.intAt(f) + vertexOffset;

				/// Restore the per-face counts, which must not be shifted,
				/// and move faceOffset past the faces of this figure.
				int readOffset = 0;
				int faceCount;
				// Face data is laid out as [count, index × count]... ending with 0. Each pass
				// steps over one face, which is count + 1 ints.
				while ((faceCount = faceData.intAt(readOffset)) > 0)
				{
					mm_vertexIndices[faceOffset] = faceCount;
					faceOffset += faceCount + 1;
					readOffset += faceCount + 1;
				}

				/// Load the actual vertices for this figure into main/held array.
				int numVertices1 = vertices.size();
				for (int v = 0; v < numVertices1; v++)
					mm_verts[writeOffset + v] = vertices.floatAt(v);

				/// Update offset required to separate the vertices of
				/// the composite figures.
				vertexOffset += numVertices1 / 3;
				writeOffset += numVertices1;
			}

			// Every figure terminator has been dropped, so the one shared terminator is written
			// here.
			mm_vertexIndices[numFaces - 1] = 0;

			// Commit the data to our native data structures.
			setMeshData(mm_verts, mm_vertexIndices);

			#endregion
		}


		/// Analyzes the figure set in order to respond to closed and open
		/// figure queries. The closed and open figures of all children are
		/// collected, then the open figures that share end points are chained
		/// into composites. Chains that close on themselves are added to the
		/// closed figures, the rest stay open figures.
		private void analyzeFigureSet()
		{
			if (!isFigureSetReady)
			{
				// The flag is set before the children are read, so a re-entrant query during the
				// analysis returns the partial lists and does not recurse.
				isFigureSetReady = true;

				closedFigures = new Array();
				openFigures = new Array();

				ForwardIterator iter = figures.start();
				while (!iter.atEnd())
				{
					FigureXYZ figure = (FigureXYZ)iter.nextElement();

					/// Copy the primitives comprising the analyzed figure into
					/// the sequences as members.
					Copying.copy(figure.ClosedFigures, closedFigures);
					Copying.copy(figure.OpenFigures, openFigures);
				}

				analyzeOpenFigureSet();
			}
		}


		/// Traverse the open figure list and combine figures into chains
		/// by matching common end points.
		/// 
		/// While the sequence is not empty we
		/// pop the figure at the head of the sequence
		/// and match it's start and end to other
		/// figures in the open figure set.
		private void analyzeOpenFigureSet()
		{
			Sequence composites = new Array();
			Sequence otherFigures = new Array();

			// Temporary list holding the current chain. Eventually we'll copy
			// it into the composites array.
			DList openFiguresLinkedList = new DList();

			FigureXYZ figure;
			// pStart and pEnd are the open ends of the current chain. Matches use PointXYZ.Equals,
			// so end points must compare equal, and near-equal points do not join.
			PointXYZ pStart = PointXYZ.ORIGIN_XYZ;
			PointXYZ pEnd = PointXYZ.ORIGIN_XYZ;
			bool findFirstFigure = true;
			bool findEnd = true;
			bool findStart = true;

			while (!openFigures.isEmpty())
			{
				if (findFirstFigure)
				{
					/// Start a new chain with the head of the queue.
					figure = (FigureXYZ)openFigures.popFront();

					openFiguresLinkedList.clear();
					openFiguresLinkedList.add(figure);

					findFirstFigure = false;
					pStart = figure.getStart();
					pEnd = figure.getEnd();

					findEnd = true;
					findStart = true;
				}

				if (findStart)
				{
					/// Find a figure that is continuous with the start of the
					/// current chain. This operation is done in o(n2) by the nature
					/// of this algorithm.
					figure = (FigureXYZ)Finding.detect(openFigures, new ContinuityUnaryPredicate(pStart));
					if (figure != null)
					{
						openFiguresLinkedList.insert(0, figure);
						openFigures.remove(figure);

						// A figure joined at the chain start must end at pStart. If it starts
						// there, it is reversed in place, which changes the child's direction.
						if (pStart.Equals(figure.getStart()))
							figure.reverse();

						pStart = figure.getStart();

						// When the new start reaches the current end, the chain has closed and
						// both searches stop.
						if (pStart.Equals(pEnd))
						{
							findStart = false;
							findEnd = false;
						}
					}
					else
					{
						findStart = false;
					}

				}
				if (findEnd)
				{
					figure = (FigureXYZ)Finding.detect(openFigures, new ContinuityUnaryPredicate(pEnd));
					if (figure != null)
					{
						openFiguresLinkedList.add(figure);
						openFigures.remove(figure);

						// A figure joined at the chain end must start at pEnd. If it ends there,
						// it is reversed in place.
						if (pEnd.Equals(figure.getEnd()))
							figure.reverse();

						pEnd = figure.getEnd();

						if (pStart.Equals(pEnd))
						{
							findStart = false;
							findEnd = false;
						}
					}
					else
					{
						findEnd = false;
					}
				}

				// A chain is finished when nothing more can be added at either end, or when no
				// loose figures are left.
				if (openFigures.isEmpty() || (!findEnd && !findStart))
				{
					if (openFiguresLinkedList.size() > 1)
					{
						// The chain list is reused for the next chain, so a copy
						// of it goes into a new composite.
						CompositeFigureXYZ composite =
							new CompositeFigureXYZ();
						composite.addFigures(
							(Sequence)openFiguresLinkedList.Clone());
						// A chain counts as closed only when its ends meet. A single figure is
						// always kept as open, even if its own start equals its end.
						if (pEnd.Equals(pStart))
							composites.add(composite);
						else
							otherFigures.add(composite);
					}
					else
					{
						otherFigures.add(openFiguresLinkedList.at(0));
					}
					findFirstFigure = true;
				}
			}

			/// The figures and chains that are not closed become the open figures.
			openFigures = otherFigures;

			/// Lastly we copy the closed chains into the
			/// set of closed figures.
			System.Collections.IEnumerator iter = composites.elements();
			while (iter.MoveNext())
				closedFigures.add(iter.Current);
		}


		/// <summary>
		/// Evaluates the first open figure, otherwise the first closed figure,
		/// at the given percentage along its path.
		/// </summary>
		public bool evaluateAtPercentAlong(double percentAlong, out double paramAt, out PointXYZ pointAt,
			out VectorXYZ tangentAt, out Nullable<bool> bIsAtTerminalPoint)
		{
			FigureXYZ firstFigure = null;
			Sequence openFigs = this.OpenFigures;
			Sequence closedFigs = this.ClosedFigures;
			if (openFigs.size() > 0)
			{
				firstFigure = (FigureXYZ)openFigs.front();
			}
			else if (closedFigs.size() > 0)
			{
				firstFigure =
					(FigureXYZ)closedFigs.front();
			}

			IDataAlongPathXYZ data = firstFigure as IDataAlongPathXYZ;

			if (data == null)
			{
				paramAt = 0;
				pointAt = null;
				tangentAt = null;
				bIsAtTerminalPoint = null;
				return false;
			}

			if (!(data is CompositeFigureXYZ))
			{
				return data.evaluateAtPercentAlong(percentAlong, out paramAt, out pointAt,
					out tangentAt, out bIsAtTerminalPoint);
			}
			else
			{
				return (data as CompositeFigureXYZ).localEvaluateAtPercentAlong(percentAlong, out paramAt, out pointAt,
					out tangentAt, out bIsAtTerminalPoint);
			}
		}

		public double TotalLength
		{
			get
			{
				return 0;
			}
		}

		private sealed class ContinuityUnaryPredicate : UnaryPredicate
		{
			private PointXYZ sharedPoint;
			public ContinuityUnaryPredicate(PointXYZ sharedPoint)
			{
				this.sharedPoint = sharedPoint;
			}
			public bool execute(System.Object obj)
			{
				FigureXYZ figure = (FigureXYZ)obj;
				// Matches a figure whose start or end equals the shared point, in either
				// direction. The caller reverses it if it points the wrong way.
				return sharedPoint.Equals(figure.getStart()) || sharedPoint.Equals(figure.getEnd());
			}
		}
		private sealed class ProcessPrimativesFunction : UnaryFunction
		{
			private readonly IFigureFunctionXYZ function;
			public ProcessPrimativesFunction(IFigureFunctionXYZ function)
			{
				this.function = function;
			}
			public object execute(object obj)
			{
				if (obj is FigureXYZ)
					((FigureXYZ)obj).processPrimitives(function);
				return obj;
			}
		}

		/// <summary>
		/// Maps a percentage of this composite's total length to a child, then evaluates that child
		/// at the matching local percentage. Works only when every child is a non-composite
		/// IDataAlongPathXYZ.
		/// </summary>
		private bool localEvaluateAtPercentAlong(double percentAlong, out double paramAt, out PointXYZ pointAt,
			out VectorXYZ tangentAt, out Nullable<bool> bIsAtTerminalPoint) {
			int i = -1;
			double[] lengths = new double[figures.size()];

			double totalLength = 0;
			foreach (FigureXYZ item in figures) {
				i++;
				IDataAlongPathXYZ data = item as IDataAlongPathXYZ;
				if (data == null || data is CompositeFigureXYZ) {
					paramAt = 0;
					pointAt = null;
					tangentAt = null;
					bIsAtTerminalPoint = null;

					return false;
				}
				lengths[i] = data.TotalLength;
				totalLength += lengths[i];
			}
			bIsAtTerminalPoint = false;
			// Clamps to 0..100. For example, 150 becomes 100 and -5 becomes 0.
			percentAlong = percentAlong > 100 ? 100 : percentAlong;
			percentAlong = percentAlong < 0 ? 0 : percentAlong;
			double accumulateLength = (percentAlong / 100) * totalLength;
			double compareAccLength = 0;
			for (i = 0; i < figures.size(); i++) {
				double preSumAcc = compareAccLength;
				compareAccLength += lengths[i];
				// The first child whose running length reaches the target is used. A target
				// exactly on a boundary goes to the earlier child, at its 100%.
				if (!(accumulateLength > compareAccLength)) {
					// the percent along is one this figure, we will set the value
					double newPerrcent = ((accumulateLength - preSumAcc) / lengths[i]) * 100.0;
					(figures.at(i) as IDataAlongPathXYZ).evaluateAtPercentAlong(newPerrcent, out paramAt, out pointAt,
						out tangentAt, out bIsAtTerminalPoint);

					// if tangent has a "slope" that changes at end of figure
					if (!bIsAtTerminalPoint.Value) {
						/* The value we have computed happens to be true along
						 * within the figure, all is well.
                         */
						return true;
					}
					// we need to consult bordering figure, the decisionfactor places us
					// on the figure that follows the bordering. 
					int loadFigureIndex = newPerrcent > 50 ? i + 1 : i - 1;

					// if the load figure index is beyond this list, we can return,
					// the existing tangent is as good a guess as any
					if (loadFigureIndex < 0 || loadFigureIndex > (figures.size() - 1)) {
						return true;
					}
					// when we load the next table, we will reverse the compasion
					// bc we are no longer consulting the figure in which the current end
					// is the target
					double loadFigureTraverseToFind = (newPerrcent > 50 ? 0 : 100);
					double dummyParamAt;
					PointXYZ dummyPointAt;
					VectorXYZ dummyTangentAt;
					Nullable<bool> dummNullable;

					(figures.at(loadFigureIndex) as IDataAlongPathXYZ).evaluateAtPercentAlong(loadFigureTraverseToFind, out dummyParamAt, out dummyPointAt,
						out dummyTangentAt, out dummNullable);
					VectorXYZ sumOfLoadedTangents = tangentAt.add(dummyTangentAt);
					// Tangents that cancel out cannot be normalized. In that case only the
					// previous child's tangent is used, and near the next child the current
					// tangent is kept.
					if (sumOfLoadedTangents.Length > 1e-06) {
						tangentAt = sumOfLoadedTangents.normalize();
					} /* else = the circle assumption made in the xyz figures is in effect,
                        since they are tan to each other, we will get a 0 here, since they
                        are tangent and can't actually evaluate at end, we will just
                        take the dummy tan at */
					else if (loadFigureTraverseToFind > 50) {
						tangentAt = dummyTangentAt;
					}

					return true;

				}
			}
			paramAt = 0;
			pointAt = null;
			tangentAt = null;
			bIsAtTerminalPoint = null;
			return false;
		}
	}
}
