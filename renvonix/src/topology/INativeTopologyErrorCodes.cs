/*
 * Defines negative integer fault codes reported by the native modelling kernel, grouped by area:
 * general state and parameter faults, wire and shell operations, import, machine exceptions,
 * skinning and stitching, and sheet-metal wrapping. Each code is RENVONIX_FAILURE_BASE plus a
 * small index, and the indices run without a gap from 0x01 to 0x48. A new code has to stay below
 * 0xf0200000 to keep the shared high bits.
 */
namespace com.renvonix.topology
{
	/// <summary>
	/// Native kernel error codes. Every value sits above RENVONIX_FAILURE_BASE in the low bits, e.g.
	/// UNKNOWN_ERROR is base + 1, so a failure is found by testing the high bits.
	/// </summary>
	public struct INativeTopologyErrorCodes
	{
		// ACIS Error Code Constant Definitions

		// Bitmask for a base of acis faultId errors
		public const int ACISERROR_OUTCOME_FAILURE_BASE = unchecked((int)0xf0000000);
		/// <summary>
		/// Sits 0x100000 above the outcome base. The unchecked cast is needed because 0xf0100000
		/// exceeds int.MaxValue, which makes this value and every code below it a negative int.
		/// ANDing any of them with unchecked((int)0xfff00000) yields this base.
		/// </summary>
		public const int RENVONIX_FAILURE_BASE = unchecked((int)0xf0100000);

		/// <summary>
		/// Starts at index 1, so a value equal to the base itself names no specific fault here.
		/// </summary>
		public const int ACISERROR_UNKNOWN_ERROR = unchecked((int)0xf0100001);
		public const int ACISERROR_ALREADY_INITIALIZED = unchecked((int)0xf0100002);
		public const int ACISERROR_NOT_INITIALIZED = unchecked((int)0xf0100003);
		public const int ACISERROR_NOT_YET_IMPLEMENTED = unchecked((int)0xf0100004);

		/// <summary>
		/// Indices 0x05 to 0x09 cover rejected input and state faults, including geometry that is
		/// not planar or not axial.
		/// </summary>
		public const int ACISERROR_INVALID_PARAMETER = unchecked((int)0xf0100005);
		public const int ACISERROR_NONPLANAR_GEOMETRY = unchecked((int)0xf0100006);
		public const int ACISERROR_INVALID_STATE = unchecked((int)0xf0100007);
		public const int ACISERROR_OPERATION_STATE_FAILED = unchecked((int)0xf0100008);
		public const int ACISERROR_NONAXIAL_GEOMETRY = unchecked((int)0xf0100009);

		/// <summary>
		/// The sequence continues in hexadecimal, so 0xf010000a is the base plus 10, not plus 0x10.
		/// </summary>
		public const int ACISERROR_NOFACE_FROM_COVER_WIRE = unchecked((int)0xf010000a);
		public const int ACISERROR_SELF_INTERSECTING_WIRE = unchecked((int)0xf010000b);
		public const int ACISERROR_OFFSET_WIRE_FAILED = unchecked((int)0xf010000c);

		/// <summary>
		/// Shell, chamfer, import and body-result faults take 0x0d to 0x15; each value must stay
		/// distinct so that a code maps back to one fault.
		/// </summary>
		public const int ACISERROR_SHELL_INPUT_ONE_FACE = unchecked((int)0xf010000d);
		public const int ACISERROR_SHELL_INVALID_BODY_RESULT = unchecked((int)0xf010000e);
		public const int ACISERROR_VCHAMFER_TOO_MANY_EDGES = unchecked((int)0xf010000f);
		public const int ACISERROR_VCHAMFER_INVALID_DISTANCE = unchecked((int)0xf0100010);
		public const int ACISERROR_IMPORT_NO_SUPPORTED_ENTS = unchecked((int)0xf0100011);
		public const int ACISERROR_IMPORT_NO_FACES = unchecked((int)0xf0100012);
		public const int ACISERROR_IMPORT_NO_BODY_FROM_ENTS = unchecked((int)0xf0100013);
		public const int ACISERROR_INVALID_BODY_RESULT = unchecked((int)0xf0100014);
		public const int ACISERROR_MULTIPLELUMP_BODY_RESULT = unchecked((int)0xf0100015);

		// _ACISERROR_MESH_NOT_FOUND is only used for facet creation
		public const int ACISERROR_MESH_NOT_FOUND = unchecked((int)0xf0100016);

		public const int ACISERROR_INVALID_UPTO_FACE = unchecked((int)0xf0100017);

		// ACIS does not issue an error in the case where the input file does not exist
		// Instead, it just reports success, but an empty Body.
		public const int ACISERROR_FILE_NOT_FOUND = unchecked((int)0xf0100018);

		// C++ Exceptions
		public const int ACISERROR_EXCEPTION_ACCESS_VIOLATION = unchecked((int)0xf0100019);
		/// <summary>
		/// The exception group runs from 0x19 to 0x2e, twenty-two codes named after the Windows
		/// structured exception kinds, one index each.
		/// </summary>
		public const int ACISERROR_EXCEPTION_DATATYPE_MISALIGNMENT = unchecked((int)0xf010001a);
		public const int ACISERROR_EXCEPTION_BREAKPOINT = unchecked((int)0xf010001b);
		public const int ACISERROR_EXCEPTION_SINGLE_STEP = unchecked((int)0xf010001c);
		public const int ACISERROR_EXCEPTION_ARRAY_BOUNDS_EXCEEDED = unchecked((int)0xf010001d);
		/// <summary>
		/// The floating-point codes span 0x1e to 0x24, seven in a row, so a range check on the
		/// index separates them from the rest.
		/// </summary>
		public const int ACISERROR_EXCEPTION_FLT_DENORMAL_OPERAND = unchecked((int)0xf010001e);
		public const int ACISERROR_EXCEPTION_FLT_DIVIDE_BY_ZERO = unchecked((int)0xf010001f);
		public const int ACISERROR_EXCEPTION_FLT_INEXACT_RESULT = unchecked((int)0xf0100020);
		public const int ACISERROR_EXCEPTION_FLT_INVALID_OPERATION = unchecked((int)0xf0100021);
		public const int ACISERROR_EXCEPTION_FLT_OVERFLOW = unchecked((int)0xf0100022);
		public const int ACISERROR_EXCEPTION_FLT_STACK_CHECK = unchecked((int)0xf0100023);
		public const int ACISERROR_EXCEPTION_FLT_UNDERFLOW = unchecked((int)0xf0100024);
		public const int ACISERROR_EXCEPTION_INT_DIVIDE_BY_ZERO = unchecked((int)0xf0100025);
		public const int ACISERROR_EXCEPTION_INT_OVERFLOW = unchecked((int)0xf0100026);
		public const int ACISERROR_EXCEPTION_PRIV_INSTRUCTION = unchecked((int)0xf0100027);
		public const int ACISERROR_EXCEPTION_IN_PAGE_ERROR = unchecked((int)0xf0100028);
		public const int ACISERROR_EXCEPTION_ILLEGAL_INSTRUCTION = unchecked((int)0xf0100029);
		public const int ACISERROR_EXCEPTION_NONCONTINUABLE_EXCEPTION = unchecked((int)0xf010002a);
		public const int ACISERROR_EXCEPTION_STACK_OVERFLOW = unchecked((int)0xf010002b);
		public const int ACISERROR_EXCEPTION_INVALID_DISPOSITION = unchecked((int)0xf010002c);
		public const int ACISERROR_EXCEPTION_GUARD_PAGE = unchecked((int)0xf010002d);
		public const int ACISERROR_EXCEPTION_INVALID_HANDLE = unchecked((int)0xf010002e);

		/// <summary>
		/// After the exception block the sequence resumes at 0x2f with modelling faults.
		/// </summary>
		public const int ACISERROR_INFINITE_BODY = unchecked((int)0xf010002f);
		public const int ACISERROR_SWEEP_HOLED_PROFILE_WITH_DRAFT = unchecked((int)0xf0100030);

		// ACIS Design Boolean operation
		public const int DESIGNBOOLEAN_TOOLBODY_MISSING = unchecked((int)0xf0100031);

		// Specific ACIS Normal Calculation Failure.
		public const int ACISERROR_UNABLE_TO_FIND_FACE_NORMALS = unchecked((int)0xf0100032);

		/// <summary>
		/// The two insert-surface codes separate an unsupported file type from invalid data in the
		/// file.
		/// </summary>
		public const int ACISERROR_UNBOUNDED_EDGE = unchecked((int)0xf0100033);
		public const int ACISERROR_SKIN_GUIDE_NOT_INTERSECT = unchecked((int)0xf0100034);
		public const int ACISERROR_INSERTSURFACE_FILETYPE_NOT_SUPPORTED = unchecked((int)0xf0100035);
		public const int ACISERROR_INSERTSURFACE_INVALID_DATA_FROM_FILE = unchecked((int)0xf0100036);

		//StitchEdgeSkin
		public const int ACISERROR_NON_CONTINUOUS_GUIDE_CURVE = unchecked((int)0xf0100037);
		/// <summary>
		/// Guide-curve faults continue at 0x38 and 0x39, after the non-continuous case.
		/// </summary>
		public const int ACISERROR_NULL_GUIDE_CURVE = unchecked((int)0xf0100038);
		public const int ACISERROR_SELF_INTERSECTING_GUIDE_CURVE = unchecked((int)0xf0100039);
		public const int ACISERROR_FACE_WITH_MULTIPLE_LOOPS = unchecked((int)0xf010003a);
		public const int ACISERROR_INSERTSURFACE_NO_FACES_IN_FILE = unchecked((int)0xf010003b);
		public const int ACISERROR_FILE_WITH_UNSUPPORTED_UNIT = unchecked((int)0xf010003c);

		//New Edge Skin Errors
		public const int ACISERROR_PROFILE_WITH_GUIDE_NOT_WIRE_BODY = unchecked((int)0xf010003d);
		/// <summary>
		/// Edge-skin and stitching faults take 0x3e to 0x43, following 0x3d above.
		/// </summary>
		public const int ACISERROR_SKIN_GUIDE_NOT_START_STOP = unchecked((int)0xf010003e);
		public const int ACISERROR_GUIDE_TOUCHES_PROFILE_MORE_THAN_ONCE = unchecked((int)0xf010003f);
		public const int ACISERROR_CANNOT_STITCH_DISJOINT_SURFACES = unchecked((int)0xf0100040);
		public const int ACISERROR_CANNOT_STITCH_OPEN_SURFACES_TO_SOLID = unchecked((int)0xf0100041);
		public const int ACISERROR_SPL_BOOLEAN_LOST_INTERSECTION_GRAPH = unchecked((int)0xf0100042);
		public const int ACISERROR_NON_BISECTING_TRIM_BODY = unchecked((int)0xf0100043);

		//Sheetmetal Errors
		public const int ACISERROR_GENERIC_WRAP_SHEET = unchecked((int)0xf0100044);
		/// <summary>
		/// The sheet-metal codes pair each wrap or project step with its thicken step, at 0x44 to
		/// 0x47. The last index in use is 0x48, just below, so the next new code would be
		/// 0xf0100049.
		/// </summary>
		public const int ACISERROR_GENERIC_THICKEN_WRAPPED_SHEET = unchecked((int)0xf0100045);
		public const int ACISERROR_GENERIC_PROJECT_SHEET = unchecked((int)0xf0100046);
		public const int ACISERROR_GENERIC_THICKEN_PROJECTED_SHEET = unchecked((int)0xf0100047);

		//In projectSheet, due to unbounded edge on the sheet, no part of the sheet would intersect the target solid/sheet.
		public const int ACISERROR_GENERIC_PROJECTED_SHEET_NO_INTERSECT = unchecked((int)0xf0100048);
	}
}
