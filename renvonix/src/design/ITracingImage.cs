using System;
using com.renvonix.utils;
using com.renvonix.topology;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.renvonix.engineering;
using com.renvonix.net;
using com.renvonix.parametrics;
using com.objectspace.jgl;

namespace com.renvonix.design
{
	/// <summary>	
	/// ITracingImage interface
	/// </summary>	
	public interface ITracingImage : IDesignComponent, IRemoteNameProducer
	{
		/// <summary>	
		/// The remote plane producer to make sure the image stays aligned
		/// </summary>	
		IRemotePlaneProducerXYZ PlaneProducer
		{
			// The image follows this plane producer, so moving the plane moves the image.
			get;
		}

		/// <summary>	
		/// Gets the owning design
		/// </summary>	
		IDesign OwningDesign
		{
			get;
		}

		/// <summary>	
		/// Gets the offset point for the image
		/// </summary>	
		PointUV OffsetPoint
		{
			get;
		}

		/// <summary>	
		/// Gets the scale vector
		/// </summary>	
		VectorUV ScaleVector
		{
			get;
		}

		/// <summary>	
		/// Gets the image source file name
		/// </summary>	
		String ImageFileName
		{
			get;
		}

		/// <summary>	
		/// Gets the texture name
		/// </summary>	
		String TextureName
		{
			get;
		}

		/// <summary>	
		/// Gets the image itself
		/// </summary>	
		System.Drawing.Image Image
		{
			get;
		}

		/// <summary>	
		/// Gets the plane for the image
		/// </summary>	
		PlaneXYZ getPlane();

		/// <summary>	
		/// Gets the min/max for the UV representation of the image
		/// </summary>	
		ExtentUV ImageExtentUV
		{
			get;
		}

		/// <summary>	
		/// Gets the opacity of the image
		/// </summary>	
		Single Opacity
		{
			// A single-precision value, unlike the double-precision scales and offsets below.
			get;
		}

		/// <summary>	
		/// Gets the X scale of the image
		/// </summary>	
		Double XScale
		{
			get;
		}

		/// <summary>	
		/// Gets the y scale of the image
		/// </summary>	
		Double YScale
		{
			get;
		}

		/// <summary>	
		/// Gets the rotation of the image
		/// </summary>	
		AngleUV Rotation
		{
			get;
		}

		/// <summary>	
		/// Gets the x offset of the image (measured from its UV origin)
		/// </summary>	
		Double XOffset
		{
			// Measured from the image's UV origin, not from the plane origin.
			get;
		}

		/// <summary>	
		/// Gets the y offset of the image (measured from its UV origin)
		/// </summary>	
		Double YOffset
		{
			get;
		}

		/// <summary>	
		/// Gets a transform that converts from image UV space to XYZ space.
		/// </summary>	
		TransformXYZ Transform
		{
			get;
		}

		/// <summary>	
		/// Flip horizontal determines whether the image is flipped horizontally
		/// </summary>	
		Boolean FlipHorizontal
		{
			// Settable, unlike most properties of this interface, so it can change after the image
			// is created.
			get;
			set;
		}

		/// <summary>	
		/// Flip vertical determines whether the image is flipped vertically
		/// </summary>	
		Boolean FlipVertical
		{
			// Settable, like FlipHorizontal.
			get;
			set;
		}

		/// <summary>	
		/// Gets the plane member (which owns this image)
		/// </summary>	
		IDesignMember PlaneMember
		{
			get;
		}

		/// <summary>	
		/// Sets the visiblity of the image
		/// </summary>	
		void setVisible(Boolean isVisible);

		/// <summary>	
		/// Gets the visibility of the image
		/// </summary>	
		Boolean isVisible(Int32? configID);
	}
}
