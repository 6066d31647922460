using UnityEngine;

/// <summary>
/// A row centred on its own position: Reposition spaces the active children cellWidth apart.
/// </summary>
public class UIGridMid : MonoBehaviour {
	public float cellWidth = 100f;

	public void Reposition(){
		int n = 0;
		for(int i = 0; i < transform.childCount; i++){
			if(transform.GetChild(i).gameObject.activeSelf){
				n++;
			}
		}
		int k = 0;
		for(int i = 0; i < transform.childCount; i++){
			Transform t = transform.GetChild(i);
			if(!t.gameObject.activeSelf){
				continue;
			}
			float offset = k - (n - 1) / 2f;
			t.localPosition = new Vector3(offset * cellWidth, 0, t.localPosition.z);
			k++;
		}
	}
}
