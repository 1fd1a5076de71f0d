using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.repository;
using com.renvonix.utils;

namespace com.renvonix.drawing
{
	/// <summary>
	/// Sub-interface of IDrawingView object.
	/// Provides access to a view that is based on a settable ViewPlaneXYZ & ViewTransformXYZ.
	/// The ViewPlaneXYZ basically defines what plane is visible to be viewed.
	/// The origin and the normal of the plane should be considered as the origin and the
	/// view direction respectively.
	/// </summary>
	public interface IPrincipalView : IDrawingView
	{
		/// <summary>
		/// Flag that indicates front view projection of the primary view on the drawing.
		/// </summary>
		bool IsFrontView { get; }
	}
}
