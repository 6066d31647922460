// Stand-in for the AI Behaviors kit: ProjectileCollider marks the trigger collider of a projectile.
using UnityEngine;

public class ProjectileCollider : MonoBehaviour
{
}
