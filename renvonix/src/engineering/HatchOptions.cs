/*
 * Holds one Hatch and moves its settings to and from a Profile. The constructor fills the hatch
 * from DetailingConstants defaults, and initialize reads pattern, category, scale, angle, color,
 * weight and tweak from a profile into it. PrototypeDefaults writes the defaults into a given
 * profile. migrateToV2011 fills gaps in an older profile in place so that later reads find every
 * entry.
 */
using System;

using com.renvonix.parametrics;
using com.renvonix.utils;
using com.renvonix.geometry;


namespace com.renvonix.engineering
{
    public class HatchOptions : OptionsStructure, System.ICloneable
    {
        /// <summary>
        /// Public; Clone replaces it wholesale, and initialize updates it setting by setting.
        /// </summary>
        public Hatch hatch;
        public HatchOptions()
        {
            this.hatch = new Hatch(null,
                DetailingConstants.DEFAULT_HATCH_PATTERN, DetailingConstants.DEFAULT_HATCHING_SCALE,
                DetailingConstants.DEFAULT_HATCHING_ANGLE, DetailingConstants.DEFAULT_HATCHING_COLOR,
                DetailingConstants.DEFAULT_HATCHING_WEIGHT, DetailingConstants.DEFAULT_HATCHING_START_OFFSET);
            this.hatch.setHatchCategory(DetailingConstants.DEFAULT_HATCH_CATEGORY);
        }


        /// <summary>
        /// Only missing entries are filled and existing values are left alone, except scale and
        /// angle, which are also reset when stored as the string "unknown".
        /// </summary>
        public static void migrateToV2011(Profile inputProfile)
        {
            //added hatch name
            if (inputProfile.getValue(Prop.HATCH_NAME) == null)
                inputProfile.setValue(Prop.HATCH_NAME, DetailingConstants.DEFAULT_HATCH_PATTERN);
            
            object temp = inputProfile.getValue(Prop.HATCH_SCALE);
            if (temp == null || temp.Equals("unknown"))
                inputProfile.setValue(Prop.HATCH_SCALE, DetailingConstants.DEFAULT_HATCHING_SCALE);
            temp = inputProfile.getValue(Prop.HATCH_ANGLE);
            if (temp == null || temp.Equals("unknown"))
                inputProfile.setValue(Prop.HATCH_ANGLE, DetailingConstants.DEFAULT_HATCHING_ANGLE);
            if (inputProfile.getValue(Prop.HATCH_COLOR) == null)
                inputProfile.setValue(Prop.HATCH_COLOR, DetailingConstants.DEFAULT_HATCHING_COLOR);
            if (inputProfile.getValue(Prop.HATCH_LINE_WEIGHT) == null)
                inputProfile.setValue(Prop.HATCH_LINE_WEIGHT, DetailingConstants.DEFAULT_HATCHING_WEIGHT);
            if (inputProfile.getValue(Prop.HATCH_TWEAK) == null)
                inputProfile.setValue(Prop.HATCH_TWEAK, DetailingConstants.DEFAULT_HATCHING_START_OFFSET);
            if (inputProfile.getValue(Prop.CATEGORY) == null)
                inputProfile.setValue(Prop.CATEGORY, DetailingConstants.DEFAULT_HATCH_CATEGORY);
        }

        /// <summary>
        /// Write-only: assigning a profile stores the defaults into it, overwriting any existing
        /// values; the pattern name is written only when the default pattern is non-null.
        /// </summary>
        public static Profile PrototypeDefaults
        {
            set
            {
                if (DetailingConstants.DEFAULT_HATCH_PATTERN != null)
                    value.setValue(Prop.HATCH_NAME, DetailingConstants.DEFAULT_HATCH_PATTERN);
                value.setValue(Prop.CATEGORY, DetailingConstants.DEFAULT_HATCH_CATEGORY);
                value.setValue(Prop.HATCH_SCALE, DetailingConstants.DEFAULT_HATCHING_SCALE);
                value.setValue(Prop.HATCH_ANGLE, DetailingConstants.DEFAULT_HATCHING_ANGLE);
                value.setValue(Prop.HATCH_COLOR, DetailingConstants.DEFAULT_HATCHING_COLOR);
                value.setValue(Prop.HATCH_LINE_WEIGHT, DetailingConstants.DEFAULT_HATCHING_WEIGHT);
                value.setValue(Prop.HATCH_TWEAK, DetailingConstants.DEFAULT_HATCHING_START_OFFSET);
            }
        }

        #region ICloneable methods

        /// <summary>
        /// Starts from a default-built HatchOptions and then swaps in a clone of this hatch, so the
        /// constructor's default hatch is discarded.
        /// </summary>
        public override object Clone() 
        {
            HatchOptions clonedStructure =
                new HatchOptions();
            clonedStructure.hatch = (Hatch)this.hatch.Clone();
            return clonedStructure;
        }
        #endregion
        public override void initialize(Profile properties)
        {
            HatchPattern pattern = null;
            HatchPatternManager mgr = new HatchPatternManager();
            // The HATCH_NAME entry is expected to hold a HatchPattern object, not a name; a
            // pattern the manager doesn't know by name is added to it and used as given.
            object temp = properties.getValue(Prop.HATCH_NAME);
            if (temp != null)
            {
                pattern = (HatchPattern)temp;
                //make sure this pattern exists
                if (mgr.getPattern(pattern.Name) == null) //haven't seen this one, so add it
                {
                    mgr.addPattern(pattern);
                }
            }
            else //if null, attempt to use the name only
            {
                // Without that entry, a plain pattern name is looked up by name; if that finds
                // nothing, the hatch keeps its current pattern.
                temp = properties.getValue("Hatch Pattern Name");
                if (temp != null)
                {
                    pattern = mgr.getPattern((string)temp);
                }
                if (pattern == null) //if that didn't work, revert to existing pattern
                {
                    pattern = this.hatch.getHatchPattern();
                }
            }
            #region Read Engineering Relevant Optionsw from Profile Methodolgy 2
            // Each read passes the matching default as its fallback argument, so a profile lacking
            // these keys yields the default values.
            string category = getWorkspacePropertyStringValue(properties, Prop.CATEGORY, DetailingConstants.DEFAULT_HATCH_CATEGORY);
            double scale = getWorkspacePropertyDoubleValue(properties, Prop.HATCH_SCALE, DetailingConstants.DEFAULT_HATCHING_SCALE);
            double angle = getWorkspacePropertyDoubleValue(properties, Prop.HATCH_ANGLE, DetailingConstants.DEFAULT_HATCHING_ANGLE);
            int color = getWorkspacePropertyIntValue(properties, Prop.HATCH_COLOR, DetailingConstants.DEFAULT_HATCHING_COLOR);
            int lineWeight = getWorkspacePropertyIntValue(properties, Prop.HATCH_LINE_WEIGHT, DetailingConstants.DEFAULT_HATCHING_WEIGHT);
            double tweak = getWorkspacePropertyDoubleValue(properties, Prop.HATCH_TWEAK, DetailingConstants.DEFAULT_HATCHING_START_OFFSET);
            #endregion
            // All values are gathered before any setter runs, so the pattern and settings reach
            // the hatch together at the end.
            this.hatch.setHatchPattern(pattern);
            this.hatch.setHatchCategory(category);
            this.hatch.setHatchingScale(scale);
            this.hatch.setHatchingAngle(angle);
            this.hatch.setHatchingColor(color);
            this.hatch.setHatchingWeight(lineWeight);
            this.hatch.setTweakDistance(tweak);
        }
    }
}
