/*
 * Declares an exploded view of an assembly and the session interfaces that change it. The view
 * itself is mostly read-only; moving members, trail visibility, restoring parts, scaling and step
 * changes go through the session. The replicated methods come from
 * IAssemblyExplodedViewSessionReplicated, while the session adds WithoutReplication counterparts
 * for moving and restoring members.
 */
using com.renvonix.engineering;
using com.renvonix.geometry;
using com.renvonix.net;
using com.renvonix.net.collaboration;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.design
{
    public interface IAssemblyExplodedView : IDesignComponent, IRemote, ISuppressible, IDesignDeletable, IDeletable, IRemoteNameProducer, INameProducer
    {
        /// <summary>
        /// A non-generic IEnumerator, so items come out as object and must be cast.
        /// </summary>
        System.Collections.IEnumerator AllMemberInfoHolders { get; }
        Sequence AllStepInfoHoldersCopy { get; }
        Sequence StepsSequence { set; }
        Guid Id { get; }
        bool GlobalTrailVisibility { get; }
        bool AutoExploded { get; }
        bool Exploded { get; }
        IDesignMemberExplodedViewInfoHolder getMemberInfoHolder(IDesignMember inputMember);
        /// <summary>
        /// Steps can be looked up by integer serial number or by name.
        /// </summary>
        IExplodedStepInfoHolder getStepInfoHolder(int serialNumber);
        IExplodedStepInfoHolder getStepInfoHolder(string stepName);
        TransformXYZ getTransform(IDesignMember inputMember);
    }

    public interface IAssemblyExplodedViewSessionReplicated : IReplicatedMethods
    {
        /// <summary>
        /// Set-only here, while IAssemblyExplodedView exposes the getter, so reading and writing go
        /// through different interfaces.
        /// </summary>
        bool GlobalTrailVisibility { set; }
        void addExplosionToExplodedView();
        void moveMember(Sequence memberList, VectorXYZ moveVector);
        void setTrailVisibility(Sequence memberList, bool newVisibility);
        void restoreParts(Sequence memberList);
        void scaleExplosion(bool expandFlag);
        void modifyExplodedSteps(Sequence steps);
        void mergeSteps(string[] stepNames);
        void clearDirtyInternal();
        void redoChangeInternal();
        void resetChangesInternal();
        void undoChangeInternal();
    }

    public interface IAssemblyExplodedViewSession : IAssemblyExplodedViewSessionReplicated, IReplicatedMethods
    {
        IAssemblyExplodedView AssemblyExplodedView { get; }
        void restorePartsToDefaultPositionsWithoutReplication(Sequence memberList);
        void restorePartsToExplodedPositionsWithoutReplication(Sequence memberList, Sequence trailStepPairs);
        void moveMemberWithoutReplication(Sequence memberList, VectorXYZ moveVector, bool generateNote);
    }
}
