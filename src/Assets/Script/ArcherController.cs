/*
 * Shows a brief attack beam: ArcherAttack starts a coroutine that enables the beam's two-point
 * LineRenderer from this object toward dir, then hides it 0.2 seconds later; Start must run first
 * to set lr.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArcherController : MonoBehaviour
{
    public GameObject beam;
    private LineRenderer lr;

    // Start is called before the first frame update
    void Start()
    {
        lr = beam.GetComponent<LineRenderer>();
        lr.positionCount = 2;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ArcherAttack(Vector3 dir)
    {
        StartCoroutine(Attack(dir));
    }

    IEnumerator Attack(Vector3 dir)
    {
        lr.enabled = true;
        lr.SetPosition(0, transform.position - new Vector3(0.0f, 0.0f, 0.01f));
        // The end point is the archer's position plus dir, so the length of dir sets the beam's
        // length; both ends share the same -0.01 z shift.
        lr.SetPosition(1, transform.position + dir - new Vector3(0.0f, 0.0f, 0.01f));

        yield return new WaitForSeconds(0.2f);
        lr.enabled = false;

        yield return null;

    }
}
