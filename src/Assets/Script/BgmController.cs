using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BgmController : MonoBehaviour
{
    public AudioClip bgm;
    public float waitTime;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(PlayBgm());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator PlayBgm()
    {
        yield return new WaitForSeconds(waitTime);
        AudioSource.PlayClipAtPoint(bgm, transform.position, 0.3f);
    }
}
