// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs: keys and values kept obscured (xor, base64) inside PlayerPrefs.
using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        static byte[] Xor(byte[] data) => data.Select((b, i) => (byte)(b ^ "cruise"[i % 6])).ToArray();
        static string Obscure(string text) => Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
        static string Reveal(string text) => Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text)));

        public static bool HasKey(string key) => PlayerPrefs.HasKey(Obscure(key));
        public static string GetString(string key) => HasKey(key) ? Reveal(PlayerPrefs.GetString(Obscure(key))) : string.Empty;
        public static int GetInt(string key) => HasKey(key) ? int.Parse(GetString(key)) : 0;
        public static void SetString(string key, string value) => PlayerPrefs.SetString(Obscure(key), Obscure(value));
        public static void SetInt(string key, int value) => SetString(key, value.ToString());
        public static void Save() => PlayerPrefs.Save();
    }
}
