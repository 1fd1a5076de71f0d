using System;


using com.renvonix.geometry;
using com.renvonix.utils;
using com.renvonix.constraint;
using com.renvonix.net;

namespace com.renvonix.design
{
	/// <summary>
	/// Helper interface for reference members.
	/// </summary>
	public interface IMember:IDesignComponent
	{
		/// <summary>
		/// an ordered sequence of before Guids ending with the replaces guid
		/// </summary>
		com.objectspace.jgl.Sequence Path{get;}
		/// <summary>
		/// Gets the proxy inclusion's current world transform for the active configuration.
		/// </summary>
		TransformXYZ getTransform();

		/// <summary>
		/// Gets the proxy inclusion's world transform for the specified configuration.
		/// </summary>
		TransformXYZ getTransform(int? configuId);
		/// <summary>
		/// Guid of this member; Path ends with the guid it replaces.
		/// </summary>
		com.renvonix.utils.Guid Guid{get;}
		IDesignInclusion Inclusion{get;}
		IReferenceSetXYZ ReferenceSet{get;}
		/// <summary>
		/// Transform used where no inclusion transform applies.
		/// </summary>
		TransformXYZ UnitTransform{get;}
		/// <summary>
		/// True if this member is the child of an inclusion that is unlocked.
		/// An inclusion inherits its parent assembly's Unlocked status if its FixedOffset is false.
		/// </summary>
		bool Unlocked{get;}
	}
}
