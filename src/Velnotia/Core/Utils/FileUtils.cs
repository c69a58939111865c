/*
 * Reads and writes game data as JSON, either as plain files or AES-encrypted with one fixed key.
 * Plain paths go through FullPath, which roots them in Application.persistentDataPath on request,
 * while the encrypted pair takes full paths only. EncryptStringToFile and Decrypt share one byte
 * layout: a 16-byte IV followed by the CBC ciphertext. A Resources text asset can carry the same
 * bytes as Base64.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Velnotia.Core.Utils
{
    /// <summary>
    /// File helpers: JSON (de)serialising, resources files and the encrypted config cache.
    /// A path flagged inPersistentDataPath is relative to Application.persistentDataPath.
    /// </summary>
    public static class FileUtils
    {
        /// <summary>
        /// The key is the 32-byte SHA-256 hash of a fixed string, so Aes runs as AES-256 and every
        /// run derives the same key, which lets one run read what another wrote.
        /// </summary>
        private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes("Velnotia.Core.Utils.FileUtils"));

        /// <summary>
        /// Returns false only for Newtonsoft's parse exceptions; any other exception still reaches
        /// the caller.
        /// </summary>
        public static bool IsValidJson(string text)
        {
            try
            {
                JToken.Parse(text);
                return true;
            }
            catch (JsonException)
            {
                return false;
            }
        }

        /// <summary>
        /// Writes the text AES-encrypted, the random IV first; EncryptedFileToString reads it back exactly.
        /// </summary>
        public static void EncryptStringToFile(string text, string fullPath)
        {
            using var aes = Aes.Create();
            aes.Key = Key;
            aes.GenerateIV();
            // CBC with its default PKCS7 padding rounds up to whole 16-byte blocks: 20 UTF-8 bytes
            // become 32 bytes of ciphertext, and with the IV in front the file holds 48.
            var data = aes.EncryptCbc(Encoding.UTF8.GetBytes(text), aes.IV);
            var bytes = new byte[aes.IV.Length + data.Length];
            aes.IV.CopyTo(bytes, 0);
            data.CopyTo(bytes, aes.IV.Length);
            File.WriteAllBytes(fullPath, bytes);
        }

        public static string EncryptedFileToString(string fullPath)
        {
            return Decrypt(File.ReadAllBytes(fullPath));
        }

        private static string Decrypt(byte[] bytes)
        {
            using var aes = Aes.Create();
            aes.Key = Key;
            // The first 16 bytes, one AES block, are the IV; input shorter than that makes AsSpan
            // throw before any decryption.
            var iv = bytes.AsSpan(0, 16).ToArray();
            return Encoding.UTF8.GetString(aes.DecryptCbc(bytes.AsSpan(16), iv));
        }

        public static bool FileExists(string path, bool inPersistentDataPath = false)
        {
            return File.Exists(FullPath(path, inPersistentDataPath));
        }

        public static T DeserializeFromJson<T>(string path, bool inPersistentDataPath)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(FullPath(path, inPersistentDataPath)));
        }

        public static void SerializeToJson<T>(T obj, string path, bool inPersistentDataPath)
        {
            File.WriteAllText(FullPath(path, inPersistentDataPath), JsonConvert.SerializeObject(obj));
        }

        /// <summary>
        /// Reads a JSON text asset from Resources; an encrypted one was written by EncryptStringToFile.
        /// </summary>
        public static T DeserializeFromResourcesFile<T>(string resourceName, bool encrypted = false)
        {
            var asset = Resources.Load<TextAsset>(resourceName);
            if (asset == null) return default;
            // Encrypted assets hold EncryptStringToFile's bytes as Base64 text, so they are
            // decoded before Decrypt.
            var json = encrypted ? Decrypt(Convert.FromBase64String(asset.text)) : asset.text;
            return JsonConvert.DeserializeObject<T>(json);
        }

        private static string FullPath(string path, bool inPersistentDataPath)
        {
            // Path.Combine returns path unchanged when it is already rooted, so an absolute path
            // ignores the flag.
            return inPersistentDataPath ? Path.Combine(Application.persistentDataPath, path) : path;
        }
    }
}
