namespace com.renvonix.geometry
{

      using System;

      /// <summary>
      /// A figure in the sketch plane that can be mapped into a 3D plane.
      /// </summary>
      public abstract class SimpleFigureUV : FigureUV
      {
        /// <summary>
        /// Converts a SimpleFigureUV to a SimpleFigureXYZ using the
        /// Plane coordinate conversions to convert the SimpleFigureUV
        /// points to SimpleFigureXYZ points.
        /// </summary>
        public abstract FigureXYZ mapToFigureXYZ(PlaneXYZ figurePlane);

        private String signature;
        /// <summary>
        /// Get the figure's signature.  This is an arbitrary string that can be used to identify a figure.
        /// This is for internal usage only and is NOT intended for the developer's use.
        /// </summary>
        public override String Signature
        {
          get
          {
            return signature;
          }
          set
          {
            this.signature = value;
          }
        }
        protected SimpleFigureUV()
        {
        }
      }
    }
