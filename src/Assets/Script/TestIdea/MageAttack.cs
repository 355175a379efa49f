/*
 * Plays an area pulse by scaling a child object up, one step per frame, until the multiplier
 * reaches radius, then back down to 1, and then restoring the saved scale.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MageAttack : MonoBehaviour
{

    public GameObject child;
    public float radius = 7f;
    public float spreading_speed = 10f;
    public float multiplier = 1f;

    public void Attack()
    {
        StartCoroutine(MakeAttack());
    }

    IEnumerator MakeAttack()
    {
        Vector3 original_scale = child.transform.localScale;

        while (multiplier < radius)
        {
            // The defaults step by 10 / 100 = 0.1, so growing from 1 to 7 takes about 60 frames
            // and shrinking takes as many again.
            child.transform.localScale = original_scale * (multiplier + spreading_speed/100);
            multiplier += spreading_speed/100;
            yield return 0;
        }


        while (multiplier > 1)
        {
            child.transform.localScale = original_scale * (multiplier - spreading_speed/100);
            multiplier -= spreading_speed/100;
            yield return 0;
        }

        

        // Resets the multiplier and the scale exactly, so rounding left from the float steps does
        // not carry into the next pulse.
        multiplier = 1;
        child.transform.localScale = original_scale;
        
    }
}
