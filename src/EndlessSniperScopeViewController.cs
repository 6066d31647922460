/*
 * Shows the scope gun whose object name equals the given weapon name and hides the rest; with no
 * match, every gun is hidden.
 */
using UnityEngine;
using System.Xml.Serialization;

public class EndlessSniperScopeViewController : MonoBehaviour {
    public GameObject[] guns;
	// Use this for initialization
	void Start () {
	
	}
    public void activeGun(string weaponName)
    {
        foreach (GameObject go in guns)
        {
            if (go.name == weaponName)
            {
                go.SetActive(true);

            }
            else
            {
                go.SetActive(false);
            }
        }
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
