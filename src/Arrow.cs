using UnityEngine;

/// <summary>
/// The player's and the arrow rain's arrows. While inshot, the first enemy archer, runner or
/// pickup that it touches takes the hit, and the arrow counts no more.
/// </summary>
public class Arrow : MonoBehaviour
{
    public bool inshot;
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (!inshot)
        {
            return;
        }
        GameObject root = other.transform.root.gameObject;
        if (root.GetComponent<EnamyShoot>())
        {
            root.GetComponent<EnamyShoot>().OnDie();
        }
        else if (root.GetComponent<Enmayrun>())
        {
            Enmayrun run = root.GetComponent<Enmayrun>();
            run.checkdie++;
            if (run.checkdie >= run.hPmax)
            {
                run.OnDie();
            }
        }
        else if (other.GetComponent<FlyflowSin>())
        {
            if (other.CompareTag("hp"))
            {
                other.GetComponent<FlyflowSin>().OnEnablePaticcal();
            }
            else
            {
                other.GetComponent<FlyflowSin>().OnDestroyOb();
                Manageritem.instance.StartCoroutine(Manageritem.instance.ItemArchy());
            }
        }
        else
        {
            return;
        }
        inshot = false;
    }
}
