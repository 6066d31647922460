// Stand-in for the NGUI interface kit: UIDraggablePanel, a panel whose contents the player drags (only referenced by src/).
using UnityEngine;

public class UIDraggablePanel : MonoBehaviour
{
}
