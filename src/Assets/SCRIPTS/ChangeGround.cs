/*
 * Re-skins and recolors a ground object from a shared static code. Other code sets GroundInfo and
 * raises SetGround, and the next Update clears the flag and applies the change once. The ranges
 * 1–9, 10–18 and 19–26 pick the first three sprites, with a color offset inside the range. Any
 * other value uses sprite 3 and color 9.
 */
using UnityEngine;

public class ChangeGround : MonoBehaviour
{
    public static int GroundInfo;
    public Sprite[] GroundSprites;
    public Color[] GroundColors;

    public static Transform Ground;
    public static bool SetGround;
    void Start()
    {
        Ground = transform;
        GroundInfo = 0;
        SetGround = false;
    }
    void Update()
    {
        if(SetGround == true)
        {
            SetGround = false;
            ChangeGroundNow();
        }
    }
    public void ChangeGroundNow()
    {
        if (GroundInfo >= 1 && GroundInfo <= 9)
        {
            ChangeGroundSprite(GroundSprites[0]);
            ChangeGroundColor(GroundColors[GroundInfo - 1]);
        }
        else if (GroundInfo >= 10 && GroundInfo <= 18)
        {
            ChangeGroundSprite(GroundSprites[1]);
            // For example, GroundInfo 12 picks sprite 1 and color 12 − 10 = 2.
            ChangeGroundColor(GroundColors[GroundInfo - 10]);
        }
        else if (GroundInfo >= 19 && GroundInfo <= 26)
        {
            ChangeGroundSprite(GroundSprites[2]);
            ChangeGroundColor(GroundColors[GroundInfo - 19]);
        }
        else
        {
            ChangeGroundSprite(GroundSprites[3]);
            ChangeGroundColor(GroundColors[9]);
        }
    }

    public void ChangeGroundSprite(Sprite sprite)
    {
        for (int i = 0; i < Ground.childCount; i++)
        {
            // Each child needs a SpriteRenderer.
            Ground.GetChild(i).GetComponent<SpriteRenderer>().sprite = sprite;
        }
    }
    public void ChangeGroundColor(Color color)
    {
        Ground.GetComponent<Renderer>().material.color = color;
    }
}
