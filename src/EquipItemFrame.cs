using UnityEngine;

/// <summary>
/// Slot frame that hands its own object and name to the manager on click.
/// </summary>
public class EquipItemFrame : MonoBehaviour {
	public EquipManagerLogic manager;

	void OnClick (){
		manager.SetForceSlot(this.gameObject, this.gameObject.name);
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
