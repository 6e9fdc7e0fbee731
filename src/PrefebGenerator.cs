/*
 * Spawns waves of prefabs under ParentPrefeb at random heights around PrefebPostion's local
 * position. Start spawns one wave with LevelTwoControllerPrefeb1 and schedules WaitForGrains,
 * which after a delay flips status and spawns a second wave with LevelTwoControllerPrefeb2. Update
 * repeats this each time the countdown in timeInstantiate[0] expires, so the two wave kinds
 * alternate. LevelNo decides the delays, height ranges and x offsets, and whether a wave adds
 * prefeb[2].
 */
using System.Collections;
using IndieGameStudio.MissionSystem;
using UnityEngine;

public class PrefebGenerator : MonoBehaviour
{
    public GameObject[] prefeb;
    public float[] timeInstantiate;
    public GameObject ParentPrefeb;
    public GameObject PrefebPostion;
    Vector3 pos;
    bool status;
    float timeeStart;
    bool status1;

    void Start()
    {
        // The first element is both the countdown and, through this saved copy, its reset value,
        // so timeInstantiate needs at least one element.
        timeeStart = timeInstantiate[0];
        pos = PrefebPostion.transform.localPosition;
        // status starts false, so this first wave uses prefeb[1].
        LevelTwoControllerPrefeb1();
        // First delays: level 6 waits 7 s, levels 8 and 9 wait 5 s, level 10 waits 5.5 s, and
        // level 5 and all others wait 4 s.
        if (GlobalGameHandler.LevelNo == 6)
        {
            StartCoroutine(WaitForGrains(7));
        }
        else if(GlobalGameHandler.LevelNo == 5)
        {
            StartCoroutine(WaitForGrains(4));
        }
        else if (GlobalGameHandler.LevelNo == 8)
        {
            StartCoroutine(WaitForGrains(5));
        }
        else if (GlobalGameHandler.LevelNo == 9)
        {
            StartCoroutine(WaitForGrains(5));
        }
        else if (GlobalGameHandler.LevelNo == 10)
        {
            StartCoroutine(WaitForGrains(5.5f));
        }
        else
        {
            StartCoroutine(WaitForGrains(4));
        }
    }

    IEnumerator WaitForGrains(float t)
    {
        yield return new WaitForSeconds(t);
        // Trace: status is false at Start, so this first run sets it true and
        // LevelTwoControllerPrefeb2 spawns prefeb[3]. The next timer wave then uses prefeb[0], and
        // the following delayed wave flips status back and spawns prefeb[1]. prefeb therefore
        // needs at least four elements.
        status = !status;
        // Once set, status1 lets Update's countdown run on levels 5 and 14.
        status1 = true;
        LevelTwoControllerPrefeb2();
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing counts down while timeScale is 0, and the WaitForSeconds delays also run on
        // scaled time.
        if (Time.timeScale != 0)
        {
            if (GlobalGameHandler.LevelNo == 5 || GlobalGameHandler.LevelNo == 14)
            {
                if (!status1)
                {
                    return;
                }
            }
            timeInstantiate[0] -= Time.deltaTime;
            if (timeInstantiate[0] <= 0)
            {
                // Each expiry starts one more WaitForGrains, so if timeeStart is shorter than the
                // delay several can be pending, and each one flips status.
                timeInstantiate[0] = timeeStart;
                LevelTwoControllerPrefeb1();
                // Later delays differ from Start's: levels 6, 8 and 9 drop to 4 s, and level 10
                // stays at 5.5 s.
                if (GlobalGameHandler.LevelNo == 5 || GlobalGameHandler.LevelNo == 6)
                {
                    StartCoroutine(WaitForGrains(4));
                }
                else if (GlobalGameHandler.LevelNo == 10)
                {
                    StartCoroutine(WaitForGrains(5.5f));
                }
                else
                {
                    StartCoroutine(WaitForGrains(4));
                }

            }
        }
    }

    void LevelTwoControllerPrefeb1()
    {
        if (status)
        {
            if (GlobalGameHandler.LevelNo == 4)
            {
                pos = new Vector3(pos.x, Random.Range(-180f, 48f), pos.z);
            }
            else
            {
                pos = new Vector3(pos.x, Random.Range(-180f, 48f), pos.z);
            }
            // The prefab is created at pos in world space, then parented and given a new local
            // position, so only the local values decide where it ends up. SetParent keeps world
            // scale by adjusting localScale, hence the reset to 1.
            GameObject prefeb1 = Instantiate(prefeb[0], pos, Quaternion.identity);
            prefeb1.transform.SetParent(ParentPrefeb.transform);
            if (GlobalGameHandler.LevelNo == 4)
            {
                // Its local y is drawn again from -168 to 42, while x and z come from
                // PrefebPostion's local position.
                prefeb1.transform.localPosition = new Vector3(pos.x, Random.Range(-168f, 42f), pos.z);
            }
            else
            {
                prefeb1.transform.localPosition = new Vector3(pos.x, Random.Range(-168f, 42f), pos.z);
            }
            prefeb1.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            pos = new Vector3(pos.x, Random.Range(-180f, 48f), pos.z);
            GameObject prefeb1 = Instantiate(prefeb[1], pos, Quaternion.identity);
            prefeb1.transform.SetParent(ParentPrefeb.transform);
            if (GlobalGameHandler.LevelNo == 4)
            {
                prefeb1.transform.localPosition = new Vector3(pos.x, Random.Range(-168f, 42f), pos.z);
            }
            else
            {
                prefeb1.transform.localPosition = new Vector3(pos.x, Random.Range(-168f, 42f), pos.z);
            }
            prefeb1.transform.localScale = new Vector3(1, 1, 1);
        }

        // These levels, and level 6 while status is true, get no prefeb[2] in this wave.
        if (GlobalGameHandler.LevelNo == 5 || (GlobalGameHandler.LevelNo == 6 && status) || GlobalGameHandler.LevelNo == 8 || GlobalGameHandler.LevelNo == 9 || GlobalGameHandler.LevelNo == 12 || GlobalGameHandler.LevelNo == 10
            || GlobalGameHandler.LevelNo == 14)
        {
            return;
        }
        else
        {
            GameObject prefeb2 = Instantiate(prefeb[2], pos, Quaternion.identity);
            prefeb2.transform.SetParent(ParentPrefeb.transform);
            if (GlobalGameHandler.LevelNo == 4)
            {
                prefeb2.transform.localPosition = new Vector3(pos.x + Random.Range(100f, 120f), Random.Range(-156f, 110f), pos.z);
            }
            else if (GlobalGameHandler.LevelNo == 6 || GlobalGameHandler.LevelNo == 8 || GlobalGameHandler.LevelNo == 9 || GlobalGameHandler.LevelNo == 11)
            {
                // prefeb[2] is placed ahead in x, by 180 to 230 units on levels 6, 8, 9 and 11 and
                // by 100 to 120 elsewhere. Level 4 uses a taller height range.
                prefeb2.transform.localPosition = new Vector3(pos.x + Random.Range(180f, 230f), Random.Range(-140f, 40f), pos.z);
            }
            else
            {
                prefeb2.transform.localPosition = new Vector3(pos.x + Random.Range(100f, 120f), Random.Range(-140f, 40f), pos.z);
            }
            prefeb2.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void LevelTwoControllerPrefeb2()
    {
        if (status)
        {
            pos = new Vector3(pos.x, Random.Range(-185f, 45f), pos.z);
            GameObject prefeb1 = Instantiate(prefeb[3], pos, Quaternion.identity);
            prefeb1.transform.SetParent(ParentPrefeb.transform);
            if (GlobalGameHandler.LevelNo == 4)
            {
                prefeb1.transform.localPosition = new Vector3(pos.x + Random.Range(0f, 2f), Random.Range(-168f, 42f), pos.z);
            }
            else
            {
                prefeb1.transform.localPosition = new Vector3(pos.x + Random.Range(0f, 2f), Random.Range(-185f, 45f), pos.z);
            }
            prefeb1.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            pos = new Vector3(pos.x, Random.Range(-185f, 45f), pos.z);
            GameObject prefeb1 = Instantiate(prefeb[1], pos, Quaternion.identity);
            prefeb1.transform.SetParent(ParentPrefeb.transform);
            if (GlobalGameHandler.LevelNo == 4 || GlobalGameHandler.LevelNo == 6 || GlobalGameHandler.LevelNo == 8 || GlobalGameHandler.LevelNo == 9 || GlobalGameHandler.LevelNo == 11)
            {
                // On levels 4, 6, 8, 9 and 11 this prefeb[1] sits 20 to 30 units ahead of pos.x;
                // on other levels it sits 0 to 2 units ahead.
                prefeb1.transform.localPosition = new Vector3(pos.x + Random.Range(20f, 30f), Random.Range(-168f, 42f), pos.z);
            }
            else
            {
                prefeb1.transform.localPosition = new Vector3(pos.x + Random.Range(0f, 2f), Random.Range(-185f, 45f), pos.z);
            }
            prefeb1.transform.localScale = new Vector3(1, 1, 1);
        }

        // Unlike LevelTwoControllerPrefeb1, levels 8 and 9 do get prefeb[2] in this wave.
        if (GlobalGameHandler.LevelNo == 5 || (GlobalGameHandler.LevelNo == 6 && status) || GlobalGameHandler.LevelNo == 10
            || GlobalGameHandler.LevelNo == 14 || GlobalGameHandler.LevelNo == 12)
        {
            return;
        }
        else
        {
            GameObject prefeb2 = Instantiate(prefeb[2], pos, Quaternion.identity);
            prefeb2.transform.SetParent(ParentPrefeb.transform);
            if (GlobalGameHandler.LevelNo == 4)
            {
                prefeb2.transform.localPosition = new Vector3(pos.x + Random.Range(100f, 120f), Random.Range(-156f, 110f), pos.z);
            }
            else if (GlobalGameHandler.LevelNo == 6 || GlobalGameHandler.LevelNo == 8 || GlobalGameHandler.LevelNo == 9)
            {
                // Level 11 falls to the else branch here, unlike the matching choice in
                // LevelTwoControllerPrefeb1, so its offset is 100 to 120.
                prefeb2.transform.localPosition = new Vector3(pos.x + Random.Range(200f, 210f), Random.Range(-140f, 40f), pos.z);
            }
            else
            {
                prefeb2.transform.localPosition = new Vector3(pos.x + Random.Range(100f, 120f), Random.Range(-140f, 40f), pos.z);
            }
            prefeb2.transform.localScale = new Vector3(1, 1, 1);
        }
    }

}
