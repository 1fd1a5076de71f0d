/*
 * Pairs a localizable string with positional arguments so that formatting happens only when text
 * is requested. ToString produces the localized text and toDefaultString the default text.
 * Constructors accept either an LString or a resource ID resolved through LString.getLString,
 * together with an array or one to three arguments that are wrapped in a new array.
 */
using System;

namespace com.renvonix.executive.locale
{
	[Serializable]
	public class LStringWithArguments
	{
		private new const long serialVersionUID = 1L;

		public readonly LString localizableString;
		public readonly System.Object[] positionalArguments;

		/// <summary>
		/// Both references are stored as given, so later changes to the caller's array change the
		/// formatted output. A null localizableString fails only when text is requested.
		/// </summary>
		public LStringWithArguments(LString localizableString, System.Object[] positionalArguments)
		{
			this.localizableString = localizableString;
			this.positionalArguments = positionalArguments;
		}

		public LStringWithArguments(LString localizableString, System.Object positionalArgument) : this(localizableString, new System.Object[]{positionalArgument})
		{}

		public LStringWithArguments(LString localizableString, System.Object positionalArgument1, System.Object positionalArgument2) : this(localizableString, new System.Object[]{positionalArgument1, positionalArgument2})
		{}

		public LStringWithArguments(LString localizableString, System.Object positionalArgument1, System.Object positionalArgument2, System.Object positionalArgument3) : this(localizableString, new System.Object[]{positionalArgument1, positionalArgument2, positionalArgument3})
		{}

		public virtual System.String toDefaultString()
		{
			return localizableString.toDefaultString(positionalArguments);
		}

		/// <summary>
		/// The resource ID is resolved at construction time, and LString.NULL_ARGUMENTS stands for
		/// an empty argument list.
		/// </summary>
		public LStringWithArguments(System.String resourceID) : this(LString.getLString(resourceID), LString.NULL_ARGUMENTS)
		{ }

		public LStringWithArguments(System.String resourceID, System.Object[] positionalArguments) : this(LString.getLString(resourceID), positionalArguments)
		{ }

		public LStringWithArguments(System.String resourceID, System.Object positionalArgument) : this(LString.getLString(resourceID), new System.Object[]{positionalArgument})
		{}

		public LStringWithArguments(System.String resourceID, System.Object positionalArgument1, System.Object positionalArgument2) : this(LString.getLString(resourceID), new System.Object[]{positionalArgument1, positionalArgument2})
		{}

		public LStringWithArguments(System.String resourceID, System.Object positionalArgument1, System.Object positionalArgument2, System.Object positionalArgument3) : this(LString.getLString(resourceID), new System.Object[]{positionalArgument1, positionalArgument2, positionalArgument3})
		{}

		/// <summary>
		/// Formats again on each call instead of caching the result, so the text always reflects
		/// the current contents of the argument array.
		/// </summary>
		public override System.String ToString()
		{
			return localizableString.toLocalizedString(positionalArguments);
		}
	}
}
