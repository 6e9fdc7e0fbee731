/*
 * Once this object's EnemyHealthController reports zero health, detaches every part listed in
 * pats, a single time, so they remain in the scene on their own.
 */
using UnityEngine;

public class Exposn : MonoBehaviour
{
    public GameObject[] pats;
    bool isDestroy;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(GetComponent<EnemyHealthController>().isHealthZero && !isDestroy)
        {
            isDestroy = true;
            foreach(GameObject child in pats)
            {
                child.transform.SetParent(null);
            }
        }
    }
}
