using UnityEngine;

public class EuiqpItemNumController : MonoBehaviour {
    public UILabel label;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// A negative count hides the whole object, while zero and above are shown as text.
    /// </summary>
    public void setNum(int num)
    {
        if (num < 0) {
            gameObject.SetActive(false);
        }else{
            gameObject.SetActive(true);
            label.text = num.ToString();
        }
    }
}
