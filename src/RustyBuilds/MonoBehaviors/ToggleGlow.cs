using UnityEngine;

namespace RustyBuilds.MonoBehaviors;

/// <summary>
/// Each use of the placed piece switches its lights, and those of its children, off or back on.
/// </summary>
public class ToggleGlow : MonoBehaviour, Interactable
{
	public bool Interact(Humanoid user, bool hold, bool alt)
	{
		if (hold)
		{
			return false;
		}
		foreach (Light light in GetComponentsInChildren<Light>())
		{
			light.enabled = !light.enabled;
		}
		return true;
	}
}
