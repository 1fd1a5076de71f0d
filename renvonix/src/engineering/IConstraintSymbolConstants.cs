namespace com.renvonix.engineering
{
  /// <summary>
  /// Flags are combined with bitwise OR. The SYMBOL_AT_MAJOR/MINOR and PREFERRED_AT_MAJOR/MINOR
  /// bits lie above the PREFERRED_UNKNOWN bit, 0x2000, so they extend the set without clashing with
  /// older values.
  /// </summary>
  public struct IConstraintSymbolConstants
  {
	  // The order of the flags is important to determine whether their
	  // OR'ed values are one of the desired preferred or symbol placements below
	  // or possibly an invalid combination
	    
    public const int	SINGLE_VISUAL	    = 0x0000; // shows one visual only, preferred if specified, otherwise part chooses
    public const int	NO_VISUAL		    = 0x0001;	// never show no visual
    public const int	DEFAULT_VISUAL	    = 0x0002;	// show default visual always

    public const int	SYMBOL_NOT_SHOWN	= 0x0004;	// done by SpecifySymbolPlacement( 0, IConstraintSymbolConstants.SYMBOL_NOT_SHOWN )
    public const int	SYMBOL_ON_FIGURE	= 0x0008;
    public const int	SYMBOL_AT_START		= 0x0010;
    public const int	SYMBOL_AT_END		= 0x0020;
    public const int	SYMBOL_AT_CENTER	= 0x0040;
    /// <summary>
    /// Placement bits run 0x0004 to 0x0040 and then jump to 0x4000, leaving room for the preferred
    /// bits in between.
    /// </summary>
    public const int	SYMBOL_AT_MAJOR		= 0x4000;
    public const int	SYMBOL_AT_MINOR		= 0x8000;

    public const int	PREFERRED_ON_FIGURE	= 0x0080;
    public const int	PREFERRED_NEAR_START = 0x0100;
    public const int	PREFERRED_NEAR_END	= 0x0200;
    public const int	PREFERRED_AT_START	= 0x0400;
    public const int	PREFERRED_AT_END	= 0x0800;
    public const int	PREFERRED_AT_CENTER	= 0x1000;
    public const int	PREFERRED_UNKNOWN	= 0x2000;// preferred center if symbol center is specified, otherwise preferred on figure
    public const int	PREFERRED_AT_MAJOR	= 0x10000;
    public const int	PREFERRED_AT_MINOR	= 0x20000;
    
    /// <summary>
    /// -1 has every bit set, so test for it before any bit checks.
    /// </summary>
    public const int	UNSPECIFIED			= -1;
   }
}
