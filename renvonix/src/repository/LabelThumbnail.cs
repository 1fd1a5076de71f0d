/*
 * A history entry carrying a text label; it passes null and two zeros for the remaining base
 * arguments.
 */
namespace com.renvonix.repository{
	using BoundUser = com.renvonix.admin.BoundUser;
	public class LabelThumbnail:HistoryThumbnail
	{
		private string label;
		
		public virtual string Label
		{
			get
			{
				return label;
			}
			
		}
		
		public LabelThumbnail(int versionID, System.DateTime timestamp, BoundUser user, string label):base(versionID, timestamp, user, null, 0, 0)
		{
			this.label = label;
		}
		
		public override void  dump()
		{
			base.dump();
			// Printed after the base dump, so the label line comes last.
			System.Console.WriteLine("LabelThumbnail:label=" + label);
		}
	}
}
