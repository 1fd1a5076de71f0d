/*
 * 2D two-figure constraint. It checks a pair of figures, fetches helper data for one figure, and
 * tests whether it refers to one or two given figures.
 */
using System;

namespace com.renvonix.constraint{
	public interface IConstraintPairUV:IConstraintUV{
		int check(IReferenceFigureUV geometryA, IReferenceFigureUV geometryB);
		Object getHelpData(IReferenceFigureUV figure);
		bool matches(IReferenceFigureUV figureA, IReferenceFigureUV figureB);
		bool matches(IReferenceFigureUV figure);
	}

} // com.renvonix.constraint
