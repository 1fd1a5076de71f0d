/*
 * Copies a Profile into a new one, converting each value whose runtime type has a connector
 * registered with a Router. Boxed numbers and booleans are reparsed from their string form,
 * Java-style Hashtables are copied into a .NET Hashtable through reflection, nested Profiles are
 * converted recursively, and jgl Arrays are converted element by element. Connectors return
 * nothing: each writes into the shared convertedValueObject field, which ProfileConverterRouter
 * clears before every dispatch and the caller reads right after. Nested connectors dispatch again
 * through the same router, so that read must come before the next dispatch, and two conversions
 * running on one instance at once would share the field.
 */
using System;
using System.Collections;
using System.Globalization;
using com.renvonix.utils;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	public class UserProfileConverter
	{
		private ProfileConverterRouter versionRouter;

		/// <summary>
		/// False when building the router threw; convertUserProfile then returns false with
		/// destProfile null.
		/// </summary>
		private bool versionRouterInitialized;

		private Object convertedValueObject;

		public UserProfileConverter()
		{
			versionRouterInitialized = initializeVersionRouter();
		}

		/// <summary>
		/// Returns false without converting anything when the router could not be built; otherwise
		/// returns the result of convertProfile.
		/// </summary>
		public bool convertUserProfile(Profile sourceProfile, out Profile destProfile)
		{
			destProfile = null;

			if (!versionRouterInitialized) {
				return false;
			}

			return convertProfile(sourceProfile, out destProfile);
		}

		/// <summary>
		/// Walks the source mapping once, and null values are dropped. When the router's execute
		/// returns true, the connector's result is stored under the same key, or the key is left
		/// out if that result is null. When it returns false, the original object is passed to
		/// setValue unchanged. Always returns true.
		/// </summary>
		private bool convertProfile(Profile sourceProfile, out Profile destProfile)
		{
			destProfile = new Profile();

			ForwardIterator iter = sourceProfile.Mapping.start();

			while (!iter.atEnd()) {
				Pair entry = (Pair)iter.get();

				String key = (String)entry.first;
				Object obj = entry.second;

				if (obj != null) {
					if (versionRouter.execute(obj)) {
						if (convertedValueObject != null)
							destProfile.setValue(key, convertedValueObject);
					}
					else {
						destProfile.setValue(key, obj);
					}
				}

				iter.advance();
			}

			return true;
		}

		private bool initializeVersionRouter()
		{
			// Each connector is registered for the runtime type of the values it converts, named
			// by its full assembly name. An exception part-way through leaves the earlier
			// registrations in place, logs the message and makes the method return false.
			try {
				versionRouter = new ProfileConverterRouter(this);

				IRouteConnector secondHandler = new IntegerConnector(this);

				versionRouter.registerConnector(Type.GetType("java.lang.Integer, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new DoubleConnector(this);

				versionRouter.registerConnector(Type.GetType("java.lang.Double, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new FloatConnector(this);

				versionRouter.registerConnector(Type.GetType("java.lang.Float, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new ShortConnector(this);

				versionRouter.registerConnector(Type.GetType("java.lang.Short, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new LongConnector(this);

				versionRouter.registerConnector(Type.GetType("java.lang.Long, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new ByteConnector(this);

				versionRouter.registerConnector(Type.GetType("java.lang.Byte, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new BooleanConnector(this);

				versionRouter.registerConnector(Type.GetType("java.lang.Boolean, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new HashTableConnector(this);

				versionRouter.registerConnector(Type.GetType("java.util.Hashtable, vjslib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a"), secondHandler);

				secondHandler = new ProfileConnector(this);

				versionRouter.registerConnector(Type.GetType("com.renvonix.utils.Profile"), secondHandler);

				secondHandler = new SequenceArrayConnector(this);

				versionRouter.registerConnector(Type.GetType("com.objectspace.jgl.Array, generics_NET, Version=1.0.0.0, Culture=neutral"), secondHandler);
			}
			catch (Exception e) {
				ApplicationContext.log("UserProfileConverter.initializeVersionRouter: " + e.Message);
				return false;
			}

			return true;
		}

		/// <summary>
		/// Clears the shared result before each dispatch, so a value from an earlier dispatch never
		/// survives into the next read.
		/// </summary>
		private class ProfileConverterRouter : Router
		{
			private UserProfileConverter enclosingInstance;
			public ProfileConverterRouter(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public override bool execute(Object instance)
			{
				enclosingInstance.convertedValueObject = null;

				return base.execute(instance);
			}
		}

		private class IntegerConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public IntegerConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void execute(Object instance, Object argument)
			{
				// Reparses the value's string form; int.Parse here uses the current culture,
				// unlike the floating-point connectors.
				enclosingInstance.convertedValueObject = int.Parse(instance.ToString());
			}
		}

		private class DoubleConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public DoubleConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void execute(Object instance, Object argument)
			{
				// Uses the invariant culture, so a string such as 1.5 parses the same whatever the
				// machine's decimal separator is.
				enclosingInstance.convertedValueObject = double.Parse(instance.ToString(), CultureInfo.InvariantCulture);
			}
		}

		private class FloatConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public FloatConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void execute(Object instance, Object argument)
			{
				enclosingInstance.convertedValueObject = float.Parse(instance.ToString(), CultureInfo.InvariantCulture);
			}
		}

		private class LongConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public LongConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void execute(Object instance, Object argument)
			{
				enclosingInstance.convertedValueObject = long.Parse(instance.ToString());
			}
		}

		private class ShortConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public ShortConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void execute(Object instance, Object argument)
			{
				enclosingInstance.convertedValueObject = short.Parse(instance.ToString());
			}
		}

		private class ByteConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public ByteConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void execute(Object instance, Object argument)
			{
				// Parsed as a signed byte from -128 to 127 and then reinterpreted unchecked, so
				// "-1" becomes 255 and "100" stays 100; a string such as "200" throws an
				// OverflowException out of execute.
				enclosingInstance.convertedValueObject = unchecked((byte)sbyte.Parse(instance.ToString()));
			}
		}

		private class BooleanConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public BooleanConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			public virtual void execute(Object instance, Object argument)
			{
				// bool.Parse ignores letter case, so both True and true are accepted.
				enclosingInstance.convertedValueObject = bool.Parse(instance.ToString());
			}
		}

		private class HashTableConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public HashTableConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			/// <summary>
			/// Reads the source through reflection calls to keys, hasMoreElements, nextElement and
			/// get. Each key and value is copied into a new .NET Hashtable without being routed, so
			/// nested values keep their original types.
			/// </summary>
			public virtual void execute(Object instance, Object argument)
			{
				Hashtable newTable = new Hashtable();

				Type instanceType = instance.GetType();
				System.Reflection.MethodInfo keysMethod = instanceType.GetMethod("keys");
				System.Reflection.MethodInfo getMethod = instanceType.GetMethod("get");

				Object myEnum = keysMethod.Invoke(instance, null);

				Type myEnumType = myEnum.GetType();

				System.Reflection.MethodInfo hasNextMethod = myEnumType.GetMethod("hasMoreElements");
				System.Reflection.MethodInfo nextMethod = myEnumType.GetMethod("nextElement");

				while ((bool)hasNextMethod.Invoke(myEnum, null)) {
					Object keyObject = nextMethod.Invoke(myEnum, null);
					Object valueObject = getMethod.Invoke(instance, new Object[] { keyObject });
					newTable.Add(keyObject, valueObject);
				}

				enclosingInstance.convertedValueObject = newTable;
			}
		}

		private class ProfileConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public ProfileConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			/// <summary>
			/// Recurses through convertProfile, which always succeeds. The result is stored only
			/// after the nested conversion finishes, because that conversion overwrites the shared
			/// field many times.
			/// </summary>
			public virtual void execute(Object instance, Object argument)
			{
				Profile profile = (Profile)instance;

				Profile CSProfile;
				if (enclosingInstance.convertProfile(profile, out CSProfile)) {
					enclosingInstance.convertedValueObject = CSProfile;
				}
			}
		}

		private class SequenceArrayConnector : IRouteConnector
		{
			private UserProfileConverter enclosingInstance;
			public SequenceArrayConnector(UserProfileConverter enclosingInstance)
			{
				this.enclosingInstance = enclosingInstance;
			}

			/// <summary>
			/// Routes every element separately: converted values are added, null results are
			/// dropped and unhandled elements are added unchanged. Each converted value is read
			/// straight after its dispatch, because the next element's dispatch clears it. The
			/// result is always a new jgl Array.
			/// </summary>
			public virtual void execute(Object instance, Object argument)
			{
				Sequence List = (Sequence)instance;

				Sequence newList = new com.objectspace.jgl.Array();

				ForwardIterator iter = List.start();

				while (iter.hasMoreElements()) {
					Object elementObj = iter.nextElement();
					if (enclosingInstance.versionRouter.execute(elementObj)) {
						Object convertedValue = enclosingInstance.convertedValueObject;
						if (convertedValue != null)
							newList.add(convertedValue);
					}
					else {
						newList.add(elementObj);
					}
				}

				enclosingInstance.convertedValueObject = newList;
			}
		}
	}
}
