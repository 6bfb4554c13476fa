/*
 * Holds four Text fields and an Image for other scripts to fill.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFieldAccess : MonoBehaviour
{
    public Text need, have, quantity, title;
    public Image image;
}
