using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Moves between levels over Application.LoadLevel and keeps a stack of the levels left, for
/// backLastLevel. It lives on its own object that survives level loads; transmitObject carries a
/// value (a weapon, a MissionReward) over to the next level.
/// </summary>
public class LevelController : MonoBehaviour {
	// The light level shown while a heavy one is loaded after it.
	public const string LOADING_SCEN = "Loading";

	private static LevelController instance;

	public object transmitObject;
	private Stack<string> levels = new Stack<string>();

	public static LevelController GetInstance() {
		if (instance == null) {
			GameObject go = new GameObject("LevelController");
			DontDestroyOnLoad(go);
			instance = go.AddComponent<LevelController>();
		}
		return instance;
	}

	public void loadLevel(string name) {
		pushCurrentLevel();
		Application.LoadLevel(name);
	}

	public void loadLevelWithLoadingScen(string name) {
		pushCurrentLevel();
		StartCoroutine(loadThroughLoadingScen(name));
	}

	/// <summary>
	/// Forgets the way back: the level loaded has nothing to return to.
	/// </summary>
	public void loadLevelWithClearStack(string name) {
		levels.Clear();
		Application.LoadLevel(name);
	}

	public void loadLevelWithClearAndLoadingScen(string name) {
		levels.Clear();
		StartCoroutine(loadThroughLoadingScen(name));
	}

	/// <summary>
	/// Returns to the level left last; with none left, or while a level is loading, nothing happens.
	/// </summary>
	public void backLastLevel() {
		if (levels.Count > 0 && !Application.isLoadingLevel) {
			Application.LoadLevel(levels.Pop());
		}
	}

	private void pushCurrentLevel() {
		if (Application.loadedLevelName.Length > 0) {
			levels.Push(Application.loadedLevelName);
		}
	}

	/// <summary>
	/// Shows the loading level for a frame, when there is one, then loads the level asked for.
	/// </summary>
	private IEnumerator loadThroughLoadingScen(string name) {
		if (Application.CanStreamedLevelBeLoaded(LOADING_SCEN)) {
			Application.LoadLevel(LOADING_SCEN);
			yield return null;
		}
		Application.LoadLevel(name);
	}
}
