using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Moves between levels over Application.LoadLevel and keeps a stack of the levels left, for
/// backLastLevel; transmitObject carries a value over to the next level.
/// </summary>
public class LevelController : MonoBehaviour {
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

	// The level loaded shows its own loading cover.
	public void loadLevelWithLoadingScen(string name) {
		loadLevel(name);
	}

	/// <summary>
	/// Forgets the way back: the level loaded has nothing to return to.
	/// </summary>
	public void loadLevelWithClearStack(string name) {
		levels.Clear();
		Application.LoadLevel(name);
	}

	public void loadLevelWithClearAndLoadingScen(string name) {
		loadLevelWithClearStack(name);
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
}
