/*
 * Runs a test lunge whenever makeattack is set, for example from the Inspector. The body moves
 * 0.65 units right, pauses, moves back, snaps to its start position and re-enables the trail.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class saber_attack_script : MonoBehaviour
{
    /// <summary>
    /// Guards the coroutine, so a request made while a lunge is running is dropped rather than
    /// overlapped.
    /// </summary>
    private bool in_attack;
    public bool makeattack;
    private Rigidbody2D rb;

    private TrailRenderer tr;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        tr = GetComponent<TrailRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        if(makeattack){
            attack();
            // Cleared straight away, so one set of the flag gives at most one attack.
            makeattack = false;
        }
    }


    void attack()
    {
        if(!in_attack) StartCoroutine("make_attack");
    }

    IEnumerator make_attack()
    {
        in_attack = true;
        // The trail stays off during the lunge and the snap back, and comes on once the object is
        // at rest.
        tr.enabled = false;

        Vector3 curr_pos = transform.position;
        rb.velocity = new Vector3(5, 0, 0);
        yield return new WaitForSeconds(0.13f);
        rb.velocity = Vector3.zero;
        yield return new WaitForSeconds(0.04f);
        rb.velocity = new Vector3(-5, 0, 0);
        yield return new WaitForSeconds(0.13f);
        rb.velocity = Vector3.zero;

        // Snapping back to the saved position removes any drift left by the two physics-driven
        // legs.
        transform.position = curr_pos;

        tr.enabled = true;
        in_attack = false;
    }
}
