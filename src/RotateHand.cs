/*
 * Handles a trigger touching an object named ballHit by removing that ball, zeroing the pending
 * score, crediting the bowler, playing the bowled sound and running a catch animation on the
 * parent's Animator, then returning it to normal a second later.
 */
using UnityEngine;

public class RotateHand : MonoBehaviour
{

    Animator anim;


    void Start()
    {
        anim = transform.parent.GetComponent<Animator>();
    }
    void OnTriggerEnter2D(Collider2D _col)
    {
        if (_col.name == "ballHit")
        {
            Debug.Log("*********************111111********************");
            Destroy(_col.gameObject);
            PlayerController._obj.TEMP_SCORE = 0;
            PlayerController._obj.UpdateScore(0, _Players.BOWLER);
            SoundManagaer._obj.PlayBowledSound();

            // Clearing both flags first leaves only catch set.
            StopAnimation();
            anim.SetBool("catch", true);
            Invoke("BackToNormal",1);
        }
    }

    void BackToNormal(){

        StopAnimation();
        anim.SetBool("normal", true);

    }

    void StopAnimation()
    {
        anim.SetBool("catch", false);
        anim.SetBool("normal", false);
    }
}
