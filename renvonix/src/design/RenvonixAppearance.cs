/*
 * Holds one appearance record: an identifier, a type, an integer diffuse colour, reflectivity,
 * opacity and a part-appearance flag. It also turns the colour plus opacity into a colour that can
 * be displayed. The value constructors chain down to the default constructor, so they start from a
 * new identifier, the Color type, opacity 100 and reflectivity 0 before applying their arguments.
 * The copy constructor instead takes every field from another instance, including its identifier.
 */
using System;

using com.renvonix.utils;

using System.Drawing;

namespace com.renvonix.design
{
	public class RenvonixAppearance  
    {
		public String IDString
		{
			get
			{
				return id.ToString();
			}
		}
		public RenvonixAppearanceType Type
		{
			get
			{
				return type;
			}
		}
		public int DiffuseColor
		{
			get
			{
				return diffuseColor;
			}
			set
			{
				diffuseColor = value;
			}
		}
		public int Reflectivity
		{
			get
			{
				return reflectivity;
			}
			set
			{
				reflectivity = value;
			}
		}
		public int Opacity
		{
			get
			{
				return opacity;
			}
			set
			{
				opacity = value;
			}
		}
		public bool UsePartAppearance
		{
			get
			{
				return usePartAppearance;
			}
            private set
			{
				usePartAppearance = value;
			}
		}
        private com.renvonix.utils.Guid id;
        private RenvonixAppearanceType type;
		private bool usePartAppearance = false;

        private int diffuseColor;

        private int reflectivity;
        private int opacity;

		public RenvonixAppearance()
        {
            this.id = new com.renvonix.utils.Guid(System.Guid.NewGuid());
            type = RenvonixAppearanceType.Color;
			usePartAppearance = false;
			Opacity = 100;
			Reflectivity = 0;
        }
        /// <summary>
        /// Runs the three-value constructor and the default one first, so a fresh identifier is
        /// generated and then replaced by the one parsed from guid.
        /// </summary>
        public RenvonixAppearance(String guid, RenvonixAppearanceType type, int diffuse, int opacity, int reflectivity, bool usePartAppearance)
            :
			
			
			this(diffuse, opacity, reflectivity)
        {
            this.id = new com.renvonix.utils.Guid(guid);
            this.type = type;
            this.usePartAppearance = usePartAppearance;
        }

		public RenvonixAppearance(int diffuse, int opacity, int reflectivity)
            : this()
        {
            this.DiffuseColor = diffuse;
            this.Opacity = opacity;
            this.Reflectivity = reflectivity;
        }
        /// <summary>
        /// The copy shares the source's identifier, so both instances report the same IDString.
        /// </summary>
        public RenvonixAppearance(RenvonixAppearance that)
        {
            this.id = that.id;
            this.type = that.Type;
            this.usePartAppearance = that.UsePartAppearance;

            this.Opacity = that.Opacity;
            this.Reflectivity = that.Reflectivity;
            this.DiffuseColor = that.DiffuseColor;
        }

        public System.Drawing.Color getWindowsColorWithTransparency()
        {
            System.Drawing.Color uiColor = ColorScheme.convertColorIntToWFCColor(diffuseColor);
            // Alpha is 2.55 times Opacity truncated to int, which scales a 0–100 opacity toward
            // the 0–255 range. Color.FromArgb throws when the result falls outside 0–255, for
            // example for opacity 101 or any negative opacity.
            return System.Drawing.Color.FromArgb((int)(2.55 * this.Opacity), uiColor);
        }

		public int getColorWithTransparency()
		{
			return ColorScheme.addOpacityToColor(DiffuseColor, Opacity);
		}
	}
}
