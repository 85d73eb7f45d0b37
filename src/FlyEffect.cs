using UnityEngine;

/// <summary>
/// The high-altitude effect: its particle systems play or stop together.
/// </summary>
public class FlyEffect : MonoBehaviour
{
    public bool isStop = true;

    public void ShowEffect()
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Play();
        }
        isStop = false;
    }

    public void stopEffect()
    {
        foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>())
        {
            particle.Stop();
        }
        isStop = true;
    }
}
