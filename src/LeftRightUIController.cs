using UnityEngine;

/// <summary>
/// Mirrors the HUD controls across the screen's middle for left-hand aim. The scene lays them out
/// for right-hand aim; OnUpdateDate reads the setting again after the pause panel changes it.
/// </summary>
public class LeftRightUIController : MonoBehaviour {
	public Transform[] mirrorObjects;
	Vector3[] positions;

	void Start(){
		OnUpdateDate();
	}

	public void OnUpdateDate(){
		if(positions == null){
			positions = new Vector3[mirrorObjects.Length];
			for(int i = 0; i < mirrorObjects.Length; i++){
				positions[i] = mirrorObjects[i].localPosition;
			}
		}
		bool isLeft = GameSetting.GetInstance().playerConfiguration.isLeftHandAim;
		for(int i = 0; i < mirrorObjects.Length; i++){
			Vector3 p = positions[i];
			mirrorObjects[i].localPosition = new Vector3(isLeft ? -p.x : p.x, p.y, p.z);
		}
	}
}
