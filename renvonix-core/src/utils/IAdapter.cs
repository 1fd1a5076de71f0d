using System;

namespace com.renvonix.utils
{
	/// <summary>
	/// A Simple Interface for a pretty useful Wrapper.
	/// </summary>
	public interface IAdapter
	{
		/// <summary>
		/// <b>Get</b>s the <b>Object</b> being Wrapped.
		/// </summary>
		object Source { get; }

		/// <summary>
		/// <b>Get</b>s a <b>String</b> Representation of the Wrapped Source.
		/// </summary>
		string Text { get; }
	}
}
