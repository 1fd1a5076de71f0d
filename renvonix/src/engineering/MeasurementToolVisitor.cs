/*
 * Abstract base for measurement tools: subclasses supply preview data, a type and mode, a summary
 * built from selected subjects with an optional projection plane, population, and a test of which
 * objects qualify as subjects. The IHelperXYZ is kept in one static field, so setting it through
 * any instance changes what getHelperXYZ returns for all of them.
 */
using System;
using com.renvonix.geometry;
using Sequence = com.objectspace.jgl.Sequence;
using IHelperXYZ = com.renvonix.topology.IHelperXYZ;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Summary description for MeasurementToolVisitor.
	/// </summary>
	public abstract class MeasurementToolVisitor
	{
		public abstract MeasurementPreviewData MeasurementPreviewData
		{
			get;
			
		}
        public abstract int Type
        {
            get;
            set;
        }
        public abstract int Mode
        {
            get;
            set;
        }

        private static IHelperXYZ acisHelper = null;

        public virtual void setHelperXYZ(IHelperXYZ acisHelper)
        {
            MeasurementToolVisitor.acisHelper = acisHelper;
        }

        public static IHelperXYZ getHelperXYZ()
        {
            return acisHelper;
        }

		public abstract Sequence getMeasurementSummary();

        public abstract void setMeasurementSummary(Sequence subjects, bool isProjected, PlaneXYZ plane);

        public abstract void populate();
	    		
	    public abstract bool isValidSubject(System.Object candidate);
	}
}
