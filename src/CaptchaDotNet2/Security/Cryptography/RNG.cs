namespace CaptchaDotNet2.Security.Cryptography
{
	using System;
	using System.Security.Cryptography;

	/// <summary>
	/// Summary description for RNG.
	/// </summary>
	public static class RNG
    {
        private static byte[] randb = new byte[4];
        private static RNGCryptoServiceProvider rand = new RNGCryptoServiceProvider();
        public static int Next()
        {
            int value;
            // The static buffer and provider are shared across threads, so the fill and the read
            // of randb happen under one lock.
            lock (randb)
            {
                rand.GetBytes(randb);
                value = BitConverter.ToInt32(randb, 0);
            }
            if (value < 0) value = -value;
            return value;
        }
        /// <summary>
        /// returns a nonnegative random integer from 0 to max Inclusive
        /// </summary>
        /// <returns></returns>
        public static int Next(int max)
        {
         int value;
         lock (randb)
         {
             rand.GetBytes(randb);
             value = BitConverter.ToInt32(randb, 0);
         }
         // The remainder of (max+1) lies in -max..max, and the sign is then dropped, giving 0..max
         // inclusive. For max = 9 the result is 0..9.
         value = value % (max+1);
         if (value < 0) value = -value;
         return value;
        }
        /// <summary>
        /// returns a nonnegative random integer
        /// </summary>
        /// <param name="min">minimum value</param>
        /// <param name="max">maximum value (inclusive)</param>
        /// <returns></returns>
        public static int Next(int min, int max)
        {
         // Inclusive at both ends: Next(5, 20) is Next(15) + 5, which gives 5..20.
         int value = RNG.Next(max - min) +  min;
         return value;
        }
    }
}
