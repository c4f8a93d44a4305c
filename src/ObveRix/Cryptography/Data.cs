namespace ObveRix.Cryptography
{
    internal sealed class Data
    {
        // placeholder for the 256-byte substitution table
        static readonly byte[] key = new byte[256];

        // placeholder for the inverse of the substitution table
        static readonly byte[] reversekey = new byte[256];

        public static byte[] Encrypt(byte[] data, byte seed)
        {
            int k;

            var message = new byte[256];

            for (var i = 0; i < 256; i++)
            {
                k = key[(i + key[seed]) % 256];
                message[k] = key[(key[data[i]] + k + key[seed]) % 256];
            }

            return message;
        }

        public static byte[] Decrypt(byte[] data, byte seed)
        {
            int k;

            var message = new byte[256];

            for (var i = 0; i < 256; i++)
            {
                k = reversekey[(reversekey[data[i]] + 512 - i - key[seed]) % 256];
                message[(reversekey[i] + 256 - key[seed]) % 256] = (byte)k;
            }

            return message;
        }
    }
}
