/*
 * Contract for one inclusion of a design into an assembly. It exposes the included design and its
 * index, members, masters, transforms, repository version, reference set, layer and group. It also
 * has flags for fixed, flexible, pattern, mirror, blank and preview inclusions. Configuration
 * queries come in pairs: one takes no arguments and the other takes the owner's nullable
 * configuration ID.
 */
using System;
using com.renvonix.repository;
using com.objectspace.jgl;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.renvonix.net;
using com.renvonix.topology;
using com.renvonix.engineering;
using IGroup = com.renvonix.utils.IGroup;
using Guid = com.renvonix.utils.Guid;
namespace com.renvonix.design
{
	
	public interface IDesignInclusion:IDesignComponent, IRemote, com.renvonix.engineering.ISuppressible, IPatternable
	{
		IDesignAssembly Assembly
		{
			get;
			
		}
		Guid Guid
		{
			get;
		}
		IDesign IncludedDesign
		{
			get;
		}
		int IncludedDesignIndex
		{
			get;
		}
		bool isPreviewInclusion();
		string LayerName
		{
			get;
		}
		Sequence Members
		{
			get;
		}
		Sequence Masters
		{
			get;
		}
		//this is not technically part of the owning designs linear state
		//since we don't expect the user to roll into a configure design operation
		IComponentPatternOperation OwningPattern
		{
			get;
		}
		TransformXYZ getTransform();
		TransformXYZ UnitTransform
		{
			get;
		}
		RepositoryVersionReference Version
		{
			get;
		}
		bool DesignAvailable
		{
			get;
		}
		bool Fixed
		{
			get;
		}
		bool Flexible
		{
			get;
		}
		bool PatternInclusion
		{
			get;
		}
		bool MirrorInclusion
		{
			get;
		}
		bool BlankPart
		{
			get;
		}
		bool PreviewInclusion
		{
			get;
		}
		IReferenceSetXYZ ReferenceSet
		{
			get;
		}
		/// <summary>
		/// Both overloads return nullable IDs, so callers must handle an inclusion without a
		/// configuration ID.
		/// </summary>
		int? getDesignConfigurationId();
		int? getDesignConfigurationId(int? ownerConfigurationID);
		/// <summary>
		/// The target configuration is passed both as a nullable ID and as a name.
		/// </summary>
		void  setConfigurationId(int? targetID, string configName);
		IDesignMember getMemberByGuid(Guid guid);
		IDesignMember getMemberFromSubMember(IMember subMember);
		bool isDesignConfigurationAvailable();
		bool isDesignConfigurationAvailable(int? assemblyConfigurationID);
		bool isSuppressed(int? ownerConfigurationID);
		/// <summary>
		/// Returns void, so the effect of the transform shows only in the inclusion's own state.
		/// </summary>
		void  applyTransform(TransformXYZ transform);
		void  onRestoreInAssembly();
		
		IGroup InclusionGroup
		{
			get;
		}
	}
}
