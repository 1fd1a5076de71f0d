/*
 * Holds a repository item's cached state: name, lock holder and lock time, current version number,
 * sizes, notes flag, a property profile and its repository reference. It also holds an ordered
 * history of version and label entries. The constructors either store the name as given or parse
 * it as a full reference and split off a folder prefix. GetObjectData and the deserializing
 * constructor write and read the fields by key, and pack the profile separately through a
 * BinaryFormatter into a compressed byte array. addHistoryItem keeps the history sorted from
 * highest version ID down, and EarliestVersionID relies on that order. Equality and hashing go
 * only through the reference's Guid.
 */
namespace com.renvonix.repository{
	using BoundUser = com.renvonix.admin.BoundUser;
	using FileHelper = com.renvonix.utils.FileHelper;
	using Profile = com.renvonix.utils.Profile;
	using SList = com.objectspace.jgl.SList;
	using SListIterator = com.objectspace.jgl.SListIterator;
	using BinaryFormatter = System.Runtime.Serialization.Formatters.Binary.BinaryFormatter;
	using ISerializable = System.Runtime.Serialization.ISerializable;
	using SerializationInfo = System.Runtime.Serialization.SerializationInfo;
	using StreamingContext = System.Runtime.Serialization.StreamingContext;
	
	[System.Serializable]
	public class ItemThumbnail:Thumbnail, System.ICloneable, ISerializable
	{

        internal const long serialVersionUID = -5019462637508770153L;
        /// <summary>
        /// Keys shared by GetObjectData and the deserializing constructor; both sides must use the
        /// same string, or data written under an old key can no longer be read.
        /// </summary>
        private const string SERIALIZATION_ID_NAME = "Name";
        private const string SERIALIZATION_ID_BOUND_USER = "BoundUser";
        private const string SERIALIZATION_ID_LOCK_TIME_STAMP = "LockTimeStamp";
        private const string SERIALIZATION_ID_CURRENT_VERSION_ID = "CurrentVersionID";
        private const string SERIALIZATION_ID_HISTORY = "History";
        private const string SERIALIZATION_ID_HAS_NOTES = "HasNotes";
        private const string SERIALIZATION_ID_REPOSITORY_REFERENCE = "RepositoryReference";
        private const string SERIALIZATION_ID_TOTAL_SIZE_IN_BYTES = "TotalSizeInBytes";
        private const string SERIALIZATION_ID_TRANSFER_SIZE_IN_BYTES = "TransferSizeInBytes";
        private const string SERIALIZATION_ID_PROPERTIES = "Properties";

		private string name;
		private BoundUser lockUser = null;
		private System.Nullable<System.DateTime> lockTimestamp = null;
		protected int currentVersionID;
		private SList history = null;
		private bool hasNotesInternal;
        protected RepositoryReference repositoryReference;
		protected long totalSizeInBytes;
		protected long transferSizeInBytes;
		/// <summary>
		/// Left out of default field serialization; GetObjectData stores the profile separately as
		/// a compressed BinaryFormatter image.
		/// </summary>
		[System.NonSerialized]
		private Profile properties;
		
		
		/// <summary>
		/// Found by a linear search of the history; yields null when no VersionThumbnail carries
		/// currentVersionID, for example when only labels share that number.
		/// </summary>
		public virtual VersionThumbnail CurrentVersion
		{
			get
			{
				return getVersionForID(currentVersionID);
			}
			
		}
		public virtual int CurrentVersionID
		{
			get
			{
				return currentVersionID;
			}
			
		}
		/// <summary>
		/// History is kept in descending version order by addHistoryItem, so the back entry holds
		/// the lowest ID. Throws when no history list has been created yet.
		/// </summary>
		public virtual int EarliestVersionID
		{
			get
			{
				if (history == null)
				{
                    throw new RepositoryException("ERR_REPO_NO_HISTORY", true);
                }
				return ((VersionThumbnail) history.back()).VersionID;
			}
			
		}
		public virtual com.renvonix.utils.Guid Guid
		{
			get
			{
				return repositoryReference.Guid;
			}
			
		}
		public virtual int ItemType
		{
			get
			{
				return RepositoryReference.determineItemType(properties);
			}
			
		}
		public virtual int? SecureItemType
		{
			get
			{
				// Read from the profile entry keyed "secureObjectType" and cast to a nullable int.
				return (int?) properties.getValue("secureObjectType");
			}
			
		}
		/// <summary>
		/// Creates an empty list on first access, so callers get a live sequence they can add to
		/// rather than null.
		/// </summary>
		public virtual com.objectspace.jgl.Sequence History
		{
			get
			{
				if (history == null)
				{
					history = new SList();
				}
				return history;
			}
			
		}
		public virtual BoundUser LockUser
		{
			get
			{
				return lockUser;
			}

            set
			{
				lockUser = value;
            }
		}
		public virtual System.Nullable<System.DateTime> LockTimestamp
		{
			get
			{
				return lockTimestamp;
			}

            set
			{
				lockTimestamp = value;
            }
		}
		public virtual string Name
		{
			get
			{
				return name;
			}

            // The repository reference is renamed too, so both names stay in step; a null
            // repositoryReference makes this setter throw after name has already changed.
            set
			{
				name = value;
                repositoryReference.rename(value);
            }
        }
        public virtual string ExtendedName
		{
			get
			{
				// The extension comes from the profile, so the same name gives different extended
				// names for different item types.
				return name + ItemReferenceManipulator.getExtension(properties);
            }
		}
		public virtual Profile Profile
		{
			get
			{
				return properties;
			}

            set
			{
				properties = value;
            }
		}
		public virtual RepositoryReference RepositoryReference
		{
			get
			{
				return repositoryReference;
            }
		}
		public virtual long TotalSizeInBytes
		{
			get
			{
				return totalSizeInBytes;
            }
		}
		public virtual long TransferSizeInBytes
		{
			get
			{
				return transferSizeInBytes;
            }
		}
		/// <summary>
		/// Write-only; the flag is read through hasNotes().
		/// </summary>
		public virtual bool HasNotes
		{
			set
			{
				hasNotesInternal = value;
            }
        }

		/// <summary>
		/// With isReference set, name must be a full reference naming an item with no version part
		/// (VersionID 0); otherwise it throws. Its folder part becomes Prepath, which
		/// buildNameComponent uses when there is no parent. Without isReference, the name is kept
		/// verbatim and Prepath is untouched. History always starts null.
		/// </summary>
		public ItemThumbnail(string name, bool isReference, BoundUser lockUser, System.Nullable<System.DateTime> lockTimestamp, int currentVersionID, Profile properties, bool hasNotes, RepositoryReference repositoryReference, long totalSizeInBytes, long transferSizeInBytes)
		{
			if (isReference)
			{
				ReferenceParser itemParser = new ReferenceParser(name);
				if (itemParser.ItemName == null || itemParser.VersionID != 0)
				{
					throw new RepositoryException("ERR_REPO_NO_FOLDER_ITEM_NAME", true);
				}
				Prepath = itemParser.FolderReference;
				this.name = itemParser.ItemName;
			}
			else
			{
				this.name = name;
			}
			this.lockUser = lockUser;
			this.lockTimestamp = lockTimestamp;
			this.currentVersionID = currentVersionID;
			this.properties = properties;
			this.hasNotesInternal = hasNotes;
			this.repositoryReference = repositoryReference;
			this.totalSizeInBytes = totalSizeInBytes;
			this.transferSizeInBytes = transferSizeInBytes;
        }
        /// <summary>
        /// Treats name as a plain item name, never as a reference.
        /// </summary>
        public ItemThumbnail(string name, BoundUser lockUser, System.Nullable<System.DateTime> lockTimestamp, int currentVersionID, Profile properties, bool hasNotes, RepositoryReference repositoryReference, long totalSizeInBytes, long transferSizeInBytes) : this(name, false, lockUser, lockTimestamp, currentVersionID, properties, hasNotes, repositoryReference, totalSizeInBytes, transferSizeInBytes)
		{
		}
		
		/// <summary>
		/// Mirrors GetObjectData key by key; the profile is rebuilt last from its compressed byte
		/// image.
		/// </summary>
		protected internal ItemThumbnail(SerializationInfo serializationInfo, StreamingContext context)
		{
			this.lockUser = (BoundUser) serializationInfo.GetValue(SERIALIZATION_ID_BOUND_USER, (new BoundUser()).GetType());
			this.currentVersionID = serializationInfo.GetInt32(SERIALIZATION_ID_CURRENT_VERSION_ID);
			this.hasNotesInternal = serializationInfo.GetBoolean(SERIALIZATION_ID_HAS_NOTES);
			this.history = (SList) serializationInfo.GetValue(SERIALIZATION_ID_HISTORY, (new SList()).GetType());
			long epoch = serializationInfo.GetInt64(SERIALIZATION_ID_LOCK_TIME_STAMP);
			// A lock time is stored as ticks, with 0 meaning no lock, so a DateTime whose Ticks is
			// 0 (DateTime.MinValue) comes back as null.
			this.lockTimestamp = (epoch == 0L) ? (System.Nullable<System.DateTime>) null : new System.DateTime(epoch);
			this.name = serializationInfo.GetString(SERIALIZATION_ID_NAME);
			this.repositoryReference = (RepositoryReference) serializationInfo.GetValue(SERIALIZATION_ID_REPOSITORY_REFERENCE, System.Type.GetType("com.renvonix.repository.RepositoryReference"));
			this.totalSizeInBytes = serializationInfo.GetInt64(SERIALIZATION_ID_TOTAL_SIZE_IN_BYTES);
			this.transferSizeInBytes = serializationInfo.GetInt64(SERIALIZATION_ID_TRANSFER_SIZE_IN_BYTES);
			
			// Deserialize the properties
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream(FileHelper.byteToUbyte(((com.renvonix.utils.CompressedByteArray) serializationInfo.GetValue(SERIALIZATION_ID_PROPERTIES, System.Type.GetType("com.renvonix.utils.CompressedByteArray"))).toByteArray()));
			// The stored bytes are signed, so they are converted to unsigned before the formatter
			// reads them.
			BinaryFormatter binaryFormatter = null;
			binaryFormatter = new BinaryFormatter();
            this.properties = (Profile)binaryFormatter.Deserialize(memoryStream);
			memoryStream.Close();
		}
		
		public virtual void  GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
		{
			serializationInfo.AddValue(SERIALIZATION_ID_BOUND_USER, lockUser);
			serializationInfo.AddValue(SERIALIZATION_ID_CURRENT_VERSION_ID, currentVersionID);
			serializationInfo.AddValue(SERIALIZATION_ID_HAS_NOTES, hasNotesInternal);
			serializationInfo.AddValue(SERIALIZATION_ID_HISTORY, history);
            // A null lock time is written as 0 ticks, which the deserializing constructor turns
            // back into null.
            serializationInfo.AddValue(SERIALIZATION_ID_LOCK_TIME_STAMP, lockTimestamp.HasValue ? lockTimestamp.Value.Ticks : 0L);
			serializationInfo.AddValue(SERIALIZATION_ID_NAME, name);
            serializationInfo.AddValue(SERIALIZATION_ID_REPOSITORY_REFERENCE, repositoryReference);
			serializationInfo.AddValue(SERIALIZATION_ID_TOTAL_SIZE_IN_BYTES, totalSizeInBytes);
			serializationInfo.AddValue(SERIALIZATION_ID_TRANSFER_SIZE_IN_BYTES, transferSizeInBytes);
			
			// Serialize the properties
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			BinaryFormatter binaryFormatter = new BinaryFormatter();
			binaryFormatter.Serialize(memoryStream, properties);
			// CompressedByteArray takes signed bytes, so the formatter output is converted first.
			sbyte[] buffer = FileHelper.ubyteToByte(memoryStream.ToArray());
			memoryStream.Close();
			com.renvonix.utils.CompressedByteArray compressedByteArray = new com.renvonix.utils.CompressedByteArray(buffer);
			serializationInfo.AddValue(SERIALIZATION_ID_PROPERTIES, compressedByteArray);
		}
		
		/// <summary>
		/// Keeps history sorted by descending version ID by inserting before the first entry with a
		/// lower ID. For example, adding 4 to [5,3,1]: 4 is not above 5, but it is above 3, so the
		/// list becomes [5,4,3,1]. The parent is set before any check, so even a rejected item
		/// points at this item.
		/// </summary>
		public virtual void  addHistoryItem(HistoryThumbnail historyItem)
		{
			historyItem.setParent(this);
			if (history == null)
			{
				history = new SList();
			}
			else
			{
				SListIterator pre = history.begin();
				while (!pre.Equals(history.end()))
				{
					HistoryThumbnail hi = (HistoryThumbnail) pre.get();
					int preID = hi.VersionID;
					int hID = historyItem.VersionID;
					if (hID > preID)
					{
						history.insert(pre, historyItem);
						return ;
					}
					else if (hID == preID)                        
					{
						// A label that ties with an entry goes in front of a non-label entry, or
						// in front of an older label. If it is not newer than a label, the walk
						// goes on and it lands after that label.
						if (historyItem is LabelThumbnail)
						{
							// I am a label
							if (hi is LabelThumbnail)
							{
								// I am a label and so is the one in the history
								// the versionID is the same, so check to see if I am newer
								if (historyItem.Timestamp.Ticks > hi.Timestamp.Ticks)
								{
									history.insert(pre, historyItem);
                                    return;
                                }
							}
							else
							{
								// repository item was saved after this label was created.
								history.insert(pre, historyItem);
                                return;
                            }
						}
						else
						{
							// Two non-label entries, or a version arriving after a label with the
							// same ID, may not share a version number.
							throw new RepositoryException("ERR_REPO_VERSION_ALREADY_EXISTS_FOR_ITEM", new object[]{hID, Name});
                        }
					}
					// Moves on to the next entry in the list.
					pre.advance();
				}
			}
			// Reached when the list was just created, or when the new ID is below every entry's
			// ID, so it is appended as the lowest.
			history.add(historyItem);
		}
		
		/// <summary>
		/// The copy goes through the non-reference constructor, so it starts with no history and no
		/// Prepath. It is handed the same profile, lock user and reference objects. A
		/// RepositoryException yields null rather than propagating.
		/// </summary>
		public virtual object Clone()
		{
			try
			{
				return new ItemThumbnail(name, lockUser, lockTimestamp, currentVersionID, properties, hasNotesInternal, repositoryReference, totalSizeInBytes, transferSizeInBytes);
			}
			catch (RepositoryException)
			{
				return null;
			}
		}
		
		/// <summary>
		/// Reads through History, so this also creates an empty list if none exists. It skips
		/// entries that are not VersionThumbnail, such as labels, and returns the first match or
		/// null.
		/// </summary>
		public virtual VersionThumbnail getVersionForID(int ID)
		{
			for (com.objectspace.jgl.ForwardIterator it = History.start(); !it.atEnd(); it.advance())
			{
				object component = it.get();
				if (component is VersionThumbnail)
				{
					VersionThumbnail vt = (VersionThumbnail) component;
					if (ID == vt.VersionID)
					{
						return vt;
					}
				}
			}
			return null;
		}
		
		public virtual bool hasNotes()
		{
			return hasNotesInternal;
		}
		
		/// <summary>
		/// Identity is the reference's Guid alone, so differently named thumbnails sharing a Guid
		/// are equal; this matches GetHashCode.
		/// </summary>
		public override bool Equals(object that)
		{
			if (that is ItemThumbnail)
			{
				ItemThumbnail thatItem = (ItemThumbnail) that;
				return Guid.Equals(thatItem.Guid);
			}
			return false;
		}
		
		public virtual void  remove()
		{
			// The parent is assumed to be a folder; an item with no parent is left as it is.
			FolderThumbnail parent = (FolderThumbnail) getParent();
			if (parent != null)
			{
				parent.removeItem(this);
			}
		}
		
		public override int GetHashCode()
		{
			return Guid.GetHashCode();
		}
		
		/// <summary>
		/// Builds the full name from the parent's path when attached, otherwise from the Prepath
		/// taken out of the reference, then appends this item's own name.
		/// </summary>
		protected internal override void buildNameComponent(System.Text.StringBuilder nameBuffer)
		{
			if (getParent() != null)
			{
				getParent().buildNameComponent(nameBuffer);
            }
			else if (Prepath != null)
			{
				nameBuffer.Append(Prepath);
			}
			nameBuffer.Append(name);
		}
		
		public override void  dump()
		{
			// The lock time uses the "r" (RFC1123) format; each history entry prints its own line
			// after this one.
			System.Console.WriteLine("ItemThumbnail:name=" + name + ",lockUser=" + ((lockUser != null)?lockUser.ToString():null) + ",lockTimestamp=" + ((lockTimestamp != null)?lockTimestamp.Value.ToString("r"):null));
			if (history != null)
			{
				for (SListIterator it = history.begin(); !it.Equals(history.end()); it.advance())
				{
					((HistoryThumbnail) it.get()).dump();
				}
			}
		}
	}
}
