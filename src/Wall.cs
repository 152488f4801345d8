/*
 * A breakable wall: each DamageWall call plays one of two chop clips, shows the damaged sprite and
 * subtracts the loss from hp. At zero or below, the wall may spawn one random entry of
 * hiddenObjects at its own position, then it hides its sprite and deactivates itself.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
	public Sprite dmgSprite;
	public AudioClip chopSound1;
	public AudioClip chopSound2;
	public int hp = 4;

	private SpriteRenderer spriteRenderer;

	public GameObject[] hiddenObjects;

	void Awake()
	{
		spriteRenderer = GetComponent<SpriteRenderer> ();
	}
		
	public void DamageWall (int loss)
	{
		SoundManager.instance.RandomizeSfx (chopSound1, chopSound2);
		spriteRenderer.sprite = dmgSprite;

		// With the default hp of 4 and a loss of 1, the fourth call breaks the wall.
		hp -= loss;


		if (hp <= 0) {
			if (hiddenObjects != null && hiddenObjects.Length > 0) {
				int randomIndex = Random.Range (0, hiddenObjects.Length);
				GameObject toInstantiate = hiddenObjects [randomIndex];
				// Only the tags Food, Soda, PowerUp and Enemy can spawn, each while its AIManager
				// counter is below its per-level maximum; a pick that fails is not retried.
				bool generate=false;
				if (toInstantiate.tag.Equals ("Food")) {
					if (AIManager.instance.hiddenFoodGeneratedInThisLevel < AIManager.instance.maxHiddenFoodPerLevel) {
						AIManager.instance.hiddenFoodGeneratedInThisLevel++;
						generate = true;
					}
				} else if (toInstantiate.tag.Equals ("Soda")) {
					if (AIManager.instance.hiddenSodaGeneratedInThisLevel < AIManager.instance.maxHiddenSodaPerLevel) {
						AIManager.instance.hiddenSodaGeneratedInThisLevel++;
						generate = true;
					}
				} else if (toInstantiate.tag.Equals ("PowerUp")) {
					if (AIManager.instance.hiddenPowerUpGeneratedInThisLevel < AIManager.instance.maxHiddenPowerUpPerLevel) {
						AIManager.instance.hiddenPowerUpGeneratedInThisLevel++;
						generate = true;
					}
				} else if (toInstantiate.tag.Equals ("Enemy")) {
					if (AIManager.instance.hiddenEnemiesGeneratedInThisLevel < AIManager.instance.maxHiddenEnemiesPerLevel) {
						AIManager.instance.hiddenEnemiesGeneratedInThisLevel++;
						generate = true;
					}
				}
				if (generate) {
					Instantiate (toInstantiate, gameObject.transform.position, Quaternion.identity);
				}
			}
		    spriteRenderer.enabled=false;
			gameObject.SetActive(false);
		}
		
	}

}
