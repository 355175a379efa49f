using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Expects an HPManager on the same GameObject.
/// </summary>
public class slider_manager : MonoBehaviour
{
    public Slider slider;
    private HPManager hpmanager;

    // Start is called before the first frame update
    void Start()
    {
        hpmanager = GetComponent<HPManager>();
        StartCoroutine(initializeSlider());
    }

    // Update is called once per frame
    void Update()
    {
        slider.value = hpmanager.CurrentHP();
    }

    IEnumerator initializeSlider()
    {
        // Waits one frame so other Start methods, including SetMaxHP calls, have settled before
        // the range is read.
        yield return 0;

        slider.maxValue = hpmanager.MaxHP();
        slider.value = hpmanager.CurrentHP();
    }
}
