using com.renvonix.utils;
using com.objectspace.jgl;
using com.renvonix.design;
using com.renvonix.admin;
using com.renvonix.engineering;

namespace com.renvonix.design{
/**
 * An IHeaderPropertiesOwner is an object that is reponsible for holding
 * header properties.
 *
 * @version   V1.0 April. 28, 2000
 */
public interface IHeaderPropertiesOwner : com.renvonix.net.IRemote
{
	/// <summary>
	/// Header properties shown by this object's entity header.
	/// </summary>
	EntityHeaderProperties HeaderProperties{get; set;}
}

}
