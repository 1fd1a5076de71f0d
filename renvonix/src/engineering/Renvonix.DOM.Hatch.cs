/*
 * Holds the settings of one hatch (pattern, scale, angle, color, weight, tweak distance and figure
 * offset), a bit mask recording which of them are inherited, and the boundary the hatch fills. The
 * boundary is either set directly or built lazily from a list of block primitives. Every change to
 * that list discards the cached figure, so the next read of Figure rebuilds it. mergeHatches
 * layers a child over a copy of its parent, taking only the child settings whose bit is clear. A
 * set bit means inherited, and each one-argument setter marks its setting inherited, so a caller
 * that wants a local value uses the two-argument form with false.
 */
using System;
using System.Collections;
using com.renvonix.geometry;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    [Serializable]
    public class Hatch : ICloneable
    {
        /// <summary>
        /// These are the results of getHatchType.
        /// </summary>
        public static int SECTION_VIEW_HATCH = 0;

        public static int USER_DEFINED_HATCH_ON_VIEW = 1;

        public static int USER_DEFINED_HATCH_ON_SKETCH = 2;

        /// <summary>
        /// There is one bit per setting, and a set bit means the value comes from the parent hatch.
        /// The values are distinct powers of two, so they combine with | and are tested with &amp;.
        /// </summary>
        public const int OFFSET_BIT_MASK = 64;

        public const int PATTERN_BIT_MASK = 1;

        public const int SCALE_BIT_MASK = 2;

        public const int ANGLE_BIT_MASK = 4;

        public const int COLOR_BIT_MASK = 8;

        public const int WEIGHT_BIT_MASK = 16;

        public const int TWEAK_BIT_MASK = 32;

        /// <summary>
        /// Sum of the pattern, scale, angle, color, weight, tweak and offset bits; the default state,
        /// with every setting inherited.
        /// </summary>
        public const int ALL_INHERITANCE_BITS_MASK = 127;

        /// <summary>
        /// This is the cached boundary; null means it is rebuilt from hatchPrimitives on the next
        /// Figure read.
        /// </summary>
        private CompositeFigureUV figure;

        private PointUV figureOffset;

        private HatchPattern hatchPattern;

        /// <summary>
        /// All seven bits start set, so a new hatch inherits everything until told otherwise.
        /// </summary>
        private int inheritanceBits = 127;

        /// <summary>
        /// A non-empty list marks a user-defined hatch, as isUserDefinedHatch tests.
        /// </summary>
        private Sequence hatchPrimitives = new com.objectspace.jgl.Array();

        private double hatchingScale;

        private double hatchingAngle;

        private int hatchingColor;

        private int hatchingWeight;

        private double tweakDistance;

        /// <summary>
        /// The category is not a constructor argument, so it stays null unless it is set or copied.
        /// </summary>
        private string hatchCategory;

        /// <summary>
        /// The shorter constructors default the offset to PointUV.ORIGIN_UV and the inheritance
        /// bits to 127.
        /// </summary>
        public Hatch(CompositeFigureUV figure, HatchPattern hatchPattern, double hatchingScale, double hatchingAngle, int hatchingColor, int hatchingWeight, double tweakDistance)
            : this(figure, PointUV.ORIGIN_UV, hatchPattern, hatchingScale, hatchingAngle, hatchingColor, hatchingWeight, tweakDistance)
        {
        }

        public Hatch(CompositeFigureUV figure, HatchPattern hatchPattern, double hatchingScale, double hatchingAngle, int hatchingColor, int hatchingWeight, double tweakDistance, int inheritanceBits)
            : this(figure, PointUV.ORIGIN_UV, hatchPattern, hatchingScale, hatchingAngle, hatchingColor, hatchingWeight, tweakDistance, inheritanceBits)
        {
        }

        public Hatch(CompositeFigureUV figure, PointUV figureOffset, HatchPattern hatchPattern, double hatchingScale, double hatchingAngle, int hatchingColor, int hatchingWeight, double tweakDistance)
            : this(figure, figureOffset, hatchPattern, hatchingScale, hatchingAngle, hatchingColor, hatchingWeight, tweakDistance, 127)
        {
        }

        /// <summary>
        /// The weight is stored as given; only setHatchingWeight raises values below 1.
        /// </summary>
        public Hatch(CompositeFigureUV figure, PointUV figureOffset, HatchPattern hatchPattern, double hatchingScale, double hatchingAngle, int hatchingColor, int hatchingWeight, double tweakDistance, int inheritanceBits)
        {
            this.figure = figure;
            this.figureOffset = figureOffset;
            this.hatchPattern = hatchPattern;
            this.hatchingScale = hatchingScale;
            this.hatchingAngle = hatchingAngle;
            this.hatchingColor = hatchingColor;
            this.hatchingWeight = hatchingWeight;
            this.tweakDistance = tweakDistance;
            this.inheritanceBits = inheritanceBits;
        }

        /// <summary>
        /// Reading source.Figure builds the source's cached figure if needed. Because that getter
        /// never returns null, the copy always gets its own deep copy of the figure. The primitive
        /// list is not carried over, so the copy keeps an empty list, reports isUserDefinedHatch
        /// false and keeps the copied figure until clearFigure is called.
        /// </summary>
        public Hatch(Hatch source)
        {
            CompositeFigureUV compositeFigureUV = source.Figure;
            if (compositeFigureUV != null)
            {
                figure = (CompositeFigureUV)((FigureUV)compositeFigureUV).copy();
            }
            figureOffset = source.figureOffset;
            hatchPattern = source.hatchPattern;
            hatchCategory = source.hatchCategory;
            hatchingScale = source.hatchingScale;
            hatchingAngle = source.hatchingAngle;
            hatchingColor = source.hatchingColor;
            hatchingWeight = source.hatchingWeight;
            tweakDistance = source.tweakDistance;
            inheritanceBits = source.inheritanceBits;
        }

        /// <summary>
        /// Appends the primitives in iteration order and drops the cached figure, including one set
        /// through Figure. The next read then rebuilds the boundary from all primitives.
        /// </summary>
        public void addHatchPrimitives(Container primitives)
        {
            foreach (IBlockPrimitive current in (IEnumerable)primitives)
            {
                hatchPrimitives.@add(current);
            }
            clearFigure();
        }

        public virtual CompositeFigureUV Figure
        {
            set
            {
                figure = value;
            }
            get
            {
                // The getter lazily builds a composite of each primitive's figure and caches it.
                // With no primitives the result is an empty composite, never null.
                if (figure == null)
                {
                    figure = new CompositeFigureUV();
                    foreach (IBlockPrimitive current in (IEnumerable)hatchPrimitives)
                    {
                        figure.addFigure(((IBlockComponent)current).Figure);
                    }
                }

                return figure;
            }
        }

        /// <summary>
        /// A hatch without primitives is a section-view hatch. A user-defined hatch counts as on
        /// the view when any of its primitives is in guidePrimitives, otherwise as on a sketch.
        /// </summary>
        public int getHatchType(Sequence guidePrimitives)
        {
            if (!isUserDefinedHatch())
            {
                return SECTION_VIEW_HATCH;
            }
            foreach (IBlockPrimitive current in (IEnumerable)hatchPrimitives)
            {
                if (guidePrimitives.contains(current))
                {
                    return USER_DEFINED_HATCH_ON_VIEW;
                }
            }
            return USER_DEFINED_HATCH_ON_SKETCH;
        }

        public bool isUserDefinedHatch()
        {
            return !hatchPrimitives.isEmpty();
        }

        /// <summary>
        /// Each of these Inherited properties reads or writes one bit of inheritanceBits and leaves
        /// the stored setting value untouched.
        /// </summary>
        public virtual bool OffsetInherited
        {
            set
            {
                setInheritanceBit(64, value);
            }
            get
            {
                return getInheritanceValue(64);
            }
        }


        public virtual bool PatternInherited
        {
            set
            {
                setInheritanceBit(1, value);
            }
            get
            {
                return getInheritanceValue(1);
            }
        }


        /// <summary>
        /// The setter replaces the list itself without copying it and drops the cached figure.
        /// </summary>
        public virtual Sequence HatchPrimitives
        {
            set
            {
                hatchPrimitives = value;
                clearFigure();
            }
            get
            {
                return hatchPrimitives;
            }
        }


        public virtual bool AngleInherited
        {
            set
            {
                setInheritanceBit(4, value);
            }
            get
            {
                return getInheritanceValue(4);
            }
        }


        public virtual bool ScaleInherited
        {
            set
            {
                setInheritanceBit(2, value);
            }
            get
            {
                return getInheritanceValue(2);
            }
        }


        public virtual bool ColorInherited
        {
            set
            {
                setInheritanceBit(8, value);
            }
            get
            {
                return getInheritanceValue(8);
            }
        }


        public virtual bool WeightInherited
        {
            set
            {
                setInheritanceBit(16, value);
            }
            get
            {
                return getInheritanceValue(16);
            }
        }


        public virtual bool TweakInherited
        {
            set
            {
                setInheritanceBit(32, value);
            }
            get
            {
                return getInheritanceValue(32);
            }
        }


        /// <summary>
        /// True sets all seven bits, false clears them all; the flags have no getter form here, use
        /// InheritanceFlags.
        /// </summary>
        public virtual bool AllInheritanceFlags
        {
            set
            {
                if (value)
                {
                    inheritanceBits = 127;
                }
                else
                {
                    inheritanceBits = 0;
                }
            }
        }


        /// <summary>
        /// This is the raw mask; for example, it is 123 when only the angle bit (4) is cleared.
        /// </summary>
        public virtual int InheritanceFlags
        {
            get
            {
                return inheritanceBits;
            }
        }


        public static Hatch mergeHatches(Hatch parentHatch, Hatch childHatch)
        {
            return mergeHatches(parentHatch, childHatch, mergeParentInheritanceFlags: false);
        }

        public static Hatch mergeHatches(Hatch parentHatch, Hatch childHatch, bool mergeParentInheritanceFlags)
        {
            // The result starts as a copy of the parent, so parent values and a deep copy of the
            // parent's figure survive wherever the child inherits.
            Hatch hatch = new Hatch(parentHatch);
            if (childHatch != null)
            {
                // The one-argument setters used below mark each copied setting as inherited. The
                // flag block after them overwrites every bit, so it must stay after these copies.
                if (!childHatch.AngleInherited)
                {
                    hatch.setHatchingAngle(childHatch.getHatchingAngle());
                }
                if (!childHatch.OffsetInherited)
                {
                    hatch.setFigureOffset(childHatch.getFigureOffset());
                }
                if (!childHatch.PatternInherited)
                {
                    hatch.setHatchPattern(childHatch.getHatchPattern());
                }
                if (!childHatch.ScaleInherited)
                {
                    hatch.setHatchingScale(childHatch.getHatchingScale());
                }
                if (!childHatch.ColorInherited)
                {
                    hatch.setHatchingColor(childHatch.getHatchingColor());
                }
                if (!childHatch.WeightInherited)
                {
                    hatch.setHatchingWeight(childHatch.getHatchingWeight());
                }
                if (!childHatch.TweakInherited)
                {
                    hatch.setTweakDistance(childHatch.getTweakDistance());
                }
                // The category is always taken from the child, even when it is null.
                hatch.setHatchCategory(childHatch.getHatchCategory());
                // Without merging, the result takes the child's flags unchanged.
                if (!mergeParentInheritanceFlags)
                {
                    hatch.AngleInherited = childHatch.AngleInherited;
                    hatch.OffsetInherited = childHatch.OffsetInherited;
                    hatch.PatternInherited = childHatch.PatternInherited;
                    hatch.ScaleInherited = childHatch.ScaleInherited;
                    hatch.ColorInherited = childHatch.ColorInherited;
                    hatch.WeightInherited = childHatch.WeightInherited;
                    hatch.TweakInherited = childHatch.TweakInherited;
                }
                else
                {
                    // With merging, a setting stays inherited only when both child and parent
                    // inherit it. For example, a child angle that is inherited over a parent angle
                    // that is local gives a local angle.
                    hatch.AngleInherited = childHatch.AngleInherited && parentHatch.AngleInherited;
                    hatch.OffsetInherited = childHatch.OffsetInherited && parentHatch.OffsetInherited;
                    hatch.PatternInherited = childHatch.PatternInherited && parentHatch.PatternInherited;
                    hatch.ScaleInherited = childHatch.ScaleInherited && parentHatch.ScaleInherited;
                    hatch.ColorInherited = childHatch.ColorInherited && parentHatch.ColorInherited;
                    hatch.WeightInherited = childHatch.WeightInherited && parentHatch.WeightInherited;
                    hatch.TweakInherited = childHatch.TweakInherited && parentHatch.TweakInherited;
                }
            }
            else if (!mergeParentInheritanceFlags)
            {
                // With no child and no merging, every setting is marked inherited; with merging,
                // the parent's flags stay as copied.
                hatch.AllInheritanceFlags = true;
            }
            return hatch;
        }

        public virtual object Clone()
        {
            try
            {
                // This is a shallow copy: the clone shares the figure, the primitive list and the
                // pattern with this hatch, whereas the copy constructor deep-copies the figure.
                return MemberwiseClone();
            }
            catch (Exception e)
            {
                // A failure is reported and null is returned instead of throwing.
                ApplicationContext.report(e);
            }
            return null;
        }

        public virtual void clearFigure()
        {
            // Dropping the cache means the next Figure read rebuilds from the primitives, so a
            // figure that was assigned directly is lost.
            figure = null;
        }

        public virtual PointUV getFigureOffset()
        {
            return figureOffset;
        }

        public virtual void setFigureOffset(PointUV figureOffset)
        {
            // Like every one-argument setter here, this marks the value inherited; to make it
            // local, pass false to the overload.
            setFigureOffset(figureOffset, isInherited: true);
        }

        public virtual void setFigureOffset(PointUV figureOffset, bool isInherited)
        {
            this.figureOffset = figureOffset;
            setInheritanceBit(64, isInherited);
        }

        public virtual HatchPattern getHatchPattern()
        {
            return hatchPattern;
        }

        public virtual void setHatchPattern(HatchPattern hatchPattern)
        {
            setHatchPattern(hatchPattern, isInherited: true);
        }

        public virtual void setHatchPattern(HatchPattern hatchPattern, bool isInherited)
        {
            this.hatchPattern = hatchPattern;
            setInheritanceBit(1, isInherited);
        }

        public virtual string getHatchCategory()
        {
            return hatchCategory;
        }

        public virtual void setHatchCategory(string hatchCategory)
        {
            this.hatchCategory = hatchCategory;
        }

        public virtual double getHatchingAngle()
        {
            return hatchingAngle;
        }

        public virtual void setHatchingAngle(double hatchingAngle)
        {
            setHatchingAngle(hatchingAngle, isInherited: true);
        }

        public virtual void setHatchingAngle(double hatchingAngle, bool isInherited)
        {
            this.hatchingAngle = hatchingAngle;
            setInheritanceBit(4, isInherited);
        }

        public virtual double getHatchingScale()
        {
            return hatchingScale;
        }

        public virtual void setHatchingScale(double hatchingScale)
        {
            setHatchingScale(hatchingScale, isInherited: true);
        }

        public virtual void setHatchingScale(double hatchingScale, bool isInherited)
        {
            this.hatchingScale = hatchingScale;
            setInheritanceBit(2, isInherited);
        }

        public virtual int getHatchingColor()
        {
            return hatchingColor;
        }

        public virtual void setHatchingColor(int color)
        {
            setHatchingColor(color, isInherited: true);
        }

        public virtual void setHatchingColor(int color, bool isInherited)
        {
            hatchingColor = color;
            setInheritanceBit(8, isInherited);
        }

        public virtual int getHatchingWeight()
        {
            return hatchingWeight;
        }

        public virtual void setHatchingWeight(int hatchingWeight)
        {
            setHatchingWeight(hatchingWeight, isInherited: true);
        }

        public virtual void setHatchingWeight(int hatchingWeight, bool isInherited)
        {
            // Weights below 1 are raised to 1, so 0 or -3 are stored as 1.
            this.hatchingWeight = ((hatchingWeight < 1) ? 1 : hatchingWeight);
            setInheritanceBit(16, isInherited);
        }

        public virtual double getTweakDistance()
        {
            return tweakDistance;
        }

        public virtual void setTweakDistance(double tweakDistance)
        {
            setTweakDistance(tweakDistance, isInherited: true);
        }

        public virtual void setTweakDistance(double tweakDistance, bool isInherited)
        {
            this.tweakDistance = tweakDistance;
            setInheritanceBit(32, isInherited);
        }

        private void setInheritanceBit(int inheritanceBitMask, bool value)
        {
            if (value)
            {
                // Setting a bit uses OR, so setting a bit that is already set is harmless.
                inheritanceBits |= inheritanceBitMask;
            }
            else if ((inheritanceBits & inheritanceBitMask) == inheritanceBitMask)
            {
                // Clearing uses XOR only after checking that the bit is set, because XOR alone
                // toggles. From 123, clearing 4 leaves 123, where a bare XOR would give 127.
                inheritanceBits ^= inheritanceBitMask;
            }
        }

        private bool getInheritanceValue(int inheritanceBitMask)
        {
            // Returns true only when every bit of the mask is set; every mask used in this class
            // is a single bit.
            return (inheritanceBits & inheritanceBitMask) == inheritanceBitMask;
        }

        public override string ToString()
        {
            string str = base.ToString() + "\n";
            // Reading Figure builds the cached figure first, so the field used in the next branch
            // is already filled.
            if (Figure == null)
            {
                str += " figure = null\n";
            }
            else
            {
                str = str + " figure.countFiguresRecursive()  = " + figure.countFiguresRecursive() + "\n";
            }
            str = str + " angle   = " + hatchingAngle + " .... inherited = " + AngleInherited + "\n";
            str = str + " scale   = " + hatchingScale + " .... inherited = " + ScaleInherited + "\n";
            return str + " pattern = " + hatchPattern.Name + " .... inherited = " + PatternInherited + "\n";
        }

        public virtual bool isEquivalentTo(Hatch that)
        {
            if (this == that)
            {
                return true;
            }
            if (that == null)
            {
                return false;
            }
            // Only the settings and the offset are compared, not the figure, primitives, category
            // or inheritance bits. Doubles must match exactly, so values that differ only by
            // rounding are not equivalent.
            if (hatchingScale != that.hatchingScale)
            {
                return false;
            }
            if (hatchingAngle != that.hatchingAngle)
            {
                return false;
            }
            if (hatchingColor != that.hatchingColor)
            {
                return false;
            }
            if (hatchingWeight != that.hatchingWeight)
            {
                return false;
            }
            if (tweakDistance != that.tweakDistance)
            {
                return false;
            }
            if (!figureOffset.Equals(that.figureOffset))
            {
                return false;
            }
            // Patterns are compared with Equals, and two null patterns count as equal.
            if (hatchPattern != null && !hatchPattern.Equals(that.hatchPattern))
            {
                return false;
            }
            if (hatchPattern == null && that.hatchPattern != null)
            {
                return false;
            }
            return true;
        }

        public bool isValidHatch()
        {
            // Reading Figure may trigger the lazy rebuild from primitives before the closed test
            // runs.
            return ((FigureUV)Figure).isClosed();
        }

        public void removeHatchPrimitives(Container primitives)
        {
            foreach (IBlockPrimitive current in (IEnumerable)primitives)
            {
                // Each primitive is removed through the sequence's remove method, and the cached
                // figure is then dropped so the boundary is rebuilt without them.
                hatchPrimitives.@remove(current);
            }
            clearFigure();
        }
    }
}
