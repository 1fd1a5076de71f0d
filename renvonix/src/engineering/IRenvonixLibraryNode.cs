/*
 * Named, tagged library node with a parent, a string Guid and a read-only flag. Its items are
 * read, written, checked and removed by string key or path, listed through getItemKeys, and
 * returned together as a LinearMap.
 */
using System.Collections.Generic;
using System.Collections;
using com.objectspace.jgl;
using com.renvonix.utils;

namespace com.renvonix.engineering
{
	public interface IRenvonixLibraryNode
	{
		string Name { get; set; }

		IEnumerator getItemKeys();

		object getItemValue(string path);

		void setItemValue(string path, object value);

		string Tag
		{
			get; set;
		}

		string LibraryName
		{
			get;
		}

		void removeKey(string key);

		bool isItemExist(string key);

		bool ReadOnly
		{
			get; set;
		}

		LinearMap getValues();

		object Parent { get; set; }

		string Guid { get; set; }
	}
}
