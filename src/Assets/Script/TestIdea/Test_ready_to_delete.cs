using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Test_ready_to_delete : MonoBehaviour
{
    private Rigidbody2D rb;
    private bool co_lock;

    // Start is called before the first frame update
    void Start()
    {
        co_lock = false;
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        // co_lock stops a new cycle starting while one runs; each cycle waits 1s, rises at 1
        // unit/s for 0.6s, then rests 2s.
        if(!co_lock) StartCoroutine("Dong");
    }

    IEnumerator Dong()
    {
        co_lock = true;

        yield return new WaitForSeconds(1f);
        rb.velocity = new Vector2(0, 1);
        yield return new WaitForSeconds(0.6f);
        rb.velocity = new Vector2(0, 0);
        yield return new WaitForSeconds(2f);

        co_lock = false;
    }
}
