/*
 * Describes a component pattern along three directions, column, row and layer, each with its own
 * count, spacing, axis generator and reverse flag.
 */
using com.renvonix.parametrics;

namespace com.renvonix.design
{
	public interface ILinearComponentPatternOperation:IComponentPatternOperation
	{
		IIntegerParameter ColumnCount
		{
			get;
		}
		IIntegerParameter RowCount
		{
			get;
		}
		IIntegerParameter LayerCount
		{
			get;
		}
		IDoubleParameter ColumnSpacing
		{
			get;
		}
		IDoubleParameter LayerSpacing
		{
			get;
		}
		IDoubleParameter RowSpacing
		{
			get;
		}

		IDirectedAxisXYZGenerator ColumnAxisGenerator
		{
			get;
		}
		
		IDirectedAxisXYZGenerator RowAxisGenerator
		{
			get;
		}

		IDirectedAxisXYZGenerator LayerAxisGenerator
		{
			get;
		}

		/// <summary>
		/// The reverse flags are plain bools, not parameters like the counts and spacings.
		/// </summary>
		bool RowDirectionReversed
		{
			get;
		}

		bool ColumnDirectionReversed
		{
			get;
		}

		bool LayerDirectionReversed
		{
			get;
		}
	}
}
