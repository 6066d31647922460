// Stand-in for UnityEngine.Application: level loading by the builders the host registered.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string pendingLevel;

		public static string loadedLevelName { get; internal set; } = "";
		public static bool isLoadingLevel { get { return pendingLevel != null; } }

		// Host side: the builder that makes the named scene's objects.
		public static void RegisterLevel(string name, Action builder) { levels[name] = builder; }

		// Switches at the end of the current frame (at once if no frame is running).
		public static void LoadLevel(string name)
		{
			if (!levels.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded: no builder registered"); return; }
			pendingLevel = name;
			if (!EngineHost.inFrame) EngineHost.SwitchLevel();
		}
	}
}
