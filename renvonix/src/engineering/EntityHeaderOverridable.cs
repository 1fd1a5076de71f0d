/*
 * Stores per-entity overrides of a layer's display attributes. An attribute counts as not
 * overridden when it holds a sentinel: -1 for color, -1.0 for weight and scale, null for the line
 * pattern, or a false flag for visibility and original color. EntityHeaderProperties reads the
 * *Overriden checks and uses the layer's value for any attribute left unset. The original color
 * and its flag are not serialized, so they fall back to 0 and false after a round trip.
 */
using System;
using com.renvonix.geometry;



namespace com.renvonix.engineering
{
	
	[Serializable]
	public class EntityHeaderOverridable
	{
		virtual public int Color
		{
			get
			{
				return color;
			}
			
			set
			{
				color = value;
			}
			
		}
		virtual public bool ColorOverriden
		{
			get
			{
				// Storing -1 as the color clears the override, so -1 can never act as an
				// overriding color.
				return color != INT_OVERRIDEN_FALSE;
			}
			
		}
		virtual public LinePattern LinePattern
		{
			get
			{
				return linePattern;
			}
			
			set
			{
				linePattern = value;
			}
			
		}
		virtual public bool LinePatternOverriden
		{
			get
			{
				return (System.Object) linePattern != null;
			}
			
		}
		virtual public bool LinePatternScaleOverriden
		{
			get
			{
				return linePatternScale != DOUBLE_OVERRIDEN_FALSE;
			}
		}
        
		virtual public double LinePatternWeight
		{
			get
			{
				return linePatternWeight;
			}
			
			set
			{
				linePatternWeight = value;
			}
			
		}
		
		virtual public bool LinePatternWeightOverriden
		{
			get
			{
				// Storing -1.0 as the weight clears the override, in the same way as the scale
				// check above.
				return linePatternWeight != DOUBLE_OVERRIDEN_FALSE;
			}
			
		}
		
		virtual public bool OriginalColorOverriden
		{
			get
			{
				return originalColorOverriden;
			}
		}
		virtual public bool Visibile
		{
			get
			{
				return visible;
			}
			
			set
			{
				// Any assignment marks visibility as overridden, even one equal to the layer's
				// value. Only the VisibleOverriden setter clears the flag, and it leaves visible
				// as it is.
				visible = value;
				visibleOverridden = true;
			}
			
		}
		virtual public bool VisibleOverriden
		{
			get
			{
				return visibleOverridden;
			}
			
			set
			{
				visibleOverridden = value;
			}
			
		}
		virtual public int OriginalColor
		{
			get
			{
				return originalColor;
			}
			
			set
			{
				originalColor = value;
				// The flag is raised on every assignment, including one of 0.
				originalColorOverriden = true;
			}
			
		}
		
		private const int INT_OVERRIDEN_FALSE = - 1;
		
		private const double DOUBLE_OVERRIDEN_FALSE = - 1.0;
		private int color;
		private double linePatternWeight;
		private double linePatternScale;
		private LinePattern linePattern;
		private bool visible = true;
		private bool visibleOverridden = false;
		
		[NonSerialized]
		private int originalColor;
		[NonSerialized]
		private bool originalColorOverriden;
		//#########################Constructors##########################\\
		//#################################################################\\
		
		public EntityHeaderOverridable()
		{
			// All numeric attributes start unset. visible starts true, but it is ignored while
			// visibleOverridden is false.
			this.color = INT_OVERRIDEN_FALSE;
			this.linePatternWeight = DOUBLE_OVERRIDEN_FALSE;
			this.linePatternScale = DOUBLE_OVERRIDEN_FALSE;
		}
		
		/// <summary>
		/// Uses the color as the original color too, without setting originalColorOverriden.
		/// </summary>
		private EntityHeaderOverridable(int color, double linePatternWeight, double linePatternScale, LinePattern linePattern):this(color, color, linePatternWeight, linePatternScale, linePattern)
		{
		}
		
		private EntityHeaderOverridable(int color, int originalColor, double linePatternWeight, double linePatternScale, LinePattern linePattern)
		{
			this.color = color;
			this.originalColor = originalColor;
			this.linePatternWeight = linePatternWeight;
			this.linePatternScale = linePatternScale;
			this.linePattern = linePattern;
		}
		public virtual EntityHeaderOverridable copy()
		{
			// The copy keeps visibility together with visibleOverridden and originalColorOverriden.
			return new EntityHeaderOverridable(this.color, this.originalColor, this.linePatternWeight, this.linePatternScale, this.linePattern){ visible = this.visible, visibleOverridden = this.visibleOverridden, originalColorOverriden = this.originalColorOverriden };
		}
		
		public virtual double getlinePatternScale()
		{
			return linePatternScale;
		}
		
		public virtual void  setlinePatternScale(double scale)
		{
			// Passing -1.0 here removes the scale override.
			this.linePatternScale = scale;
		}
	}
}
