/*
 * Finds the clip whose name ends in "]" plus the given name, taking the first match.
 */
using UnityEngine;

public class ObjectAnimNameMgr {
	public static string GetActualAnimName(Animation anim, string name) {
		string str = "]" + name;
		foreach (AnimationState state in anim) {
			if (state.name.EndsWith(str)) {
				return state.name;
			}
		}
		// With no matching clip the result is empty.
		return string.Empty;
	}
}
