using UnityEngine;

/// <summary>
/// The "BulletController" object that all weapons share.
/// </summary>
public class BulletController : MonoBehaviour {
}
