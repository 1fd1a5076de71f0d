using com.objectspace.jgl;
using System.Collections.Generic;

namespace com.renvonix.geometry
{
   /// <summary>A class that represents the serializable rendition of a FigureUV and its Signatures.
   /// </summary>
	public class SerializableFigureUV
   {
      /// <summary>Initializes an instance of SerializableFigureUV with the specified
      /// sourceFigure FigureUV.
      /// </summary>
      /// <param name="sourceFigure">the source FigureUV to be serialized.</param>
      public SerializableFigureUV(FigureUV sourceFigure)
      {
         this.sourceFigure = sourceFigure;
      }

      /// <summary>Initializes an instance of SerializableFigureUV with the specified
      /// sourceFigure FigureUV and the specified sourceSignitures associated with
      /// the SimpleFigureUV part defining the sourceFigure.
      /// </summary>
      /// <param name="sourceFigure">the source FigureUV to be serialized.</param>
      /// <param name="sourceSignitures">the source FigureUV's SimpleFigureUV Signatures.</param>
      public SerializableFigureUV(FigureUV sourceFigure, List<string> sourceSignitures)
      {
         this.sourceFigure = sourceFigure;
         // The number of signatures must be at least the number of simple figures, or indexing
         // throws.
         setSignituresOnFigure(sourceSignitures);
      }

      /// <summary>Returns this SerializableFigureUV sourceFigure FigureUV.
      /// </summary>
      public FigureUV Figure
      {
         get
         {
            return sourceFigure;
         }
      }

      /// <summary>
      /// Restores the sentinel as null, the inverse of Signitures. For a simple figure the first
      /// entry is used as it is, so the sentinel is not converted there.
      /// </summary>
      private void setSignituresOnFigure(List<string> signitures)
      {
         if (sourceFigure is SimpleFigureUV)
         {
            ((SimpleFigureUV)sourceFigure).Signature = signitures[0];
         }
         else
         {
            // A figure that is not simple is assumed to be composite and to hold only
            // SimpleFigureUV members.
            var simpleFigureSequence = ((CompositeFigureUV)sourceFigure).Figures;
            var i = 0;
            foreach (SimpleFigureUV simpleFigure in simpleFigureSequence)
            {
               var signature = signitures[i];
               if (0 == string.Compare(signature, NULL_FIGUREUV_SIGNITURE))
               {
                  signature = null;
               }
               simpleFigure.Signature = signature;
               i++;
            }
         }
      }

      /// <summary>Returns the SerializableFigureUV's sourceFigure FigureUV as a List
      /// of Signatures representing the underlying SimpleFigureUV Signatures.
      /// </summary>
      public List<string> Signitures
      {
         get
         {
            List<string> signitures = new List<string>();
            // Null signatures are written as the sentinel so the list keeps one entry for each
            // figure.
            if (sourceFigure is SimpleFigureUV)
            {
               signitures.Add(((SimpleFigureUV)sourceFigure).Signature == null ? NULL_FIGUREUV_SIGNITURE :
                  ((SimpleFigureUV)sourceFigure).Signature);
            }
            else
            {
               foreach (SimpleFigureUV simpleFigureUV in ((CompositeFigureUV)sourceFigure).Figures)
               {
                  signitures.Add(simpleFigureUV.Signature == null ? NULL_FIGUREUV_SIGNITURE : simpleFigureUV.Signature);
               }
            }
            return signitures;
         }
      }

      private FigureUV sourceFigure;
      /// <summary>
      /// This marker stands for a null signature; a real signature with this exact text reads back
      /// as null.
      /// </summary>
      private static string NULL_FIGUREUV_SIGNITURE = "NullFigureUVSigniture!";
   }
}
