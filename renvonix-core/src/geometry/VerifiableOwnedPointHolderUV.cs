/*
 * Adds a second, frozen point value to an owned point holder. While marked for verification,
 * getPoint returns the frozen value, setPoint still writes the live value through setPointImp, and
 * getUnVerifiedPoint reads the live value either way. Turning the mark on from off snapshots the
 * live point; setPointAndMarkForVerification supplies the frozen value directly and leaves the
 * live one unchanged.
 */
namespace com.renvonix.geometry
{
    public class VerifiableOwnedPointHolderUV:OwnedPointHolderUV
    {
        private PointUV verifiedPoint;
        private bool bIsMarkedForVerification;

        public VerifiableOwnedPointHolderUV()
        {
        }

        public VerifiableOwnedPointHolderUV(ICachedData owner, bool bTargetIsVerifying = false):base(owner)
        {
            bIsMarkedForVerification = bTargetIsVerifying;
        }

        //Copy
        public VerifiableOwnedPointHolderUV(OwnedPointHolderUV source)
        {
            bIsMarkedForVerification = false;
            setPoint(source.getPoint());
        }

        public override void setPoint(PointUV point)
        {
            setPointImp(point, !bIsMarkedForVerification);
        }

        public override PointUV getPoint()
        {
            return (!bIsMarkedForVerification) ? base.getPoint() : verifiedPoint;
        }

        public PointUV getUnVerifiedPoint()
        {
            return base.getPoint();
        }

        public void setPointAndMarkForVerification(PointUV targetPoint)
        {
            verifiedPoint = targetPoint;
            bIsMarkedForVerification = true;
        }

        protected override void InitBlock()
        {
            base.InitBlock();
            verifiedPoint = base.getPoint();
        }

        public bool IsMarkedForVerification
        {
            get { return bIsMarkedForVerification; }
            set
            {
                // Only the off-to-on change takes a snapshot, so setting true again keeps the
                // existing frozen point.
                if (value && !bIsMarkedForVerification)
                {
                    verifiedPoint = base.getPoint();
                }
                bIsMarkedForVerification = value;
            }
        }
    }
}
