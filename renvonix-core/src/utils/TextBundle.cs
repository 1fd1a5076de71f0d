/*
 * Holds a font, a rotation angle and an alignment code for text. The code keeps horizontal
 * alignment in the low four bits and vertical alignment in the next four, so TOP_CENTER is TOP 16
 * plus CENTER 2, giving 18. The copy constructor builds a new FontDescription, while Clone passes
 * the same font object. Equals compares font, angle and format.
 */
using System;
using com.renvonix.geometry;

namespace com.renvonix.utils
{
    [Serializable]
    public class TextBundle : System.ICloneable
    {
        public const int LEFT = 0;
        public const int RIGHT = 1;
        public const int CENTER = 2;
        public const int TOP = 16;
        public const int MIDDLE = 32;
        public const int BOTTOM = 64;
        /// <summary>
        /// 15 selects the four horizontal bits and 240 the four vertical bits.
        /// </summary>
        public const int HORIZONTAL_MASK = 15;
        public const int VERTICAL_MASK = 240;
        public const int TOP_LEFT = 16;
        public const int TOP_CENTER = 18;
        public const int TOP_RIGHT = 17;
        public const int MIDDLE_LEFT = 32;
        public const int MIDDLE_CENTER = 34;
        public const int MIDDLE_RIGHT = 33;
        public const int BOTTOM_LEFT = 64;
        public const int BOTTOM_CENTER = 66;
        public const int BOTTOM_RIGHT = 65;
        /// <summary> The format annotation text takes by default: centred on its point. </summary>
        public const int CONTROL_AUTO = MIDDLE_CENTER;

        private AngleUV angle;

        private FontDescription font;

        private int format;

        public TextBundle()
            : this(new FontDescription())
        {
        }

        /// <summary>
        /// Starts with format MIDDLE, which has no horizontal bits and so reads as LEFT; it is the
        /// same value as MIDDLE_LEFT.
        /// </summary>
        public TextBundle(FontDescription font)
            : this(font, MIDDLE, AngleUV.ZERO)
        {
        }

        public TextBundle(FontDescription font, int format)
            : this(font, format, AngleUV.ZERO)
        {
            
        }


        public TextBundle(FontDescription font, int format, AngleUV rotationAngle)
        {
            this.font = font;
            this.format = format;
            this.angle = rotationAngle;
        }

        public TextBundle(TextBundle that)
            : this(new FontDescription(that.font), that.format, that.angle)
        {
            
        }

        /// <summary>
        /// Unlike the copy constructor, the clone refers to this bundle's own font object.
        /// </summary>
        public virtual System.Object Clone()
        {
            return new TextBundle(this.font, this.format, this.angle);
        }

        public override bool Equals(System.Object that)
        {
            if (!(that is TextBundle))
                return false;

            TextBundle thatTextBundle = (TextBundle)that;

            // Format is read through the virtual property, so a subclass override takes part in
            // the comparison.
            return this.font.Equals(thatTextBundle.font) && this.angle.Equals(thatTextBundle.angle) && this.Format == thatTextBundle.Format;
        
        }


        
        public virtual AngleUV getAngle()
        {
            return angle;
        }

        public virtual FontDescription Font
        {
            get
            {
                return font;
            }
            set
            {
                this.font = value;
                return;
            }
        }

        public virtual int Format
        {
            get
            {
                return format;
            }
            set
            {
                this.format = value;
                return;
            }
        }

        /// <summary>
        /// Masks out the vertical bits, so TOP_RIGHT (17) gives RIGHT (1).
        /// </summary>
        public virtual int getHorizontalFormat()
        {
            return format & HORIZONTAL_MASK;
        }

        public int getVerticalFormat()
        {
            return format & VERTICAL_MASK;
        }

        /// <summary>
        /// Clears every vertical bit and sets all four horizontal bits, so any format from 0 to 255
        /// becomes 15; for example 34 becomes 2, then 15. Bits above both masks are kept.
        /// </summary>
        public virtual void setHorizontalFormat()
        {
            if ((format & VERTICAL_MASK) != 0)
                format &= ~VERTICAL_MASK;
            format |= HORIZONTAL_MASK;
        }

        /// <summary>
        /// Mirror of setHorizontalFormat: any format from 0 to 255 becomes 240.
        /// </summary>
        public virtual void setVerticalFormat()
        {
            if ((format & HORIZONTAL_MASK) != 0)
                format &= ~HORIZONTAL_MASK;
            format |= VERTICAL_MASK;
        }

        /// <summary>
        /// Each XOR runs only when its bit is set, so together they clear RIGHT and CENTER; the
        /// target is then ORed in without masking. For example, MIDDLE_RIGHT (33) with CENTER
        /// becomes 32, then 34, and the vertical bits are kept.
        /// </summary>
        public virtual void setHorizontalAlignment(int targetHorizontalAlignment)
        {
            if ((format & RIGHT) != 0)
                format ^= RIGHT;
            if ((format & CENTER) != 0)
                format ^= CENTER;
            format |= targetHorizontalAlignment;
        }

        /// <summary>
        /// RIGHT is tested before CENTER, so a format carrying both bits reads as RIGHT; with
        /// neither bit the result is LEFT.
        /// </summary>
        public virtual int getHorizontalAlignment()
        {
            if ((format & RIGHT) > 0)
                return RIGHT;
            else if ((format & CENTER) > 0)
                return CENTER;
            return LEFT;
        }

        public virtual void setAngle(AngleUV angle)
        {
            this.angle = angle;
        }

    }
}
