using com.objectspace.jgl;

namespace com.renvonix.engineering
{
    /*
	 * A CompositeMeasurement is a collection of Measurements linked to each other as piecewise segments of a
	 * Measurement. In a conventional measurement, all of the text is uniform. For example, in a length measurement
	 * of 11 inches, "11 in" is uniform throughout the whole measurement. With composite measurements, however, the
	 * composition of the unitary measurements is preserved. For example, a measurement in feet and inches would have
	 * a unitary measurement for 11 feet, and then another for 6 inches. These values can be independently styled from
	 * one another.
	 */
    public class CompositeMeasurement
    {
        private Sequence measurements = new Array();

        // Constructor - builds and initializes as appropriate.
        public CompositeMeasurement()
        {
        }

        /// <summary>
        /// Segments keep the order in which they are added. syncProperties pairs segments by this
        /// order, so it matters.
        /// </summary>
        public virtual void addMeasurement(Measurement measurement)
        {
            measurements.add(measurement);
        }

        public CompositeMeasurement copy()
        {
            return copy(null, true);
        }

        /// <summary>
        /// Every segment is copied with its own format copy. A non-null measurementSegmentFormats
        /// replaces the segment formats of every copied segment.
        /// </summary>
        public CompositeMeasurement copy(Sequence measurementSegmentFormats, bool syncConversionFactor)
        {
            CompositeMeasurement copyMeasurement = new CompositeMeasurement();
            foreach (Measurement inMeasurement in measurements)
            {
                Measurement outMeasurement = inMeasurement.copy();
                MeasurementFormat format = inMeasurement.Format.copy();

                if (measurementSegmentFormats != null)
                    format.SegmentFormats = measurementSegmentFormats;

                if (syncConversionFactor)
                {
                    // The copied format is assigned the source's conversion factor again. Passing
                    // false leaves whatever factor the format copy produced.
                    format.ConversionFactor = inMeasurement.Format.ConversionFactor;
                }

                outMeasurement.Format = format;
                copyMeasurement.addMeasurement(outMeasurement);
            }
            return copyMeasurement;
        }

        public Sequence Measurements
        {
            get
            {
                // This returns the live list rather than a copy, so changes made by callers affect
                // this measurement.
                return measurements;
            }
        }

        // Synchronizes this feature's bits with passed in feature assuming the measurements
        // are of the same order and type.
        /// <summary>
        /// Property bits of syncProperties: 1 Parameter, 2 Tolerance, 4 Value. Formats, prefix
        /// strings and the dimension override have their own bits, which syncProperties does not
        /// copy.
        /// </summary>
        public const long SYNC_FORMATS = 8L;
        public const long SYNC_PREFIX_STRINGS = 16L;
        public const long SYNC_DIM_OVERRIDE = 32L;

        public virtual void syncProperties(CompositeMeasurement sourceCompositeMeasurement, long propertyBits)
        {
            try
            {
                for (int i = 0; i < measurements.size(); i++)
                {
                    Measurement thisMeasurement = (Measurement)measurements.at(i);
                    Measurement inMeasurement = (Measurement)sourceCompositeMeasurement.measurements.at(i);
                    // Bit 1 copies Parameter, bit 2 copies Tolerance and bit 4 copies Value. For
                    // example, 5 copies Parameter and Value.
                    if ((propertyBits & 1L) > 0)
                        thisMeasurement.Parameter = inMeasurement.Parameter;
                    if ((propertyBits & 2L) > 0)
                        thisMeasurement.Tolerance = inMeasurement.Tolerance;
                    if ((propertyBits & 4L) > 0)
                        thisMeasurement.Value = inMeasurement.Value;
                }
            }
            catch (System.Exception)
            {
                // Swallow...the inMeasurement and feature's measurements sizes should be the same
                // but in some rare cases, it fails. It shouldn't really matter if the synchronization of the
                // measurements doesn't complete in total. It is more important to keep the application from crashing.
            }
        }

        public void updateMeasurementFormat(MeasurementFormat measurementFormat)
        {
            foreach (Measurement m in measurements)
            {
                // Every segment receives the same format instance, so a later change to that
                // instance shows in all of them.
                m.Format = measurementFormat;
            }
        }

        // Updates the measurements for this dimension. 
        public virtual void updateMeasurements(Sequence measurementsLocal)
        {
            // An old list other than the passed one is cleared before it is replaced. Anyone still
            // holding it through the Measurements getter ends up with an empty list.
            if (!object.ReferenceEquals(measurements, measurementsLocal))
                measurements.clear();
            measurements = measurementsLocal;
        }

        public virtual void updatePrefixString(string prefixString)
        {
            foreach (Measurement m in measurements)
            {
                MeasurementFormat mf = m.Format;
                // The format is changed in place and then assigned back, so the new prefix also
                // reaches shared format instances.
                mf.PrefixString = prefixString;
                m.Format = mf;
            }
        }

        // Calculates the values for each of the measurements in this composite measurement based on the
        // passed in geometry.
        internal void updateValue(DimensionUV.MeasurementCalculator calculator)
        {
            foreach (Measurement m in measurements)
            {
                // Each segment is valued by its MeasurementID, so segments with the same ID get
                // the same value.
                m.Value = calculator.calculate(m.MeasurementID);
            }
        }
    }
}
