/*
 * Declares two remotely callable progress contracts with nearly matching members: cancel callbacks
 * given as BinaryFunction, unit consumption, percent-consumed queries, reset, stop and terminate.
 * Work starts either with a maximum unit count or with an array of percent increments.
 */
using com.renvonix.net;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for IBusyBody.
	/// </summary>
	public interface IBusyBody : IRemote
	{
		void addOnCancelCallback(BinaryFunction function);
		void consumeInternal(long units);
		bool getCanceledInternal();
		int getPercentConsumedInternal();
		void removeOnCancelCallback(BinaryFunction function);
		void resetInternal();
		void setAllowCancelInternal(bool allowCancel);
		void setCanceledInternal();
		void setProgressTextInternal(string text);
		void setSecondaryTextInternal(string text);
		void startInternal (long maxUnits);
		/// <summary>
		/// This overload starts work from an array of percent increments instead of a total unit
		/// count.
		/// </summary>
		void startInternal(int[] percentIncrements);
		void stopInternal();
		void terminateInternal();
	}

	/// <summary>
	/// This contract matches IBusyBody except that allow-cancel, progress text and secondary text
	/// are write-only properties instead of setter methods.
	/// </summary>
	public interface IBusyBodyItem : IRemote
	{
		void addOnCancelCallback(BinaryFunction function);
		void consumeInternal(long units);
		bool getCanceledInternal();
		int getPercentConsumedInternal();
		bool AllowCancelInternal { set; }
		void removeOnCancelCallback(BinaryFunction function);
		void resetInternal();
		void setCanceledInternal();
		string ProgressTextInternal { set; }
		string SecondaryTextInternal { set; }
		void startInternal(long maxUnits);
		void startInternal(int[] percentIncrements);
		void stopInternal();
		void terminateInternal();
	}
}
