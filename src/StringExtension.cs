namespace Galnenix
{
    /// <summary>
    /// Lets a string be asked whether it is null or empty.
    /// </summary>
    public static class StringExtension
    {
        public static bool IsNullOrEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
    }
}
