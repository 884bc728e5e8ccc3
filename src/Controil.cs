/*
 * Drives the player's bow from mouse input. Pressing records a start point, dragging left pulls
 * the string back and turns the bow, and releasing turns the drag length into arrow speed and
 * fires. Each frame while play is on, Update moves PointCheck to the cursor in world space, and
 * the press, drag and release branches share pointStart and getdown. Shot releases the current
 * arrow as a physics body and schedules GetNewArrchy to put a fresh one in the bow 0.1 s later.
 * OnDie runs once, guarded by isdie: it loosens and detaches the body parts, bow and arrow so they
 * fall, then reports the loss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Controil : MonoBehaviour
{
    /// <summary>
    /// Set in Start; other scripts reach the player's state through it, for example checkDie.
    /// </summary>
    public static Controil instance;
    public Transform taget;
    public Transform parent;
    public Transform parenachy;
    public GameObject arrchy;
    public GameObject arrchypreabfab;
    public float speed;
    public Transform tagetPosition;
    Vector3 rotation, position;
    public GameObject cung;
    public bool isdie;
    public List<GameObject> Listarrchy = new List<GameObject>();
    int index = 1;
    public List<GameObject> AllBody = new List<GameObject>();
    float force = 50;
    float forcePosition = 1;
    /// <summary>
    /// Health-like value where 100 is full. Enemy hits subtract from it and HP particles add to it,
    /// capped at 100.
    /// </summary>
    public int checkDie = 100;
    private void Start()
    {
        instance = this;
        // Detached so PointCheck no longer moves with the player's transform when it is set to the
        // cursor.
        PointCheck.transform.SetParent(null);
        transform.position = Uimanager.instance.positionplayer.position;
        SetArched();

    }
    public void OnDie()
    {
        if (!isdie)
        {
            
            for (int i = 0; i < AllBody.Count; i++)
            {
                // Only parts with a HingeJoint2D get gravity and a solid collider, while every
                // part with a Rigidbody2D becomes non-kinematic so physics moves it.
                if (AllBody[i].GetComponent<HingeJoint2D>())
                {
                    AllBody[i].GetComponent<HingeJoint2D>().enabled = true;
                    AllBody[i].GetComponent<Rigidbody2D>().gravityScale = 1;
                    if (AllBody[i].GetComponent<Collider2D>())
                    {
                        AllBody[i].GetComponent<Collider2D>().isTrigger = false;
                    }
                }
                if (AllBody[i].GetComponent<Rigidbody2D>())
                {
                    AllBody[i].GetComponent<Rigidbody2D>().isKinematic = false;
                }
                AllBody[i].transform.SetParent(null);
            }
            arrchy.transform.SetParent(null);
            // A new Rigidbody2D is added here, which is one reason the isdie guard must keep this
            // block from running twice.
            cung.AddComponent<Rigidbody2D>();
            cung.GetComponent<EdgeCollider2D>().enabled = true;
            cung.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(Random.Range(-force, force), Random.Range(-force, force)), new Vector2(Random.Range(-forcePosition, forcePosition), Random.Range(-forcePosition, forcePosition)));
            if (!arrchy.GetComponent<Rigidbody2D>())
            {
                arrchy.AddComponent<Rigidbody2D>();
            }
            arrchy.GetComponent<Rigidbody2D>().gravityScale = 1;
            arrchy.GetComponent<Rigidbody2D>().AddForceAtPosition(new Vector2(Random.Range(-force, force), Random.Range(-force, force)), new Vector2(Random.Range(-forcePosition, forcePosition), Random.Range(-forcePosition, forcePosition)));
            isdie = true;
            Uimanager.instance.OnLost();
        }
    }
    /// <summary>
    /// Keeps the starting arrow at index 0 plus 20 inactive copies in Listarrchy. It also records
    /// the arrow's local pose, which GetNewArrchy reuses for each new arrow.
    /// </summary>
    void SetArched()
    {
        Listarrchy.Add(arrchy);
        for (int i = 0; i < 20; i++)
        {
            Listarrchy.Add(Instantiate(arrchypreabfab));
        }
        for (int i = 1; i < Listarrchy.Count; i++)
        {
            Listarrchy[i].SetActive(false);
        }
        rotation = arrchy.transform.localEulerAngles;
        position = arrchy.transform.localPosition;
    }
    void GetNewArrchy()
    {
        arrchy = Instantiate(arrchypreabfab);
        arrchy.transform.SetParent(parenachy);
        // Uses the pose recorded in SetArched, with a fixed depth of 0.385.
        arrchy.transform.localPosition = new Vector3(position.x, position.y, 0.385f);
        arrchy.transform.localEulerAngles = rotation;
        arrchy.SetActive(true);
        arrchy.GetComponent<Arrow>().inshot = false;
    }

    public void Shot()
    {
        SoundManager.Instance.GetSoundArchiShoot();
        arrchy.SetActive(true);
        if (!arrchy.GetComponent<Rigidbody2D>())
        {
            arrchy.AddComponent<Rigidbody2D>();
        }
        arrchy.GetComponent<Rigidbody2D>().gravityScale = 1;
        // Velocity is the offset from parent to taget scaled by speed, which Update clamps to
        // 1..11 just before calling Shot.
        arrchy.GetComponent<Rigidbody2D>().velocity = (taget.position - parent.position) * speed;
        arrchy.transform.SetParent(null);
        arrchy.GetComponent<Arrow>().inshot = true;
        StartCoroutine(DelayForcheck(arrchy));
        Invoke("GetNewArrchy", 0.1f);
    }
    IEnumerator DelayForcheck(GameObject arrow)
    {
        yield return new WaitForSeconds(3);
    }
    enum Styletouch
    {
        down, up, isnull
    }
    Styletouch gettouch = Styletouch.isnull;
    // Update is called once per frame
    void Update()
    {
        if (Uimanager.instance.isPlay)
        {
            pos = Input.mousePosition;
            pos.z = 0;
            pos = Camera.main.ScreenToWorldPoint(pos);
            PointCheck.position = pos;
            if (!isdie)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    pointStart = PointCheck.position;
                    getdown = true;
                    // On press the second point lies directly left of the start, so the difference
                    // is (-1, 0), the angle is 180 and the bow is reset to 180 - 180 = 0 degrees.
                    parent.transform.localEulerAngles = new Vector3(0, 0, AngleBetweenVector2(pointStart, new Vector2(pointStart.x - 1, pointStart.y)) - 180);

                }
                if (Input.GetMouseButtonUp(0))
                {
                    getdown = false;
                    pointEnd = PointCheck.position;
                    // Drag distance times 4, clamped: a 2-unit drag gives 8, a 3-unit drag gives
                    // 12 and is capped to 11, and 0.1 units gives 0.4 and is raised to 1.
                    speed = Vector2.Distance(pointStart, PointCheck.position);
                    speed *= 4;
                    if (speed > 11)
                    {
                        speed = 11;
                    }
                    if (speed < 1)
                    {
                        speed = 1f;
                    }
                    Shot();
                    // Returns the pulled string to rest after the shot.
                    ob.transform.localPosition = new Vector3(0, 0, 0);

                }
                // The string is pulled only while the cursor is left of the press point.
                if (getdown == true && PointCheck.position.x < pointStart.x)
                {
                    // A 6-unit drag gives depth 0.2, and any drag of 12 units or more is held at
                    // 0.4.
                    drawDepth = Vector2.Distance(pointStart, PointCheck.position);
                    drawDepth /= 30;
                    if (drawDepth >= 0.4f)
                    {
                        drawDepth = 0.4f;
                    }
                    ob.transform.localPosition = new Vector3(0, 0, -drawDepth);
                    parent.transform.localEulerAngles = new Vector3(0, 0, AngleBetweenVector2(pointStart, PointCheck.position) - 180);
                }
            }
        }
    }
    Vector2 pointStart, pointcheck, pointEnd;
    bool getdown = false;
    float drawDepth;

    /// <summary>
    /// Returns the signed angle in degrees from +x to vec2 - vec1, in -180..180, and negative when
    /// vec2 is below vec1. For example, (0,0) to (0,-1) gives -90.
    /// </summary>
    float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 difference = vec2 - vec1;
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, difference) * sign;
    }

    /// <summary>
    /// Body parts, the arrow and the bow may have been detached on death, so they are destroyed
    /// explicitly rather than with this object.
    /// </summary>
    private void OnDestroy()
    {

        for (int i = 0; i < AllBody.Count; i++)
        {
            Destroy(AllBody[i]);
        }
        Destroy(arrchy);
        Destroy(cung);
    }
    public Transform PointCheck;
    Vector3 pos;
    public Transform ob;
}
