using UnityEngine;

/// <summary>
/// 准星狙击镜遮罩
/// </summary>
public class SnipScreenMask : MonoBehaviour {
	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update () {
   
	}
}
