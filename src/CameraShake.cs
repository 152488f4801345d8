/*
 * Shakes a transform by offsetting it randomly from the local position saved when enabled, while
 * the shake timer counts down, then puts it back at that position.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Transform camTransform;	
    public float shake;
	public float shakeAmount = 0.7f;
	public float decreaseFactor = 1.0f;
	Vector3 originalPos;
	
	void Awake()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent(typeof(Transform)) as Transform;
		}
	}
	
	void OnEnable()
	{
		originalPos = camTransform.localPosition;
	}

	void Update()
	{

		if (shake > 0)
		{
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			// With shake 0.5 and decreaseFactor 1, shaking lasts about half a second.
			shake -= Time.deltaTime * decreaseFactor;
		}		
		else
		{
            shake = 0.0f;
			    camTransform.localPosition = originalPos;
		}
	}
}
