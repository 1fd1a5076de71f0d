/*
 * Declares an edge-based operation that adds a cosmetic thread and, through
 * ISpreadsheetThreadConsumer, also consumes thread data from a spreadsheet; it exposes callout
 * text, diameters, thread count and the faces involved.
 */
using com.renvonix.net;
using com.renvonix.topology;
using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.parametrics;


namespace com.renvonix.design
{
	public interface IExternalCosmeticThreadOperation:IMultipleEdgeOperation, ISpreadsheetThreadConsumer
	{
		string CalloutString
		{
			get;
		}

		bool CreateChamfer
		{
			get;
		}

		TappedThreadManager.DiameterSource DiameterSource
		{
			get;
		}

		com.objectspace.jgl.Sequence StartCenterRays
		{
			get;
		}

		FigureXYZ DisplayFigure
		{
			get;
		}

		/// <summary>
		/// MajorDiameter is a plain double, unlike MinorDiameter and ThreadLength, which are
		/// parameters.
		/// </summary>
		double MajorDiameter
		{
			get;
		}

		IDoubleParameter MinorDiameter
		{
			get;
		}

		int NumberOfThreads
		{
			get;
		}

		TappedThread TappedThread
		{
			get;
		}

		IDoubleParameter ThreadLength
		{
			get;
		}

		double getEdgeDiameter();

		com.objectspace.jgl.Sequence CylindericalFaces
		{
			get;
		}
	}
}
