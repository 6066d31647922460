using UnityEngine;

/// <summary>
/// A cell part that EquipTableWeaponCell holds; it lays itself out in the scene, not in code.
/// </summary>
public class UICalcExpression : MonoBehaviour {
}
