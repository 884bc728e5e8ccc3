/*
 * Healing particle. Start plays the sound, takes the player's position at that moment and scatters
 * the particle while it flies there at speed. On arrival, Stop heals 50 capped at 100, updates the
 * slider, and destroys the particle 2 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PaticalHp : MonoBehaviour
{
    Vector2 target;
    public float speed;
    bool move;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.Instance.HP.Play();
        // The target is fixed here, so later player movement is not followed.
        target = Controil.instance.gameObject.transform.position;
        StartCoroutine(Scatter());
        move = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (move)
        {
            transform.position = Vector2.MoveTowards(transform.position, target, speed * Time.deltaTime);
            // Exact equality works because MoveTowards returns the target itself once it is within
            // one step.
            if (transform.position.y == target.y && transform.position.x == target.x)
            {
                Stop();
            }
        }
    }
    void Stop()
    {
        transform.GetChild(0).gameObject.SetActive(true);
        Destroy(GetComponent<ParticleSystem>());
        move = false;
        // For example, 80 + 50 = 130, which is capped to 100.
        Controil.instance.checkDie += 50;
        if (Controil.instance.checkDie > 100)
        {
            Controil.instance.checkDie = 100;
        }
        Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(50));
        Destroy(gameObject, 2);
    }
    IEnumerator Scatter()
    {
        float offsetX = Random.Range(-0.5f, 0.5f);
        float offsetY = Random.Range(-0.5f, 0.5f);
        // Offsets are in ±0.5, so each of up to 100 steps moves by at most about 0.167 per axis.
        // The loop stops once Stop clears move.
        for (int i = 0; i < 100; i++)
        {
            yield return new WaitForSeconds(0.005f);
            transform.Translate(offsetX / 3, offsetY / 3, 0);
            if (!move)
            {
                break;
            }
        }

    }
}
