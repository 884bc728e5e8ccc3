/*
 * When something tagged playerbody hits this object, it takes 100 from the player's checkDie and
 * kills the player once that reaches 0, pushing the hit part hard. Every such hit also spawns an
 * effect and asks Manageritem about an HP pickup.
 */
using UnityEngine;

public class EnamyrunAcyack : MonoBehaviour
{
    public GameObject instanceefct;
    float force = 5000;
    float forcePosition = 1;
    // Start is called before the first frame update
    void Start()
    {



    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "playerbody")
        {
            Debug.Log("DDDD");
            if (coll.transform.root.gameObject.GetComponent<Controil>())
            {
                // checkDie starts at 100, so one hit from full takes it to 0 and kills.
                coll.transform.root.gameObject.GetComponent<Controil>().checkDie -= 100;

                if (coll.transform.root.gameObject.GetComponent<Controil>().checkDie <= 0)
                {
                    Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(Controil.instance.checkDie));

                    coll.transform.root.gameObject.GetComponent<Controil>().OnDie();
                    coll.gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(Random.Range(-force, force), Random.Range(-force, force)), new Vector2(Random.Range(-forcePosition, forcePosition), Random.Range(-forcePosition, forcePosition)));
                }
            }
            // CheckHp only shows the pickup while 0 < checkDie < 100, so a fatal hit spawns none.
            Manageritem.instance.CheckHp(transform.position);
            // The hit effect is removed after 1 s.
            Destroy(Instantiate(instanceefct, transform.position, Quaternion.identity), 1);
        }
    }

}
