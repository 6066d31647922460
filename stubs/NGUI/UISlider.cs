// Stand-in for the NGUI interface kit: UISlider keeps a 0..1 value, scales its foreground bar and reports each change.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public delegate void OnValueChange(float val);

	public Transform foreground;
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";
	public OnValueChange onValueChange;
	[SerializeField] float rawValue = 1f;
	Vector3 fullSize;

	public float sliderValue
	{
		get { return rawValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == rawValue) return;
			rawValue = v;
			UpdateForeground();
			if (onValueChange != null) onValueChange(v);
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, v, SendMessageOptions.DontRequireReceiver);
		}
	}

	void Start() { UpdateForeground(); }

	// The bar is as wide as the value's share of its full width.
	void UpdateForeground()
	{
		if (foreground == null) return;
		if (fullSize == Vector3.zero) fullSize = foreground.localScale;
		foreground.localScale = new Vector3(fullSize.x * rawValue, fullSize.y, fullSize.z);
	}
}
