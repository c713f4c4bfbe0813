/*
 * Holds UI references for showing a player's name, score and image.
 */
using UnityEngine;
using UnityEngine.UI;

public class PDataUI : MonoBehaviour
{
    public Text pNameText;
    public Text pScoreText;
    public Image pImg;
}
