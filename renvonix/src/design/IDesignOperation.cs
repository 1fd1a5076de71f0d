/*
 * Contract for a design feature operation, exposing its dimensions, parameters, state and
 * autograph capabilities, plus settable editing, patternable and preview flags.
 */
using com.renvonix.net;
using com.renvonix.engineering;
using com.objectspace.jgl;
namespace com.renvonix.design
{
	/// <summary> Interface definition for a design feature operation.
	/// 
	/// </summary>
	
	public interface IDesignOperation:IRemote, ISuppressible, IVisible, IDesignComponent
	{
		Sequence Dimensions
		{
			get;
			
		}
		Sequence Parameters
		{
			get;
			
		}
		bool CurrentlyEditing
		{
			get;
			
			set;
			
		}
		IDesignState State
		{
			get;
			
		}
		bool IsPatternable
		{
			get;
			
			set;
			
		}
		bool CanGenerateSolidBodyAutographs
		{
			get;
			
		}
		bool CanGenerateSurfaceBodyAutographs
		{
			get;
			
		}
		/// <summary>
		/// IsForPreview and LastEditedWithPreview are separate flags, and callers can set both.
		/// </summary>
		bool IsForPreview
		{
			get;
			set;
		}
		void  processPreviewOperationForFinalCommit();
		bool LastEditedWithPreview
		{
			get;
			
			set;
		}
		bool hasDimensions();
		bool hasParameters();
		bool wasExecuted();
		void  debugDump();
	}
}
