/*
 * Two integer result codes kept on a struct, where zero means no error.
 */
namespace com.renvonix.utils
{
	public struct IMediatorErrorCodes
	{
		public const int NO_ERROR				= 0;
		public const int EXTRUDE_TO_TARGET_NOT_HIT	= 1;
	}
}
