using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

namespace GameMessage {
	/// <summary>
	/// Name filter. The words come from StreamingAssets/badwords.txt, one word a line.
	/// </summary>
	public static class BadWordCtrl {
		static List<string> words;

		static void LoadWords() {
			words = new List<string>();
			foreach (string line in File.ReadAllLines(Application.dataPath + "/StreamingAssets/badwords.txt")) {
				string w = line.Trim();
				if (w.Length > 0)
					words.Add(w);
			}
		}

		/// <summary>
		/// Each listed word found in str (any letter case) becomes one '*' per character:
		/// "abcfuck" gives "abc****".
		/// </summary>
		public static string CtrlBadWord(string str) {
			if (string.IsNullOrEmpty(str))
				return str;
			if (words == null)
				LoadWords();
			char[] cs = str.ToCharArray();
			foreach (string w in words) {
				int i = str.IndexOf(w, StringComparison.OrdinalIgnoreCase);
				while (i >= 0) {
					for (int k = 0; k < w.Length; ++k)
						cs[i + k] = '*';
					i = str.IndexOf(w, i + 1, StringComparison.OrdinalIgnoreCase);
				}
			}
			return new string(cs);
		}
	}
}
