/*
 * Contract for a member of a design part. It adds section bodies, sub-members, color and
 * reflectivity lookups, configuration availability and suppression, and ways to resolve the
 * member's part and solid body. Most lookups come as an overload without arguments and one with a
 * nullable configuration ID. The getPart overloads range from no arguments to versions that take a
 * configuration holder sequence, a path to the root, an assembly feature configuration filter and
 * a seed design, or a single PartAcquisitionInfo.
 */
using System;
using com.renvonix.net;
using com.renvonix.engineering;
using com.objectspace.jgl;
using com.renvonix.topology;
using com.renvonix.utils;

namespace com.renvonix.design
{
	/// <summary> Interface definiton for something which is a member of a Part.
	/// 
	/// </summary>
	
	public interface IDesignMember:IMember, IDesignComponent, IRemote, ISuppressible
	{
		ISolidBody SectionBody
		{
			get;
		}
		
		IDesignMember SubMember
		{
			get;
			
		}
		
		com.renvonix.utils.Guid SubMemberGuid
		{
			get;
		}
		
		bool Fixed
		{
			get;
		}
		
		bool isVisible();
		void  clearSectionBody();
		System.Nullable<int> getMemberColor();
		System.Nullable<int> getMemberColor(System.Nullable<int> configurationID);
		System.Nullable<int> getMemberEdgeColor();
		System.Nullable<int> getMemberEdgeColor(System.Nullable<int> configurationID);
		bool getMemberConfigurationIsAvailable(System.Nullable<int> owningAssemblyConfigID);
		System.Nullable<int> getMemberReflectivity();
		System.Nullable<int> getMemberReflectivity(System.Nullable<int> configurationID);
		System.Nullable<int> getMemberColorProperty(System.Nullable<int> configurationID, int colorPropertyType);
		bool getMemberHideFeatureColors(System.Nullable<int> assemblyConfigurationID);
		bool getMemberUsePartColor(System.Nullable<int> assemblyConfigurationID);
		int[] getPartColorProperties(System.Nullable<int> assemblyConfigurationID);
		IDesignPart getPart();
        IDesignPart getPart(System.Nullable<int> assemblyConfigurationID, Sequence configurationHolder);
        /// <summary>
        /// The optional arguments default to excluding assembly feature configurations and to a
        /// null seed design, so three-argument calls use that filter.
        /// </summary>
        IDesignPart getPart(System.Nullable<int> assemblyConfigurationID, Sequence configurationHolder, IDesign terminalDesign,
            AssmFeatConfigFilter assmFeatFilter = AssmFeatConfigFilter.EXCLUDE_CONFIGS, IDesign assmFeatConfigSeedDesign = null);
        /// <summary>
        /// pathToRoot is passed by ref, so the call can replace the caller's string.
        /// </summary>
        IDesignPart getPart(System.Nullable<int> assemblyConfigurationID, Sequence configurationHolder, ref String pathToRoot, bool includeRootInPath, IDesign terminalDesign,
            AssmFeatConfigFilter assmFeatFilter = AssmFeatConfigFilter.EXCLUDE_CONFIGS, IDesign assmFeatConfigSeedDesign = null);
        /// <summary>
        /// acquisitionInfo is passed by ref, so values that the call places in it reach the caller.
        /// </summary>
        IDesignPart getPart(ref PartAcquisitionInfo acquisitionInfo);
		ISolidBody getSolidBody();
        ISolidBody getSolidBody(IDesign configurationSeedDesign, System.Nullable<int> assemblyConfigID);
        /// <summary>
        /// The feature seed design again defaults to null.
        /// </summary>
        ISolidBody getSolidBody(IDesign configurationSeedDesign, System.Nullable<int> assemblyConfigID, AssmFeatConfigFilter assmFeatConfigFilter, IDesign assmFeatConfigSeedDesign = null);
		/// <summary>
		/// Returns void and takes a caller-supplied container sequence for the sub-members.
		/// </summary>
		void  getSubMembers(Sequence container);
		bool isSuppressed(System.Nullable<int> ownerConfigurationID);
		int? getConfigurationId();
																			
	}
}
