using UnityEngine;
using System.Xml.Serialization;
public class EndlessSniperStoryController : MonoBehaviour {
    public GameObject storyObject; 
	// Use this for initialization
	void Start () {
        // The story object is shown only when this flag is set.
        if(GameSetting.GetInstance().playerConfiguration.isNotNewToScopeMode)
        {
            storyObject.SetActive(true);
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
