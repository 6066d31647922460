/*
 * Each frame this object is moved just right of the label: its x becomes the label's x plus the
 * label's scaled width plus 5.
 */
using UnityEngine;

public class WeaponBuffUp : MonoBehaviour
{
	public UILabel label;

	private void Start()
	{
		Update ();
	}
	// Update is called once per frame
	private void Update()
	{
		float width = label.relativeSize.x * label.transform.localScale.x;
		
		Vector3 localPosition = transform.localPosition;
		localPosition.x = label.transform.localPosition.x + width + 5;
		transform.localPosition = localPosition;
	}
}
