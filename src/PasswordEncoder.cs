/*
 * Encrypts a password string to TripleDES bytes and decrypts them back, keyed by a plain string.
 * Encrypt and Decrypt each derive the key and IV from that string with GenerateKey and GenerateIV,
 * so a round trip works only with the identical key string. Text goes in as UTF-16 bytes and
 * passes through a CryptoStream into a MemoryStream.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Velsavex.Security {
	public class PasswordEncoder {
		private PasswordEncoder() {
		}

		//キーと初期化ベクトルの生成（簡略化したやり方ですが、推奨しません）
		private static byte[] GenerateKey(string keyString, int len) {
			byte[] key = new byte[len];
			for(int i = 0; i < len; ++i) {
				// Each byte is the key character at position i modulo its length plus i, cut to
				// eight bits, so "ab" with length 3 gives 97, 99, 99. An empty key string makes
				// the modulo divide by zero.
				key[i] = (byte)(keyString[i % keyString.Length] + i);
			}
			return key;
		}

		//キーと初期化ベクトルの生成（簡略化したやり方ですが、推奨しません）
		private static byte[] GenerateIV(string keyString, int len) {
			byte[] iv = new byte[len];
			for(int i = 0; i < len; ++i) {
				// Works like GenerateKey but subtracts i, so "ab" with length 3 gives 97, 97, 95.
				iv[i] = (byte)(keyString[i % keyString.Length] - i);
			}
			return iv;
		}

		public static byte[] Encrypt(string password, string key) {
			//暗号化アルゴリズム（TripleDES）の取得
			using TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider() ;

			//初期化ベクトルとキーを生成し、暗号化アルゴリズムにセットする
			des.Key = GenerateKey(key, des.Key.Length);
			// The lengths are the provider's defaults: 24 key bytes and 8 IV bytes.
			des.IV = GenerateIV(key, des.IV.Length);

			//暗号化するために、文字列をbyte配列に変換する（Unicodeで処理する場合）
			byte[] passwordBytes = Encoding.Unicode.GetBytes(password);

			//暗号化された値を書き出すためのメモリストリームを用意する
			MemoryStream mStream = new MemoryStream();
	
			//メモリストリームに暗号化するための「クリプトストリーム」を追加する。
			//クリプトストリームを経由して、暗号化したい値がメモリストリームに送られる。
			using ICryptoTransform transform = des.CreateEncryptor(des.Key, des.IV);
			// With the default PKCS7 padding, the output is rounded up to a multiple of 8 bytes.
			// For example, a 3-character password is 6 bytes and encrypts to 8.
			CryptoStream cStream = new CryptoStream(mStream,
				transform,
				CryptoStreamMode.Write);

			//クリプトストリーム経由でメモリストリームに、暗号化したい文字列から作成したbyte配列を書き出す
			cStream.Write(passwordBytes, 0, passwordBytes.Length);

			//クリプトストリームを閉じ
			//これにより、暗号化した文字がメモリストリームに流し込まれる。
			//この動作を行わないと、暗号化後の文字はメモリストリームに流れない。
			cStream.Close();

			//メモリストリームから、暗号化された値を含むbyte配列を取得する
			//これが、暗号化して得られた文字データになる。
			byte[] encrypted = mStream.ToArray();

			//メモリストリームを閉じる
			mStream.Close();

			return encrypted;
		}

		public static string Decrypt(byte[] source, string key) {
			//暗号化アルゴリズム（TripleDES）の取得
			using TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider() ;

			//初期化ベクトルとキーを生成し、暗号化アルゴリズムにセットする
			des.Key = GenerateKey(key, des.Key.Length);
			des.IV = GenerateIV(key, des.IV.Length);

			//復号化された値を書き出すためのメモリストリームを用意する
			using MemoryStream mStream = new MemoryStream();
	
			//メモリストリームに復号化するための「クリプトストリーム」を追加する。
			//クリプトストリームを経由して、復号化したい値がメモリストリームに送られる。
			using ICryptoTransform transform = des.CreateDecryptor(des.Key, des.IV);
			CryptoStream cStream = new CryptoStream(mStream,
				transform,
				CryptoStreamMode.Write);

			//クリプトストリーム経由でメモリストリームに、復号化したいbyte配列を書き出す
			cStream.Write(source, 0, source.Length);

			//クリプトストリームを閉じ
			//これにより、復号化した文字がメモリストリームに流し込まれる。
			//この動作を行わないと、復号化後の文字はメモリストリームに流れない。
			cStream.Close();

			//メモリストリームから、復号化された値を含むbyte配列を取得する
			//これが、復号化して得られた文字データになる。
			byte[] decrypted = mStream.ToArray();

			//メモリストリームを閉じる
			mStream.Close();

			//byte配列からstringに変換する
			return Encoding.Unicode.GetString(decrypted);
		}
	}
}
