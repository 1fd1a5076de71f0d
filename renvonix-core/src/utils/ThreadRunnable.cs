/*
 * Wraps a delegate, or a delegate with one argument fixed at construction, as an IThreadRunnable;
 * Run invokes it on the calling thread, and the newThread helpers only build the wrapper.
 */
using System;

namespace com.renvonix.utils
{
	public class ThreadRunnable : IThreadRunnable
	{
		private Action action;


		public static IThreadRunnable newThread(Action method)
		{
			return new ThreadRunnable(method);
		}

		public ThreadRunnable(Action action)
		{
			this.action = action;
		}

		public void Run()
		{
			action();
		}
	}

	public class ThreadRunnable<Tparam> : IThreadRunnable
	{
		private Action<Tparam> action;

		/// <summary>
		/// Captured once; every Run passes this same value.
		/// </summary>
		private Tparam argument;

		public static IThreadRunnable newThread<T0>(Action<T0> method, T0 argument)
		{
			return new ThreadRunnable<T0>(method, argument);
		}

		public ThreadRunnable(Action<Tparam> action, Tparam argument)
		{
			this.action = action;
			this.argument = argument;
		}

		public void Run()
		{
			action(argument);
		}
	}
}
