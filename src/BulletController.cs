using UnityEngine;

/// <summary>
/// The scene object "BulletController" that all weapons share; EndlessSniperWeaponBehavior makes it
/// when the scene lacks it.
/// </summary>
public class BulletController : MonoBehaviour {
}
