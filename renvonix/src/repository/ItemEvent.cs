/*
 * Carries an item event as a readonly int type code, such as TYPE_ITEM_UPDATE or TYPE_ADD_ITEM,
 * plus an argument array.
 */
using System;

namespace com.renvonix.repository
{

	public sealed class ItemEvent
	{
		
		public readonly int type;
		public readonly Object[] arguments;
		
		public const int TYPE_ITEM_UPDATE = 0;
		public const int TYPE_ADD_ITEM = 1;	
		
		public ItemEvent(int type, Object[] arguments)
		{
			this.type = type;
			this.arguments = arguments;
		}
		
	}
}
