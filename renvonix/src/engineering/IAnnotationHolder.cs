/*
 * Annotation holder that adds a settable Annotation and also takes on the header-property, copy
 * and associative-entity-holder contracts.
 */
using com.renvonix.design;
using com.renvonix.drawing;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public interface IAnnotationHolder : IAbstractAnnotationHolder, IRemote, IHeaderPropertiesOwner, ICopyable, IAssociativeEntityHolder
	{
		Annotation Annotation { get; set; }

	}
}
