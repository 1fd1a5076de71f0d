/*
 * External thread tolerances; Valid is false only when the class name is empty and the maximum
 * major, pitch and minor diameters are all zero.
 */
using System;
using com.renvonix.engineering;
using com.objectspace.jgl;





namespace com.renvonix.engineering
{
	public class ExternalThreadData:ThreadData
	{
		public override bool Valid
		{
			get
			{
				bool valid = true;
				if (ClassName.Equals("") && (MajorDiaMax == 0 && PitchDiaMax == 0 && MinDiaMax == 0))
					valid = false;
				return valid;
			}
		}
	}
}
