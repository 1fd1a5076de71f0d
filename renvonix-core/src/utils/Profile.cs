/*
 * Stores settings as a tree of string keys, where a key containing a '\\' is a path whose segments
 * descend through nested Profile values, and a lookup that misses falls back to an optional
 * prototype Profile, which can have a prototype of its own. Writes go through setValueAndPath,
 * which creates intermediate profiles, refuses a profile value that would contain one of the
 * profiles on the write path, and marks each level it passes as modified. Reads go through the
 * recursive getValue, which also reports whether the hit came from a prototype. Before most
 * operations, removeCircularReferences walks the tree once per instance and drops any child or
 * prototype link that points back up the chain. Public mutators and readers lock the instance, and
 * because the lock is reentrant, recursive calls back into the same profile do not deadlock;
 * getModifiedKeys compares another profile against this one and lists the paths that differ.
 */
using System;
using System.Collections;

using com.objectspace.jgl;
using com.renvonix.xml;
using Array = com.objectspace.jgl.Array;

namespace com.renvonix.utils
{
	/// <summary>
	/// Summary description for Profile.
	/// </summary>
	public class Profile: Alerter, ICloneable, IXmlSerializable
	{
		#region Constants used to build string paths
		/// <summary>
		/// Separates path segments: "net\\port" names key "port" inside the profile stored under
		/// key "net".
		/// </summary>
		public const char PATH_SEPARATOR					= '\\';
		#endregion Constants used to build string paths

		#region Constants used for Profile values
		/// <summary>
		/// checkModifedKey reports an incoming value equal to this string whenever the existing
		/// value is not also this string.
		/// </summary>
		public const string UNKNOWN_VALUE					= "unknown";
		#endregion

		#region Constants used for Build Numbers
		/// <summary>
		/// Key under which BuildNumber is looked up.
		/// </summary>
		public const string BUILD_NUMBER_STRING				= "BUILD_NUMBER";
		public const int BUILD_NUMBER						= 6033;
		#endregion

		#region Constants used for User Profile Versions
		// N.B. The Executives fetches the user profile and may convert it to the most up-to-date version
		// before starting Executive Services. The conversion mechanisms for Versions 1 and 2 are in the
		// Executive. For Version 3-9, conversion occurs in Sky/Services. A version 4 profile set to a
		// Startup Directory will be accepted and converted into a version 9 profile. A version 4 profile
		// set to Full Access will also be accepted but the Startup Directory will be cleared. All conversions
		// of a 4 profile will be converted to a 9 profile.

		public const string USER_PROFILE_VERSION_STRING		= "UserProfileVersion";

		// the current version
		public const int REQUIRED_USER_PROFILE_VERSION		= 10;

		// legacy versions
		public const int USER_PROFILE_VERSION_1				= 1;  // before this binary file implementation
		public const int USER_PROFILE_VERSION_2				= 2;  // first binary file implmentation
		public const int USER_PROFILE_VERSION_3				= 3;  // for 1.4 series
		public const int USER_PROFILE_VERSION_4				= 4;  // for 1.4 series
		public const int USER_PROFILE_VERSION_5				= 5;  // for 1.5 series
		public const int USER_PROFILE_VERSION_6				= 6;  // for 1.6 series
		public const int USER_PROFILE_VERSION_7				= 7;  // for 1.7 series
		public const int USER_PROFILE_VERSION_8				= 8;  // for 2014 series
		public const int USER_PROFILE_VERSION_9				= 9;  // for 2014 series

		#endregion Constants used for User Profile Versions

		// for Serializable
		private const long serialVersionUID = 8773624403882178873L;

		/// <summary>
		/// Excluded from serialization, so a deserialized profile starts unmodified; the write
		/// paths set it and clearModified resets it.
		/// </summary>
		[NonSerialized]
		private bool isModifiedInternal;

		/// <summary>
		/// Holds this profile's own entries, each mapping a string key to a leaf value or to a
		/// nested Profile that holds the next path segment; lookups that miss here fall back to
		/// prototype.
		/// </summary>
		private LinearMap mapping = new LinearMap();

		// an optional prototype profile
		private Profile prototype;

		// a flag indicating whether we have checked for any circular references
		[NonSerialized]
		private bool havePerformedInitialCircularReferenceCheck;

		#region Values accessed by Serialization routines

		/**
		 * Get the build of the current profile and its source files.
		 * @return build as BigInteger if not found or unknown
		 */
		public virtual object BuildNumber
		{
			get
			{
				// Resolves through the prototype chain like any getValue call, so a build number
				// stored only in a prototype is still returned; the result is null if the key is
				// absent everywhere.
				return this.getValue(BUILD_NUMBER_STRING);
			}
		}
	
		public virtual bool Modified
		{
			get
			{
				lock (this)
				{
					this.removeCircularReferences();
		
					// True when this profile or any profile further down the prototype chain has a
					// write not yet cleared; nested child profiles are not consulted here, but
					// setValueAndPath flags every parent it passes through.
					return (isModifiedInternal || (prototype != null && prototype.Modified) ? true : false);
				}
			}
		}

		public virtual Profile Values
		{
			set 
			{
				lock (this) 
				{
					this.removeCircularReferences();

					// Merges rather than replaces: every entry of the given profile is written
					// into this one through setValueAndPath, keys present only here are kept, and
					// the given profile's prototype is not taken over.
					Profile p = (Profile) value;

					LinearMap inputHashMap = p.mapping;
					// When both maps compare equal, the copy is skipped, but noteChanges is still
					// called below.
					if (!mapping.Equals(inputHashMap))
					{
						ForwardIterator hi = inputHashMap.start();
						while (!hi.atEnd()) 
						{
							Pair pair = (Pair) hi.get(); 
							string key = (string) pair.first;
							object value2 = pair.second;
							if (value2 is Profile) 
							{
								// Nested profiles are cloned so the two trees never hold the same
								// child instance.
								value2 = ((Profile)value2).Clone();
							}
						
							// protect against circular references
							setValueAndPath(new NameValuePair(key, value2), new SList());
							hi.advance();
						}
					}
					this.noteChanges(null);
				}
			}
		}

		/// <summary>
		/// Lists, as paths relative to this profile, the keys of newProfile whose values are new or
		/// differ from this profile's, judging each top-level entry through checkModifedKey. Keys
		/// present only in this profile are not reported at this level. checkForNewKeys and
		/// exclusionList decide by value type whether absent keys count, while
		/// internalValueTypesToIgnore and internalKeysToIgnore skip entries outright.
		/// </summary>
		public virtual Sequence getModifiedKeys(Profile newProfile, bool checkForNewKeys, Sequence exclusionList, Sequence internalValueTypesToIgnore, Sequence internalKeysToIgnore)
		{
			Sequence modifedKeys = new Array();
			this.removeCircularReferences();

			LinearMap inputHashMap = newProfile.mapping;
			// Equal maps mean there is no difference, so the empty result is returned without
			// walking the entries.
			if (!mapping.Equals(inputHashMap))
			{
				ForwardIterator hi = inputHashMap.start();
				while (!hi.atEnd()) 
				{
					Pair pair = (Pair) hi.get(); 
					string key = (string) pair.first;
					object value2 = pair.second;
					if (value2 is Profile) 
					{
						// The nested profile is compared as a clone, which carries no prototype.
						value2 = ((Profile)value2).Clone();
					}
					this.checkModifedKey(new NameValuePair(key, value2), new SList(), modifedKeys, checkForNewKeys, exclusionList, internalValueTypesToIgnore, internalKeysToIgnore);
					hi.advance();
				}
			}
			return modifedKeys;
		}

		#endregion Values used by serialisation

		public Profile()
		{
		}
		
		/// <summary>
		/// Constructs a new, empty Profile with a prototype Profile.
		/// </summary>
		/// <param name="prototype">an optional prototype</param>
		public Profile(Profile prototype)
		{
			this.prototype = prototype;
		}

		/// <summary>
		/// Command-line dump: expects exactly one argument, the path of a file holding a serialized
		/// Profile, and prints its tree. A wrong argument count or any read or cast failure is
		/// printed rather than thrown.
		/// </summary>
		[STAThread]
		public static void Main(string[] arguments)
		{
			try
			{
				if (arguments.Length != 1)
				{
					throw new Exception("usage: Profile <profile-file-name>");
				}
				((Profile) FileHelper.readObjectFromFile(arguments[0])).debugDumpProfile();
			}
			catch (Exception exception)
			{
				Console.WriteLine(exception);
			}
		}

		/// <summary>
		/// Returns the live map itself; assigning a new map neither marks the profile modified nor
		/// re-runs the cycle walk if it has already run for this instance.
		/// </summary>
		public virtual LinearMap Mapping
		{
			get {return mapping;}
			set {mapping = value;}
		}

		/// <summary>
		/// Raw accessor used by serialization; unlike addPrototype, it replaces the prototype
		/// without a cycle check and without marking the profile modified.
		/// </summary>
		public virtual Profile Prototype
		{
			get {return prototype;}
			set {prototype = value;}
		}
		
		#region IXmlSerializable Implementation

		public virtual void onXmlSerializedClassRegistration()
		{
		}

		#endregion

		/// <summary>
		/// Add a new profile to get merged into this profile.
		/// </summary>
		/// <param name="newPrototype"></param>
		public virtual void addPrototype(Profile newPrototype) 
		{
			lock (this)
			{
				this.removeCircularReferences();

				// A null argument drops the whole prototype chain instead of adding to it, and
				// does not set the modified flag.
				if (newPrototype == null) 
				{
					prototype = null;
				}
				else 
				{
					this.addPrototypeInternal(newPrototype, new SList());
				}
			}
		}

		/// <summary>
		/// Appends newPrototype at the end of the chain. If this profile has no prototype,
		/// newPrototype is attached here after checking that neither it nor anything under it is on
		/// the stack; otherwise the call is passed to the current prototype. Example: with the
		/// chain A -&gt; B, adding C to A reaches B, which has no prototype, so B.prototype becomes
		/// C, and both A and B are marked modified.
		/// </summary>
		private void addPrototypeInternal(Profile newPrototype, SList anscestorProfileStack)
		{
			anscestorProfileStack.pushBack(this);
			if (prototype == null) 
			{
				newPrototype.checkForCircularReferencesBeforeAdding(anscestorProfileStack, null);
				prototype = newPrototype;
			}
			else 
			{
				prototype.addPrototype(newPrototype);
			}
			isModifiedInternal = true;
		}

 		/// <summary>
 		/// Clears the flag on this profile and on every profile down the prototype chain; nested
 		/// child profiles keep their own flags.
 		/// </summary>
 		public virtual void clearModified()
		{
			lock (this)
			{
				this.removeCircularReferences();

				isModifiedInternal = false;
				if (prototype != null)
				{
					prototype.clearModified();
				}
			}
		}

		/// <summary>
		/// The copy has no prototype and holds only this profile's own entries, with nested
		/// profiles cloned in turn through the Values setter.
		/// </summary>
		public virtual object Clone()
		{
			this.removeCircularReferences();

			return new Profile(){Values = this};
		}

		public virtual void debugDumpProfile()
		{
			this.debugDumpProfile(0, "key", null, null);
		}

		/// <summary>
		/// When targetNames is given, a non-profile value is printed only if its key contains one
		/// of the names as a substring; nested profiles and prototypes are always descended.
		/// </summary>
		public virtual void debugDumpProfile(Array targetNames)
		{
			Console.WriteLine(" ***** Profile.debugDumpProfile() ***** ");
			if (targetNames != null) 
			{
				Console.WriteLine("   Searching for keys:");
				IEnumerator targetNamesEnumerator = targetNames.elements(); 
				while (targetNamesEnumerator.MoveNext())
				{
					string key = (string) targetNamesEnumerator.Current;
					Console.WriteLine("      [" + key + "]");
				}
			}
			this.debugDumpProfile(0, "key", null, targetNames);
		}
		
		/// <summary>
		/// Prints one profile and recurses one depth level into each nested profile and into the
		/// prototype. keyString is the label printed before each key ("key" or "proto-key"), and
		/// pathString is the backslash path so far.
		/// </summary>
		private void debugDumpProfile(int currentDepth, string keyString, string pathString, Array targetNames)
		{
		  System.Text.StringBuilder x = new System.Text.StringBuilder();
			// The indent is three characters per depth level with a dot on every third, so depth 2
			// gives ".  .  ".
			for (int i = 0; i < currentDepth * 3; i++) 
			{
				if ((i % 3) == 0)  // output a '.' every 3 steps
				{
					x.Append('.');
				}
				else
				{
					x.Append(' ');
				}
			}
			string headString = x.ToString();
			// The top level has no path and prints a single space, so nested paths read "
			// \\child".
			string pathPrintString = (pathString == null ? " " : (string) pathString.Clone());
			Console.WriteLine(headString + "=== START === " + pathPrintString + " (" + ApplicationContext.getShortClassNameAndHash(this) +")");

			Sequence keySet = mapping.Keys;
			if (keySet != null)
			{
				ForwardIterator hi = keySet.start();
				while (!hi.atEnd()) 
				{ 
					object key = hi.get();
					string keyString2 = (string) key;
					object valueObject = mapping.get(key);
					if (valueObject is Profile) 
					{
						Profile profile = (Profile) valueObject;
						Console.WriteLine(headString + keyString + " = " + key + ", Profile ...");
						string newPathString = pathPrintString + "\\" + keyString2;
						profile.debugDumpProfile(currentDepth + 1, keyString, newPathString, targetNames);
					}
					else if (targetNames != null)
					{
						bool matchFound = false;
						IEnumerator targetNamesEnumerator = targetNames.elements();
						while (targetNamesEnumerator.MoveNext())
						{
							string targetName = (string) targetNamesEnumerator.Current;
							if (keyString2.IndexOf(targetName) >= 0)
							{
								matchFound = true;
								break;
							}
						}
						if (matchFound)
						{
							Console.WriteLine(headString + keyString + " = " + key + ", value = (" + ApplicationContext.getShortClassNameAndHash(valueObject) + ")");
							Console.WriteLine(headString + keyString + " = " + key + ", value = " + valueObject);
						}
					}
					else if (valueObject is int || valueObject is double || valueObject is bool) 
					{
						Console.WriteLine(headString + keyString + " = " + key + ", value = (" + valueObject + ", " + ApplicationContext.getShortClassNameAndHash(valueObject) + ")");
					}
					else if (valueObject is string)
					{
						string srep = (string) valueObject;
						if (srep.Length > 40)
						{
							srep = ApplicationContext.padString(srep, 45);
						}
						Console.WriteLine(headString + keyString + " = " + key + ", value = (\"" + srep + "\", " + ApplicationContext.getShortClassNameAndHash(valueObject) + ")");
					}
					else 
					{
						Console.WriteLine(headString + keyString + " = " + key + ", value = (" + ApplicationContext.getShortClassNameAndHash(valueObject) + ")");
					}
					hi.advance();
				}
			}
			if (prototype != null)
			{
				Console.WriteLine(headString + ".prototype ...");
				// The prototype's section gets PROTOTYPE as an extra path segment.
				prototype.debugDumpProfile(currentDepth + 1, "proto-key", pathPrintString + "\\PROTOTYPE", targetNames);
			}
			else
			{
				Console.WriteLine(headString + "prototype = null");
			}
			Console.WriteLine(headString + "==== END ==== " + pathPrintString + " (" + ApplicationContext.getShortClassNameAndHash(this) + ")");
		}
		
		public virtual IEnumerator getKeys() 
		{
			return this.getKeys(null);
		}
		
		/// <summary>
		/// Collects this profile's keys (or, when value is given, only the keys mapped to that
		/// value), then appends the prototype's keys found the same way. A key defined both here
		/// and in a prototype is therefore listed once per level. Only top-level keys are returned,
		/// never paths into nested profiles.
		/// </summary>
		public virtual IEnumerator getKeys(object value) 
		{
			lock (this) 
			{
				this.removeCircularReferences();
			
				SList keyList = new SList();
		      
				// pull good keys from this profile
				Sequence keySet = (value == null ? mapping.Keys : mapping.keys(value));
				if (keySet != null) 
				{
					ForwardIterator hi = keySet.start();
					while (!hi.atEnd()) 
					{
						keyList.add(hi.get());
						hi.advance();
					}
				}

				if (prototype != null)
				{
					// pull keys from the prototype
					IEnumerator enumKeys = (value == null ? prototype.getKeys() : prototype.getKeys(value)); 
					while (enumKeys.MoveNext())
					{
						keyList.add(enumKeys.Current);
					}
				}
				return keyList.elements();
			}
		}
		
		/// <summary>
		/// Return the User Profile version number from the registry.
		/// </summary>
		/// <returns></returns>
		public int? getUserProfileVersion()
		{
			int? userProfileVersion = null;
			// The stored value may be of any type whose ToString parses as an int; a non-numeric
			// value throws FormatException, and a key missing here and in every prototype yields
			// null.
			object verObj = this.getValue(USER_PROFILE_VERSION_STRING);
			if (verObj != null)
			{
				userProfileVersion = (int?) Int32.Parse(verObj.ToString());
			}

			return userProfileVersion;
		}

		/// <summary>
		/// Make this profile look exactly like its prototype.  An empty Profile is created if there's no prototype.
		/// </summary>
		public virtual void resetProfile() 
		{
			lock (this)
			{
				if (prototype != null)
				{
					mapping.clear();
				}
				isModifiedInternal = true;
			}
		}

		/// <summary>
		/// Remove any prototype that may be in effect.  The no-longer-present prototype is returned, just in case you want a reference to it.
		/// </summary>
		/// <returns></returns>
		public virtual Profile removePrototype() 
		{
			lock (this)
			{
				Profile tempPrototype = prototype;
				prototype = null;
				// Marked modified even when there was no prototype to remove.
				isModifiedInternal = true;
				return tempPrototype;
			}
		}

		/// <summary>
		/// Remove any key and value that may have been set.  If there's a profile to inherit from, the next getValue(key) call will return the inherited default.  If there is no profile to inherit from, the next getValue(key) call will return null.
		/// </summary>
		/// <param name="key"></param>
		public virtual void resetEntry(string key) 
		{
			lock (this)
			{
				resetEntry(key, true);
			}
		}

		/// <summary>
		/// With requirePrototype true, the key is removed only when a prototype exists to supply a
		/// default; either way the profile is marked modified and noteChanges is called. The key is
		/// matched as given in this map, so a path containing separators is not followed into
		/// nested profiles.
		/// </summary>
		public void resetEntry(string key, bool requirePrototype) 
		{
			lock (this)
			{
				if (!requirePrototype || prototype != null)
				{
					mapping.remove(key);
				}
				isModifiedInternal = true;
				this.noteChanges(null);
			}
		}

		public virtual void setValue(string key, object value) 
		{
			this.setValue(key, value, 0);
		}

		/// <summary>
		/// The key may be a path, and any missing intermediate profiles are created;
		/// modifiedProperties travels with the value in a ProfileNameValuePair.
		/// </summary>
		public virtual void setValue(string key, object value, int modifiedProperties) 
		{
			lock (this)
			{
				this.removeCircularReferences();
 
				this.setValueAndPath(new ProfileNameValuePair(key, value, modifiedProperties), new SList());
			}
		}

		/// <summary>
		/// The typed overloads box the value and store it the same way, in a plain NameValuePair.
		/// </summary>
		public virtual void setValue(string key, bool value) 
		{
			lock (this)
			{
				this.removeCircularReferences();
 
				this.setValueAndPath(new NameValuePair(key, value), new SList());
			}
		}

		public virtual void setValue(string key, double value) 
		{
			lock (this)
			{
				this.removeCircularReferences();
 
				this.setValueAndPath(new NameValuePair(key, value), new SList());
			}
		}

		public virtual void setValue(string key, int value) 
		{
			lock (this)
			{
				this.removeCircularReferences();
 
				this.setValueAndPath(new NameValuePair(key, value), new SList());
			}
		}

		public virtual void setValue(string key, short value) 
		{
			lock (this)
			{
				this.removeCircularReferences();
 
				this.setValueAndPath(new NameValuePair(key, value), new SList());
			}
		}

		public Profile convertV1UserProfileToV2()
		{
			UserProfileConverter converter = new UserProfileConverter();
			Profile v2Profile;
			// Returns null when the converter reports failure; otherwise the converted profile is
			// stamped with version 2.
			if (converter.convertUserProfile(this, out v2Profile))
			{
				v2Profile.setValue(Profile.USER_PROFILE_VERSION_STRING, Profile.USER_PROFILE_VERSION_2);
				return v2Profile;
			}
			else
			{
				return null;
			}
		}

		public Profile convertV2UserProfileToCurrent()
		{
			UserProfileConverterV2 converter = new UserProfileConverterV2(this);
			Profile profile = converter.convertUserProfile();
			// Overwrites any version the converter stored with REQUIRED_USER_PROFILE_VERSION.
			profile.setValue(Profile.USER_PROFILE_VERSION_STRING, Profile.REQUIRED_USER_PROFILE_VERSION);
			return profile;
		}

		public virtual object getValue(string path) 
		{
			lock (this)
			{
				bool[] fromPrototype = new bool[1];
				object value = this.getValue(path, fromPrototype);
				// A profile inherited from a prototype is returned as a clone, so caller changes
				// do not reach the prototype; a profile found in this tree itself is returned as
				// the live object.
				if (value != null && fromPrototype[0] && value is Profile) 
				{
					return ((Profile)value).Clone();
				}
				else 
				{
					return value;
				}
			}
		}

		public enum ProfileItemLocation {FromProfileProper, FromProfilePrototype, NotFound};
		
		public Profile.ProfileItemLocation valueLocation(string path) 
		{
			lock (this)
			{
				bool[] fromPrototype = new bool[1];
				object value = this.getValue(path, fromPrototype);
				// A stored null is reported as NotFound, the same as an absent key.
				if (value == null)
				{
					return ProfileItemLocation.NotFound;
				} 
				if (fromPrototype[0]) 
				{
					return ProfileItemLocation.FromProfilePrototype;
				}
				else 
				{
					return ProfileItemLocation.FromProfileProper;
				}
			}
		}

		/// <summary>
		/// Recursive implementation of getValue
		/// Note that arguments are final in the recursive implementation
		/// </summary>
		/// <param name="path"></param>
		/// <param name="fromPrototype"></param>
		/// <returns></returns>
		private object getValue(string path, bool[] fromPrototype)
		{
			lock (this)
			{
				this.removeCircularReferences();

				// fromPrototype is a one-element array shared by the whole recursion as an out
				// flag; once any level sets it, it stays set, including when the hit came from a
				// nested child's own prototype.
				object value = null;
				// must use firstIndexOf(char) here because this is Pocket PC compatible code
				int pathIndex = path.IndexOf(PATH_SEPARATOR);
				if (pathIndex == -1) 
				{
					value = mapping.get(path);
				} 
				else 
				{
					string key = path.Substring(0, pathIndex);
					string remainingPath = path.Substring(pathIndex + 1);
					Profile internalProfile = (Profile) mapping.get(key);
					if (internalProfile != null) 
					{
						value = internalProfile.getValue(remainingPath, fromPrototype);
					}
					if (value == null && prototype != null) 
					{
						value = prototype.getValue(remainingPath, fromPrototype);
						if (value != null) 
						{
							fromPrototype[0] = true;
						}
					} 
				}

				if (value == null && prototype != null) 
				{
					value = prototype.getValue(path, fromPrototype);
					if (value != null)
					{
						fromPrototype[0] = true;
					}
				}
				return value;
			}
		}
		
		public object getValueFromPrototype(string path) 
		{
			lock (this)
			{
				// Values this profile holds itself are ignored; only what is reached after
				// stepping into a prototype is returned, and a profile result is cloned.
				object value = this.getValueFromPrototypeInternal(path, false);
				if (value != null && value is Profile) 
				{
					return ((Profile)value).Clone();
				}
				else 
				{
					return value;
				}
			}
		}

		/// <summary>
		/// Recursive implementation of getValueFromPrototype
		/// Note that arguments are final in the recursive implementation
		/// </summary>
		/// <param name="path"></param>
		/// <param name="isPrototype"></param>
		/// <returns></returns>
		private object getValueFromPrototypeInternal(string path, bool isPrototype)
		{
			lock (this)
			{
				this.removeCircularReferences();
			
				object value = null;
				int pathIndex = path.IndexOf(PATH_SEPARATOR);
				if (pathIndex == -1) 
				{
					// isPrototype starts false and becomes true once the search enters a
					// prototype, and nested children inherit it, so a leaf is read only at or
					// below a prototype. Example: for key "a" held both here and in the prototype,
					// this level skips its own value and the prototype's lookup returns its own.
					if (isPrototype) 
					{
						value = mapping.get(path);
					}
				} 
				else 
				{
					string key = path.Substring(0, pathIndex);
					string remainingPath = path.Substring(pathIndex + 1);
					Profile internalProfile = (Profile) mapping.get(key);
					if (internalProfile != null) 
					{
						value = internalProfile.getValueFromPrototypeInternal(remainingPath, isPrototype);
					}
					if (value == null && prototype != null) 
					{
						value = prototype.getValueFromPrototypeInternal(remainingPath, true);
					}
				}

				if (value == null && prototype != null) 
				{
					value = prototype.getValueFromPrototypeInternal(path, true);
				}
				return value;
			}
		}
		
		/// <summary>
		/// Returns the complete Profile and any prototype Profiles in a flattened Sequence.
		/// </summary>
		virtual public Sequence FlattenedProfile
		{
			get 
			{
				lock (this)
				{
					this.removeCircularReferences();
					Sequence flat = new Array();
					// The result holds only leaves, each as a NameValuePair with its full
					// backslash path; nested profiles are expanded rather than listed.
					this.flatten(flat, null, this);
					return flat;
				}
			}
		}
		
		/// <summary>
		/// Keys and values come from getKeys and getValue, so prototype entries are included, and a
		/// nested profile inherited from a prototype is walked as a clone. Example: a child "net"
		/// holding "port" yields the pair "net\\port".
		/// </summary>
		private void flatten(Container flat, string superPath, Profile profile) 
		{
			IEnumerator settingEnum = profile.getKeys();
			while (settingEnum.MoveNext())
			{
				// make sure to quality the path we echo with the superPath
				string key = (string) settingEnum.Current;
				object value = profile.getValue(key);
				if (value is Profile) 
				{
					flatten(flat, superPath != null ? superPath + PATH_SEPARATOR + key : key, (Profile) value);  
				}
				else 
				{
					flat.add(new NameValuePair(superPath != null ? superPath + PATH_SEPARATOR + key : key, value));
				}
			}
		}

		private void removeCircularReferences()
		{
			// The full walk runs only the first time; removeAnyCircularReferences sets the flag on
			// every profile it visits, so later calls on any of those profiles return at once.
			if (!havePerformedInitialCircularReferenceCheck)
			{
				this.removeAnyCircularReferences(new SList());
			}
		}
		
		/// <summary>
		/// Depth-first walk that carries the chain of profiles from the top down to here. A child
		/// profile already on that chain is removed from this map, and a prototype already on it is
		/// dropped, which ends the walk at this level. The popBack in finally keeps the chain in
		/// step with the recursion, and the flag is set on every exit path.
		/// </summary>
		private void removeAnyCircularReferences(SList anscestorProfileStack)
		{
			anscestorProfileStack.pushBack(this);

			try
			{
				// check for any circular references in the current level of profile
				Sequence keySet = mapping.Keys;
				if (keySet != null)
				{
					ForwardIterator hi = keySet.start();
					while (!hi.atEnd()) 
					{ 
						object key = hi.get();
						object valueObject = mapping.get(key);
						if (valueObject is Profile) 
						{
							Profile profile = (Profile) valueObject;
							if (anscestorProfileStack.contains(profile))
							{
								mapping.remove(key);
								ApplicationContext.advise("Profile.removeAnyCircularReferences: profile circular reference detected and removed");
							}
							else
							{
								profile.removeAnyCircularReferences(anscestorProfileStack);
							}
						}
						hi.advance();
					}
				}

				// now check on any lower level prototype profiles for the current level
				// note that the at the top level this process keeps on cascading down
				// the prototype chain to check if there are any recursive references
				// there
				if (prototype != null)
				{
					if (anscestorProfileStack.contains(prototype))
					{
						prototype = null;
						ApplicationContext.advise("Profile.removeAnyCircularReferences: prototype circular reference detected and removed");
						return;
					}
					prototype.removeAnyCircularReferences(anscestorProfileStack);
				}
			}
			finally
			{
				anscestorProfileStack.popBack();
				havePerformedInitialCircularReferenceCheck = true;
			}
		}

		/// <summary>
		/// Called before a profile is attached: throws CircularReferenceException if this profile,
		/// any nested profile under it, or any profile on its prototype chain is already on
		/// ancestorProfileStack. thisKey only names the link in the message. Example: storing A
		/// under key "x" of its own child B starts with the stack [B]; A is pushed, its child B is
		/// reached and found on the stack, so the call throws.
		/// </summary>
		private void checkForCircularReferencesBeforeAdding(SList ancestorProfileStack, object thisKey)
		{
			if (ancestorProfileStack.contains(this))
			{
				this.throwCircularReferenceException(ancestorProfileStack, thisKey);
			}
			ancestorProfileStack.pushBack(this);
			try
			{
				Sequence keySet = mapping.Keys;
				if (keySet != null)
				{
					ForwardIterator hi = keySet.start();
					while (!hi.atEnd()) 
					{ 
						object key = hi.get();
						object valueObject = mapping.get(key);
						if (valueObject is Profile) 
						{
							Profile profile = (Profile) valueObject;
							profile.checkForCircularReferencesBeforeAdding(ancestorProfileStack, key);
						}
						hi.advance();
					}
				}
				if (prototype != null)
				{
					prototype.checkForCircularReferencesBeforeAdding(ancestorProfileStack, null);
				}
			}
			finally
			{
				ancestorProfileStack.popBack();
			}
		}

		private void throwCircularReferenceException(SList ancestorProfileStack, object thisKey)
		{
			// The message lists the stack top first, with each profile's hash code joined by the
			// key under which the previous profile holds it, then the rejected key and this
			// profile's hash. For a stack [P, Q] where P holds Q under "k", and a rejected key
			// "x", it reads "(Top Level)(hP)->k(hQ)->x(hThis)"; prototype links have no key, so
			// their hashes run together.
			System.Text.StringBuilder strbuf = new System.Text.StringBuilder();
			strbuf.Append("Attempt to create a circular profile reference detected: ");
			
			Profile previousProfile = null;
			ForwardIterator ancestorProfileStackIterator = ancestorProfileStack.begin();
			while (!ancestorProfileStackIterator.atEnd())
			{
				Profile currentProfile = (Profile) ancestorProfileStackIterator.get();
				if (previousProfile == null)
				{
					strbuf.Append("(Top Level)");
				}
				else
				{
					IEnumerator previousKeyValuePairs = previousProfile.getKeys(currentProfile);
					if (previousKeyValuePairs.MoveNext()) 
					{
						strbuf.Append("->");
						strbuf.Append(previousKeyValuePairs.Current);
					} 
				}
				if (currentProfile != null) 
				{
					strbuf.Append('(');
					strbuf.Append(currentProfile.GetHashCode());
					strbuf.Append(')');
				}
				previousProfile = currentProfile;
				ancestorProfileStackIterator.advance();
			}
			strbuf.Append("->");
			strbuf.Append(thisKey);
			strbuf.Append('(');
			strbuf.Append(this.GetHashCode());
			strbuf.Append(')');

			throw new CircularReferenceException(strbuf.ToString(), false);
		}

		/// <summary>
		/// Recursive writer behind every setValue. A plain key is stored here after a cycle check
		/// on profile values, and put replaces any existing value, including a nested profile. A
		/// path descends into the child named by the first segment, creating an empty child if none
		/// exists.
		/// </summary>
		private void setValueAndPath(NameValuePair pair, SList anscestorProfileStack)
		{
			anscestorProfileStack.pushBack(this);
			string nameString = pair.Name;
			int firstSeparator = nameString.IndexOf(PATH_SEPARATOR);
			if (firstSeparator == -1) 
			{
				object pairValue = pair.Value;
				if (pairValue is Profile)
				{
					((Profile) pairValue).checkForCircularReferencesBeforeAdding(anscestorProfileStack, nameString);
				}
				mapping.put(nameString, pairValue);
			} 
			else 
			{
				string key = nameString.Substring(0, firstSeparator);
				string remainingPath = nameString.Substring(firstSeparator + 1);
				Profile internalProfile = null;
				
				bool createdInternalProfile = false;
				try
				{
					internalProfile = (Profile) mapping.get(key);
					if (internalProfile == null) 
					{
						internalProfile = new Profile();
						mapping.put(key, internalProfile);
						createdInternalProfile = true;
					}
					internalProfile.setValueAndPath(new NameValuePair(remainingPath, pair.Value), anscestorProfileStack);
				}
				catch (SystemException exception)
				{
					// An InvalidCastException comes from a segment holding a non-profile value,
					// here or deeper, and is reported through ErrorHandling at each level it
					// passes on its way out.
					if (exception is InvalidCastException)
					{
						ErrorHandling.errorFound("Profile.setValueAndPath: " + key + " is not a Profile");
					}
					// remove the internal profile we've created to contain the object we failed to create
					if (createdInternalProfile)
					{
						mapping.remove(key);
					}
					throw exception;
				}
			} 
			// Runs at every level of the path as the recursion returns, deepest first, so each
			// parent is marked modified and passes noteChanges the pair as seen at its level; it
			// is skipped when the write throws.
			isModifiedInternal = true;
			this.noteChanges(pair);
		} 

		private void checkModifedKey(NameValuePair pair, SList anscestorProfileStack, Sequence modifedKeys, bool checkForNewKeys, Sequence exclusionList, Sequence internalValueTypesToIgnore, Sequence internalKeysToIgnore)
		{
			anscestorProfileStack.pushBack(this);
			string nameString = pair.Name;
			// Ignored keys are skipped before anything else, so they are never compared or
			// reported.
			if (internalKeysToIgnore.contains(nameString))
			{
				return;
			}
			
			int firstSeparator = nameString.IndexOf(PATH_SEPARATOR);
			// Only plain keys are compared; a key containing a separator is just logged in the
			// else branch at the end.
			if (firstSeparator == -1) 
			{
				object pairValue = pair.Value;
				if (pairValue is Profile)
				{
					((Profile) pairValue).checkForCircularReferencesBeforeAdding(anscestorProfileStack, nameString);
				}
				// Any exception in this block is logged and leaves the key unreported. Examples
				// are a failed string cast when the new value is a string but the existing one is
				// not, or a null new value reaching GetType.
				try
				{
					// check the exclusion list - however note that if the existing value is not contained 
					// in the exclusion list, it will be an empty list
					if (internalValueTypesToIgnore.contains(pairValue.GetType()))
					{
						// ignore empty lists
						return;
					}
					
					// get the existing object	
					object pairValueExisting = mapping.get(nameString); 
					
					// When the key exists here, strings are compared culture-invariantly, profiles
					// recursively, and other values with Equals. A new profile set against an
					// existing non-profile value reports nothing.
					if (pairValueExisting != null) 
					{
						// if they are both equal then no mods
						if (pairValue is string) 
						{
							if ((((string)pairValue) == Profile.UNKNOWN_VALUE && pairValueExisting.ToString() != Profile.UNKNOWN_VALUE) || 
								(!((string)pairValueExisting).Equals((string)pairValue, StringComparison.InvariantCulture)))
							{
								modifedKeys.pushBack(nameString);
							}
						
						}
						else if (pairValue is Profile) 
						{
							if (pairValueExisting is Profile)
							{
								Profile existingProfiles = ((Profile) pairValueExisting);
								Profile userProfiles = ((Profile) pairValue);
								bool modifiedKeyPresent = false;
								Sequence nestedModifiedKeys = new Array();
								// The nested comparison passes an empty list as exclusionList with
								// checkForNewKeys true, so every key that is new in the nested
								// profile counts, whatever its type. Example: comparing an
								// existing net {a=1, b=2} with a new net {a=3, c=4} yields net\\a
								// and net\\c from here, net\\b from the loop below, and finally
								// net itself.
								Sequence modifedStrings = existingProfiles.getModifiedKeys(userProfiles, true, nestedModifiedKeys, internalValueTypesToIgnore, internalKeysToIgnore);
								int count = modifedStrings.size();
								
								if (count > 0) 
								{
									modifiedKeyPresent = true;
									for (int i = 0; i < count; i++) 
									{
										string modifiedKey = nameString  + Profile.PATH_SEPARATOR + (string) modifedStrings.at(i); 
										modifedKeys.pushBack(modifiedKey);
									}
								}
							
								// Keys of the existing nested profile that getValue on the new one
								// cannot find are reported as changes too.
								IEnumerator existingKeys = existingProfiles.getKeys();
								while (existingKeys.MoveNext())
								{
									string existingKeysMoved = (string) existingKeys.Current;
									if (userProfiles.getValue(existingKeysMoved) == null)
									{
										modifiedKeyPresent = true;
										string modifiedKey = nameString + Profile.PATH_SEPARATOR + existingKeysMoved;
										modifedKeys.pushBack(modifiedKey);
									}
								}
								
								if (modifiedKeyPresent)
								{
									modifedKeys.pushBack(nameString);
								}
							}
						}
						else if (!pairValueExisting.Equals(pairValue))
						{
							modifedKeys.pushBack(nameString);
						}
					}
					else 
					{
						// For a key absent here, checkForNewKeys true reports it unless its value
						// type is in exclusionList, while false reports it only if its type is in
						// exclusionList; the list thus acts as a deny list or an allow list.
						bool insertKey = false;
						if (checkForNewKeys)
						{
							if (!exclusionList.contains(pairValue.GetType())) 
							{ 
								insertKey = true;
							}
						}
						else 
						{
							if (exclusionList.contains(pairValue.GetType())) 
							{ 
								insertKey = true;
							}
						}
						
						if (insertKey)
						{
							if (pairValue is Profile) 
							{
								// A new but empty profile is not reported.
								if (((Profile)pairValue).mapping.size() > 0)
								{
									modifedKeys.pushBack(nameString);
								}
							}
							else
							{
								modifedKeys.pushBack(nameString);
							}
						}
					}
				}
				catch(Exception e)
				{
					Console.WriteLine("Exception in Profile.checkModifiedKey() - " + e.Message); 
					ApplicationContext.log("Exception in Profile.checkModifiedKey() - " + e.Message); 
				}
			} 
			else 
			{
				string logMessage = "Sub Profile keys found. Extend support for detecting changes in the sub profile.";
				ApplicationContext.log("Profile.checkModifiedKey() method - " + logMessage); 
			} 
		} 
	}
}
