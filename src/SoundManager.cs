using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;
    public AudioSource archiShoot, HP, killAll;
    private void Awake()
    {
        Instance = this;
    }
    public void GetSoundArchiShoot()
    {
        archiShoot.Play();
    }
}
