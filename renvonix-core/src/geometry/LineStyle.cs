using System;

namespace com.renvonix.geometry
{

    /// <summary>This is the style to apply to lines.</summary>
    [Serializable]
    public class LineStyle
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
        virtual public ILinePattern ILinePattern
        {
            get
            {
                return linePattern;
            }
        }
        virtual public bool IsVisible
        {
            get
            {
                // A pattern with no visible segment hides the line whatever the flag says; a null
                // pattern throws here.
                if (linePattern.IsVisible)
                    return this.isVisible;
                else
                    return false;
            }
            set
            {
                this.isVisible = value;
            }
        }
        virtual public double LineScale
        {
            get
            {
                return lineScale;
            }
            set
            {
                this.lineScale = value;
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
                this.linePattern = value;
            }
        }
        virtual public double Weight
        {
            get
            {
                return weight;
            }
            set
            {
                this.weight = value;
            }
        }
        // InstanceFields
        private bool isVisible;
        private double lineScale;
        private double weight;
        private int color;
        private LinePattern linePattern;
        // EndOfInstanceFields

        /// <summary>This constructor creates a line style from the pieces parts specified.</summary>
        /// <param name="color">The color of the line.</param>
        /// <param name="lineScale">The line pattern scale to be applied.</param>
        /// <param name="isVisible">True if the line is visible.</param>
        /// <param name="weight">The line weight or width.</param>
        /// <param name="linePattern">The type of line pattern to use.</param>
        public LineStyle(int color, double lineScale, bool isVisible,
                double weight, LinePattern linePattern)
        {
            this.color = color;
            this.lineScale = lineScale;
            this.isVisible = isVisible;
            this.weight = weight;
            // The line pattern is shared, not cloned, so that its name is kept.
            this.linePattern = linePattern;
        }

        /// <summary>This is a copy constructor for line styles.</summary>
        /// <param name="lineStyle">The line style to make a copy of.</param>
        public LineStyle(LineStyle lineStyle)
        {
            this.color = lineStyle.color;
            this.lineScale = lineStyle.lineScale;
            this.isVisible = lineStyle.isVisible;
            // The line pattern is shared, not cloned, so that its name is kept.
            this.linePattern = lineStyle.linePattern;
            this.weight = lineStyle.weight;
        }

        /// <summary>This constructor creates default values.</summary>
        public LineStyle()
        {
            this.color = 0;
            this.lineScale = 1.0;
            this.isVisible = true;
            this.weight = 1.0;
            // A style made with this constructor has no pattern, so IsVisible, Equals, ToString
            // and GetHashCode throw until one is set.
            this.linePattern = null;
        }

        /// <summary>This override performs a semantic comparison of line styles.</summary>
        /// <param name="thatLineStyle">The that explicit value for this.</param>
        /// <returns>True if these values are semantically equal; false, otherwise.</returns>
        public override bool Equals(System.Object thatLineStyle)
        {
            bool equal = false;
            if ((thatLineStyle is LineStyle))
            {
                LineStyle that = (LineStyle)thatLineStyle;
                // Patterns are matched by name only, so two patterns with equal lengths but
                // different names make unequal styles; a null pattern or name on either side
                // throws.
                if ((this.color == that.color) && (this.lineScale == that.lineScale) && (this.isVisible == that.isVisible) && (this.weight  == that.weight) && (this.linePattern.getName().Equals(that.linePattern.getName())))
                {
                    equal = true;
                }
            }
            return equal;
        }

        /// <summary>This returns a short description of this line style.</summary>
        /// <returns>The visibility, color and line pattern name of this.</returns>
        public override System.String ToString()
        {
            return "Visible " + this.isVisible.ToString() + " Color: " + this.color.ToString() + "  linePatternName" + this.LinePattern.getName();
        }

        /// <summary>This implementation of hashCode for Java Map improves
        /// performance when it is used as a key.</summary>
        /// <returns>A hash code for the physical parameters that tends to be unique.</returns>
        public override int GetHashCode()
        {
            // Scale and weight are truncated to int, so styles that differ only in their fractions
            // share a hash, which stays consistent with Equals.
            return (int) this.color + (int) this.lineScale + (int) this.weight + linePattern.getName().GetHashCode();
        }
    }
}
