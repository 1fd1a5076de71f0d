using com.renvonix.design;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	/// <summary>
	/// Interface for dynamic content to be added to drawings or other metadata.</summary>
	public interface ITaggedFieldDefinition : IRemote, IHeaderPropertiesOwner
	{	
		string DefaultValue { get; }
		PointUV PositionPoint { get; }
		string Prompt { get; }
		/// <summary>
		/// The text as shown once its tag is filled in, which can differ from DefaultValue.
		/// </summary>
		string RenderedText { get; }
		AngleUV RotationAngle { get; }
		int DesignTagType { get; }
		string Tag { get; }
		TextBundle TextBundle { get; }
		/// <summary>
		/// Whether the field comes already set rather than prompting for a value.
		/// </summary>
		bool Preset { get; }

		string getDesignTag();
		/// <summary>
		/// The extents depend on the scale passed in, so callers must give the scale in use for the
		/// drawing.
		/// </summary>
		ExtentUV getExtents(double adjustedScale);
		bool isDesignTag();
	} // ITaggedFieldDefinition
} // com.renvonix.engineering
