/*
 * Declares an annotation type on SimpleDimensionAnnotation whose only constructor is private.
 */
using com.renvonix.geometry;
using java = System;
namespace com.renvonix.engineering
{
	public class NoToleranceAnnotation:SimpleDimensionAnnotation
	{
		
		private NoToleranceAnnotation()
		{
		}
	}
}
