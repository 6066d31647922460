using UnityEngine;

public class WeaponDetialLogic : MonoBehaviour
{
    public void OnBack()
    {
        // Back returns to whichever level was open before this screen.
        LevelController.GetInstance().backLastLevel();
    }

    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }
}
