/*
 * Fades the sprite in from transparent in 0.02 alpha steps. Each step waits at least 0.01 seconds,
 * so about 51 steps run. The grandchild object stays hidden until the fade ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Spawn_saber : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine("Spawn");
    }

    IEnumerator Spawn()
    {
        // Hides the first child's first child during the fade; this needs both levels of children
        // to exist.
        gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
        for(float i = 0.0f; i <= 1; i = i + 0.02f)
        {
            Color c = gameObject.GetComponent<SpriteRenderer>().color;
            c.a = i;
            gameObject.GetComponent<SpriteRenderer>().color = c;
            yield return new WaitForSeconds(0.01f);
        }
        gameObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
