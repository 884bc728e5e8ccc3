using UnityEngine;

public class EnamyHandCheck : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }
    /// <summary>
    /// The collider stays a trigger until it leaves the object named Body, and then it turns solid.
    /// </summary>
    private void OnTriggerExit2D(Collider2D coll)
    {

        if (coll.gameObject.name == "Body")
        {
            GetComponent<Collider2D>().isTrigger = false;

        }
    }

}
