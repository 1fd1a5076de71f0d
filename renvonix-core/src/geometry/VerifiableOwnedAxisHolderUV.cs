/*
 * Adds a second, frozen axis value to an owned axis holder. While marked for verification, getAxis
 * returns the frozen value, setAxis still writes the live value through setAxisImp, and
 * getUnVerifiedAxis reads the live value either way. Turning the mark on from off snapshots the
 * live axis, while setAxisAndMarkForVerification supplies the frozen value directly and leaves the
 * live one unchanged.
 */
namespace com.renvonix.geometry
{
    public class VerifiableOwnedAxisHolderUV:OwnedAxisHolderUV
    {
        private AxisUV verifiedAxis;
        private bool bIsMarkedForVerification;

        public VerifiableOwnedAxisHolderUV()
        {
            InitBlock();
            bIsMarkedForVerification = false;
        }

        public VerifiableOwnedAxisHolderUV(ICachedData owner, bool bTargetIsVerifying = false):base(owner)
        {
            bIsMarkedForVerification = bTargetIsVerifying;
        }

        //Copy
        public VerifiableOwnedAxisHolderUV(OwnedAxisHolderUV source)
        {
            bIsMarkedForVerification = false;
            setAxis(source.getAxis());
            Perpendicular = source.Perpendicular;
        }

        public override void setAxis(AxisUV axis)
        {
            setAxisImp(axis, !bIsMarkedForVerification);
        }

        public override AxisUV getAxis()
        {
            return (!bIsMarkedForVerification) ? base.getAxis() : verifiedAxis;
        }

        public AxisUV getUnVerifiedAxis()
        {
            return base.getAxis();
        }

        public void setAxisAndMarkForVerification(AxisUV targetAxis)
        {
            verifiedAxis = targetAxis;
            bIsMarkedForVerification = true;
        }

        protected override void InitBlock()
        {
            base.InitBlock();
            verifiedAxis = base.getAxis();
        }

        public bool IsMarkedForVerification
        {
            get { return bIsMarkedForVerification; }
            set
            {
                // Only the off-to-on change takes a snapshot, so setting true again keeps the
                // existing frozen axis.
                if (value && !bIsMarkedForVerification)
                {
                    verifiedAxis = base.getAxis();
                }
                bIsMarkedForVerification = value;
            }
        }
    }
}
