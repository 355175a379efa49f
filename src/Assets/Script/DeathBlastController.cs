/*
 * Particle burst that destroys itself half a second after Start and can be tinted with SetColor,
 * which maps x, y, z to red, green, blue.
 */
using UnityEngine;

public class DeathBlastController : MonoBehaviour
{
    private float duration = 0.5f;
    private ParticleSystem particle;

    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, duration);
    }

    public void SetColor(Vector3 color)
    {
        // Fetched on first use, since nothing else sets particle.
        if (particle == null)
        {
            particle = GetComponent<ParticleSystem>();
        }

        Color co = Color.black;
        co.r = color.x;
        co.g = color.y;
        co.b = color.z;

        var main = particle.main;
        main.startColor = co;
    }
}
