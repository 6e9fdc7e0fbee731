/*
 * Reskins shared materials once in Start, based on the global environment selection: 0 means day,
 * 1 means night and 2 means destruction textures.
 */
using UnityEngine;

public class EnviornmentChange : MonoBehaviour
{
    public Material[] materials;

    public Texture[] day_Texture;
    public Texture[] night_Texture;
    public Texture[] destruction_Texture;



    // Use this for initialization
    void Start()
    {
        if (GlobalGameHandler.envSelection == 0)
        {
            // Texture i goes onto material i, so each chosen texture array must be at least as
            // long as materials.
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].mainTexture = day_Texture[i];
            }
        }
        else if (GlobalGameHandler.envSelection == 1)
        {
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].mainTexture = night_Texture[i];
            }
        }
        else if (GlobalGameHandler.envSelection == 2)
        {
            // Any other selection value leaves every material's texture unchanged.
            for (int i = 0; i < materials.Length; i++)
            {
                materials[i].mainTexture = destruction_Texture[i];
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

}
