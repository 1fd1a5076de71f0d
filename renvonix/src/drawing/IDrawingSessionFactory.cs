/*
 * Factory for drawing sessions, with each method building one in a different way. A session can
 * start empty from a template with a scale and sheet size, be imported from a remote file, be made
 * for replay, or be replicated through a collaboration moderator. It can also be opened from a
 * repository version with a serialized workspace. A companion struct holds a default marker
 * string.
 */
#region

using com.renvonix.admin;
using com.renvonix.utils;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.net.collaboration;
using com.renvonix.repository;
using com.renvonix.engineering;

#endregion

#region


#endregion

namespace com.renvonix.drawing
{
    public struct IDrawingSessionFactory_Fields
    {
        public const string DEFAULT_MARKER = "DrawingSessionFactory";
    }

    public interface IDrawingSessionFactory : IEngineeringSessionFactory
    {
        /// <summary>
        /// The scale is passed as numerator then denominator here, the reverse of the order in
        /// setSheetScale.
        /// </summary>
        IDrawingSession newEmptyDrawingSession(UserContext userContext, Profile userProfile, string defaultName, RepositoryVersionReference template,
            double scaleNumerator, double scaleDenominator, ExtentUV sheetSize);
        IDrawingSession newImportedSession(UserContext userContext, Profile userProfile, RemoteFile remoteFile, Out outArg, IBusyBodyContextObject busyBodyKey);
        /// <summary>
        /// Same as the import overload above, with import file options added before the
        /// busyBodyKey.
        /// </summary>
        IDrawingSession newImportedSession(UserContext userContext, Profile userProfile, RemoteFile remoteFile, Out outArg, ImportFileOperationOptions importFileOptions, IBusyBodyContextObject busyBodyKey);
        IDrawingSession newReplaySession(UserContext userContext);
        /// <summary>
        /// The replicated form takes a collaboration moderator and a version to copy.
        /// </summary>
        IDrawingSession newReplicatedSession(ICollaborationModerator collaborationModerator, UserContext userContext, Profile userProfile,
            RepositoryVersionReference copyVersion);
        IDrawingSession newRepositorySession(UserContext userContext, RepositoryVersionReference version, ISerializedWorkspace workspace, IBusyBodyContextObject busyBodyKey);
        /// <summary>
        /// Takes only a file name and returns an int.
        /// </summary>
        int getAcadUnit(string fileName);
    }
}
