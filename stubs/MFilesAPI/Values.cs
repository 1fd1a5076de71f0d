// Stands for the value classes of the M-Files client API (MFilesAPI COM interop): property values,
// typed values, object and file identities, search conditions, creation info. Plain holders of
// what the vault bridge (com.renvonix.repository.VaultManager) sets and reads; collections are
// 1-based like the COM collections they stand for.
using System;
using System.Collections;
using System.Collections.Generic;

namespace MFilesAPI
{
	public enum MFDataType
	{
		MFDatatypeUninitialized = 0,
		MFDatatypeText = 1,
		MFDatatypeInteger = 2,
		MFDatatypeFloating = 3,
		MFDatatypeDate = 5,
		MFDatatypeTime = 6,
		MFDatatypeTimestamp = 7,
		MFDatatypeBoolean = 8,
		MFDatatypeLookup = 9,
		MFDatatypeMultiSelectLookup = 10,
		MFDatatypeInteger64 = 11,
		MFDatatypeFILETIME = 12,
		MFDatatypeMultiLineText = 13,
		MFDatatypeACL = 14
	}

	/// <summary>
	/// Each of these enums carries only the members this program uses. The real enums define many
	/// more, so a value outside these has no name here.
	/// </summary>
	public enum MFConditionType { MFConditionTypeEqual = 1 }
	public enum MFStatusType { MFStatusTypeDeleted = 5 }
	public enum MFSearchFlags { MFSearchFlagNone = 0 }
	public enum MFLatestSpecificBehavior { MFLatestSpecificBehaviorNormal = 0 }
	public enum MFObjectWindowMode { MFObjectWindowModeInsert = 0 }
	public enum MFObjectWindowResultCode { MFObjectWindowResultCodeOk = 1, MFObjectWindowResultCodeCancel = 2 }
	public enum MFExternalDBRefreshType { MFExternalDBRefreshTypeNone = 0 }

	/// <summary>A 1-based list, as the COM collections are.</summary>
	public class OneBasedList<T> : IEnumerable
	{
		protected readonly List<T> items = new List<T>();
		public int Count => items.Count;
		public T this[int index]
		{
			get { return items[index - 1]; }
			set { items[index - 1] = value; }
		}
		/// <summary>Inserts at the 1-based index, or appends when index is -1.</summary>
		public void Add(int index, T item)
		{
			if (index == -1)
				items.Add(item);
			else
				items.Insert(index, item);
		}
		public IEnumerator GetEnumerator() => items.GetEnumerator();
	}

	public class TypedValue
	{
		public MFDataType DataType { get; private set; }
		public object Value { get; private set; }
		public string DisplayValue
		{
			get
			{
				if (Value == null) return "";
				if (Value is object[] values) return string.Join("; ", values);
				if (Value is DateTime date) return date.ToShortDateString();
				return Convert.ToString(Value);
			}
		}
		public void SetValue(MFDataType dataType, object value)
		{
			DataType = dataType;
			Value = value;
		}
		public void SetValueToNULL(MFDataType dataType)
		{
			DataType = dataType;
			Value = null;
		}
		public string GetValueAsLocalizedText() => DisplayValue;
	}

	public class PropertyValue
	{
		public int PropertyDef { get; set; }
		public TypedValue TypedValue { get; set; } = new TypedValue();
	}

	public class PropertyValues : OneBasedList<PropertyValue>
	{
		/// <summary>The value with the given definition id, or null.</summary>
		public PropertyValue SearchForProperty(int propertyDef) => items.Find(p => p.PropertyDef == propertyDef);
	}

	public class ObjID
	{
		public int Type { get; set; }
		public int ID { get; set; }
		public void SetIDs(int objType, int id)
		{
			Type = objType;
			ID = id;
		}
	}

	public class ObjVer
	{
		public int Type { get; set; }
		public int ID { get; set; }
		public int Version { get; set; }
		public ObjID ObjID
		{
			get
			{
				ObjID objId = new ObjID();
				objId.SetIDs(Type, ID);
				return objId;
			}
		}
	}

	public class FileVer
	{
		public int ID { get; set; }
		public int Version { get; set; }
	}

	public class ObjectFile
	{
		public FileVer FileVer { get; set; } = new FileVer();
		public long LogicalSize { get; set; }
	}

	public class ObjectFiles : OneBasedList<ObjectFile> { }
	public class SourceObjectFiles : OneBasedList<object> { }
	/// <summary>
	/// This list holds nothing, unlike the real access control list with its permission components.
	/// </summary>
	public class AccessControlList { }

	public class ObjectVersion
	{
		public ObjVer ObjVer { get; set; } = new ObjVer();
		public bool ThisVersionCheckedOut { get; set; }
	}

	public class ObjectVersions : OneBasedList<ObjectVersion> { }

	public class ObjectVersionAndProperties
	{
		public ObjVer ObjVer { get; set; } = new ObjVer();
		public ObjectVersion VersionData { get; set; } = new ObjectVersion();
		public PropertyValues Properties { get; set; } = new PropertyValues();
	}

	public class ObjectSearchResults
	{
		public ObjectVersions ObjectVersions { get; set; } = new ObjectVersions();
	}

	public class Expression
	{
		public MFStatusType DataStatusValueType { get; set; }
		public int DataPropertyValuePropertyDef { get; set; }
	}

	public class SearchCondition
	{
		public MFConditionType ConditionType { get; set; }
		public Expression Expression { get; set; } = new Expression();
		public TypedValue TypedValue { get; set; } = new TypedValue();
	}

	public class SearchConditions : OneBasedList<SearchCondition> { }

	public class ValueListItem
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public int ValueListID { get; set; }
	}

	public class ValueListItems : OneBasedList<ValueListItem> { }
	public class ValueListItemSearchResults : OneBasedList<ValueListItem> { }

	public class PropertyDef
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public MFDataType DataType { get; set; }
		public int ValueList { get; set; }
		public bool Predefined { get; set; }
	}

	public class AssociatedPropertyDef
	{
		public int PropertyDef { get; set; }
	}

	public class AssociatedPropertyDefs : OneBasedList<AssociatedPropertyDef> { }

	public class ObjectClass
	{
		public int ID { get; set; }
		public string Name { get; set; }
		public AssociatedPropertyDefs AssociatedPropertyDefs { get; set; } = new AssociatedPropertyDefs();
	}

	/// <summary>Settings of a new-object window; no vault reads them here, so none are kept.</summary>
	public class ObjectCreationInfo
	{
		public void SetObjectType(int objectType, bool allowChange) { }
		public void SetSingleFileDocument(bool singleFile, bool allowChange) { }
		public void SetDisableObjectCreation(bool disable) { }
		public void SetMetadataCardTitle(string title) { }
		public void SetTitle(TypedValue title, bool allowChange) { }
	}

	public class ObjectWindowResult
	{
		public MFObjectWindowResultCode Result { get; set; }
		public PropertyValues Properties { get; set; }
	}
}
