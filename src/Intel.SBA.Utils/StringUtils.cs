namespace Intel.SBA.Utils
{
    public static class StringUtils
    {
        public static bool IsTrimmedStringNullOrEmpty(string value)
        {
            return value == null || value.Trim().Length == 0;
        }

        /// <summary>
        /// Lower-cases the text and spells the registered, trademark and copyright signs as
        /// "(r)", "(tm)" and "(c)", so names compare alike however they write them.
        /// </summary>
        public static string ToLowerReplaceCopyrights(this string value)
        {
            return value.ToLowerInvariant().Replace("\u00AE", "(r)").Replace("\u2122", "(tm)").Replace("\u00A9", "(c)");
        }
    }
}
