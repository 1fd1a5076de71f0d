/*
 * Represents one stored Windows credential read from native memory. It is filled from one of two
 * sources: a raw pointer to the native structure, read at fixed byte offsets, or a _CREDENTIAL
 * already marshaled by CredentialManager.getCredentials. Both paths split the flags word into
 * promptNow and userNameTarget using CredentialManager's masks. CredentialManager.removeCredential
 * later needs only TargetName and Type. ToString gives the multi-line text that the listing
 * command prints.
 */
using com.renvonix.utils.windows;
using System;
using System.Runtime.InteropServices;
namespace com.renvonix.os
	{
	public class Credential
		{
		private bool promptNow;
		private bool userNameTarget;
		private string targetName;
		private string comment;
		private DateTime dateLastWritten;
		private int persistence;
		private CredentialAttribute[] attributes;
		private string targetAlias;
		private string userName;
		private int type;
		public virtual string TargetName
			{
			get
				{
				return targetName;
				}
			}
		public virtual int Type
			{
			get
				{
				return type;
				}
			}
		public virtual string Comment
			{
			get
				{
				return comment;
				}
			set
				{
				comment = value;
				}
			}
		public virtual DateTime DateLastWritten
			{
			get
				{
				return dateLastWritten;
				}
			}
		public virtual int Persistence
			{
			get
				{
				return persistence;
				}
			}
		public virtual CredentialAttribute[] Attributes
			{
			get
				{
				return attributes;
				}
			}
		public virtual string UserName
			{
			get
				{
				return userName;
				}
			set
				{
				userName = value;
				}
			}
		/// <summary>
		/// Reads ints and pointers in 4-byte steps: flags at 0, type at 4, the target name and
		/// comment pointers at 8 and 12, the 8-byte write time at 16, and the blob size at 24.
		/// </summary>
		public Credential(int handle)
			{
			int flags = Marshal.ReadInt32((IntPtr)handle, 0);
			Console.Out.WriteLine("flags = " + flags);
			// Tests the bits against masks 4 and 2. Any other flag bits are ignored.
			userNameTarget = (flags & CredentialManager.CRED_FLAGS_USERNAME_TARGET) != 0;
			promptNow = (flags & CredentialManager.CRED_FLAGS_PROMPT_NOW) != 0;
			// The type value read here is printed and stored in the type field.
			int credentialType = Marshal.ReadInt32((IntPtr)handle, 4);
			Console.Out.WriteLine("type = " + credentialType);
			type = credentialType;
			int ptr = Marshal.ReadInt32((IntPtr)handle, 8);
			targetName = Marshal.PtrToStringAuto((IntPtr)ptr);
			ptr = Marshal.ReadInt32((IntPtr)handle, 12);
			comment = Marshal.PtrToStringAuto((IntPtr)ptr);
			long lastWrittenFileTime = Marshal.ReadInt64((IntPtr)handle, 16);
			// The 64-bit value is a Win32 file time and is converted to a UTC DateTime.
			dateLastWritten = DateTime.FromFileTimeUtc(lastWrittenFileTime);
			int credBlobSize = Marshal.ReadInt32((IntPtr)handle, 24);
			Console.Out.WriteLine("credBlobSize = " + credBlobSize);
			// The offsets below are relative to 28: the attribute count sits at 32, the target
			// alias pointer at 44 and the user name pointer at 48.
			int credBlobOffset = 28;
			Marshal.ReadInt32((IntPtr)handle, credBlobOffset);
			int attributeCount = Marshal.ReadInt32((IntPtr)handle, credBlobOffset + 4);
			Console.Out.WriteLine("attributeCount = " + attributeCount);
			int targetAliasOffset = credBlobOffset + 16;
			ptr = Marshal.ReadInt32((IntPtr)handle, targetAliasOffset);
			targetAlias = Marshal.PtrToStringAuto((IntPtr)ptr);
			ptr = Marshal.ReadInt32((IntPtr)handle, targetAliasOffset + 4);
			userName = Marshal.PtrToStringAuto((IntPtr)ptr);
			}
		public Credential(_CREDENTIAL credential)
			{
			targetName = credential.TargetName;
			type = credential.Type;
			targetAlias = credential.TargetAlias;
			persistence = credential.Persist;
			comment = credential.Comment;
			SYSTEMTIME systemTime = default(SYSTEMTIME);
			// FileTimeToSystemTime splits the file time into calendar fields without a time-zone
			// shift. The resulting DateTime therefore holds UTC clock values but has Kind
			// Unspecified, whereas the pointer constructor produces a UTC DateTime.
			Kernel32.FileTimeToSystemTime(ref credential.LastWritten, ref systemTime);
			DateTime dateTime = new DateTime((int)systemTime.Year, (int)systemTime.Month, (int)systemTime.Day, (int)systemTime.Hour, (int)systemTime.Minute, (int)systemTime.Second, (int)systemTime.Milliseconds);
			dateLastWritten = dateTime;
			userNameTarget = (credential.Flags & CredentialManager.CRED_FLAGS_USERNAME_TARGET) != 0;
			promptNow = (credential.Flags & CredentialManager.CRED_FLAGS_PROMPT_NOW) != 0;
			userName = credential.UserName;
			}
		public virtual string getTargetAlias()
			{
			return targetAlias;
			}
		public virtual void setTargetAlias()
			{
			targetAlias = targetAlias;
			}
		/// <summary>
		/// Puts each field on its own line, with labels padded to one column. Dates use the "r"
		/// (RFC 1123) pattern.
		/// </summary>
		public override string ToString()
			{
			return "Target Name:     " + targetName + "\r\nUserName:        " + userName + "\r\nType:            " + type + "\r\nComment:         " + comment + "\r\nDateLastWritten: " + dateLastWritten.ToString("r") + "\r\nTargetAlias:     " + targetAlias + "\r\nPromptNow:       " + promptNow + "\r\nUserNameTarget:  " + userNameTarget;
			}
		}
	}
