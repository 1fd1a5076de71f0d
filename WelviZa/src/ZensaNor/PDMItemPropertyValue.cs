/*
 * Holds one stored property value of an item: the value's own id, the ids of the property and the
 * item it belongs to, and nullable slots for an object reference, an integer, a float, a string
 * and a date. The constructor assigns every argument once, and the public properties have private
 * setters, so outside the class the values can only be read, while Context can be reached only
 * from this class or a subclass.
 */
using System;
using ITHit.WebDAV.Server;
using ITHit.WebDAV.Server.Paging;
using System.Threading;
using System.Data.Common;
using WelviZa.Exception;
using ITHit.WebDAV.Server.Class1;
using System.Xml.XPath;

namespace ZensaNor
{
    public class PDMItemPropertyValue
    {
        public PDMItemPropertyValue(PDMContext context, long valueId, long propertyId, long itemId, long? objectValue, int? intValue, float? floatValue, string stringValue, DateTime? dateValue)
        {
            this.Context = context;
            this.PropertyId = propertyId;
            this.ItemId = itemId;
            this.valueId = valueId;
            this.ObjectValue = objectValue;
            this.IntValue = intValue;
            this.FloatValue = floatValue;
            this.StringValue = stringValue;
            this.DateValue = dateValue;
        }


        /// Parent PDM context
        /// 
        protected PDMContext Context { get; set; }
        public Int64 valueId { get; private set; }
        public Int64 PropertyId { get; private set; }
        public Int64 ItemId { get; private set; }
        public Int64? ObjectValue { get; private set; }
        public Int32? IntValue { get; private set; }
        public Single? FloatValue { get; private set; }
        public String StringValue { get; private set; }
        public DateTime? DateValue { get; private set; }
    }
}
