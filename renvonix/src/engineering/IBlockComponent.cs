/*
 * Remote block component that exposes its 2D figure; its line style is resolved through a supplied
 * EntityLayerManager.
 */
using com.renvonix.geometry;
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.net;
using com.renvonix.utils;

using com.objectspace.jgl;

namespace com.renvonix.engineering
{
	public interface IBlockComponent : IRemote
	{
		FigureUV Figure
		{
			get;
		}

		LineStyle getLineStyle(EntityLayerManager layerManager);
	}
}
