/*
 * Grid-moving player that spends one energy per move attempt, chops walls it bumps into, gains
 * energy and damage from pickups, and loses energy to enemy hits. Energy and damage are read from
 * the game manager on start and written back when the player is disabled, which carries them
 * across level reloads. Input is read only while the game is unpaused and it is the player's turn,
 * and each attempt hands the turn away.
 */
using UnityEngine;
using UnityEngine.UI;

public class Player : MovingObject {

	public int wallDamage = 1;

	public int pointsPerFood = 10;

	public int pointsPerSoda = 20;

	public float restartLevelDelay = 1f;

	public Text foodText;

	public RectTransform foodTextPopUp;

	public AudioClip moveSound1;

	public AudioClip moveSound2;

	public AudioClip eatSound1;

	public AudioClip eatSound2;

	public AudioClip drinkSound1;

	public AudioClip drinkSound2;

	public AudioClip gameOverSound;

	public AudioClip powerUpSound;

	public AudioClip restartSound;

	public ParticleSystem playerParticleSystem;

	public GameObject shaker;

	private Animator animator;

	private Vector2 touchOrigin = -Vector2.one;

	private int food;

	private Vector3 resetPosition;

	// Use this for initialization
	protected override void Start () {
		animator = GetComponent<Animator> ();

		food = GameManager.instance.playerFoodPoints;

		wallDamage = GameManager.instance.playerDamagePoints;

		updateStatus ();

		base.Start ();
	}

	/// <summary>
	/// Shows the damage number until it reaches the AI manager's power-up cap, then shows Max
	/// instead.
	/// </summary>
	void updateStatus(){
		if (wallDamage < AIManager.instance.maxPowerUpAllowed) {
			foodText.text = "Damage: " + wallDamage + " Energy: " + food;		
		} else {
			foodText.text = "Damage: Max"+" Energy: " + food;		
		}
	}

	/// <summary>
	/// Also runs when the player disables itself at the exit or on reset, so the values are stored
	/// before the scene reloads.
	/// </summary>
	private void OnDisable(){
		GameManager.instance.playerFoodPoints = food;
		GameManager.instance.playerDamagePoints = wallDamage;
	}

	// Update is called once per frame
	void Update () {

		if (!GameManager.instance.isPaused ()) {
		
				if (!GameManager.instance.playersTurn)
						return;

				int horizontal = 0;
				int vertical = 0;

				horizontal = ( int) Input.GetAxisRaw ("Horizontal");
				vertical = (int) Input.GetAxisRaw ("Vertical");

				// Horizontal wins over vertical: axes (1, -1) become a move of (1, 0), so moves
				// are never diagonal.
				if (horizontal != 0)
						vertical = 0;

				if (horizontal != 0 || vertical != 0) {
						AttemptMove<Wall> (horizontal, vertical);
				}		
		} else {
			touchOrigin = -Vector2.one;
		}
	}

	protected override void AttemptMove<T>(int xDir, int yDir){
		
				// Energy is spent even when a wall blocks the move.
				food --;

				updateStatus ();
		
				base.AttemptMove<T> (xDir, yDir);
		
				RaycastHit2D hit;
		
				if (Move (xDir, yDir, out hit)) {
						SoundManager.instance.RandomizeSfx (moveSound1,moveSound2);
				}

				CheckIfGameOver ();

				GameManager.instance.playersTurn = false;
		}

	private void OnTriggerEnter2D (Collider2D other){
		if(other.tag == "Exit"){
			// Disabling stops Update from taking input while the delayed reload waits.
			Invoke ("Restart",restartLevelDelay);
			enabled = false;
		}else if(other.tag == "Food"){
			food+=pointsPerFood;
			foodText.text = "+" + pointsPerFood + " Energy: " + food;
			SoundManager.instance.RandomizeSfx(eatSound1,eatSound2);
			other.gameObject.SetActive(false);

			PopUp("Food",transform.position);
		}else if(other.tag == "Soda"){
			food+=pointsPerSoda;
			foodText.text = "+" + pointsPerSoda + " Energy: " + food;
			SoundManager.instance.RandomizeSfx(drinkSound1,drinkSound2);
			other.gameObject.SetActive(false);

			PopUp("Soda",transform.position);
		}else if(other.tag == "PowerUp"){

			Debug.Log ("PowerUp!!!!");

			// Damage rises by one up to the cap. With a cap of 3, damage 2 becomes 3 and the text
			// shows Max Damage. At the cap the pickup is still removed.
			if(wallDamage < AIManager.instance.maxPowerUpAllowed){
				wallDamage += 1;
				if(wallDamage == AIManager.instance.maxPowerUpAllowed){
					foodText.text = "Max Damage";
				}else{
					foodText.text = "+1 Damage";
				}
				SoundManager.instance.RandomizeSfx(powerUpSound,powerUpSound);


				PopUp("PowerUp",transform.position);
			}

			other.gameObject.SetActive(false);

		}else if(other.tag == "Symbol"){

		}

	}

	private void PopUp(string what, Vector3 whatPosition){
		GameManager.instance.PopupLabel (what, whatPosition);
	}

	protected override void OnCantMove<T> (T component){

		// Only walls reach here, since Update calls AttemptMove with Wall, and the chop animation
		// plays only if the wall survives the hit.
		Wall hitWall = component as Wall;

		hitWall.DamageWall(wallDamage);

		if(hitWall.hp > 0){
			animator.SetTrigger ("playerChop");
		}

		if(playerParticleSystem != null){

			playerParticleSystem.transform.position = hitWall.transform.position;

			playerParticleSystem.Play();
		}
	}

	private void Restart() {
		Application.LoadLevel (Application.loadedLevel);
	}

	/// <summary>
	/// Input stays off for restartLevelDelay seconds, then ResetPosition moves the player and
	/// re-enables it.
	/// </summary>
	public void ResetPlayer(Vector3 newPosition){
		Invoke ("ResetPosition", restartLevelDelay);
		enabled = false;
		resetPosition = newPosition;

		SoundManager.instance.RandomizeSfx (restartSound, restartSound);
	}

	private void ResetPosition(){
		transform.position = resetPosition;
		enabled = true;
	}

	public void LoseFood(int loss){
		animator.SetTrigger ("playerHit");
		food -= loss;
		foodText.text = "-" + loss +" Energy: " + food;

		if(shaker != null){
			CameraShake cameraShaker = shaker.GetComponent<CameraShake>();
			if(cameraShaker != null){
				cameraShaker.shake = 0.5f;
			}

		}

		// A loss of exactly 10 shows the first enemy's popup; any other amount shows the second.
		if(loss == 10){
			PopUp("enemy1Hit",transform.position);
		}else{
			PopUp("enemy2Hit",transform.position);
		}

		CheckIfGameOver ();
	}

	private void CheckIfGameOver(){
		// At zero or below the game ends: input stops, the music stops and the game manager is
		// told.
		if (food <= 0) {
			enabled = false;
			SoundManager.instance.PlaySingle(gameOverSound);
			SoundManager.instance.musicSource.Stop();
			GameManager.instance.GameOver();
		}
	}

	public int GetFood(){
		return food;
	}
}
