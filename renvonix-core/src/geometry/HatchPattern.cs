/*
 * Named hatch pattern holding an id, a list of hatch segments and a list of categories, both kept
 * as JGL sequences. Equals compares names, and also requires the ids to match when both are set
 * and non-empty. Spacing reads the first segment's DeltaY, or falls back to a default when there
 * are no segments.
 */
namespace com.renvonix.geometry
{
	using System;
	using Array = com.objectspace.jgl.Array;
	using Sequence = com.objectspace.jgl.Sequence;

	[Serializable]
	public class HatchPattern
	{
		private string id;
		private string name;
		/// <summary>
		/// Both sequences start empty, so the default constructor gives a usable pattern.
		/// Constructors and setters store the caller's sequence reference as given.
		/// </summary>
		private Sequence hatchSegments = new Array();
		private Sequence hatchCategories = new Array();

		/// <summary>
		/// The default spacing between V lines for the HatchPattern.
		/// </summary>
		private static double DEFAULT_SPACING = 0.125;

		public HatchPattern()
		{
		}

		/// <summary>
		/// Categories default to a new empty sequence.
		/// </summary>
		public HatchPattern(string name, string id, Sequence hatchSegments) : this(name, id, hatchSegments, new Array())
		{
		}

		public HatchPattern(string name, string id, Sequence hatchSegments, Sequence hatchCategories)
		{
			this.name = name;
			this.id = id;
			this.hatchSegments = hatchSegments;
			this.hatchCategories = hatchCategories;
		}

		public virtual void addHatchSegment(HatchSegment hatchSegment)
		{
			hatchSegments.add(hatchSegment);
		}

		public override bool Equals(object obj)
		{
			if (!(obj is HatchPattern))
			{
				return false;
			}
			HatchPattern hatchPattern = (HatchPattern)obj;
			// The same reference returns true even when name is null.
			if (this == hatchPattern)
			{
				return true;
			}
			if (hatchPattern == null)
			{
				return false;
			}
			// Ids only veto equality when both are non-null, non-empty and different; a missing id
			// on either side leaves the decision to the name test.
			if ((id != null) && (!id.Equals("")) && (hatchPattern.id != null) && (!hatchPattern.id.Equals("")) && (!id.Equals(hatchPattern.id)))
			{
				return false;
			}
			// A null name on this pattern makes it unequal to any other instance. Otherwise the
			// names must match exactly, case included.
			if ((name == null) || ((name != null) && (!name.Equals(hatchPattern.name))))
			{
				return false;
			}
			return true;
		}

		virtual public Sequence HatchCategories
		{
			get
			{
				return hatchCategories;
			}
		}

		virtual public Sequence HatchSegments
		{
			get
			{
				return hatchSegments;
			}
			set
			{
				hatchSegments = value;
			}
		}

		virtual public string ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		virtual public string Name
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		virtual public double Spacing
		{
			get
			{
				// An empty segment list gives 0.125; otherwise the first segment's DeltaY serves
				// as the line spacing.
				if (hatchSegments.isEmpty())
				{
					return DEFAULT_SPACING;
				}
				return ((HatchSegment)hatchSegments.at(0)).DeltaY;
			}
		}

		public override string ToString()
		{
			string str = base.ToString();
			str += "\n";
			str += "   .id   = " + id + "\n";
			str += "   .name = " + name + "\n";
			str += "   .hatchSegments.size() = " + hatchSegments.size() + "\n";
			if (hatchSegments.size() > 0)
			{
				str += "   ---- BEGIN HatchPattern.hatchSegments ----\n";
			}
			for (int index = 0; index < hatchSegments.size(); index++)
			{
				str += "      ---hatchSegments[" + index + "] = ";
				str += hatchSegments.at(index);
			}
			if (hatchSegments.size() > 0)
			{
				str += "   ---- END   HatchPattern.hatchSegments ----\n";
			}
			return str;
		}

		/// <summary>
		/// Replaces the name and both sequences together; the id stays as it was.
		/// </summary>
		public virtual void updateProperties(string hatchPatternName, Sequence hatchSegments, Sequence hatchCategories)
		{
			name = hatchPatternName;
			this.hatchSegments = hatchSegments;
			this.hatchCategories = hatchCategories;
		}
	}
}
