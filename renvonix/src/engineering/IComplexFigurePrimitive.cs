/*
 * Supplies a display figure and fills caller-supplied arrays with toolbody figures, optionally
 * paired with loop ids counted from a seed.
 */
using com.renvonix.geometry;

namespace com.renvonix.engineering
{
	public interface IComplexFigurePrimitive
	{
		FigureUV getDisplayFigure();
		void getToolbodyFigures( com.objectspace.jgl.Array toolbodyFigures );
		void getToolbodyFiguresWithLoopIds( com.objectspace.jgl.Array toolbodyFiguresAndLoopIds, int loopIdSeed );
	}
}
