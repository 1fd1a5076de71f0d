/*
 * Identifies a bound user and a peer endpoint, with an administrator flag, and redeclares the
 * equality, hashing and string members.
 */
namespace com.renvonix.admin{
	public interface IUserContext{
		BoundUser User{get;}
		net.PeerEndPoint PeerEndPoint{get;}
		bool Administrator{get;}
		bool Equals(object that);
		int GetHashCode();
		string ToString();
	}
}
