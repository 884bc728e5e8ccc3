/*
 * Moves an enemy along its local x at speed until it reaches the player's x taken at Start. It
 * waits there 4 s, then moves on. OnDie scores once, drops the axe as a physics body, and 0.1 s
 * later adds a 3D Rigidbody and destroys the enemy 2 s after that.
 */
using UnityEngine;

public class Enmayrun : MonoBehaviour
{
    public float speed;
    float force = 100;
    float forcePosition = 1;
    public int hPmax;
    public Animator amin;
    public GameObject ax;
    public int checkdie;
    bool isdie;
    float target;
    public void OnDie()
    {
        if (!isdie)
        {
            isdie = true;
            Uimanager.instance.UpdateScore();
            if (!ax.GetComponent<Rigidbody2D>())
            {
                ax.AddComponent<Rigidbody2D>();
            }
            ax.transform.SetParent(null);
            Invoke("OnDestroi", 0.1f);
        }
        // Runs on every call, so the enemy stops even if it was already dead.
        speed = 0;
    }
    void OnDestroi()
    {
        gameObject.AddComponent<Rigidbody>();
        Destroy(gameObject, 2);
    }
    float time;
    bool call = true;
    // Start is called before the first frame update
    void Start()
    {
        checkdie = 0;
        target = Controil.instance.transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        // An enemy at x = 5 with target 0 moves until x ≤ 0.1, then waits. After 4 s call becomes
        // false for good, so the else branch moves it every frame.
        if (transform.position.x <= target + 0.1f && call)
        {
            time += Time.deltaTime;
            if (time >= 4)
            {
                call = false;
            }
        }
        else
        {
            transform.Translate(speed * Time.deltaTime, 0, 0);
        }
    }
}
