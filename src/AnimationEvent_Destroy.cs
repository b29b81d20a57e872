using UnityEngine;

[RequireComponent (typeof (Animation))]

public class AnimationEvent_Destroy : MonoBehaviour {
	
	/// <summary>
	/// Called from an animation event; removes this whole object.
	/// </summary>
	void SelfDestroy() {			
		// Remove the gameobject this script is attached to from the scene			
		Destroy(transform.gameObject);
	}
	
}
