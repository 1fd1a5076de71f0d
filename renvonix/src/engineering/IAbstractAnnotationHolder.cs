/*
 * Remote holder of a settable abstract annotation that reports its owning drafting component.
 */
using com.renvonix.drawing;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public interface IAbstractAnnotationHolder : IRemote
	{
		AbstractAnnotation AbstractAnnotation { get; set; }

		IDraftingComponent Owner
		{
			get;
		}
	}
}
