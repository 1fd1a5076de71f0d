/*
 * Times nested method calls per thread when registry values enable it, logging each entry and exit
 * and keeping running totals per method id. The static constructor reads the Profiling subkey
 * once: an Enabled value starting with T or Y, in any case, turns profiling on and creates the
 * maps, and otherwise every call returns at once. A caller brackets code with pushMethod, which
 * returns a token (null when the method id's own registry value does not start with T or Y), and
 * popMethod with that token. Each thread has its own stack of MethodInfo records, removed from
 * threadMap when it empties, and all static state is guarded by a lock on the Profiling type.
 */
using System;
using Microsoft.Win32;
using com.objectspace.jgl;
using com.renvonix.utils.windows;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for Profiling.
	/// </summary>
	public class Profiling
	{
		/// <summary>
		/// Records one timed call; descendantTime sums the inclusive time of calls that finished
		/// directly inside it and is subtracted to get the call's own time.
		/// </summary>
		public class MethodInfo
		{
			internal readonly string methodID;
			internal readonly long startTime;
			internal long descendantTime = 0;

			internal MethodInfo(string methodID)
			{
				this.methodID = methodID;
				// A millisecond clock derived from DateTime.Now ticks; popMethod reads the same
				// clock, so only differences matter.
				startTime = (DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond;
			}
		}

		private class MethodStack
		{
			private readonly Stack stack = new Stack();

			/// <summary>
			/// Pops the top record only when the token is DEFAULT_PLACE_HOLDER or the very
			/// MethodInfo instance on top (reference equality, since MethodInfo does not override
			/// Equals); a mismatched token leaves the stack unchanged and logs nothing. Returns
			/// whether the stack is now empty.
			/// </summary>
			internal virtual bool popMethod(object inputMethodInfo)
			{
				if (stack.isEmpty())
				{
					ApplicationContext.logProfiling("Profiling.popMethod: error, stack is empty");
				}
				else
				{
					MethodInfo top = (MethodInfo)stack.top();
					if (inputMethodInfo.Equals(DEFAULT_PLACE_HOLDER) || inputMethodInfo.Equals(top))
					{
						// pop the method we're aggregating
						MethodInfo methodInfo = (MethodInfo)stack.pop();
						// find out how long we ran for
						long methodTimeElapsedCurrent = ((DateTime.Now.Ticks - 621355968000000000L) / TimeSpan.TicksPerMillisecond) - methodInfo.startTime;
						
						// what is our current aggregate time?
						long methodTimeElapsedTotal = ((long?) methodAndDescendantTotalTimeMap.get(methodInfo.methodID)).GetValueOrDefault() + methodTimeElapsedCurrent;
						// A missing map entry unboxes to null and counts as 0, so the first pop of
						// a method id starts its totals from this call.
						methodAndDescendantTotalTimeMap.put(methodInfo.methodID, methodTimeElapsedTotal);

						// Example: an outer call runs 100 ms, and an inner call takes 30 ms of
						// that. Popping the inner call adds 30 to the outer call's descendantTime,
						// so the outer call logs M+D(C)=100 and M(C)=70.
						// methodAndDescendantTotalTimeMap accumulates the first figure per id, and
						// methodTotalTimeMap the second.
						long methodTimeElapsedMinusDescendantsCurrent = methodTimeElapsedCurrent - methodInfo.descendantTime;
						long methodTimeElapsedMinusDescendantsTotal = ((long?) methodTotalTimeMap.get(methodInfo.methodID)).GetValueOrDefault() + methodTimeElapsedMinusDescendantsCurrent;
						methodTotalTimeMap.put(methodInfo.methodID, methodTimeElapsedMinusDescendantsTotal);

						if (!stack.isEmpty())
						{
							((MethodInfo) stack.top()).descendantTime += methodTimeElapsedCurrent;
						}
						uint threadID = Kernel32.GetCurrentThreadId();
						// The depth printed is the depth before the pop.
						ApplicationContext.logProfiling("PROFILING[" + threadID.ToString() + "]: POP[" + (stack.size()+1).ToString() + "] " + methodInfo.methodID + "  M+D(C) = " + methodTimeElapsedCurrent.ToString() + "  M(C) = " + methodTimeElapsedMinusDescendantsCurrent.ToString() + "  M+D(T) = " + methodTimeElapsedTotal.ToString() + "  M(T) = " + methodTimeElapsedMinusDescendantsTotal.ToString());
					}
				}
				return stack.isEmpty();
			}

			internal virtual object pushMethod(string methodID)
			{
				MethodInfo methodInfo = new MethodInfo(methodID);
				stack.push(methodInfo);
				uint threadID = Kernel32.GetCurrentThreadId();
				ApplicationContext.logProfiling("PROFILING[" + threadID.ToString() + "]: PUSH[" + stack.size().ToString() + "] " + methodID);
				return methodInfo;
			}
		}

		/// <summary>
		/// Token meaning "pop whatever is on top"; popMethod() passes it.
		/// </summary>
		public static MethodInfo DEFAULT_PLACE_HOLDER = new MethodInfo("");

		private const string PROFILING_KEY = "Profiling";
		private const string PROFILING_STATUS_KEY = "Enabled";
		private static RegistryKey profilingKey;
		/// <summary>
		/// Overwritten by the static constructor; when it is false, the three maps stay null and
		/// every entry point returns before touching them.
		/// </summary>
		private static bool isProfilingEnabled = true;
		private static HashMap threadMap = null;
		private static HashMap methodTotalTimeMap = null;
		private static HashMap methodAndDescendantTotalTimeMap = null;

		private static RegistryKey ProfilingKey
		{
			get
			{
				try
				{
					// Any failure opening the key is treated as no key, which disables profiling.
					return ApplicationContext.getRenvonixRegistryKeyFromCurrentUser(true).OpenSubKey(PROFILING_KEY);
				}
				catch (Exception)
				{
					return null;
				}
			}
		}

		static Profiling()
		{
			profilingKey = ProfilingKey;

			if (profilingKey == null)
			{
				isProfilingEnabled = false;
			}
			else
			{
				string statusValue = (string) profilingKey.GetValue(PROFILING_STATUS_KEY);
				if (statusValue == null || !(statusValue.ToUpper().StartsWith("T") || statusValue.ToUpper().StartsWith("Y")))
				{
					isProfilingEnabled = false;
				}
				else
				{
					isProfilingEnabled = true;
					threadMap = new HashMap();
					methodTotalTimeMap = new HashMap();
					methodAndDescendantTotalTimeMap = new HashMap();
				}
			}
		}

		public static void popMethod()
		{
			lock (typeof(Profiling))
			{
				Profiling.popMethod(DEFAULT_PLACE_HOLDER);
			}
		}

		public static void popMethod(object placeHolder)
		{
			lock (typeof(Profiling))
			{
				if (!isProfilingEnabled)
				{
					return;
				}
				// A null token is what pushMethod returns for an unregistered method, so the
				// matching pop does nothing.
				if (placeHolder == null)
				{
					return;
				}
				// Stacks are keyed by the current thread object; a pop that empties the stack
				// removes the entry, and the next push creates a fresh one.
				MethodStack methodStack = (MethodStack)threadMap.get(SupportClass.ThreadClass.Current());
				if (methodStack == null)
				{
					ApplicationContext.logProfiling("Profiling.popMethod: error, stack not found for current thread");
				}
				else
				{
					if (methodStack.popMethod(placeHolder))
					{
						threadMap.remove(SupportClass.ThreadClass.Current());
					}
				}
			}
		}

		public static object pushMethod(string methodID)
		{
			lock (typeof(Profiling))
			{
				if (!isMethodRegistered(methodID))
				{
					return null;
				}
				MethodStack methodStack = (MethodStack)threadMap.get(SupportClass.ThreadClass.Current());
				if (methodStack == null)
				{
					methodStack = new MethodStack();
					threadMap.put(SupportClass.ThreadClass.Current(), methodStack);
				}
				return methodStack.pushMethod(methodID);
			}
		}

		public static bool isMethodRegistered(string methodString)
		{
			try
			{
				if (!isProfilingEnabled)
				{
					return false;
				}
				// Each method id is a value name under the Profiling key; a value that is missing
				// or does not start with T or Y means the method is not profiled, and registry
				// errors are logged and read as false.
				string v = (string) profilingKey.GetValue(methodString);
				if (v != null)
				{
					return v.ToUpper().StartsWith("T") || v.ToUpper().StartsWith("Y");
				}
				
			}
			catch(Exception e)
			{
				ApplicationContext.logException(e);
			}
			return false;
		}
	}
}
