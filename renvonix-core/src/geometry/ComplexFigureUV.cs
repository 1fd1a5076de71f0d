/*
 * Passes a signature down to the primitives that processPrimitives visits, numbering them in the
 * order they are visited. The figure's own Signature getter returns null.
 */
using com.objectspace.jgl;
namespace com.renvonix.geometry
{
    public abstract class ComplexFigureUV : FigureUV
    {
        public override string Signature
        {
            get
            {
                return null;
            }
            set
            {
                if (value != null)
                {
                    int[] nextIndex = new int[1];
                    // nextIndex is a one-slot array so the count persists across execute calls.
                    // For example, setting "A" on three primitives yields "A.0", "A.1" and "A.2",
                    // and a null value is ignored.
                    processPrimitives(new SetSignatureFunctionUV(value, nextIndex));
                }
            }

        }

        protected ComplexFigureUV()
            : base()
        {
        }

        private class SetSignatureFunctionUV : IFigureFunctionUV
		{
			public SetSignatureFunctionUV(string signature, int[] nextIndex)
			{
				this.signature = signature;
				this.nextIndex = nextIndex;
			}
			
			virtual public System.Object execute(FigureUV figure)
			{
				FigureUV figureUV = figure;
				System.String newValue = signature + "." + nextIndex[0]++;
				figureUV.Signature = newValue;
				return null;
			}
			private string signature;
			private int[] nextIndex;
		}
    }
}
