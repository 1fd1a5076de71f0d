/*
 * Immutable serializable notice carrying a type code, where add and remove constants are defined,
 * and the session thumbnail it concerns.
 */
using System;

namespace com.renvonix.engineering
{
	[Serializable]
	public sealed class EngineeringSessionFactoryEvent
	{
		public const int TYPE_ADD_SESSION = 0;
		public const int TYPE_REMOVE_SESSION = 1;
		public readonly int type;
		public readonly EngineeringSessionThumbnail thumbnail;
		
		public EngineeringSessionFactoryEvent(int type, EngineeringSessionThumbnail thumbnail)
		{
			this.type = type;
			this.thumbnail = thumbnail;
		}
	}
}
