/*
 * Checks AES256Cipher's static string API: encrypting and then decrypting with the same key
 * returns the text for keys of several lengths, different keys give different ciphertext, and an
 * empty key throws.
 */
using System;
using System.Security.Cryptography;
using System.Threading.Tasks;
using sample_visual_c_sharp_aes256_alrino_net;
using Xunit;

public class AES256CipherTests
{
	[Fact]
	public void EncryptedValueDecryptsWithItsKeyOfAnyLength()
	{
		foreach (string key in new[] { "short-session-id", "a-session-cookie-of-more-than-32-characters", "세션-키" })
		{
			string cipher = AES256Cipher.AES_encrypt("12345", key);
			Assert.NotEqual("12345", cipher);
			Assert.Equal("12345", AES256Cipher.AES_decrypt(cipher, key));
		}
		Assert.NotEqual(AES256Cipher.AES_encrypt("12345", "key-one"), AES256Cipher.AES_encrypt("12345", "key-two"));
	}

	[Fact]
	public async Task AnEmptyKeyIsRefusedAtOnce()
	{
		foreach (Func<string, string, string> aes in new Func<string, string, string>[] { AES256Cipher.AES_encrypt, AES256Cipher.AES_decrypt })
		{
			Task<Exception> call = Task.Run(() => Record.Exception(() => aes("MTIzNDU=", "")));
			// WhenAny returns the call only if it ends before the 5000 ms delay, so a hang fails
			// the test instead of blocking it.
			Assert.Same(call, await Task.WhenAny(call, Task.Delay(5000)));
			Assert.IsAssignableFrom<CryptographicException>(await call);
		}
	}
}
