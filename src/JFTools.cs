using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// 通用小工具. SelviNix (below) is the same helper under its other name, so a SelviNix.KVPair is
/// a JFTools.KVPair.
/// </summary>
public class JFTools {
	/// <summary>
	/// Key and value pair that XmlSerializer can save (PlayerOtherInfo keeps lists of them).
	/// </summary>
	public class KVPair<K, V> {
		public K Key;
		public V Value;
	}

	public delegate bool EqualsEvent<T, K>(T item, K key);

	/// <summary>
	/// Adds add to the value of the first pair that match says holds key; with none, appends a new
	/// pair (key, add). A null list is created first.
	/// </summary>
	public static void KVPairListInc<K>(ref List<KVPair<K, int>> list, K key, EqualsEvent<KVPair<K, int>, K> match, int add) {
		if (list == null)
			list = new List<KVPair<K, int>>();
		foreach (KVPair<K, int> kv in list) {
			if (match(kv, key)) {
				kv.Value += add;
				return;
			}
		}
		KVPair<K, int> nkv = new KVPair<K, int>();
		nkv.Key = key;
		nkv.Value = add;
		list.Add(nkv);
	}

	/// <summary>
	/// Turns a value read from Lua (numbers come as double) into type t, e.g. 3.0 to the int 3.
	/// </summary>
	public static object ChangeType(object obj, Type t) {
		if (obj == null || t.IsInstanceOfType(obj))
			return obj;
		return Convert.ChangeType(obj, t, System.Globalization.CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Rounds half away from zero: Round(2.35, 1) gives 2.4.
	/// </summary>
	public static double Round(double number, int digits) {
		return Math.Round(number, digits, MidpointRounding.AwayFromZero);
	}

	public static void ChangeLayer(GameObject go, int layer, bool recursive) {
		go.layer = layer;
		if (!recursive)
			return;
		for (int i = 0; i < go.transform.childCount; ++i)
			ChangeLayer(go.transform.GetChild(i).gameObject, layer, true);
	}

	static readonly DateTime UnixStart = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Unix time in whole seconds.
	/// </summary>
	public static long GetNowSecLong() {
		return DateTimeSecToLong(DateTime.UtcNow);
	}

	public static double GetNowSecDouble() {
		return (DateTime.UtcNow - UnixStart).TotalSeconds;
	}

	/// <summary>
	/// Seconds since 1970-01-01; the inverse of LongSecToDateTime.
	/// </summary>
	public static long DateTimeSecToLong(DateTime dt) {
		return (dt.Ticks - UnixStart.Ticks) / TimeSpan.TicksPerSecond;
	}

	/// <summary>
	/// A duration in seconds as a time of day, so 3661 shows as "01:01:01" with "HH:mm:ss".
	/// </summary>
	public static DateTime LongSecToDateTime(long sec) {
		return UnixStart.AddSeconds(sec);
	}

	/// <summary>
	/// Wraps an angle into -180..180, so 270 gives -90.
	/// </summary>
	public static float GetGoodAngel_180(float angel) {
		angel %= 360f;
		if (angel > 180f)
			angel -= 360f;
		else if (angel < -180f)
			angel += 360f;
		return angel;
	}

	/// <summary>
	/// Distance in the x-z plane; height is ignored.
	/// </summary>
	public static float Distance2D(Vector3 a, Vector3 b) {
		float dx = a.x - b.x;
		float dz = a.z - b.z;
		return (float)Math.Sqrt(dx * dx + dz * dz);
	}

	/// <summary>
	/// Keeps only letters, digits, '_' and the '*' of masked words, which drops spaces, control
	/// characters, emoji and NGUI's [color] brackets from a player name.
	/// </summary>
	public static string ToGoodString(string str) {
		if (string.IsNullOrEmpty(str))
			return str;
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		foreach (char c in str) {
			if (char.IsLetterOrDigit(c) || c == '_' || c == '*')
				sb.Append(c);
		}
		return sb.ToString();
	}
}

/// <summary>
/// The other name of JFTools: every member is JFTools' own.
/// </summary>
public class SelviNix : JFTools {
}
