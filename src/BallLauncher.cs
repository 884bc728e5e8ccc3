using UnityEngine;

/// <summary>
/// Enemy archer's arrow. It works out the launch that lands on the player along an arc rising h
/// above the higher end, under gravity, and in flight hits the first player part that it touches.
/// </summary>
public class BallLauncher : MonoBehaviour
{
    public bool inshow;
    public float h = 1;
    float gravity = 9.81f;
    Vector2 GetVelocity()
    {
        Vector2 start = transform.position;
        Vector2 end = Controil.instance.transform.position;
        float top = Mathf.Max(start.y, end.y) + h - start.y;
        float time = Mathf.Sqrt(2 * top / gravity) + Mathf.Sqrt(2 * (top - (end.y - start.y)) / gravity);
        return new Vector2((end.x - start.x) / time, Mathf.Sqrt(2 * gravity * top));
    }
    /// <summary>
    /// Where the arrow would be one second after the launch, without gravity.
    /// </summary>
    public Vector2 GetPosition()
    {
        return (Vector2)transform.position + GetVelocity();
    }
    public float GetData()
    {
        return GetVelocity().magnitude;
    }
    public void Launch()
    {
        transform.SetParent(null);
        GetComponent<Rigidbody2D>().gravityScale = 1;
        GetComponent<Rigidbody2D>().velocity = GetVelocity();
        inshow = true;
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (inshow && other.CompareTag("playerbody") && other.transform.root.GetComponent<Controil>())
        {
            Controil player = other.transform.root.GetComponent<Controil>();
            player.checkDie -= 30;
            Uimanager.instance.StartCoroutine(Uimanager.instance.ChangeValueSlide(player.checkDie));
            if (player.checkDie <= 0)
            {
                player.OnDie();
            }
            Manageritem.instance.CheckHp(transform.position);
            inshow = false;
        }
    }
}
