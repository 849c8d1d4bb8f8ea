/*
 * Each frame shows Global.Money as the text "x " followed by the amount, and hides the text and
 * both images while Global.MainMenu is true, showing them again otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class MunitionSystem : MonoBehaviour
{
    #region Variables
    public Text TextMunition;

    public RawImage RawImageBackground;

    public RawImage RawImageMunition;
    #endregion

    #region Methods
    private void Update()
    {
        TextMunition.text = "x " + Global.Money;
        if (Global.MainMenu == true)
        {
            RawImageBackground.enabled = false;
            RawImageMunition.enabled = false;
            TextMunition.enabled = false;
        }
        else
        {
            RawImageBackground.enabled = true;
            RawImageMunition.enabled = true;
            TextMunition.enabled = true;
        }
    }
    #endregion
}
