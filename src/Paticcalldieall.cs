using UnityEngine;

public class Paticcalldieall : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.killAll.Play();
        Destroy(gameObject, 3);
    }

    // Update is called once per frame
    void Update()
    {
        // The effect drifts up and left at (-6, 18) units per second for its 3 s life.
        transform.Translate(new Vector2(-6, 18) * Time.deltaTime);
    }
}
