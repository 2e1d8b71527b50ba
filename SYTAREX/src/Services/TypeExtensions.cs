namespace SYTAREX.Services { 
    /// <summary>
    /// Each method compares the given Type by exact identity with typeof, so Nullable forms such as
    /// int? never match, and a null Type yields false rather than throwing.
    /// </summary>
    public static class TypeExtensions { 
        /// <summary>
        /// Only float, int, short, long, decimal and double count as numeric; byte, sbyte and the
        /// unsigned integer types return false.
        /// </summary>
        public static bool IsNumeric(this System.Type type) { 
            return type == typeof(float) || type == typeof(int) || type == typeof(short) || type == typeof(int) || type == typeof(long) || type == typeof(decimal) || type == typeof(double) || type == typeof(float); 
        }

        public static bool IsFloat(this System.Type type) { 
            return type == typeof(float); 
        }

        public static bool IsInt(this System.Type type) { 
            return type == typeof(int); 
        }

        public static bool IsDecimal(this System.Type type) { 
            return type == typeof(decimal); 
        }

        public static bool IsDouble(this System.Type type) { 
            return type == typeof(double); 
        }

        /// <summary>
        /// Performs the same check as IsFloat, since float is the C# alias of System.Single.
        /// </summary>
        public static bool IsSingle(this System.Type type) { 
            return type == typeof(float); 
        }

        public static bool IsBool(this System.Type type) { 
            return type == typeof(bool); 
        }

        public static bool IsShort(this System.Type type) { 
            return type == typeof(short); 
        }

        public static bool IsEnum(this System.Type type) { 
            return type == typeof(System.Enum); 
        }

        public static bool IsLong(this System.Type type) { 
            return type == typeof(long); 
        }

        public static bool IsString(this System.Type type) { 
            return type == typeof(string); 
        } 
    } 
}
