using System.Collections.Generic;

using com.renvonix.geometry;
using com.renvonix.engineering;



namespace com.renvonix.design {
/// <summary>
/// Trait-based methods take a configuration id; the optional map argument supplies trait values so
/// they need not be looked up again.
/// </summary>
public interface IHoleInfoProvider {
	
	/**
	Getting the basic hole configuration trait values for the input configuration.
	@param configID the configuration id for which local and common traits required.
	@param doubleTraitValuesMap mapping of each trait and its value for the input configuration.
	@param angleTraitValuesMap  mapping of each angle trait and its value for the input configuration.
	*/
	bool getTraitsForConfiguration(int configID, out System.Collections.Generic.Dictionary<com.renvonix.design.Hole.DoubleTrait, double> doubleTraitValuesMap, out System.Collections.Generic.Dictionary<com.renvonix.design.Hole.AngleTrait, com.renvonix.geometry.AngleUV> angleTraitValuesMap); 

	/// <summary>
	/// Returns false-free doubles; passing a map from getTraitsForConfiguration avoids a second
	/// lookup.
	/// </summary>
	double getDiameter(int configID, System.Collections.Generic.Dictionary<com.renvonix.design.Hole.DoubleTrait, double> doubleTraitsMap = null);

	/**
	Used to get hole centers list for old holes not reflecting updated center .
	For new holes to get whether there are supressed holes pass configuration id.
	*/
	com.objectspace.jgl.Sequence getHoleCenterNodes();
	//Get all hole centers.
	com.objectspace.jgl.Sequence getHoleCenterNodes(int? configurationId);

	/// <summary>
	/// A null configuration id does not name a configuration, so the count may differ from the one
	/// for a given id.
	/// </summary>
	int getNumberOfHoles(int? configurationId);

	TransformXYZ getSubsequentScaleOpsTransform(int? configId);
	PlaneXYZ getThreadStartPlane(int? configId);
	bool hasTappedThread();
	TappedThread TappedThread {get;}
	PlaneXYZ HoleDefinitionPlane {get;}
	/// <summary>
	/// The depth used when the hole does not end blind.
	/// </summary>
	double getNonBlindDepth();
	double getHoleDepth(int configID, System.Collections.Generic.Dictionary<com.renvonix.design.Hole.DoubleTrait, double> doubleTraitsMap = null);
	
	/**
	  Return the largest outer diameter of the provided configuration.
	*/
	double getLargestDiameter(int configID,System.Collections.Generic.Dictionary<com.renvonix.design.Hole.DoubleTrait, double> doubleTraitValuesMap=null);
	/// <summary>
	/// Without a configuration, as opposed to getNumberOfHoles.
	/// </summary>
	int NumberOfHoles {get;}
	string ThreadClass {get;}
	string ThreadName {get;}
	
}
}
