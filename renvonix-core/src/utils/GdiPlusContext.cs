/*
 * Lazily creates one GPContextClass on first use of Singleton and returns that same instance
 * afterwards.
 */
using GDIPLUSUTILSLib;

namespace com.renvonix.utils
{
	public class GdiPlusContext
	{
		private GdiPlusContext() { }

		public static IGPContext Singleton
		{
			get
			{
				if(singleton == null)
					singleton = new GPContextClass();
				return singleton;
			}
		}

		private static IGPContext singleton;
	}
}
