/*
 * Immutable, serializable camera description made of a projection flag, a transform and extents,
 * compared by value.
 */
namespace com.renvonix.collaboration{
	[System.Serializable]
	public class ViewPoint{
		public readonly bool isPerspective;
		public readonly geometry.TransformXYZ transform;
		public readonly geometry.ExtentUV extents;
		public ViewPoint(bool isPerspective, geometry.TransformXYZ transform, geometry.ExtentUV extents){
			this.isPerspective=isPerspective;
			this.transform=transform;
			this.extents=extents;
		}
		/// <summary>
		/// Two view points are equal only when the projection flag matches and both the transform
		/// and the extents compare equal.
		/// </summary>
		public override bool Equals(object that){
			if(!(that is ViewPoint))
				return false;
			ViewPoint other=(ViewPoint)that;
			if(other.isPerspective!=isPerspective)
				return false;
			if(!other.transform.Equals(transform))
				return false;
			if(!other.extents.Equals(extents))
				return false;
			return true;
		}
		/// <summary>
		/// Combines the three fields with the multiply-by-31 scheme, and a null transform or null
		/// extents adds 0. Example: perspective with both null gives 1, then 1*31+0=31, then
		/// 31*31+0=961.
		/// </summary>
		public override int GetHashCode(){
			int hash=isPerspective?1:0;
			hash=hash*31+(transform==null?0:transform.GetHashCode());
			hash=hash*31+(extents==null?0:extents.GetHashCode());
			return hash;
		}
	}
}
