/*
 * Gives each new instance the next value of a static counter as its ID.
 */
namespace com.renvonix.utils
{
	public class InterestArea
	{
		public InterestArea()
		{
			InitBlock();
		}
		private void  InitBlock()
		{
			ID = nextID++;
		}
		public int ID;
		
		private static int nextID = 0;
	}
}
