/*
 * Groups sketch figures whose endpoints meet within 1E-06 into chains, and returns them as closed
 * or opened figure sequences. The constructor copies the input into a Pool. The first request for
 * either kind runs processChainedFigures, which keeps taking a seed from the pool and growing a
 * chain from it until the pool is empty, so both results come from that one pass. Each chain
 * stores every next figure as the tail of the one before it, and the figure getters flatten that
 * back into lists, reversing copies of tails that were met at their end.
 */
using com.objectspace.jgl;

namespace com.renvonix.geometry
{
	public sealed class SketchFiguresVisitorUV
	{
		private const int CONNECTION_TYPE_DISJOINT = 0;
		private const int CONNECTION_TYPE_START = 1;
		private const int CONNECTION_TYPE_END = 2;

		/// <summary>
		/// Null until processChainedFigures files a closed chain here. It stays null if none forms,
		/// and ClosedFigures then returns an empty sequence.
		/// </summary>
		private Sequence closedChains;

		private Sequence openedChains;

		private Sequence figures = new Array();

		/// <summary>
		/// Shared working set that chaining drains; once it is empty, later processChainedFigures
		/// calls do nothing, so chains are built once per instance.
		/// </summary>
		private Pool pool;

		public SketchFiguresVisitorUV(Sequence figures)
		{
			this.figures = figures;
			pool = new Pool(figures);
		}

		/// <summary>
		/// Working copy of the input figures: the constructor clones the given sequence and Figures
		/// hands out clones, so a caller can walk a snapshot while figures are removed from the
		/// pool.
		/// </summary>
		private class Pool
		{
			/// <summary>
			/// Takes the front figure and removes it from the pool, so successive calls hand out
			/// different figures.
			/// </summary>
			public FigureUV Next
			{
				get
				{
					object obj = figures.front();
					if (obj != null)
					{
						figures.remove(obj);
					}
					return (FigureUV)obj;
				}
			}

			private Sequence figures = new Array();

			public Sequence Figures
			{
				get
				{
					return (Sequence)figures.Clone();
				}
			}

			public Pool(Sequence figures)
			{
				this.figures = (Sequence)figures.Clone();
			}

			public Pool copy()
			{
				return new Pool(Figures);
			}

			public void remove(object figure)
			{
				figures.remove(figure);
			}

			public int size()
			{
				return figures.size();
			}
		}

		private class Chain
		{
			protected Sequence elements = new Array();

			public Chain(ChainElement element)
			{
				elements.add(element);
			}

			public Chain(Sequence elements)
			{
				this.elements = (Sequence)elements.Clone();
			}

			public ChainElement getElement(int i)
			{
				if (i < 0 || i > elements.size())
				{
					return null;
				}
				return (ChainElement)elements.at(i);
			}

			public int size()
			{
				return elements.size();
			}
		}

		private class OpenedChain : Chain
		{
			public OpenedChain(Sequence elements)
				: base(elements)
			{
			}
		}

		private class ClosedChain : Chain
		{
			public ClosedChain(Sequence elements)
				: base(elements)
			{
			}
		}

		private class SignletonChain : Chain
		{
			public FigureUV Figure
			{
				get
				{
					return ((ChainElement)elements.front()).Figure;
				}
			}

			public SignletonChain(ChainElement element)
				: base(element)
			{
			}
		}

		/// <summary>
		/// One figure in a chain, with a link to the figure after it (tail) and, on the first
		/// element of a closed chain, to the last figure (head). A code is 1 when the linked
		/// figure's start met the joint and 2 when its end did.
		/// </summary>
		public class ChainElement
		{
			private FigureUV element;

			private FigureUV head;

			private FigureUV tail;

			private int headCode;

			private int tailCode;

			public FigureUV Tail
			{
				get
				{
					return tail;
				}
			}

			public int TailCode
			{
				get
				{
					return tailCode;
				}
			}

			public PointUV End
			{
				get
				{
					return element.End;
				}
			}

			public FigureUV Figure
			{
				get
				{
					return element;
				}
			}

			public FigureUV Head
			{
				get
				{
					return head;
				}
			}

			public int HeadCode
			{
				get
				{
					return headCode;
				}
			}

			public PointUV Start
			{
				get
				{
					return element.Start;
				}
			}

			public ChainElement(FigureUV figure)
			{
				element = figure;
			}

			public void addHead(FigureUV head, int headCode)
			{
				this.head = head;
				this.headCode = headCode;
			}

			public void addTail(FigureUV tail, int tailCode)
			{
				this.tail = tail;
				this.tailCode = tailCode;
			}
		}

		/// <summary>
		/// Each item is either a bare figure, for a one-figure chain, or a sequence of figures for
		/// a longer closed chain.
		/// </summary>
		public Sequence getParameterizedClosedFigures(bool isBackwards)
		{
			return ClosedFigures;
		}

		public Sequence getParameterizedOpenedFigures(bool isBackwards)
		{
			return OpenedFigures;
		}

		/// <summary>
		/// Removes a seed from the pool and makes one pass, in pool order, over a snapshot of what
		/// remains. It takes each candidate that touches the current connect point and moves that
		/// point to the candidate's other end, so a figure reached before it fits stays for a later
		/// chain. Example: seed A (0,0)-(1,0); B (1,1)-(1,0) meets A's end (code 2), so the free
		/// end is (0,0) and the connect point becomes (1,1); C (1,1)-(0,0) meets with code 1, the
		/// point becomes (0,0) and the chain closes.
		/// </summary>
		private Chain ChainedFigures
		{
			get
			{
				FigureUV next = getPool().Next;
				ChainElement chainElement = null;
				ChainElement element = new ChainElement(next);
				// Circles and ellipses have no open ends to join, and a closed figure left alone in
				// the pool has nothing to join with, so either becomes a one-figure chain; a lone
				// open figure goes on below and ends as an opened chain.
				if (next is CircleUV || next is EllipseUV || (getPool().size() == 0 && next.Start.distance(next.End) < 1E-06))
				{
					return new SignletonChain(element);
				}
				Sequence chainElements = new Array();
				Sequence figures = getPool().Figures;
				PointUV firstStart = element.Start;
				PointUV firstEnd = element.End;
				PointUV connectPoint = firstStart;
				PointUV freeEnd = firstEnd;
				chainElements.add(element);
				bool appendToTail = false;
				bool searchingFirstLink = true;
				int connectionCode = 0;
				// The snapshot is a clone, so removing taken figures from the pool does not
				// disturb this iteration.
				ForwardIterator enumeration = figures.start();
				while (!enumeration.atEnd())
				{
					FigureUV candidate = (FigureUV)enumeration.get();
					if (searchingFirstLink)
					{
						// Code 1 means the seed's start touches the candidate, so the chain grows
						// from the start. Code 2 means only its end does, so the chain grows from
						// the end and the start becomes the free end.
						connectionCode = getConnectionCode(next, candidate);
						if (connectionCode == 0)
						{
							enumeration.advance();
							continue;
						}
						searchingFirstLink = false;
						if (connectionCode == 2)
						{
							connectPoint = firstEnd;
							freeEnd = firstStart;
							appendToTail = true;
						}
						else
						{
							connectPoint = firstStart;
						}
					}
					// This also runs for the first linked candidate, to learn which of its ends
					// sits at the connect point.
					connectionCode = getConnectionCode(connectPoint, candidate);
					if (connectionCode != 0)
					{
						// The candidate comes next after the last figure taken, whichever end of it
						// the candidate meets, so it is linked as that figure's tail.
						((ChainElement)chainElements.back()).addTail(candidate, connectionCode);
						// The chain goes on from the candidate's other end: its start when its end
						// was met (code 2), its end when its start was met.
						if (connectionCode == 2)
						{
							appendToTail = false;
						}
						else
						{
							appendToTail = true;
						}
						chainElement = new ChainElement(candidate);
						getPool().remove(candidate);
						chainElements.add(chainElement);
						if (appendToTail)
						{
							connectPoint = candidate.End;
						}
						else
						{
							connectPoint = candidate.Start;
						}
					}
					enumeration.advance();
				}
				FigureUV firstFigure = ((ChainElement)chainElements.front()).Figure;
				FigureUV lastFigure = ((ChainElement)chainElements.back()).Figure;
				// The chain counts as closed when the seed's free end meets the last figure's free
				// end; a lone figure, whose connect point is still its start, when its ends meet.
				connectionCode = getConnectionCode(freeEnd, lastFigure);
				if (freeEnd.distance(connectPoint) < 1E-06)
				{
					((ChainElement)chainElements.front()).addHead(lastFigure, connectionCode);
					((ChainElement)chainElements.back()).addTail(firstFigure, 2);
					return new ClosedChain(chainElements);
				}
				return new OpenedChain(chainElements);
			}
		}

		/// <summary>
		/// Runs the chaining lazily on first use; that pass also fills openedChains, so either
		/// getter may trigger it.
		/// </summary>
		private Sequence ClosedChains
		{
			get
			{
				if (closedChains == null)
				{
					processChainedFigures();
				}
				return closedChains;
			}
		}

		private Sequence ClosedFigures
		{
			get
			{
				Sequence result = new Array();
				Sequence closedChains = ClosedChains;
				if (closedChains == null)
				{
					return result;
				}
				ForwardIterator enumeration = closedChains.start();
				while (!enumeration.atEnd())
				{
					Sequence chainFigures = new Array();
					Chain chain = (Chain)enumeration.get();
					// Every chain that is not opened is filed among the closed chains, one-figure
					// chains included, and those are returned as the bare figure rather than as a
					// list.
					if (chain is SignletonChain)
					{
						result.add(chain.getElement(0).Figure);
					}
					else
					{
						// Each element adds its tail, and the first also adds its own figure, so
						// every linked figure enters once, through the link that reached it.
						for (int i = 0; i < chain.size(); i++)
						{
							ChainElement chainElement = chain.getElement(i);
							if (chainElement != null)
							{
								if (i == 0)
								{
									chainFigures.add(chainElement.Figure);
								}
								FigureUV tail = chainElement.Tail;
								// Code 2 means this tail was joined at its end, so a reversed copy
								// of it runs the same way as the chain; the figure itself is left
								// as it is, and every call gives the same result.
								if (chainElement.TailCode == 2)
								{
									tail = tail.copy();
									tail.reverse();
								}
								chainFigures.add(tail);
							}
						}
						result.add(chainFigures);
					}
					enumeration.advance();
				}
				return (Sequence)result.Clone();
			}
		}

		private Sequence OpenedChains
		{
			get
			{
				if (openedChains == null)
				{
					processChainedFigures();
				}
				return openedChains;
			}
		}

		private Sequence OpenedFigures
		{
			get
			{
				Sequence result = new Array();
				Sequence openedChains = OpenedChains;
				if (openedChains == null)
				{
					return result;
				}
				ForwardIterator enumeration = openedChains.start();
				while (!enumeration.atEnd())
				{
					Sequence chainFigures = new Array();
					Chain chain = (Chain)enumeration.get();
					for (int i = 0; i < chain.size(); i++)
					{
						ChainElement chainElement = chain.getElement(i);
						if (chainElement != null)
						{
							if (i == 0)
							{
								chainFigures.add(chainElement.Figure);
							}
							FigureUV tail = chainElement.Tail;
							// The last figure of an opened chain has nothing after it.
							if (tail == null)
							{
								continue;
							}
							if (chainElement.TailCode == 2)
							{
								tail = tail.copy();
								tail.reverse();
							}
							chainFigures.add(tail);
						}
					}
					result.add(chainFigures);
					enumeration.advance();
				}
				return (Sequence)result.Clone();
			}
		}

		private Sequence preGroupLinkedFigures()
		{
			Sequence groups = new Array();
			while (getPool().size() > 0)
			{
				FigureUV next = getPool().Next;
				Sequence group = new Array();
				Sequence linked = new Array();
				group.add(next);
				ForwardIterator enumeration = getPool().Figures.start();
				while (!enumeration.atEnd())
				{
					FigureUV candidate = (FigureUV)enumeration.get();
					if (getConnectionCode(next, candidate) != 0)
					{
						group.add(candidate);
						linked.add(candidate);
					}
					enumeration.advance();
				}
				ForwardIterator enumeration2 = linked.start();
				while (!enumeration2.atEnd())
				{
					object figure = enumeration2.get();
					getPool().remove(figure);
					enumeration2.advance();
				}
				groups.add(group);
			}
			return (Sequence)groups.Clone();
		}

		/// <summary>
		/// Circles and ellipses never connect. The start is tested first, so a figure whose two
		/// ends both sit at the point reports 1.
		/// </summary>
		private int getConnectionCode(PointUV point, FigureUV next)
		{
			if (next is CircleUV || next is EllipseUV)
			{
				return 0;
			}
			if (point.distance(next.Start) < 1E-06)
			{
				return 1;
			}
			if (point.distance(next.End) < 1E-06)
			{
				return 2;
			}
			return 0;
		}

		/// <summary>
		/// Returns 1 when first's start touches either end of next, even if its end does too, 2
		/// when only first's end does, and 0 otherwise.
		/// </summary>
		private int getConnectionCode(FigureUV first, FigureUV next)
		{
			PointUV start = first.Start;
			PointUV end = first.End;
			int startCode = getConnectionCode(start, next);
			int endCode = getConnectionCode(end, next);
			if (startCode == 0 && endCode == 0)
			{
				return 0;
			}
			if (startCode != 0)
			{
				return 1;
			}
			return 2;
		}

		private Pool getPool()
		{
			return pool;
		}

		/// <summary>
		/// Each ChainedFigures call removes at least its seed from the pool, so this loop ends.
		/// </summary>
		private void processChainedFigures()
		{
			while (getPool().size() > 0)
			{
				Chain chain = ChainedFigures;
				if (chain is OpenedChain)
				{
					if (openedChains == null)
					{
						openedChains = new Array();
					}
					openedChains.add(chain);
				}
				else
				{
					if (closedChains == null)
					{
						closedChains = new Array();
					}
					closedChains.add(chain);
				}
			}
		}
	}
}
