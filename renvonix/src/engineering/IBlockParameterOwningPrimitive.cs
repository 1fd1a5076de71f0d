/*
 * Extends a block primitive with an enumerator over its parameters, restoring parameters from a
 * pre-edit primitive within a session, and two remove overloads that return a Restorer. It also
 * redeclares setDefinition with new.
 */
using com.renvonix.design;
using com.renvonix.geometry;
using com.renvonix.parametrics;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public interface IBlockParameterOwningPrimitive : IBlockPrimitive, IPlanarFigureProducer
	{
		System.Collections.IEnumerator getParameters();
		void restoreParameters( IBlockParameterOwningPrimitive beforeEditPrimitive, IBlockDefinitionSession sesssion );
		Restorer remove();
		Restorer remove( bool isRemovingParamterOwner );
		new void setDefinition( IBlockDefinition definition );
	}
}
