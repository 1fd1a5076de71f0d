/*
 * Internal thread tolerances plus thread depth and runouts; Valid is false only when the class
 * name is empty and all three minimum diameters are zero.
 */
using System;
using com.renvonix.engineering;
using com.objectspace.jgl;




namespace com.renvonix.engineering
{
	public class InternalThreadData:ThreadData
	{
		public override bool Valid
		{
			get
			{
				bool valid = true;
            
				if (ClassName.Equals("") && (MajorDiaMin == 0 && PitchDiaMin == 0 && MinDiaMin == 0))
					valid = false;
				return valid;
			}
			
		}
		/// <summary>
		/// Both stay 0 unless the Thread Depth or Runouts column holds a value.
		/// </summary>
		public double threadDepth = 0;
		public double runouts = 0;
	}
}
