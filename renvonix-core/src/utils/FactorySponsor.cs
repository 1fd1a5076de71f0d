/*
 * Base for factories that keep the Type they sponsor and build a new object from one argument.
 */
using System;

namespace com.renvonix.utils
{
	public abstract class FactorySponsor
	{
		public virtual Type SponsorClass
		{
			get
			{
				return sponsorClass;
			}
		}
	
		private Type sponsorClass;
		
		public FactorySponsor ( Type sponsorClass )
		{
			this.sponsorClass = sponsorClass;
		}
		
		public abstract Object newInstance	( Object argument );
	}
}
