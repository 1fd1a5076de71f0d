/*
 * Base record for one thread class: class name, tap drill, and maximum and minimum major, pitch
 * and minor diameters, each a plain get/set property over a private field. ADExcelThreadData fills
 * these from spreadsheet columns, and the internal and external subclasses override Valid to judge
 * whether enough data was supplied.
 */
using System;
using com.renvonix.engineering;
using com.objectspace.jgl;


namespace com.renvonix.engineering
{
    public class ThreadData
    {
        /// <summary>
        /// Only the Tap Drill column sets this, and only on the internal thread.
        /// </summary>
        public double TapDrill
        {
            get
            {
                return tapDrill;
            }

            set
            {
                tapDrill = value;
            }
        }

        public string ClassName
        {
            get
            {
                return className;
            }

            set
            {
                className = value;
            }
        }

        /// <summary>
        /// External Valid tests the maximum diameters; internal Valid tests the minimums.
        /// </summary>
        public double MajorDiaMax
        {
            get
            {
                return majorDiaMax;
            }

            set
            {
                majorDiaMax = value;
            }
        }

        public double MajorDiaMin
        {
            get
            {
                return majorDiaMin;
            }

            set
            {
                majorDiaMin = value;
            }
        }

        public double PitchDiaMax
        {
            get
            {
                return pitchDiaMax;
            }

            set
            {
                pitchDiaMax = value;
            }
        }

        public double PitchDiaMin
        {
            get
            {
                return pitchDiaMin;
            }

            set
            {
                pitchDiaMin = value;
            }
        }

        public double MinDiaMax
        {
            get
            {
                return minDiaMax;
            }

            set
            {
                minDiaMax = value;
            }
        }

        public double MinDiaMin
        {
            get
            {
                return minDiaMin;
            }

            set
            {
                minDiaMin = value;
            }
        }

        /// <summary>
        /// The base accepts every record; each subclass applies its own empty-data test.
        /// </summary>
        public virtual bool Valid
        {
            // true is returned here since this is the base class only
            get
            {
                return true;
            }

        }

        //=========================================================================
        private double tapDrill;
        /// <summary>
        /// Starts as "" so the subclasses' Valid checks can call Equals on it.
        /// </summary>
        private System.String className = "";
        /// <summary>
        /// Unset diameters stay 0.0, which the Valid checks treat as missing.
        /// </summary>
        private double majorDiaMax, majorDiaMin,
            pitchDiaMax, pitchDiaMin,
            minDiaMax, minDiaMin;

    }
}
