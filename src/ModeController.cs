/*
 * Shows one mode panel at a time, working with the MainMenuController on the same GameObject; mode
 * holds the shown index, with -1 meaning none.
 */
using UnityEngine;
using UnityEngine.UI;
public class ModeController : MonoBehaviour
{
    public GameObject[] Modes;
    public int mode = -1;
    void Start()
    {

        foreach (GameObject obj in Modes)
        {
            obj.SetActive(false);
        }
    }

    void Update()
    {

    }


    public void BackToModeSelection()
    {
        mode = -1;

        GetComponent<MainMenuController>().MainMenuPanal.SetActive(false);
        GetComponent<MainMenuController>().ModeSelection.SetActive(true);

        foreach (GameObject obj in Modes)
        {
            obj.SetActive(false);
        }
    }
    public void SelectModeNo(int mod)
    {
        GetComponent<MainMenuController>().ModeSelection.SetActive(false);

        // Logged before assignment, so this prints the previously selected mode.
        Debug.Log("Mode No   " + mode);

        mode = mod;
        foreach (GameObject obj in Modes)
        {
            obj.SetActive(false);
        }
        // mod must be a valid index into Modes.
        Modes[mode].SetActive(true);
    }

}
