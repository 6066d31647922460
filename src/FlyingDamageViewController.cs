using UnityEngine;

public class FlyingDamageViewController : MonoBehaviour {
  public UILabel label;

	public void setDamage (int damage) {
    label.text = damage.ToString();
    // The label is removed one second after the value is set.
    Destroy(gameObject, 1);
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
