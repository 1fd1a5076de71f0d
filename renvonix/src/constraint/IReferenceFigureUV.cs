/*
 * Base 2D reference figure with status codes, constrained and fixed flags, and an equality test.
 * The companion codes from -1 (UNKNOWN) to 5 name degrees of definition, with FULLY_DEFINED at 0.
 */
namespace com.renvonix.constraint{
	public struct IReferenceFigureUV_Fields{
                public const int UNKNOWN = -1;
		public const int FULLY_DEFINED = 0;
		public const int MAGNITUDE_DEFINED= 1;
		public const int MAGNITUDE_UNDEFINED= 2;
		public const int MAJOR_RADIUS_UNDEFINED = 3;
		public const int MINOR_RADIUS_UNDEFINED = 4;
		public const int UNDER_DEFINED=5;
	}
	public interface IReferenceFigureUV:com.renvonix.net.IRemote{
		int getDOFStatus();
		int getStatus();
		bool Constrained{get;}
		bool Fixed{get;}
		bool isEqual(IReferenceFigureUV other);
	}
}
