/*
 * Plays a melee attack animation by moving the transform in timed coroutine steps. Attack shows
 * three child blocks, shakes the object, hides the blocks, then jumps beside target, slides toward
 * it and returns to the position recorded after the shake. blue_or_red mirrors the horizontal
 * offsets so the approach can come from either side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AssasinAttack : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public GameObject child_block_1;
    public GameObject child_block_2;
    public GameObject child_block_3;
    public Vector2 target;
    /// <summary>
    /// Sign multiplied into the approach offsets: 1 starts right of target and moves left, -1
    /// starts left and moves right.
    /// </summary>
    public int blue_or_red = 1;
    public float oscillation_waiting_time = 0.005f;
    public float original_place_waiting_time = 0.1f;
    public float new_place_waiting_time_before = 0.2f;
    public float new_place_waiting_time_after = 0.1f;
    public float new_place_distance_before = 0.25f;
    public float new_place_movement_speed = 0.08f;
    public float new_place_movement_duration = 0.01f;


    // Start is called before the first frame update
    void Start()
    {
        child_block_1.SetActive(false);
        child_block_2.SetActive(false);
        child_block_3.SetActive(false);
        rb2d = GetComponent<Rigidbody2D>();
    }

    public void Attack()
    {
        StartCoroutine(MakeAttack());
    }

    IEnumerator MakeAttack()
    {
        child_block_1.SetActive(true);
        child_block_2.SetActive(true);
        child_block_3.SetActive(true);

        // The shake steps 0.01 left 5 times, right 10 times, then left 5 times, swinging 0.05 each
        // way and ending at the starting x.
        for(int i = 0; i < 5; i++)
        {
            rb2d.transform.position = new Vector2(rb2d.transform.position.x - 0.01f, rb2d.transform.position.y);
            yield return new WaitForSeconds(oscillation_waiting_time);
        }
        for(int i = 0; i < 10; i++)
        {
            rb2d.transform.position = new Vector2(rb2d.transform.position.x + 0.01f, rb2d.transform.position.y);
            yield return new WaitForSeconds(oscillation_waiting_time);
        }
        for (int i = 0; i < 5; i++)
        {
            rb2d.transform.position = new Vector2(rb2d.transform.position.x - 0.01f, rb2d.transform.position.y);
            yield return new WaitForSeconds(oscillation_waiting_time);
        }

        // Saved here so the object returns after the approach; a repeat call to Attack before this
        // finishes runs a second coroutine on the same transform.
        Vector2 original_pos = transform.position;
        child_block_1.SetActive(false);
        child_block_2.SetActive(false);
        child_block_3.SetActive(false);
        yield return new WaitForSeconds(original_place_waiting_time);

        // With the defaults and blue_or_red = 1, this places the object 0.25 right of target.x;
        // the loop below then moves 3 × 0.08 = 0.24 left, ending 0.01 right of target.
        rb2d.transform.position = new Vector2(target.x + new_place_distance_before * blue_or_red, target.y);
        yield return new WaitForSeconds(new_place_waiting_time_before);

        for(int i = 0; i < 3; i++)
        {
            rb2d.transform.position = new Vector2(rb2d.transform.position.x - new_place_movement_speed * blue_or_red, rb2d.transform.position.y);
            yield return new WaitForSeconds(new_place_movement_duration);
        }

        yield return new WaitForSeconds(new_place_waiting_time_after);
        rb2d.transform.position = original_pos;
    }
}
