using UnityEngine;

/// <summary>
/// A one-shot sound: PlayEffect plays the clip Sound/name on an object of that name, which removes
/// itself once the sound is over.
/// </summary>
public class SoundEffect : MonoBehaviour
{
    public float life = 1;

    /// <summary>
    /// Silent while sound is off. The delay is in samples, as AudioSource.Play takes it.
    /// </summary>
    public static void PlayEffect(string name, float volume, float pitch, ulong delay = 0)
    {
        if (!GameData.isSoundOn)
        {
            return;
        }
        GameObject effect = new GameObject(name);
        AudioSource source = effect.AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Sound/" + name);
        source.volume = volume;
        source.pitch = pitch;
        source.Play(delay);
        effect.AddComponent<SoundEffect>().life += delay / 44100f;
    }

    void Update()
    {
        life -= Time.unscaledDeltaTime;
        if (life <= 0)
        {
            Destroy(gameObject);
        }
    }
}
