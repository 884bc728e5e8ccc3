using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player archer. Other scripts read the static instance for the player's position and health
/// (checkDie). It turns mouse drags into shots and collapses the body into physics pieces on death.
/// </summary>
public class Controil : MonoBehaviour
{
    public static Controil instance;
    public Transform taget;
    public Transform parent;
    public Transform parenachy;
    public GameObject arrchy;
    public GameObject arrchypreabfab;
    public float speed;
    public Transform tagetPosition;
    Vector3 rotay, position;
    public GameObject cung;
    public bool isdie;
    public List<GameObject> Listarrchy = new List<GameObject>();
    int index = 1;
    public List<GameObject> AllBody = new List<GameObject>();
    float force = 50;
    float forcePosition = 1;
    /// <summary>
    /// Player health, where 100 is full. Runner hits subtract from it, and HP pickups add 50 and
    /// clamp it at 100.
    /// </summary>
    public int checkDie = 100;
    private void Start()
    {
        instance = this;
        // The cursor marker is detached so that writing its world position every frame does not
        // depend on the player's transform.
        PointCheck.transform.SetParent(null);
        transform.position = Uimanager.instance.positionplayer.position;
        SetArChed();

    }
    public void OnDie()
    {
        // This guard makes the ragdoll and the lost screen run only once, even if several hits
        // land.
        if (!isdie)
        {
            
            for (int i = 0; i < AllBody.Count; i++)
            {
                // Only jointed parts get gravity and a solid collider. Every part with a
                // Rigidbody2D becomes dynamic and is unparented so it falls on its own.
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
            cung.AddComponent<Rigidbody2D>();
            cung.GetComponent<EdgeCollider2D>().enabled = true;
            // The bow gets a random push of up to ±50 on each axis, applied within ±1 unit of its
            // origin, so it spins off differently on each death.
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
    void SetArChed()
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
        rotay = arrchy.transform.localEulerAngles;
        position = arrchy.transform.localPosition;
    }
    void GetNewArrchy()
    {
        arrchy = Instantiate(arrchypreabfab);
        arrchy.transform.SetParent(parenachy);
        // Uses the pose recorded in SetArChed, with a fixed depth of 0.385.
        arrchy.transform.localPosition = new Vector3(position.x, position.y, 0.385f);
        arrchy.transform.localEulerAngles = rotay;
        arrchy.SetActive(true);
        arrchy.GetComponent<Arrow>().inshot = false;
    }

    public void Shot()
    {
        // Launch velocity is the vector from parent to taget multiplied by speed, so that child
        // offset sets the base speed.
        Vector2 posotn = (taget.position - parent.position);
        SoundManager.Instance.GetSoundArchiShoot();
        arrchy.SetActive(true);
        if (!arrchy.GetComponent<Rigidbody2D>())
        {
            arrchy.AddComponent<Rigidbody2D>();
        }
        arrchy.GetComponent<Rigidbody2D>().gravityScale = 1;
        arrchy.GetComponent<Rigidbody2D>().velocity = posotn * speed;
        // The arrow is unparented after its velocity is set, so it flies in world space instead of
        // following the bow.
        arrchy.transform.SetParent(null);
        arrchy.GetComponent<Arrow>().inshot = true;
        StartCoroutine(DelayForcheck(arrchy));
        Invoke("GetNewArrchy", 0.1f);
    }
    IEnumerator DelayForcheck(GameObject archyoff)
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
                    pointst = PointCheck.position;
                    getdown = true;
                    // For the point one unit to the left the helper returns 180, so subtracting
                    // 180 resets the bow to 0 degrees on press.
                    parent.transform.localEulerAngles = new Vector3(0, 0, AngleBetweenVector2(pointst, new Vector2(pointst.x - 1, pointst.y)) - 180);

                }
                if (Input.GetMouseButtonUp(0))
                {
                    getdown = false;
                    pointen = PointCheck.position;
                    // Release speed is the drag length times 4, clamped to the range 1 to 11. A
                    // 2-unit drag gives 8, and a 5-unit drag gives 11.
                    speed = Vector2.Distance(pointst, PointCheck.position);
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
                    // Puts the drawn holder back at rest after the shot.
                    ob.transform.localPosition = new Vector3(0, 0, 0);

                }
                // Only a drag to the left of the press point draws and aims the bow.
                if (getdown == true && PointCheck.position.x < pointst.x)
                {
                    // Draw depth is the drag length divided by 30, capped at 0.4. A 6-unit drag
                    // pulls ob back by 0.2 on z.
                    moveacheed = Vector2.Distance(pointst, PointCheck.position);
                    moveacheed /= 30;
                    if (moveacheed >= 0.4f)
                    {
                        moveacheed = 0.4f;
                    }
                    float posstion = -moveacheed;
                    ob.transform.localPosition = new Vector3(0, 0, posstion);
                    parent.transform.localEulerAngles = new Vector3(0, 0, AngleBetweenVector2(pointst, PointCheck.position) - 180);
                }
            }
        }
    }
    Vector2 pointst, pointcheck, pointen;
    bool getdown = false;
    float moveacheed;

    /// <summary>
    /// Returns the signed angle in degrees from +x to vec2 - vec1, in the range -180 to 180. The
    /// angle is negative when vec2 is below vec1.
    /// </summary>
    float AngleBetweenVector2(Vector2 vec1, Vector2 vec2)
    {
        Vector2 diference = vec2 - vec1;
        float sign = (vec2.y < vec1.y) ? -1.0f : 1.0f;
        return Vector2.Angle(Vector2.right, diference) * sign;
    }

    /// <summary>
    /// Parts unparented on death no longer go with this object, so they are destroyed explicitly
    /// here.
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
