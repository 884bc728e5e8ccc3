using UnityEngine;

/// <summary>
/// The enemy bow's string: each frame its line runs from the top tip through the string holder to
/// the bottom tip, so it follows the holder as it is pulled back.
/// </summary>
public class Canhcung : MonoBehaviour
{
    public Transform top, tagetkeocung, bottom;
    LineRenderer line;
    void Start()
    {
        line = GetComponent<LineRenderer>();
    }
    void Update()
    {
        line.SetPosition(0, top.position);
        line.SetPosition(1, tagetkeocung.position);
        line.SetPosition(2, bottom.position);
    }
}
