/*
 * While up is positive, the sprite rises upFactor units per second and loses one unit of alpha per
 * second, as up counts down.
 */
using UnityEngine;

public class TextPopup : MonoBehaviour
{
	public float upFactor = 1.0f;//Lerp Modifier
	public float up;
	SpriteRenderer spriteRenderComponent = null;

	void  Awake (){
		spriteRenderComponent = GetComponent<SpriteRenderer> ();
	}

	void Update ()
	{
		Vector3 pos = transform.position;
		Color colorSprite = spriteRenderComponent.color;

		if (up > 0) {
			pos.y += Time.deltaTime * upFactor;
			colorSprite.a -= Time.deltaTime * 1.0f;
			spriteRenderComponent.color = colorSprite;
			up-= Time.deltaTime;
		} else if (up<0) {
			Destroy (gameObject);
		}
		transform.position = pos;
	}

	public void SetStartPosition(Vector3 position){
		transform.position = position;
	}

}
