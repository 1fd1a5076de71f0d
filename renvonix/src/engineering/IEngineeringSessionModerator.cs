/*
 * Collaboration moderator that exposes its publishing policy and returns the root engineering
 * session, reached through either an Out or a CollaborationChannel overload.
 */
using com.renvonix.repository;
using com.renvonix.utils;
using com.renvonix.net;
using com.renvonix.net.collaboration;
using com.renvonix.admin;

namespace com.renvonix.engineering {
/**
 * IEngineeringSessionModerator a mediator for collaboration between users.
 *
 * @version   V1.0 October 01, 1999
 */
public interface IEngineeringSessionModerator : ICollaborationModerator, IRemoteObservable, IRemote
{
        PublishingPolicy PublishingPolicy{get;}
	IEngineeringSession getRootSession(Out channelOut);
	IEngineeringSession getRootSession(CollaborationChannel channel);
  
}

}
