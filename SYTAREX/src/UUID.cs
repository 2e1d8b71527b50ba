using System;
using System.Globalization;

namespace SYTAREX
{

    /// <summary>
    /// This is a UUID class.  The strings are created in a manner to be conducive to sorting.
    /// </summary>
    public class UUID
    {
        private string _UUID;

        public UUID(string value)
        {
            _UUID = value;
        }

        public static implicit operator UUID(String Value)
        {
            return new UUID(Value);
        }

        public static implicit operator String(UUID Value)
        {
            return Value._UUID;
        }

        /// <summary>
        /// Comparison is by string value; null operands compare by reference.
        /// </summary>
        public static bool operator == (UUID left, UUID right)
        {
            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
                return ReferenceEquals(left, right);
            return left._UUID == right._UUID;
        }

        public static bool operator != (UUID left, UUID right)
        {
            return !(left == right);
        }

        public bool IsEmpty => _UUID.Length == 0;

        /// <summary>
        /// Equals and GetHashCode use the string value, like ==, so two UUIDs with the same
        /// text are equal in collections.
        /// </summary>
        public override bool Equals(object obj) => obj is UUID other && _UUID == other._UUID;

        public override int GetHashCode() =>  _UUID == null ? 0 : _UUID.GetHashCode();

        /// <summary>
        /// Characters 1 to 17 hold the time stamp after the "U" prefix. A string in any other form
        /// throws.
        /// </summary>
        public DateTime CreatedDate => DateTime.ParseExact(_UUID.Substring(1, 17), "yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);

        public static UUID New()
        {
            // The local time down to the millisecond comes first, so ordinal sorting follows
            // creation time. The uppercase GUID hex makes values unique within the same tick.
            return "U" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + Guid.NewGuid().ToString().ToUpper().Replace("-", "");
        }
        
        /// <summary>
        /// This hides object.ToString rather than overriding it, so calls through an object
        /// reference do not get the value.
        /// </summary>
        public String ToString() => _UUID;


    }
}
