using UnityEngine;

/// <summary>
/// The running mission as zombies see it: where kills and cash are reported, and the cash factor.
/// </summary>
public interface IStoryController {
	GameObject currentStoryGameObject { get; }
	float goldRate();
}
