using UnityEngine;

/// <summary>
/// A grid whose row is centred on its own position: Reposition spaces the active children
/// cellWidth apart (or cellHeight apart, top down, when vertical) around the middle.
/// </summary>
public class UIGridMid : MonoBehaviour {
	public float cellWidth = 100f;
	public float cellHeight = 100f;
	public bool vertical;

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
			t.localPosition = vertical ? new Vector3(0, -offset * cellHeight, t.localPosition.z) : new Vector3(offset * cellWidth, 0, t.localPosition.z);
			k++;
		}
	}
}
