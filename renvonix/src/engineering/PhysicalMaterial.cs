/*
 * Describes one named material by its density, the unit indices that density is measured in, a
 * category and a sequence of hatch pattern IDs. Name and hatch pattern IDs are fixed after
 * construction, while updateProperties can change the rest.
 */
namespace com.renvonix.engineering
{
	using System;
	using Array = com.objectspace.jgl.Array;
	using Sequence = com.objectspace.jgl.Sequence;

	[Serializable]
	public class PhysicalMaterial
	{
		public static string NO_CATEGORY = "None";
		private Sequence hatchPatternIDs = new Array();

        /// <summary>
        /// Uses NO_CATEGORY and a new empty sequence of hatch pattern IDs.
        /// </summary>
        public PhysicalMaterial(String name, double density,
            int massUnitIndex, int distanceUnitIndex) :
            this(name, density, massUnitIndex, distanceUnitIndex,
                NO_CATEGORY, new Array()) { }

		public PhysicalMaterial(string name, double density,
			int massUnitIndex, int distanceUnitIndex, string category, Sequence hatchPatternIDs)
		{
			this.name = name;
			this.density = density;
			this.massUnitIndex = massUnitIndex;
			this.distanceUnitIndex = distanceUnitIndex;
			this.category = category;
			this.hatchPatternIDs = hatchPatternIDs;
		}

		private string name;
		private double density;
		private int massUnitIndex;
		private int distanceUnitIndex;
		private string category;

		public virtual string Category
		{
			get
			{
				return category;
			}
		}

		public virtual double Density
		{
			get
			{
				return density;
			}
		}

		public virtual int DistanceUnitIndex
		{
			get
			{
				return distanceUnitIndex;
			}
		}

        /// <summary>
        /// Compares units and name exactly but density only within densityTolerance; category and
        /// hatch patterns are ignored. With densities 7.85 and 7.86 and a tolerance of 0.02, the
        /// difference of 0.01 passes.
        /// </summary>
        public virtual bool equals(PhysicalMaterial that, double densityTolerance)
        {
            if (that.distanceUnitIndex == this.distanceUnitIndex && that.massUnitIndex == this.massUnitIndex &&
                 System.Math.Abs(that.density - this.density) <= densityTolerance &&
                 that.name.Equals(this.name))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool hasCategory()
        {
            // The test ignores case, so "none" and "NONE" also count as having no category.
            return !(category.Equals(NO_CATEGORY, System.StringComparison.OrdinalIgnoreCase));
        }

		public virtual Sequence HatchPatternIDs
		{
			get
			{
				return hatchPatternIDs;
			}
		}

		public virtual int MassUnitIndex
		{
			get
			{
				return massUnitIndex;
			}
		}

		public virtual string Name
		{
			get
			{
				return name;
			}
		}

		/// <summary>
		/// Leaves name and hatch pattern IDs unchanged; PhysicalMaterialManager uses this to fold a
		/// repeated material line into the first one.
		/// </summary>
		public virtual void updateProperties(double density, int massUnitIndex, int distanceUnitIndex, string category)
		{
			this.density = density;
			this.massUnitIndex = massUnitIndex;
			this.distanceUnitIndex = distanceUnitIndex;
			this.category = category;
		}
	}
}
