using UnityEngine;

public class WeaponManagerBtn : MonoBehaviour
{
	private WeaponManagerLogic mWeaponManagerLogic;
	
	
	void Awake () {
		// An object named WeaponManagerLogic must exist when this wakes. Otherwise Find returns
		// null and GetComponent throws.
		mWeaponManagerLogic = GameObject.Find("WeaponManagerLogic").GetComponent<WeaponManagerLogic>();
	}
	
	void OnClick(){
		
		
	}
	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
	}
}
