namespace GARVEVEX.Foundation.Core.Utils
{
    /// <summary>
    /// Flags stored as bytes: any non-zero byte is true; true is written as 1.
    /// </summary>
    public static class ByteExtensions
    {
        public static bool ToBool(this byte value)
        {
            return value != 0;
        }

        public static byte ToByte(this bool value)
        {
            return (byte)(value ? 1 : 0);
        }
    }
}
