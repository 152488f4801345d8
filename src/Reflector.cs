/*
 * Follows the target each frame, copying its position but fixing z at -1.
 */
using UnityEngine;

public class Reflector : MonoBehaviour {

	public Transform target;

	void Update () {
		if (target != null) {

			Vector3 position = target.position;
			position.z = -1;
			transform.position = position;			
		}
	}
}
