/*
 * At scene start, picks a layout from the global level number: levels 1 and 2 place cars, and
 * levels 4 and 5 place bikes. Each loop activates a vehicle, parents it at the same-index spawn
 * point, freezes its physics and hides its first child.
 */
using UnityEngine;

public class seconndlevelCarScript : MonoBehaviour {
    /// <summary>
    /// Spawn points for the level 1 car layout and the level 4 bike layout.
    /// </summary>
    public Transform[] startPos;

    /// <summary>
    /// Spawn points for the level 2 car layout and the level 5 bike layout.
    /// </summary>
    public Transform[] startPosheli;



    public GameObject[] Carrs;
    public GameObject[] Bikes;
    public int number;
    void Start() {
        // Level 3, and any value other than 1, 2, 4 or 5, leaves every vehicle as it was.
        if (GlobalGameHandler.LevelNo == 1) {
            carloadonSecondLevel();
        }
        if (GlobalGameHandler.LevelNo == 2) {

            carloadonthirdLevel();

        }
       
        if (GlobalGameHandler.LevelNo == 4) {
            Bikesloadon5thLevel();
        }
        if (GlobalGameHandler.LevelNo == 5) {
            Bikesloadon6thLevel();

        }

       



    }

    // Update is called once per frame
    void Update() {

    }

    public void carloadonSecondLevel() {

        // Loops over Carrs, so startPos needs at least as many entries as Carrs or indexing
        // throws.
        for (int p = 0; p < Carrs.Length; p++) {

            Carrs[p].gameObject.SetActive(true);
            Carrs[p].gameObject.transform.position = startPos[p].transform.position;

            // The position is set before parenting, so the kept world position is the spawn point
            // and the car then follows it.
            Carrs[p].gameObject.transform.SetParent(startPos[p].gameObject.transform);
            Carrs[p].gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;

            Carrs[p].gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }

    }


    public void Bikesloadon5thLevel() {

        for (int i = 0; i < Bikes.Length; i++) {

            Bikes[i].gameObject.SetActive(true);
            Bikes[i].gameObject.transform.position = startPos[i].transform.position;

            Bikes[i].gameObject.transform.SetParent(startPos[i].gameObject.transform);
            Bikes[i].gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;

            Bikes[i].gameObject.transform.GetChild(0).gameObject.SetActive(false);

        }

    }

    public void Bikesloadon6thLevel() {

        for (int u = 0; u < Bikes.Length; u++) {

            Bikes[u].gameObject.SetActive(true);
            Bikes[u].gameObject.transform.position = startPosheli[u].transform.position;

            Bikes[u].gameObject.transform.SetParent(startPosheli[u].gameObject.transform);
            Bikes[u].gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;

            Bikes[u].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            // After parenting, zeroing the local rotation aligns the bike with its spawn point's
            // orientation.
            Bikes[u].gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

    }

    public void carloadonthirdLevel() {
        Debug.Log("in func");
        // Fixed indices 3 down to 0: Carrs and startPosheli need at least four entries, and cars
        // past index 3 are untouched.
        for (int p = 3; p >= 0; p--)
        {
            Debug.Log("in func");

            Carrs[p].gameObject.SetActive(true);
            Carrs[p].gameObject.transform.position = startPosheli[p].transform.position;

            Carrs[p].gameObject.transform.SetParent(startPosheli[p].gameObject.transform);
            Carrs[p].gameObject.transform.GetComponent<Rigidbody>().isKinematic = true;

            Carrs[p].gameObject.transform.GetChild(0).gameObject.SetActive(false);
            Carrs[p].gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
        }

    }
















}
