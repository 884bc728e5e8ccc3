/*
 * Moves the object along its right direction at MoveSpeed while swinging along its starting up
 * direction in a sine wave, and wraps it 30 units forward once it passes x = -5. pos tracks the
 * path without the swing. ptvate, saved in Awake, is the spawn point that OnEnableHp returns to.
 * HP-tagged objects hide in Start until Manageritem.CheckHp turns them on.
 */
using UnityEngine;

public class FlyflowSin : MonoBehaviour
{
    public float MoveSpeed = 5f;
    public float TimeDeath = 10f;
    public float frequency = 20.0f;  // Speed of sine movement
    public float magnitude = 0.5f;   // Size of sine movement
    Vector3 axis;
    public GameObject hpPaticcal;
    Vector3 pos;
    public GameObject TypeLoaiDan;
    public Vector3 ptvate;
    public GameObject showpaticcalaa;
    private void Start()
    {
        pos = transform.position;
        axis = transform.up;
        if (gameObject.CompareTag("hp"))
        {
            gameObject.SetActive(false);
        }
    }
    private void Update()
    {
        Move();
    }
    void Move()
    {
        pos += transform.right * Time.deltaTime * MoveSpeed;
        // The swing is magnitude * sin(time * frequency); the defaults give 0.5 units with a
        // period of about 0.31 s.
        transform.position = pos + axis * Mathf.Sin(Time.time * frequency) * magnitude;
        if (transform.position.x < -5)
        {
            // Both the transform and pos move 30 units, so the next frame continues from the new
            // place instead of snapping back.
            transform.Translate(30, 0, 0);
            pos += transform.right * 30;

        }
    }
    public void OnEnableHp()
    {
        transform.position = ptvate;
        pos = transform.position;

    }
    /// <summary>
    /// Spawns the HP particle at this point and hides the pickup.
    /// </summary>
    public void OnEnablePaticcal()
    {
        Instantiate(hpPaticcal, transform.position, Quaternion.identity);
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Awake runs before Start hides the object, so ptvate holds its scene position.
    /// </summary>
    private void Awake()
    {
        ptvate = gameObject.transform.position;
    }
    private void OnEnable()
    {
    }

    private void OnTriggerEnter2D(Collider2D other)
    {

    }
    int destroyCalls;
    public void OnDestroyOb()
    {

        // destroyCalls limits the effect to the first call. Child 2 is shown and detached so it
        // outlives this object, which is destroyed 0.1 s later.
        destroyCalls++;
        if (destroyCalls == 1)
        {
            transform.GetChild(2).gameObject.SetActive(true);
            transform.GetChild(2).SetParent(null);
            Destroy(gameObject, 0.1f);
        }

    }
}
