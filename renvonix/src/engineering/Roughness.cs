/*
 * Holds a maximum roughness, a minimum roughness and a spacing, set by the constructor and
 * changeable through properties; the values are stored as given, with no check between maximum and
 * minimum.
 */
namespace com.renvonix.engineering
{
	public class Roughness
	{
		private Roughness otherRoughness;

		public Roughness(double maxRoughness, double minRoughness, double roughnessSpacing)
		{
			this.maxRoughness = maxRoughness;
			this.minRoughness = minRoughness;
			this.roughnessSpacing = roughnessSpacing;
		}

		private double maxRoughness;
		public virtual double MaxRoughness
		{
			get
			{
				return maxRoughness;
			}
			set
			{
				maxRoughness = value;
			}
		}

		private double minRoughness;
		public virtual double MinRoughness
		{
			get
			{
				return minRoughness;
			}
			set
			{
				minRoughness = value;
			}
		}

		private double roughnessSpacing;
		public virtual double RoughnessSpacing
		{
			get
			{
				return roughnessSpacing;
			}
			set
			{
				roughnessSpacing = value;
			}
		}
	} // end of com.renvonix.engineering.Roughness
}
