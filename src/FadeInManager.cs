/*
 * Fires the EndTextFadeIn trigger on this object's Animator when FadeIn is called.
 */
using UnityEngine;

public class FadeInManager : MonoBehaviour {

    private Animator anim;
 
	void Awake () {
        anim = GetComponent<Animator>();
	}
 
    public void FadeIn()
    {
        anim.SetTrigger("EndTextFadeIn");
    }

}
