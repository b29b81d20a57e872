using UnityEngine;

/// <summary>
/// Moves the player by the D-pad: x along world +X, y along world +Z, facing the way he goes and
/// playing "run" while he moves.
/// </summary>
public class DotardPersonController : MonoBehaviour
{
	public DPadJoystick dPadJoystick;
	public float runSpeed = 4;

	private float speed;

	void Update ()
	{
		Vector3 direction = new Vector3 (dPadJoystick.actualMoviment.x, 0, dPadJoystick.actualMoviment.y);
		if (direction.x != 0 || direction.z != 0) {
			direction.Normalize ();
			speed = runSpeed;
			transform.rotation = Quaternion.LookRotation (direction);
			transform.Translate (direction * speed * Time.deltaTime, Space.World);
			animation.Play ("run");
		} else {
			speed = 0;
			animation.Stop ();
		}
	}

	public float GetSpeed ()
	{
		return speed;
	}

	public void stop ()
	{
		speed = 0;
	}
}
