using System;

namespace Common.Extension
{
    public static class EnumExtension
    {
        /// <summary>
        /// The enum's underlying number, as stored in int columns.
        /// </summary>
        public static int ToInt(this Enum value)
        {
            return Convert.ToInt32(value);
        }
    }
}
