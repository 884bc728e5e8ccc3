/*
 * Shared item helper, reached through instance. It keeps a ring pool of 10 inactive bows filled 1
 * s after Start. It also shows the HP pickup, spawns the kill-all effect and runs the arrow-rain
 * coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Manageritem : MonoBehaviour
{
    public static Manageritem instance;
    public GameObject Hp;
    public GameObject killall;
    public List<GameObject> archylist = new List<GameObject>();
    public GameObject archy, achybow;
    public Transform p1, p2;
    int index;
    // Start is called before the first frame update
    void Start()
    {
        instance = this;
        index = 0;
        // The pool is filled by MakeArchy 1 s after Start.
        Invoke("MakeArchy", 1);
    }
    void MakeArchy()
    {
        for (int i = 0; i < 10; i++)
        {
            archylist.Add(Instantiate(achybow));
        }
        for (int i = 0; i < archylist.Count; i++)
        {
            archylist[i].SetActive(false);
        }
    }
    /// <summary>
    /// Hands out pooled bows in turn and wraps the index to 0 after the last one, so with 10 bows
    /// the 11th call returns the first again, activated.
    /// </summary>
    public GameObject GetAchy()
    {
        GameObject pooled = archylist[index];
        pooled.SetActive(true);
        index++;
        if (index == archylist.Count)
        {
            index = 0;
        }
        return pooled;
    }
    public void CheckHp(Vector2 pos)
    {
        // Shows the pickup only while the player is hurt but alive; at 100 or at 0 and below,
        // nothing happens.
        if (Controil.instance.checkDie < 100 && Controil.instance.checkDie > 0)
        {
            Hp.SetActive(true);
            Hp.GetComponent<FlyflowSin>().OnEnableHp();
        }
    }
    public void ShowItemKillAll(Vector2 pos)
    {
        Instantiate(killall, pos, Quaternion.identity);
    }

    /// <summary>
    /// After 0.7 s, fires 4 volleys 0.5 s apart with 10 arrows each, 40 in all. The sound plays for
    /// j = 0, 3, 6 and 9. Arrows start between p1.x and p2.x, from p2.y up to 10 units higher,
    /// moving at (4, -7).
    /// </summary>
    public IEnumerator ItemArchy()
    {
        yield return new WaitForSeconds(0.7f);
        for (int i = 0; i < 4; i++)
        {
            yield return new WaitForSeconds(0.5f);
            for (int j = 0; j < 10; j++)
            {
                GameObject arrow = Instantiate(archy);

                if (j == 0 || j % 3 == 0)
                {
                    SoundManager.Instance.GetSoundArchiShoot();
                }
                // Each arrow is placed and launched after a 0.01 s wait, so a volley spreads over
                // about 0.1 s.
                yield return new WaitForSeconds(0.01f);
                arrow.transform.position = new Vector2(Random.Range(p1.position.x, p2.position.x), Random.Range(p2.position.y, p2.position.y + 10f));
                arrow.AddComponent<Rigidbody2D>();
                arrow.GetComponent<Arrow>().inshot = true;
                arrow.GetComponent<Arrow>().enabled = true;
                arrow.GetComponent<Rigidbody2D>().velocity = new Vector2(4, -7);
                arrow.SetActive(true);
            }
        }
    }


    // Update is called once per frame
    void Update()
    {

    }
}
