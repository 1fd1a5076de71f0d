/*
 * Defines a flange profile source: a validity check, a UV figure, a profile plane, and the base
 * plane with its member.
 */
using com.renvonix.geometry;
using com.renvonix.utils;

namespace com.renvonix.design
{
	public interface ILoftedFlangeProfileProducer
	{
		bool validProfile();
		FigureUV getProfileFigure();

		PlaneXYZ getProfilePlane();
		IMember getBasePlaneMember();
		com.renvonix.net.IRemote getBasePlane();
	}
}
