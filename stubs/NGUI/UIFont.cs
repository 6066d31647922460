// Stand-in for the NGUI interface kit: UIFont, a bitmap font that labels are printed with.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
