/*
 * Contract for one named design configuration: its nullable ID, default color, lock and control
 * settings, section view, property profiles and state flags. It also answers per-object questions
 * for that configuration, such as colors, suppression, visibility, inclusion configurations and
 * parameter expressions, and whether each of these was overridden.
 */
using System;
using com.renvonix.topology;
using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.net;
using com.renvonix.geometry;
using com.renvonix.parametrics;
namespace com.renvonix.design
{
	
	public interface IDesignConfiguration:com.renvonix.utils.IRemoteNameProducer, com.renvonix.utils.INameProducer, com.renvonix.net.IRemote
	{
		int ControlSetting
		{
			get;
		}
		int CustomLocks
		{
			get;
		}
		DesignSectionView CurrentSectionView
		{
			get;
		}
		int DefaultColor
		{
			get;
		}
		/// <summary>
		/// The ID is nullable, so callers must handle a configuration that has no numeric ID.
		/// </summary>
		int? Id
		{
			get;
		}
		Profile StandardDesignProperties
		{
			get;
		}
		Profile CustomItemProperties
		{
			get;
		}
		bool Active
		{
			get;
		}
		bool DeclassifiedWithPeers
		{
			get;
		}
		bool InDesignTable
		{
			get;
		}
		bool Locked
		{
			get;
		}
		bool Unlocked
		{
			get;
		}
		
		/// <summary>
		/// Color, edge color and reflectivity lookups return nullable ints, so callers must handle
		/// a member with no value.
		/// </summary>
		int? getColor(System.Object member);
		int? getEdgeColor(System.Object member);
		int? getReflectivity(System.Object member);
		
		com.objectspace.jgl.Array getFeatureColor(int stateID);
		
		/// <summary>
		/// The configuration of an inclusion can be read both as a nullable ID and as a name.
		/// </summary>
		int? getInclusionConfiguration(IDesignInclusion inclusion);
		string getInclusionConfigName(IDesignInclusion inclusion);
		
		/// <summary>
		/// Returns a plain object, so callers must cast the parameter expression to the type they
		/// expect.
		/// </summary>
		System.Object getParameterExpression(com.renvonix.parametrics.IParameter parameter);
		
		bool isObjectSuppressed(System.Object object_Renamed);
		bool isObjectHidden(System.Object object_Renamed);
		/// <summary>
		/// The override checks cover the same kinds the getters above read: color, inclusion,
		/// parameter and property.
		/// </summary>
		bool isColorOverriden(System.Object member);
		bool isInclusionOverriden(IDesignInclusion inclusion);
		bool isParameterOverriden(com.renvonix.parametrics.IParameter parameter);
		bool isPropertyOverriden(System.String property);
		RenvonixAppearance getFaceAppearance(com.renvonix.topology.IFace face);
		IExternalCosmeticThreadInfoBag getExternalCosmeticThreadInformationForState(IDesignState stateIn);
		/// <summary> Print out debug for design security isssues</summary>
		void debugDump();
	}
}
