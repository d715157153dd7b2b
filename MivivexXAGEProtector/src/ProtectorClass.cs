namespace Mivivex.XAGE.Protector
{
    public static class ProtectorClass
    {
        public static string GetXAGKey()
        {
            return "XAG_KEY_PLACEHOLDER";
        }

        /// <summary>
        /// A null originalKey throws at ToCharArray; an empty one returns an empty string.
        /// </summary>
        public static string GetAssetKey(string originalKey)
        {
            string key = EncDecString(originalKey);

            return key;
        }

        private static string EncDecString(string strValue)

        {
            int i, chrvar, var;
            string lcresult = "";
            char[] rotvar = strValue.ToCharArray();
            for (i = 0; i <= rotvar.Length - 1; i++)
            {
                chrvar = rotvar[i];
                var = chrvar;
                // Rotates ASCII letters by 13 within their own case: 97-109 and 65-77 move up, the
                // rest move down, so 'a' becomes 'n' and 'N' becomes 'A'. Applying it twice gives
                // back the input.
                if (var >= 97 && var <= 109)
                    var = var + 13;
                else if (var >= 110 && var <= 122)
                    var = var - 13;
                else if (var >= 65 && var <= 77)
                    var = var + 13;
                else if (var >= 78 && var <= 90)
                    var = var - 13;
                lcresult = lcresult + (char)var;
            }
            return lcresult;
        }
    }
}
