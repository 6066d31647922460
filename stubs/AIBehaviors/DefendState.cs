// Stand-in for the AI Behaviors kit: DefendState, the state an AI defends in (passed to OnStartDefending/OnStopDefending).
using UnityEngine;

public class DefendState : MonoBehaviour
{
}
