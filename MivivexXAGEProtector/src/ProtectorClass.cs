/*
 * Returns a fixed key string and ROT13-transforms asset keys, a mapping that is its own inverse,
 * so the same call both encodes and decodes.
 */
namespace Mivivex.XAGE.Protector
{
    public static class ProtectorClass
    {
        public static string GetXAGKey()
        {
            return "XAG_KEY_PLACEHOLDER";
        }

        public static string GetAssetKey(string originalKey)
        {
            return EncDecString(originalKey);
        }

        private static string EncDecString(string strValue)

        {
            int i, code;
            string result = "";
            // A null input throws here, and an empty one returns "".
            char[] chars = strValue.ToCharArray();
            for (i = 0; i <= chars.Length - 1; i++)
            {
                code = chars[i];
                // Letters a–m (97–109) shift up 13, so 'a' (97) becomes 'n' (110), and n–z shift
                // down. Uppercase follows the same pattern, and all other characters pass through
                // unchanged.
                if (code >= 97 && code <= 109)
                    code = code + 13;
                else if (code >= 110 && code <= 122)
                    code = code - 13;
                else if (code >= 65 && code <= 77)
                    code = code + 13;
                else if (code >= 78 && code <= 90)
                    code = code - 13;
                result = result + (char)code;
            }
            return result;
        }
    }
}
