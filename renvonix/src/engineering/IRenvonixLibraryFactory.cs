/*
 * Factory that builds a library and library items from an untyped node object. It also supplies
 * the string keys, export and temporary export file extensions, resource folder name and favorites
 * resource keys those libraries use.
 */
using com.objectspace.jgl;
using com.renvonix.utils;
using System;

namespace com.renvonix.engineering
{
	public interface IRenvonixLibraryFactory
	{
		RenvonixLibrary newLibrary(Object node);

		RenvonixLibraryItem newItem(Object node);

		System.String LibraryKey
		{
			get;
		}

		System.String LibraryItemKey
		{
			get;
		}

		System.String LibraryFolderKey
		{
			get;
		}

		System.String ExportFileExtension
		{
			get;
		}

		System.String ExportTempFileExtension
		{
			get;
		}

		System.String ResourceFolderName
		{
			get;
		}

		Sequence FavoritesResourceKeys
		{
			get;
		}
	}//end IRenvonixLibraryFactory
}//end namespace com.renvonix.engineering
