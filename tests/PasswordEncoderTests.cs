/*
 * Checks that PasswordEncoder.Decrypt reverses Encrypt under the same key, for non-ASCII and empty
 * strings, and refuses a different key with a CryptographicException.
 */
using System.Security.Cryptography;
using Xunit;

namespace Velsavex.Security {
	public class PasswordEncoderTests {
		[Theory]
		[InlineData("p@ssワード")]
		[InlineData("")]
		public void DecryptWithSameKeyGivesPasswordBack(string password) {
			Assert.Equal(password, PasswordEncoder.Decrypt(PasswordEncoder.Encrypt(password, "mykey"), "mykey"));
		}

		[Fact]
		public void DecryptWithAnotherKeyIsRefused() {
			byte[] encrypted = PasswordEncoder.Encrypt("secret", "mykey");
			// ThrowsAny also passes for any subclass of CryptographicException.
			Assert.ThrowsAny<CryptographicException>(() => PasswordEncoder.Decrypt(encrypted, "otherkey"));
		}
	}
}
