/*
 * A DimensionAnnotation subclass whose only constructor is private, so other classes cannot create
 * instances.
 */
using com.renvonix.geometry;
using com.renvonix.drawing;
using com.renvonix.repository;
using com.objectspace.jgl; 
namespace com.renvonix.engineering
{	
	public class SymmetricToleranceAnnotation:DimensionAnnotation
	{
		private SymmetricToleranceAnnotation()
		{
		}
	}
}
