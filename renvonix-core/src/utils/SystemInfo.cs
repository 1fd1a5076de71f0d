/*
 * Holds a serializable snapshot of the operating system name, memory, fixed disk drives and
 * process ID, plus an ordered list of identifier/value pairs added after construction. dump prints
 * everything to the console, while getExtendedInfo and ExtendedInfoIdentifiers read the pairs
 * back.
 */
using System;
using com.objectspace.jgl;

namespace com.renvonix.utils
{
	[Serializable]
	public class SystemInfo
	{
		private const long serialVersionUID = 5L;

		public readonly string operatingSystem;
		public readonly int memory;
		public readonly DiskDriveInfo[] diskDriveInfo;
		public readonly int processID;

		public SystemInfo(string operatingSystem, int memory,
						  DiskDriveInfo[] diskDriveInfo, int processID)
		{
			this.operatingSystem = operatingSystem;
			this.memory = memory;
			this.diskDriveInfo = diskDriveInfo;
			this.processID = processID;
		}

		readonly com.objectspace.jgl.Array extendedInfoPairs = new com.objectspace.jgl.Array();
		public virtual void addExtendedInfo(string identifier, Object value)
		{
			// Pairs are appended and never replaced, so a repeated identifier appears twice in
			// ExtendedInfoIdentifiers while getExtendedInfo returns the first value added.
			extendedInfoPairs.add(new Pair(identifier, value));
		}

		public virtual void dump()
		{
			Console.WriteLine("----- System Info Dump (begin) --------------------------------------------");
			Console.WriteLine("Operating System: " + operatingSystem);
			Console.WriteLine("Memory (bytes): " + memory);
			Console.WriteLine("Fixed Disk Drives: ");
			for (int i = 0; i < diskDriveInfo.Length; i++)
				Console.WriteLine("  " + diskDriveInfo[i]);
			Console.WriteLine("Process ID: " + processID);
			Console.WriteLine("Extended Info:");
			for (int i = 0; i < extendedInfoPairs.size(); i++)
			{
				Pair p = (Pair)extendedInfoPairs.at(i);
				// Arrays are printed one element per line.
				if (p.second == null || !p.second.GetType().IsArray)
					Console.WriteLine("  " + p.first + " = " + p.second);
				else
				{
					// An array value of two elements stored under "drives" prints as separate
					// drives[0] and drives[1] lines; null and non-array values print on one line.
					System.Array array = (System.Array)p.second;
					for (int n = 0; n < array.Length; n++)
						Console.WriteLine("  " + p.first + "[" + n + "] = " + array.GetValue(n));
				}
			}
			Console.WriteLine("----- System Info Dump (end) ----------------------------------------------");
		}

		public virtual Object getExtendedInfo(string identifier)
		{
			for (int i = 0; i < extendedInfoPairs.size(); i++)
			{
				Pair p = (Pair)extendedInfoPairs.at(i);
				// Linear search in insertion order; an unknown identifier yields null, which
				// cannot be told apart from a stored null value.
				if (p.first.Equals(identifier))
					return p.second;
			}
			return null;
		}

		public virtual string[] ExtendedInfoIdentifiers
		{
			get
			{
				string[] identifiers = new string[extendedInfoPairs.size()];
				for (int i = 0; i < extendedInfoPairs.size(); i++)
				{
					Pair p = (Pair)extendedInfoPairs.at(i);
					identifiers[i] = (string)p.first;
				}
				return identifiers;
			}
		}
	}
}
