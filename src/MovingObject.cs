using UnityEngine;
using System.Collections;

/// <summary>
/// Base of Player and Enemy: steps one cell at a time, blocked by whatever is on blockingLayer.
/// </summary>
public abstract class MovingObject : MonoBehaviour
{
	public float moveTime = 0.1f;
	public LayerMask blockingLayer;

	private BoxCollider2D boxCollider;
	private Rigidbody2D rb2D;
	private float inverseMoveTime;

	protected virtual void Start ()
	{
		boxCollider = GetComponent<BoxCollider2D> ();
		rb2D = GetComponent<Rigidbody2D> ();
		inverseMoveTime = 1f / moveTime;
	}

	/// <summary>
	/// The cast runs with this object's own collider switched off, so it does not hit itself. When
	/// nothing blocks, the object moves to the next cell over moveTime.
	/// </summary>
	protected bool Move (int xDir, int yDir, out RaycastHit2D hit)
	{
		Vector2 start = transform.position;
		Vector2 end = start + new Vector2 (xDir, yDir);

		boxCollider.enabled = false;
		hit = Physics2D.Linecast (start, end, blockingLayer);
		boxCollider.enabled = true;

		if (hit.transform == null) {
			StartCoroutine (SmoothMovement (end));
			return true;
		}
		return false;
	}

	protected IEnumerator SmoothMovement (Vector3 end)
	{
		float sqrRemainingDistance = (transform.position - end).sqrMagnitude;
		while (sqrRemainingDistance > float.Epsilon) {
			Vector3 newPosition = Vector3.MoveTowards (rb2D.position, end, inverseMoveTime * Time.deltaTime);
			rb2D.MovePosition (newPosition);
			sqrRemainingDistance = (transform.position - end).sqrMagnitude;
			yield return null;
		}
	}

	/// <summary>
	/// When something holding a T blocks the step, that T goes to OnCantMove.
	/// </summary>
	protected virtual void AttemptMove<T> (int xDir, int yDir) where T : Component
	{
		RaycastHit2D hit;
		if (Move (xDir, yDir, out hit))
			return;

		T hitComponent = hit.transform.GetComponent<T> ();
		if (hitComponent != null)
			OnCantMove (hitComponent);
	}

	protected abstract void OnCantMove<T> (T component) where T : Component;
}
