
/*
 * A value tied to an owner; updateDependent tells that owner, through
 * onGenericDependentUVChanging, that the value is changing.
 */
namespace com.renvonix.geometry
{
   public class OwnedGenericDependentUV : OwnedValue
   {
      public OwnedGenericDependentUV()
      {

      }

      public OwnedGenericDependentUV(IGenericDependentUVOwner owner)
         : base(owner)
      {

      }


      /// <summary>
      /// Reaches the owner through the inherited Owner, read as an IGenericDependentUVOwner.
      /// </summary>
      public virtual void updateDependent()
      {
         (Owner as IGenericDependentUVOwner).onGenericDependentUVChanging();
      }
   }
}
