/*
 * Describes one tool in a tree of tools: its name, the boolean operation it stands for, a type
 * code from the constants below, state flags, and child tools added with addChildTool. It is
 * marked serializable. The name, operation and flag fields are internal, so code in the same
 * assembly can set them without going through the properties.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.design {
	
	[Serializable()]
	public class ToolInfoHolder {
		public const int PART_TOOL_TYPE = 0;
		public const int ASSEMBLY_TOOL_TYPE = 1;
		public const int SHEET_METAL_TOOL_TYPE = 2;
		public const int CIRCULAR_PATTERN_TOOL_TYPE = 3;
		public const int LINEAR_PATTERN_TOOL_TYPE = 4;
		
		internal string name;
		/// <summary>
		/// The constructor does not set this, so it starts at 0, which is PART_TOOL_TYPE, until
		/// ToolType is assigned.
		/// </summary>
		private int toolType;
		internal bool isHiddenInternal;
		internal bool isMissingInternal;
		internal bool isMissingConfigurationInternal;
		internal bool isSuppressedInternal;
		
		internal IDesignBooleanBaseOperation operation;
		
		internal Sequence childToolInfoHolders = new com.objectspace.jgl.Array();
		public ToolInfoHolder(string name, IDesignBooleanBaseOperation operation)
		{
			this.name = name;
			this.operation = operation;
		}
		public virtual void addChildTool(ToolInfoHolder childTool) 
		{
			childToolInfoHolders.add(childTool);
		}
		/// <summary>
		/// Returns the held sequence itself, so adding to it changes this holder's children.
		/// </summary>
		public virtual Sequence ChildTools {
			get {
				return childToolInfoHolders;
			}
		}
		public virtual string Name {
			get {
				return name;
			}
		}
		public virtual int ToolType {
			get {
				return toolType;
			}
			set {
				toolType = value;
			}
		}
		public virtual bool IsHidden {
			get {
				return isHiddenInternal;
			}
			set {
				isHiddenInternal = value;
			}
		}
		public virtual bool IsMissing {
			get {
				return isMissingInternal;
			}
			set {
				isMissingInternal = value;
			}
		}
		public virtual bool IsMissingConfiguration {
			get {
				return isMissingConfigurationInternal;
			}
			set {
				isMissingConfigurationInternal = value;
			}
		}
		public virtual bool IsSuppressed {
			get {
				return isSuppressedInternal;
			}
			set {
				isSuppressedInternal = value;
			}
		}
		public virtual IDesignBooleanBaseOperation Operation {
			get {
				return operation;
			}
		}
	}
}
