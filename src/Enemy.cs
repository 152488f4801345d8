using UnityEngine;

/// <summary>
/// On each enemy turn steps one cell toward the player; when the player blocks the step, it hits
/// the player for playerDamage.
/// </summary>
public class Enemy : MovingObject
{
	public int playerDamage;

	private Transform target;

	protected override void Start ()
	{
		GameManager.instance.AddEnemyToList (this);
		target = GameObject.FindGameObjectWithTag ("Player").transform;
		base.Start ();
	}

	public void MoveEnemy ()
	{
		int xDir = 0;
		int yDir = 0;

		// Already in the player's column it moves along the column, otherwise along the row.
		if (Mathf.Abs (target.position.x - transform.position.x) < float.Epsilon)
			yDir = target.position.y > transform.position.y ? 1 : -1;
		else
			xDir = target.position.x > transform.position.x ? 1 : -1;

		AttemptMove<Player> (xDir, yDir);
	}

	protected override void OnCantMove<T> (T component)
	{
		Player hitPlayer = component as Player;
		hitPlayer.LoseFood (playerDamage);
	}
}
