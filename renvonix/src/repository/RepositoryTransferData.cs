/*
 * Holds four separate first-in, first-out queues of workspaces, user IDs, comments and timestamps;
 * each add method appends to the back of its queue and each pop method takes from the front. The
 * queues are not linked, so entries at the same position belong together only if callers add and
 * pop every queue in the same order.
 */
using com.renvonix.utils;
using System;

namespace com.renvonix.repository
{
	[Serializable]
	public class RepositoryTransferData
	{
        private com.objectspace.jgl.SList workspaceList = new com.objectspace.jgl.SList();
        private com.objectspace.jgl.SList userIDList = new com.objectspace.jgl.SList();
        private com.objectspace.jgl.SList commentList = new com.objectspace.jgl.SList();
        private com.objectspace.jgl.SList timestampList = new com.objectspace.jgl.SList();

        public RepositoryTransferData()
        {
        }

        public virtual void addComment(string comment)
        {
            commentList.add(comment);
        }

        public virtual void addTimestamp(System.DateTime timestamp)
        {
            timestampList.add(timestamp);
        }

        public virtual void addUserID(string userID)
        {
            userIDList.add(userID);
        }

        public virtual void addWorkspace(ISerializedWorkspace workspace)
        {
            workspaceList.add(workspace);
        }

        public virtual string popComment()
        {
            return (string)commentList.popFront();
        }

        public virtual System.DateTime popTimestamp()
        {
            // The cast unboxes the stored DateTime and throws if the front element is some other
            // type.
            return (System.DateTime)timestampList.popFront();
        }

        public virtual string popUserID()
        {
            return (string)userIDList.popFront();
        }

        public virtual ISerializedWorkspace popWorkspace()
        {
            return (ISerializedWorkspace)workspaceList.popFront();
        }

        /// <summary>
        /// Reports only the workspace queue's size, so it can differ from the other queues if they
        /// were filled unevenly.
        /// </summary>
        public virtual int Count
        {
            get
            {
                return workspaceList.size();
            }
        }
    }
}
