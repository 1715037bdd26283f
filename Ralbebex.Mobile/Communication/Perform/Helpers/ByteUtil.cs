/*
 * Converts between bool and byte flags: any non-zero byte reads as true, and true is written as 1,
 * false as 0.
 */
namespace Ralbebex.Mobile.Communication.Perform.Helpers
{
    public class ByteUtil
    {
        public static bool ToBool(byte bval)
        {
            return bval != 0;
        }

        public static byte ToByte(bool bval)
        {
            return (byte)(bval ? 1 : 0);
        }
    }
}
