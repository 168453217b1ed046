// Stand-in for the EasyFont text component: holds the text and its two gradient colours; nothing is drawn.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string text = "";
    public Color FontColorTop = Color.white;
    public Color FontColorBottom = Color.white;
}
