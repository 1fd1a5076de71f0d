/*
 * Declares a write for each value kind that ICustomResourceInputStream reads, with the same
 * tag-name parameters, so the two interfaces pair read and write per type.
 */
namespace com.renvonix.executive.locale
{
	using System;
	using System.Drawing;

	/// <summary>
	/// Summary description for ICustomResourceOutputStream.
	/// </summary>
	public interface ICustomResourceOutputStream
	{
		void writeInt(String tagName, int value);
		void writeLCustoms(String collectionTagName, String customTagName, LCustom[] customs);
		void writeLString(String tagName, LString value);
		void writePoint(String tagName, Point value);
		void writeString(String tagName, String value);
	}
}
