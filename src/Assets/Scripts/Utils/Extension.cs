/*
 * Adds a string extension that places prefix and suffix around it, so "b".Concatinate("a", "c")
 * gives "abc".
 */
using UnityEngine;

namespace @extension {

	public static class StringExtension {
	
	public static string Concatinate (this string str, string prefix = "", string suffix = "") {
		
		return prefix + str + suffix;
		}
	}
}
