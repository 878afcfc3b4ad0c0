// Stand-in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): ints kept through
// PlayerPrefs under an encoded key, with the value masked.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        const int Mask = 0x5A3C96E1;

        static string Encode(string key)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(key));
        }

        public static int GetInt(string key, int defaultValue)
        {
            string encoded = Encode(key);
            return PlayerPrefs.HasKey(encoded) ? PlayerPrefs.GetInt(encoded) ^ Mask : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(Encode(key), value ^ Mask);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }
    }
}
