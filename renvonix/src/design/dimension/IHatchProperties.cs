/*
 * Hatch settings: pattern and category are read-write, while angle, color, scale, start offset and
 * weight can only be set through this interface.
 */
using com.objectspace.jgl;
using com.renvonix.geometry;
using com.renvonix.constraint;
using com.renvonix.admin;


namespace com.renvonix.design.dimension{
public interface IHatchProperties {

  HatchPattern HatchPattern { get;set; }
  string HatchCategory { get;set; }
  double HatchingAngle{ set;}
  int  HatchingColor { set;}
  double HatchingScale{ set;}
  double HatchingStartOffset{ set;}  
  int HatchingWeight{ set;}
	
}
}
