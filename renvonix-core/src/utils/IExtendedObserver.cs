using System;

namespace com.renvonix.utils
{
	/// <summary>
	/// The most dialated IObserver.
	/// </summary>
	public interface IExtendedObserver
	{
		/// <summary>
		/// update is meant to be called only after wantUpdate returns true for the same arguments.
		/// </summary>
		void update(ExtendedObservable observable, object argument);
		bool wantUpdate(ExtendedObservable observable, object argument);
	}
}
