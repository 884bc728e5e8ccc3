/*
 * Runs one enemy archer on a timer cycle. EnableShot aims and draws, Shot launches the arrow, and
 * GetArchy loads a new arrow and schedules the next EnableShot 2 s later. For 1 s after each
 * EnableShot, GetShot is true and Update turns the bow toward the aim angle while pulling the
 * string and arrow back. OnDie runs once, through addScore: it scores the kill, drops any item,
 * lets the body fall apart, throws the bow and arrow, and returns the spawn point to ManagerEnamy.
 * OndesTroid then removes everything in three timed stages, ending with this object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnamyShoot : MonoBehaviour
{
    public bool GetShot;
    public Transform tagetkeocung;
    public List<GameObject> listachy = new List<GameObject>();
    public List<GameObject> AllBody = new List<GameObject>();
    float force = 50;
    float forcePosition = 1;
    public GameObject cung;
    public Transform instantiatePositon;
    bool addScore = true;
    /// <summary>
    /// The starting arrow's local pose. GetArchy reuses the position for each reloaded arrow.
    /// </summary>
    Vector3 positionLast, rotationLast;
    public bool haveitem;
    public GameObject archy, showarchy, preab, parent, groud;
    public List<GameObject> hpEffct = new List<GameObject>();
    public bool isdie;
    public int checkdie;
    int destroyStage;
    int index;
    private void Start()
    {
        // The first draw starts after a random 1–3 s.
        Invoke("EnableShot", Random.Range(1f, 3f));
        positionLast = archy.transform.localPosition;
        rotationLast = archy.transform.localEulerAngles;
        Invoke("ShowArchy", 0.1f);
        // The integer Range gives 0..5, so one enemy in six carries an item and plays its
        // animation.
        if (Random.Range(0, 6) == 1)
        {
            haveitem = true;
            GetComponent<Animator>().enabled = true;
        }
    }

    void ShowArchy()
    {
        showarchy.GetComponent<Canhcung>().enabled = true;
    }

    public void OnDie()
    {
        // addScore becomes false below, so scoring and the death sequence happen once.
        if (addScore)
        {
            if (haveitem)
            {
                Manageritem.instance.ShowItemKillAll(transform.position);
                GetComponent<EnamyShoot>().haveitem = false;
                GetComponent<Animator>().enabled = false;
                transform.Find("Canvas").gameObject.SetActive(false);

            }
            addScore = false;
            Uimanager.instance.UpdateScore();


            for (int i = 0; i < AllBody.Count; i++)
            {
                if (AllBody[i])
                {
                    if (AllBody[i].GetComponent<HingeJoint2D>())
                    {
                        AllBody[i].GetComponent<HingeJoint2D>().enabled = true;
                    }
                    if (AllBody[i].GetComponent<Rigidbody2D>())
                    {
                        AllBody[i].GetComponent<Rigidbody2D>().isKinematic = false;
                    }
                    // Parts are reparented to this object rather than detached, so the final
                    // Destroy(gameObject) also removes any that remain.
                    AllBody[i].transform.SetParent(gameObject.transform);
                }
            }

            if (archy)
                archy.transform.SetParent(null);

            if (cung)
            {
                cung.AddComponent<Rigidbody2D>();
                cung.GetComponent<EdgeCollider2D>().enabled = true;
                // The bow's vertical push is at least 10, so it is thrown upward.
                cung.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(Random.Range(-force, force), Random.Range(10, force)), new Vector2(Random.Range(-forcePosition, forcePosition), Random.Range(-forcePosition, forcePosition)));

            }
            if (archy)
            {
                if (!archy.GetComponent<Rigidbody2D>())
                {
                    archy.AddComponent<Rigidbody2D>();
                }
                // The launcher is turned off so the loose arrow is not fired.
                archy.GetComponent<BallLauncher>().enabled = false;
                archy.GetComponent<Rigidbody2D>().gravityScale = 1f;
                archy.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(Random.Range(-force, force), Random.Range(-force, force)), new Vector2(Random.Range(-forcePosition, forcePosition), Random.Range(-forcePosition, forcePosition)));

            }
            isdie = true;

            // Timeline after death: the ground falls at 1 s, stage 1 runs at 3.2 s, stage 2 runs 4
            // s later and stage 3 runs 5 s after that, about 12.2 s in all.
            Invoke("OndesTroid", 3.2f);
            // Frees this enemy's spawn point and removes it from the on-screen list.
            ManagerEnamy.instance.tranformEnamy.Add(instantiatePositon);
            ManagerEnamy.instance.enamyOnSceen.Remove(gameObject);
            Invoke("DestroyGround", 1);
        }
    }
    /// <summary>
    /// Each call advances destroyStage by one. Stages 1 and 2 schedule the next call, so the stages
    /// run in order, once each.
    /// </summary>
    public void OndesTroid()
    {
        destroyStage++;
        if (destroyStage == 1)
        {

            for (int i = 0; i < AllBody.Count; i++)
            {
                if (AllBody[i].GetComponent<HingeJoint2D>())
                {
                    AllBody[i].GetComponent<HingeJoint2D>().enabled = false;
                }
            }
            // Bow and arrow join AllBody so stage 2 also fades and destroys them.
            AllBody.Add(cung);
            if (archy)
            {
                AllBody.Add(archy);
                archy.transform.SetParent(null);
            }
            Invoke("OndesTroid", 4);
        }
        if (destroyStage == 2)
        {
            for (int i = 0; i < AllBody.Count; i++)
            {
                if (AllBody[i] && AllBody[i].GetComponent<Collider2D>())
                {
                    // The integer Range gives a delay of 0..3 s per piece. The piece then becomes
                    // a trigger so it drops through colliders, and it is destroyed 1 s later.
                    StartCoroutine(DelayDestroy(AllBody[i], Random.Range(0, 4)));
                }
            }
            Invoke("OndesTroid", 5);
        }
        if (destroyStage == 3)
        {
            Destroy(gameObject);
        }
    }
    void DestroyGround()
    {
        // The ground becomes a physics body, tilted by a random integer of -10..9 degrees.
        groud.AddComponent<Rigidbody2D>();
        groud.transform.Rotate(0, 0, Random.Range(-10, 10));
    }
    IEnumerator DelayDestroy(GameObject piece, float time)
    {
        yield return new WaitForSeconds(time);
        piece.GetComponent<Collider2D>().isTrigger = true;
        yield return new WaitForSeconds(1);
        Destroy(piece);
    }

    void RandumPosition()
    {
        if (!GetShot)
        {
            transform.position = new Vector3(Random.Range(6, 16), Random.Range(2.5f, 7), transform.position.z);
        }
    }
    void GetArchy()
    {
        if (!isdie)
        {
            GameObject arrow = Instantiate(preab);
            // The new arrow is held still, with no gravity, zero velocity and its launcher off,
            // until the next EnableShot.
            arrow.GetComponent<Rigidbody2D>().gravityScale = 0;
            arrow.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            arrow.transform.SetParent(parent.transform);
            arrow.transform.localPosition = positionLast;
            arrow.transform.localEulerAngles = new Vector3(0, -90, 0);
            arrow.GetComponent<BallLauncher>().enabled = false;
            arrow.GetComponent<BallLauncher>().inshow = false;
            arrow.SetActive(true);
            archy = arrow;
            Invoke("EnableShot", 2);
        }
    }
    void EnableShot()
    {
        if (!isdie)
        {
            GetShot = true;
            StartCoroutine(Delay());
            archy.SetActive(true);
            archy.transform.localEulerAngles = new Vector3(0, -90, 0);
            archy.GetComponent<BallLauncher>().enabled = true;
            archy.transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
            // maxStrength is the bow angle toward the launcher's aim point, minus 180; an aim
            // point directly left of parent gives 0. Update eases currStrength toward it.
            aimPoint = archy.GetComponent<BallLauncher>().GetPosition();
            maxStrength = AngleBetweenVector2(parent.transform.position, aimPoint) - 180;
            launchSpeed = archy.GetComponent<BallLauncher>().GetData();
            // Fires 1 s later, when Delay has already cleared GetShot and the draw has stopped.
            Invoke("Shot", 1f);
        }
    }
    void Shot()
    {
        if (!isdie)
        {
            SoundManager.Instance.GetSoundArchiShoot();
            archy.GetComponent<BallLauncher>().enabled = true;
            archy.GetComponent<BallLauncher>().Launch();
            // Puts the string back at its rest position after the release.
            tagetkeocung.transform.localPosition = new Vector3(0.235f, 0.026f, 0);
            Invoke("GetArchy", 0f);
        }
    }
    IEnumerator Delay()
    {
        yield return new WaitForSeconds(1);
        GetShot = false;
    }
    Vector2 backtaget;
    Vector2 aimPoint;
    // Update is called once per frame
    public float currStrength, maxStrength, recoveryRate;
    float launchSpeed;
    void Update()
    {
        if (GetShot)
        {

            // Rotates at recoveryRate degrees per second. With a rate of 90, moving from 0 to -45
            // takes 0.5 s.
            currStrength = Mathf.MoveTowards(currStrength, maxStrength, recoveryRate * Time.deltaTime);
            parent.transform.localEulerAngles = new Vector3(0, 0, currStrength);
            // While drawing, the string and the arrow move back at launchSpeed / 50 units per
            // second.
            tagetkeocung.transform.Translate((launchSpeed / 50) * Time.deltaTime, 0, 0);
            if (archy)
            {
                archy.transform.Translate(0, 0, -(launchSpeed / 50) * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// The same signed-angle helper as the player's: degrees from +x, negative when vec2 is below
    /// vec1.
    /// </summary>
    float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 difference = vec2 - vec1;
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, difference) * sign;
    }

}
