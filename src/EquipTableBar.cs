using UnityEngine;

/// <summary>
/// Inspector-set range values, UI root and draggable panel for the equip table.
/// </summary>
public class EquipTableBar : MonoBehaviour
{
    public float topRange;

    public float range;

    public UIRoot root;

    public UIDraggablePanel panel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void OnDrag(float rate)
    {
    }
}
