using UnityEngine;

/// <summary>
/// Holds the gameplay scene's lights; SlotsGameplayScript blinks them through lightScript when a
/// fighter is killed.
/// </summary>
public class GameplayLightManager : MonoBehaviour
{
	public LightAnimScript lightScript;
}
