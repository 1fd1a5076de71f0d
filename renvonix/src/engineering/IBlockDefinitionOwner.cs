/*
 * Block definition owner that supplies a name and clips figures; includeBoundaryClippers defaults
 * to false.
 */
using System;

using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	public interface IBlockDefinitionOwner
	{
		String getName();
		FigureUV getClippedFigure(FigureUV figure, Boolean includeBoundaryClippers = false);
	}
}
