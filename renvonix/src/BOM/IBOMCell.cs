/*
 * Read-only view of one rendered table cell: its bounds, font, alignment, colour and text.
 */
namespace com.renvonix.BOM{
	public interface IBOMCell{
		geometry.ExtentUV Extents{get;}
		utils.FontDescription Font{get;}
		int Alignment{get;}
		int FontColor{get;}
		string Text{get;}
	}
}
