// Stand-in for the FPS controller kit: LevelLoadFade fades the screen in from a colour, or out to it and then reloads the level.
using UnityEngine;

public class LevelLoadFade : MonoBehaviour
{
	public Color color = Color.black;
	public float alpha = 0f;

	float fadeLength, elapsed;
	bool fadeIn, fading;

	public void FadeAndLoadLevel(Color fadeColor, float fadeLength, bool fadeIn)
	{
		color = fadeColor;
		this.fadeLength = fadeLength;
		this.fadeIn = fadeIn;
		alpha = fadeIn ? 1f : 0f;
		elapsed = 0f;
		fading = true;
	}

	// A fade in ends by removing the cover; a fade out by loading the current level again.
	void Update()
	{
		if (!fading) return;
		elapsed += Time.deltaTime;
		float t = fadeLength > 0f ? Mathf.Clamp01(elapsed / fadeLength) : 1f;
		alpha = fadeIn ? 1f - t : t;
		if (t < 1f) return;
		fading = false;
		if (fadeIn) Destroy(gameObject);
		else Application.LoadLevel(Application.loadedLevelName);
	}
}
