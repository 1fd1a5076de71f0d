/*
 * A named drawing layer with an ID, comment, deletable and locked flags, and a LineStyle. The
 * layer's color, scale, visibility, weight and pattern properties read and write that LineStyle.
 * The integer constants are fixed line-type and layer IDs. The string constants are localized
 * names, looked up once when the type is first initialized. Equality compares the ID, the flags,
 * the style and the name, and the hash is the ID.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.executive.locale;

namespace com.renvonix.engineering
{
	
	[Serializable]
	public class EntityLayer
	{
		virtual public int Color
		{
			get
			{
				return lineStyle.Color;
			}
			
			set
			{
				// This writes into the LineStyle object, so any other layer that shares that
				// object through copyProperties sees the change.
				lineStyle.Color = value;
			}
			
		}
		virtual public int Id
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
		virtual public ILinePattern ILinePattern
		{
			get
			{
				return lineStyle.LinePattern;
			}
		}
		virtual public bool IsDeletable
		{
			get
			{
				return isDeletable;
			}
			
			set
			{
				isDeletable = value;
			}
			
		}
		virtual public bool IsLocked
		{
			get
			{
				return isLocked;
			}
			
			set
			{
				isLocked = value;
			}
			
		}
		virtual public bool IsVisible
		{
			get
			{
				return lineStyle.IsVisible;
			}
			
			set
			{
				lineStyle.IsVisible = value;
			}
			
		}
		virtual public double LineScale
		{
			get
			{
				return lineStyle.LineScale;
			}
			
			set
			{
				lineStyle.LineScale = value;
			}
		}
		virtual public LineStyle LineStyle
		{
			get
			{
				return lineStyle;
			}
		}
		virtual public string Comment
		{
			get
			{
				return comment;
			}
			
			set
			{
				comment = value;
			}
			
		}
		virtual public LinePattern LinePattern
		{
			get
			{
				return this.lineStyle.LinePattern;
			}
			
			set
			{
				this.lineStyle.LinePattern = value;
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
		virtual public double Weight
		{
			get
			{
				return lineStyle.Weight;
			}
			
			set
			{
				lineStyle.Weight = value;
			}
			
		}
		
		public const int CONTINUOUS_ID = 0;
		public const int CENTER_ID = 1;
		public const int DASHED_ID = 2;
		public const int HIDDEN_ID = 3;
		public const int PHANTOM_ID = 4;
		
		/// <summary>
		/// These negative IDs lie apart from the non-negative line-type IDs above, so the two sets
		/// cannot overlap.
		/// </summary>
		public const int BEND_CENTER_ID = - 1;
		public const int VISIBLE_ID = - 2;
		public const int TANGENT_EDGES_ID = - 3;
		public const int DIMENSIONS_ID = - 4;
		
		/// <summary>
		/// The lookup runs once, during type initialization, so a later change of language does not
		/// update these names.
		/// </summary>
		public static readonly System.String CONTINUOUS_STRING = LString.getLocalizedString("DOM_CONTINUOUS");
		public static readonly System.String VISIBLE_STRING = LString.getLocalizedString("DOM_VISIBLE");
		public static readonly System.String CENTER_STRING = LString.getLocalizedString("DOM_CENTER");
		public static readonly System.String DASHED_STRING = LString.getLocalizedString("DOM_DASHED");
		public static readonly System.String HIDDEN_STRING = LString.getLocalizedString("DOM_HIDDEN");
		public static readonly System.String PHANTOM_STRING = LString.getLocalizedString("DOM_PHANTOM");
		public static readonly System.String BEND_CENTER_STRING = LString.getLocalizedString("DOM_BEND_CENTERS");
		public static readonly System.String TANGENT_EDGES_STRING = LString.getLocalizedString("DOM_TANGENT_EDGES");
		public static readonly System.String DIMENSIONS_STRING = LString.getLocalizedString("DOM_DIMENSIONS");
		
		private bool isDeletable;
		private bool isLocked;
		private LineStyle lineStyle;
		private int id; //id is the layer id, not the index in the list of layers
		private System.String comment;
		private System.String name;
		
		//########################CONSTRUCTORS###########################\\
		//###############################################################\\
		
		public EntityLayer(int id, int color, System.String name, double lineScale, System.String comment, bool isVisible, bool isDeletable, bool isLocked, double weight, LinePattern linePattern)
		{
			this.id = id;
			this.name = name;
			this.comment = comment;
			this.isDeletable = isDeletable;
			this.isLocked = isLocked;
			
			lineStyle = new LineStyle(color, lineScale, isVisible, weight, linePattern);
		}
		
		public EntityLayer()
		{
			// The default ID 0 is the same as CONTINUOUS_ID.
			id = 0;
			name = "";
			comment = "";
			isDeletable = true;
			isLocked = false;
			
			// The default style is color -1, scale 1.0, visible, weight 1.0 and no pattern.
			lineStyle = new LineStyle(- 1, 1.0, true, 1.0, null);
		}
		
		public virtual void  copyProperties(EntityLayer that)
		{
			this.id = that.id;
			this.name = that.name;
			this.comment = that.comment;
			this.isDeletable = that.isDeletable;
			this.isLocked = that.isLocked;
			// The LineStyle reference is shared rather than copied. Later changes to color,
			// visibility, scale, weight or pattern through either layer affect both.
			this.lineStyle = that.lineStyle;
		}
		//############################OVERRIDES##########################\\
		//###############################################################\\
		public  override bool Equals(System.Object candidate)
		{
			if (candidate is EntityLayer)
			{
				EntityLayer test = (EntityLayer) candidate;
				// The comment takes no part in equality. Both name and lineStyle must be non-null,
				// since Equals is called on them; the default constructor sets the name to an
				// empty string.
				return this.id == test.id && this.isDeletable == test.isDeletable && this.isLocked == test.isLocked && this.lineStyle.Equals(test.lineStyle) && this.name.Equals(test.name);
			}
			return false;
		}
		public override int GetHashCode()
		{
			// Hashing by ID alone agrees with Equals, because equal layers always share an ID.
			return this.id;
		}
		public override System.String ToString()
		{
			return "Name: " + name + " " + lineStyle.ToString();
		}
	}
}
