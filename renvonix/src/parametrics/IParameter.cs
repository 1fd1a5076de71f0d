/*
 * General remote parameter contract with identity, value, equation and expression text, global and
 * spreadsheet status, owner and validity, plus queries on editing, removal and dependencies.
 */
using System;
using com.renvonix.net;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.parametrics
{
	/// <summary>
	/// The general interface for a parameter on the server exposed remotely.</summary>
	public interface IParameter : com.renvonix.net.IRemote
	{
		string Comment { get; }
		double DoubleValue { get; }
		string Equation { get; }
		string Expression { get; }
		ExternalParameterDriver ExternalDriver { get; }
		com.renvonix.utils.Guid Guid { get; }
		Sequence ImmediateParents { get; }
		bool IsGlobal { get; }
		bool IsFavorite { get; }
		bool IsMissingGlobal { get; }
		bool IsConflictingGlobal { get; }
		bool IsDriven { get; }
		SpreadsheetParameterType SpreadsheetType { get; }
		bool IsSpreadsheet { get; }
		string Name { get; }
		IParameterOwner Owner { get; }
		int Type { get; }
		int Units { get; }
		string UserExpression { get; }
		/// <summary>
		/// The only settable member; it is typed Object, so the runtime type it accepts is left to
		/// the implementation.
		/// </summary>
		Object Value { get; set; }
		bool ExternallyDriven { get; }
		bool Valid { get; }

		bool canEdit();
		bool canRemove();
		/// <summary>
		/// Compares against a supplied object, not against another parameter.
		/// </summary>
		bool equalsValue(Object obj);
		bool hasDependencies();
		bool hasEquation();
		bool hasEquationDependencies();
		bool hasOwner();
	} // IParameter
} // com.renvonix.parametrics
