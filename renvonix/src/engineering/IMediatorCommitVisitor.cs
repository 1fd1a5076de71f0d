/*
 * Visitor contract whose single commit method receives one Mediator.
 */
using com.renvonix.utils;

namespace com.renvonix.engineering {
public interface IMediatorCommitVisitor
{
	void commit(Mediator mediator);
}

}
