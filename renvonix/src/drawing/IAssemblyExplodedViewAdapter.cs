/*
 * Remote adapter that gives an exploded view's id, its member GUIDs and its projected trail
 * segments. The segments can be fetched all together or for one member GUID.
 */
#region

#endregion

namespace com.renvonix.drawing
{
    public interface IAssemblyExplodedViewAdapter : com.renvonix.net.IRemote
    {
        com.renvonix.utils.Guid AssemblyExplodedViewID { get; }
        com.objectspace.jgl.Sequence MemberGuids { get; }

        com.objectspace.jgl.Sequence getProjectedTrailSegments();

        com.objectspace.jgl.Sequence getProjectedTrailSegments(com.renvonix.utils.Guid memberGuid);
    }
}
