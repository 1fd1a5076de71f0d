/*
 * Matches faces whose appearance ID, parsed as an integer, equals a state ID that can be
 * reassigned after construction; equality compares only that state ID.
 */
using System;
namespace com.renvonix.design
{
	
	public class PartTopologyAppearanceTarget:RenvonixAppearanceTarget
	{
		public PartTopologyAppearanceTarget(int stateID)
		{
			this.StateID = stateID;
		}
		public int StateID
		{
			get
			{
				return stateID;
			}
			set
			{
				stateID = value;
			}
			
		}
		
		private int stateID;
		
		public override bool includesFace(com.renvonix.topology.IFace face)
		{
			System.String appearanceIDString = face.AppearanceID;
			if (appearanceIDString != null)
			{
				// A null appearance ID means no match, but a non-null one that isn't an integer
				// makes Int32.Parse throw FormatException instead of returning false.
				int appearanceID = System.Int32.Parse(appearanceIDString);
				if (stateID == appearanceID)
				{
					return true;
				}
			}
			return false;
		}
		
		public override bool Equals(System.Object obj)
		{
			PartTopologyAppearanceTarget partTopologyAppearanceTarget = obj as PartTopologyAppearanceTarget;
			if (partTopologyAppearanceTarget != null)
			{
				if (stateID == partTopologyAppearanceTarget.stateID)
				{
					return true;
				}
			}
			return false;
		}
	}
}
