using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// While the round is played, brings an archer to a free spawn point every timeEnamy seconds and
/// a runner to runPosition every timeRun seconds.
/// </summary>
public class ManagerEnamy : MonoBehaviour
{
    public static ManagerEnamy instance;
    public List<Transform> tranformEnamy = new List<Transform>();
    public List<GameObject> enamyOnSceen = new List<GameObject>();
    public GameObject enamyPrefab, runPrefab;
    public Transform runPosition;
    public float timeEnamy = 3, timeRun = 10;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Invoke("AddEnamy", timeEnamy);
        Invoke("AddRun", timeRun);
    }
    void AddEnamy()
    {
        if (Uimanager.instance.isPlay)
        {
            if (tranformEnamy.Count > 0)
            {
                Transform point = tranformEnamy[Random.Range(0, tranformEnamy.Count)];
                GameObject enamy = Instantiate(enamyPrefab, point.position, Quaternion.identity);
                enamy.GetComponent<EnamyShoot>().instantiatePositon = point;
                enamyOnSceen.Add(enamy);
                tranformEnamy.Remove(point);
            }
            Invoke("AddEnamy", timeEnamy);
        }
    }
    void AddRun()
    {
        if (Uimanager.instance.isPlay)
        {
            Instantiate(runPrefab, runPosition.position, Quaternion.identity);
            Invoke("AddRun", timeRun);
        }
    }
}
