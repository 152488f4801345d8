using UnityEngine;

public class DangerManager : MonoBehaviour {

    public Player thePlayer;
    private Animator anim; //Referencia a las animaciones

	// Use this for initialization
	void Awake () 
    {
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // At 10 food or less the danger animation plays. The trigger is set again every frame.
        if (thePlayer.GetFood() <= 10)
        {
            anim.SetTrigger("Danger");
        }
        else
        {
            anim.SetTrigger("NoDanger");
        }
	}
}
