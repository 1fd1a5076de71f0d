/*
 * Declares reads of integers, strings, points, localized strings and arrays of custom objects,
 * each found by tag name; array reads also take an element tag and type.
 */
namespace com.renvonix.executive.locale
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Summary description for ICustomResourceInputStream.
	/// </summary>
	public interface ICustomResourceInputStream
	{
		int readInt(String tagName);
		LCustom[] readLCustoms(String collectionTagName, String customTagName, System.Type customClass);
		LString readLString(String tagName);
		Point readPoint(String tagName);
		String readString(String tagName);
	}
}
