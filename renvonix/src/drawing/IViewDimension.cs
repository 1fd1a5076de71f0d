/*
 * Read-only access to a dimension in a drawing: its 2D dimension, parameter, block dimension,
 * owning drafting component and alignment extent, plus a debug dump.
 */
using System;

using com.renvonix.geometry;
using com.renvonix.engineering;
using com.renvonix.constraint;
using com.renvonix.parametrics;

namespace com.renvonix.drawing
{
	public interface IViewDimension
	{
		DimensionUV Dimension
		{
			get;
		}

		IParameter Parameter
		{
			get;
		}

		IBlockDimension BlockDimension
		{
			get;
		}

		IDraftingComponent Owner
		{
			get;
		}

		ExtentUV AlignExtentUV
		{
			get;
		}

		void debugDump(String prefix);
	}
}
