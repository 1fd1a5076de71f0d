/*
 * Serializes a nullable DateTime as one Windows file-time long stored under "LongTime". Zero
 * stands for null in both directions. The original DateTime? is kept only for Time and ToString.
 */
using System;
using System.Runtime.Serialization;
namespace com.renvonix.utils
{
    
    [Serializable]
    public class SerializableTime : ISerializable
    {
        /// <summary>
        /// Create a time to be placed into a SerializeInfo Object
        /// </summary>
        public SerializableTime(DateTime? input)
        {
            // A null input is stored as file time 0, which deserialization restores as null.
            inputTime = input;
            // ToFileTime throws for dates before 1601 and treats Local or Unspecified values as
            // local time.
            longTime = input.HasValue ? input.Value.ToFileTime() : 0L;
        }

        public virtual DateTime? Time
        {
            get { return inputTime; }
        }

        protected internal SerializableTime(SerializationInfo serializationInfo, StreamingContext context)
        {

            longTime = serializationInfo.GetInt64(SERIALIZATION_ID_TIME);
            // FromFileTime returns local time, so the restored value's Kind is Local whatever the
            // original Kind was.
            inputTime = longTime == 0L ? (DateTime?)null : DateTime.FromFileTime(longTime);
        }

        private const string SERIALIZATION_ID_TIME = "LongTime";
        private DateTime? inputTime;
        private long longTime;
        public virtual void GetObjectData(SerializationInfo serializationInfo, StreamingContext context)
        {
            serializationInfo.AddValue(SERIALIZATION_ID_TIME, longTime);
        }

        public override string ToString()
        {
            // Null gives an empty string. Otherwise the value uses default DateTime formatting in
            // the current culture.
            if(!inputTime.HasValue)
                return "";
            else
                return inputTime.ToString();
        }
    }
}
