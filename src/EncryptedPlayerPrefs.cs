/*
 * Each value is kept in PlayerPrefs under the MD5 of key plus privateKey, as Base64 AES-CBC
 * ciphertext, a colon, and an MD5 signature of key, type tag, plaintext and all of keys joined.
 * Write builds that entry, and Read splits it, decrypts it and signs it again, giving null on any
 * mismatch, which the typed getters turn into their defaults. Changing privateKey or keys later
 * makes every stored entry unreadable.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

/// <summary>
/// PlayerPrefs with each value encrypted with privateKey and signed with keys. A missing value, or
/// one that was altered or stored with another key, reads as 0, "" or the default.
/// </summary>
public static class EncryptedPlayerPrefs
{
	public static string[] keys;
	public static string privateKey = string.Empty;

	public static int GetInt(string key)
	{
		int value;
		// The type tag is part of the signature, so a key written by SetString reads here as 0,
		// even when its text is a number.
		return int.TryParse(Read(key, "int"), out value) ? value : 0;
	}

	public static void SetInt(string key, int value)
	{
		Write(key, "int", value.ToString());
	}

	public static string GetString(string key)
	{
		return GetString(key, string.Empty);
	}

	public static string GetString(string key, string defaultValue)
	{
		string value = Read(key, "string");
		return value == null ? defaultValue : value;
	}

	public static void SetString(string key, string value)
	{
		Write(key, "string", value);
	}

	private static string Md5(string text)
	{
		return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
	}

	private static string Sign(string key, string type, string value)
	{
		// keys must be assigned before any read or write, because string.Concat throws on a null
		// array.
		return Md5(key + type + value + string.Concat(keys));
	}

	private static Aes Cipher(string key)
	{
		Aes aes = Aes.Create();
		aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(privateKey));
		// The IV comes from the key name, so Read can rebuild it without storing it, and the same
		// value under the same key always encrypts to the same text.
		aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(key));
		return aes;
	}

	private static void Write(string key, string type, string value)
	{
		using (Aes aes = Cipher(key)) {
			byte[] plain = Encoding.UTF8.GetBytes(value);
			string secret = Convert.ToBase64String(aes.EncryptCbc(plain, aes.IV));
			PlayerPrefs.SetString(Md5(key + privateKey), secret + ":" + Sign(key, type, value));
		}
	}

	private static string Read(string key, string type)
	{
		// A missing entry comes back as an empty string, which splits into one part and so reads
		// as null; neither Base64 nor the hex signature contains a colon.
		string[] stored = PlayerPrefs.GetString(Md5(key + privateKey)).Split(':');
		if (stored.Length != 2) {
			return null;
		}
		try {
			using (Aes aes = Cipher(key)) {
				string value = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(stored[0]), aes.IV));
				return Sign(key, type, value) == stored[1] ? value : null;
			}
		} catch (FormatException) {
			return null;
		} catch (CryptographicException) {
			return null;
		}
	}
}
