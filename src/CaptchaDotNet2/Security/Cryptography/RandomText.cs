namespace CaptchaDotNet2.Security.Cryptography
{
	/// <summary>
	/// Used to create random alphanumeric strings
	/// </summary>
	public static class RandomText
	{
		/// <summary>
		/// Generate a random alphanumeric string
		/// </summary>
		public static string Generate()
		{
			string text = "";  
			char[] chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".ToCharArray();
			int x;
            // Next(6, 6) is Next(0) + 6, and any value % 1 is 0, so the length is always 6.
            int captchaSize = RNG.Next(6,6);
			for(int i = 0; i < captchaSize; i++)
			{
                // The index is 0..61 inclusive, which covers all 62 characters.
                x = RNG.Next(chars.Length - 1);
                 text += chars[x].ToString();
			}

			return text;
		}
	}
}
