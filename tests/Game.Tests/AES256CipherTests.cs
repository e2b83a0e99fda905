using sample_visual_c_sharp_aes256_alrino_net;
using Xunit;

public class AES256CipherTests
{
	[Fact]
	public void EncryptedValueDecryptsWithItsKeyOfAnyLength()
	{
		foreach (string key in new[] { "short-session-id", "a-session-cookie-of-more-than-32-characters" })
		{
			string cipher = AES256Cipher.AES_encrypt("12345", key);
			Assert.NotEqual("12345", cipher);
			Assert.Equal("12345", AES256Cipher.AES_decrypt(cipher, key));
		}
		Assert.NotEqual(AES256Cipher.AES_encrypt("12345", "key-one"), AES256Cipher.AES_encrypt("12345", "key-two"));
	}
}
